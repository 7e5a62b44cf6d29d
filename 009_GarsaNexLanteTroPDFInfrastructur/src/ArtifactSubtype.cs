namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines constants that represent the artifact subtype.
    /// </summary>
    public enum ArtifactSubtype {
        /// <summary>
        /// Header is fixed at 0 and the rest follow as 1 and 2, so reordering changes stored
        /// values.
        /// </summary>
        Header = 0,
        Footer,
        Watermark,
    }
}
