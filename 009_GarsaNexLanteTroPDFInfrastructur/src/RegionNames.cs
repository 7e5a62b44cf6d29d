/*
 * String constants naming the view regions; each value is spelled the same as its field, so
 * fifteen of them equal the ToString text of a PanelNames member.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure {
    /// <summary>
    /// Defines constants that represent name of the application regions.
    /// </summary>
    public static class RegionNames {
        /// <summary>
        /// As constants, these values are copied into calling code at compile time, so changing one
        /// means rebuilding its callers.
        /// </summary>
        public const string MetadataRegion = "MetadataRegion";
        public const string DocumentViewerRegion = "DocumentViewerRegion";
        public const string TagRegion = "TagRegion";
        public const string UntaggedRegion = "UntaggedRegion";
        public const string PropertyRegion = "PropertyRegion";
        public const string RoleMapRegion = "RoleMapRegion";
        public const string BookmarkRegion = "BookmarkRegion";
        public const string ResultRegion = "ResultRegion";
        public const string SearchTagRegion = "SearchTagRegion";
        public const string StandardRegion = "StandardRegion";
        public const string CheckpointConfigurationRegion = "CheckpointConfigurationRegion";
        public const string TableToolsRegion = "TableToolsRegion";
        public const string HelpRegion = "HelpRegion";
        public const string FindReplaceRegion = "FindReplaceRegion";
        public const string AffectedElementsRegion = "AffectedElementsRegion";
        /// <summary>
        /// No PanelNames member matches this name or DocumentViewerRegion.
        /// </summary>
        public const string FixedWizardRegion = "FixedWizardRegion";
        public const string DestinationsRegion = "DestinationsRegion";
    }
}
