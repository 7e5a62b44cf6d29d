namespace GarsaNex.LanteTro.PDF.Infrastructure {
    /// <summary>
    /// Defines constants that represent name of the application regions.
    /// </summary>
    public enum PanelNames {
        /// <summary>
        /// NotSpecifyRegion is 0, so default(PanelNames) is it. Each other member's ToString equals
        /// the same-named RegionNames constant.
        /// </summary>
        NotSpecifyRegion,
        TagRegion,
        UntaggedRegion,
        PropertyRegion,
        RoleMapRegion,
        BookmarkRegion,
        ResultRegion,
        SearchTagRegion,
        StandardRegion,
        CheckpointConfigurationRegion,
        TableToolsRegion,
        HelpRegion,
        FindReplaceRegion,
        AffectedElementsRegion,
        DestinationsRegion,
        MetadataRegion
    };
}
