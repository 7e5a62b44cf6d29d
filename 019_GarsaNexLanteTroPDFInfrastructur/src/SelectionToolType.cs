namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Selection tool type
    /// </summary>
    public enum SelectionToolType
    {
        /// <summary>
        /// PDF default text selection tool
        /// </summary>
        TextSelection,

        /// <summary>
        /// CommonLook selection tool
        /// </summary>
        CommonLookSelection
    }
}
