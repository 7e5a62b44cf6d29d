namespace GarsaNex.LanteTro.PDF.Infrastructure
{

    /// <summary>
    /// Defines constants that represent the form role.
    /// </summary>
    public enum FormRole
    {
        /// <summary>
        /// Names are lowercase, so text conversions must use these exact spellings.
        /// </summary>
        rb,
        cb,
        pb,
        tv,
        none
    }
}
