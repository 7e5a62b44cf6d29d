namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// This enum represents types of regions (TreeViews) on application
    /// </summary>
    public enum PanelNames
    {
        /// <summary>
        /// NotSpecifyRegion is the default. DocumentViewerRegion and FixedWizardRegion in
        /// RegionNames have no member here.
        /// </summary>
        NotSpecifyRegion,
        TagRegion,
        UntaggedRegion,
        PropertyRegion,
        RoleMapRegion,
        BookmarkRegion,
        DestinationsRegion,
        ResultRegion,
        SearchTagRegion,
        StandardRegion,
        CheckpointConfigurationRegion,
        TableToolsRegion,
        HelpRegion,
        FindReplaceRegion,
        AffectedElementsRegion,
        // the document metadata panel (shown in the Property window)
        MetadataRegion,
        ReadingOrder,
        Accessibility
    }
}
