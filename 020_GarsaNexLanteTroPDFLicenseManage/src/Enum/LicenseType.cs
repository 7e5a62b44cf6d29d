namespace GarsaNex.LanteTro.PDF.LicenseManager.Enum
{
    /// <summary>
    /// Licence type reported by the licence server; the numbers are the key type codes of
    /// <see cref="LicenseKeyTypes"/>. None means no licence.
    /// </summary>
    public enum LicenseType
    {
        None = -1,
        AdvancedLicense = 0,
        StandardLicense = 1,
        AdvancedEvaluationLicense = 10,
        StandardEvaluationLicense = 11,
    }
}
