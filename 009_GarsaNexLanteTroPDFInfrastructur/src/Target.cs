namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines a constant that represent the target.
    /// </summary>
    public enum Target {
        /// <summary>
        /// URL is 0, so an unset Target reads as URL.
        /// </summary>
        URL,
        LocalURL,
        NamedAction,
    }
}
