namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Defines constants that represent the artifact type.
    /// </summary>
    public enum ArtifactType {
        /// <summary>
        /// Pagination is fixed at 0 and the rest follow as 1 to 3, so reordering changes stored
        /// values.
        /// </summary>
        Pagination = 0,
        Page,
        Layout,
        Background
    }
}
