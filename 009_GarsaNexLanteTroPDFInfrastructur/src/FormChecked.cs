namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines constants that represent the form Checked.
    /// </summary>
    public enum FormChecked {
        /// <summary>
        /// Names are lowercase, so text conversions must use these exact spellings.
        /// </summary>
        on,
        off,
        neutral
    }
}
