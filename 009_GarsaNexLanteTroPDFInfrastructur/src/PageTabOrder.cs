namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines constants that represent the page tab order.
    /// </summary>
    public enum PageTabOrder {
        /// <summary>
        /// Unspecified is 0, so an unset PageTabOrder reads as unspecified.
        /// </summary>
        Unspecified,
        R,
        C,
        S
    }
}
