namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines constants that represent the side an artifact is attached to.
    /// </summary>
    public enum ArtifactAttached {
        /// <summary>
        /// Top is fixed at 0 and the rest follow as 1, 2, 3, so reordering changes stored values.
        /// </summary>
        Top = 0,
        Bottom,
        Left,
        Right,
    }
}
