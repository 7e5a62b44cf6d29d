namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines constants that represent the list numbering.
    /// </summary>
    public enum ListNumbering {
        /// <summary>
        /// None is 0, so default(ListNumbering) means no numbering.
        /// </summary>
        None,
        Disc,
        Circle,
        Square,
        Decimal,
        UpperRoman,
        LowerRoman,
        UpperAlpha,
        LowerAlpha,
    }
}
