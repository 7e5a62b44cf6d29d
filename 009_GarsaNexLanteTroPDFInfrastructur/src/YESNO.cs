namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines constants that represent the yes or no.
    /// </summary>
    public enum YESNO {
        /// <summary>
        /// None is 0, so an unset value reads as neither yes nor no.
        /// </summary>
        None,
        Yes,
        No
    }
}
