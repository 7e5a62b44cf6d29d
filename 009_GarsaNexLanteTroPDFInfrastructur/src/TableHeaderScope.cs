namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines constants that represent table header scope.
    /// </summary>
    public enum TableHeaderScope {
        /// <summary>
        /// Column is 0 and the default, while None is 3, not zero.
        /// </summary>
        Column = 0,
        Row,
        Both,
        None
    }
}
