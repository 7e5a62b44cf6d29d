namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Enum which describes type of FormRole
    /// </summary>
    public enum FormRole
    {
        /// <summary>
        /// Short role names are kept as they stand; none means no form role.
        /// </summary>
        rb,
        cb,
        pb,
        tv,
        none
    }
}
