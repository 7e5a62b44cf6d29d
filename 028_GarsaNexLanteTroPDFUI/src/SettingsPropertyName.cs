namespace GarsaNex.LanteTro.PDF.UI
{
    /// <summary>
    /// Names of user settings the shell writes through AppConfig; each name is the setting's key.
    /// </summary>
    public enum SettingsPropertyName
    {
        ConsiderElementsContainingOnlySpacesToBeEmpty
    }
}
