/*
 * String constants that name Prism UI regions, so views and region managers use the same keys and
 * do not repeat literals. Each value matches its constant name. Fourteen of the sixteen constants
 * also match a PanelNames member by name; DocumentViewerRegion and FixedWizardRegion have no
 * counterpart there.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Class containing a set of names for UI regions
    /// </summary>
    public static class RegionNames
    {
        /// <summary>
        /// Region names are compared as plain strings, so changing a value here makes registration
        /// and lookup refer to a different region.
        /// </summary>
        public const string DocumentViewerRegion = @"DocumentViewerRegion";
        public const string TagRegion = @"TagRegion";
        public const string UntaggedRegion = @"UntaggedRegion";
        public const string PropertyRegion = @"PropertyRegion";
        public const string RoleMapRegion = @"RoleMapRegion";
        public const string BookmarkRegion = @"BookmarkRegion";
        public const string DestinationsRegion = @"DestinationsRegion";
        public const string ResultRegion = @"ResultRegion";
        public const string SearchTagRegion = @"SearchTagRegion";
        public const string StandardRegion = @"StandardRegion";
        public const string CheckpointConfigurationRegion = @"CheckpointConfigurationRegion";
        public const string TableToolsRegion = @"TableToolsRegion";
        public const string HelpRegion = @"HelpRegion";
        public const string FindReplaceRegion = @"FindReplaceRegion";
        public const string AffectedElementsRegion = @"AffectedElementsRegion";
        public const string FixedWizardRegion = @"FixedWizardRegion";
    }
}
