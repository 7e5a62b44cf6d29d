namespace GarsaNex.LanteTro.PDF.SataLiteResources {
    using System;
    
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    public class RibbonButtons {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal RibbonButtons() {
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("GarsaNex.LanteTro.PDF.SataLiteResources.RibbonButtons", typeof(RibbonButtons).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }
        
        public static string About {
            get {
                return ResourceManager.GetString("About", resourceCulture);
            }
        }
        
        public static string AboutToolTip {
            get {
                return ResourceManager.GetString("AboutToolTip", resourceCulture);
            }
        }
        
        public static string AffectedElements {
            get {
                return ResourceManager.GetString("AffectedElements", resourceCulture);
            }
        }
        
        public static string Annot {
            get {
                return ResourceManager.GetString("Annot", resourceCulture);
            }
        }
        
        public static string Annotation {
            get {
                return ResourceManager.GetString("Annotation", resourceCulture);
            }
        }
        
        public static string AnnotationToolTip {
            get {
                return ResourceManager.GetString("AnnotationToolTip", resourceCulture);
            }
        }
        
        public static string Art {
            get {
                return ResourceManager.GetString("Art", resourceCulture);
            }
        }
        
        public static string ArtifactAllImagesToolTip {
            get {
                return ResourceManager.GetString("ArtifactAllImagesToolTip", resourceCulture);
            }
        }
        
        public static string Artifacts {
            get {
                return ResourceManager.GetString("Artifacts", resourceCulture);
            }
        }
        
        public static string ArtifactsToolTip {
            get {
                return ResourceManager.GetString("ArtifactsToolTip", resourceCulture);
            }
        }
        
        public static string AsActualTextToolTip {
            get {
                return ResourceManager.GetString("AsActualTextToolTip", resourceCulture);
            }
        }
        
        public static string AsAltTextToolTip {
            get {
                return ResourceManager.GetString("AsAltTextToolTip", resourceCulture);
            }
        }
        
        public static string AutoSummary {
            get {
                return ResourceManager.GetString("AutoSummary", resourceCulture);
            }
        }
        
        public static string Basic {
            get {
                return ResourceManager.GetString("Basic", resourceCulture);
            }
        }
        
        public static string BibEntry {
            get {
                return ResourceManager.GetString("BibEntry", resourceCulture);
            }
        }
        
        public static string BlockQuote {
            get {
                return ResourceManager.GetString("BlockQuote", resourceCulture);
            }
        }
        
        public static string Bookmarks {
            get {
                return ResourceManager.GetString("Bookmarks", resourceCulture);
            }
        }
        
        public static string Business {
            get {
                return ResourceManager.GetString("Business", resourceCulture);
            }
        }
        
        public static string CalculateBBoxToolTip {
            get {
                return ResourceManager.GetString("CalculateBBoxToolTip", resourceCulture);
            }
        }
        
        public static string CapsToolTip {
            get {
                return ResourceManager.GetString("CapsToolTip", resourceCulture);
            }
        }
        
        public static string Caption {
            get {
                return ResourceManager.GetString("Caption", resourceCulture);
            }
        }
        
        public static string CaptionToolTip {
            get {
                return ResourceManager.GetString("CaptionToolTip", resourceCulture);
            }
        }
        
        public static string CheckpointConfiguration {
            get {
                return ResourceManager.GetString("CheckpointConfiguration", resourceCulture);
            }
        }
        
        public static string CheckUpdates {
            get {
                return ResourceManager.GetString("CheckUpdates", resourceCulture);
            }
        }
        
        public static string CleanTableToolTip {
            get {
                return ResourceManager.GetString("CleanTableToolTip", resourceCulture);
            }
        }
        
        public static string CleanupFullToolTip {
            get {
                return ResourceManager.GetString("CleanupFullToolTip", resourceCulture);
            }
        }
        
        public static string Code {
            get {
                return ResourceManager.GetString("Code", resourceCulture);
            }
        }
        
        public static string CollapseAllToolTip {
            get {
                return ResourceManager.GetString("CollapseAllToolTip", resourceCulture);
            }
        }
        
        public static string CollapseBookmarkTooltip {
            get {
                return ResourceManager.GetString("CollapseBookmarkTooltip", resourceCulture);
            }
        }
        
        public static string Color {
            get {
                return ResourceManager.GetString("Color", resourceCulture);
            }
        }
        
        public static string CommonLookSelection {
            get {
                return ResourceManager.GetString("CommonLookSelection", resourceCulture);
            }
        }
        
        public static string CommonLookSelectionToolTip {
            get {
                return ResourceManager.GetString("CommonLookSelectionToolTip", resourceCulture);
            }
        }
        
        public static string Consecutively {
            get {
                return ResourceManager.GetString("Consecutively", resourceCulture);
            }
        }
        
        public static string ConvertCaption {
            get {
                return ResourceManager.GetString("ConvertCaption", resourceCulture);
            }
        }
        
        public static string ConvertCaptionToolTip {
            get {
                return ResourceManager.GetString("ConvertCaptionToolTip", resourceCulture);
            }
        }
        
        public static string ConvertFigure {
            get {
                return ResourceManager.GetString("ConvertFigure", resourceCulture);
            }
        }
        
        public static string ConvertFigureToolTip {
            get {
                return ResourceManager.GetString("ConvertFigureToolTip", resourceCulture);
            }
        }
        
        public static string ConvertForm {
            get {
                return ResourceManager.GetString("ConvertForm", resourceCulture);
            }
        }
        
        public static string ConvertFormToolTip {
            get {
                return ResourceManager.GetString("ConvertFormToolTip", resourceCulture);
            }
        }
        
        public static string ConvertHeading {
            get {
                return ResourceManager.GetString("ConvertHeading", resourceCulture);
            }
        }
        
        public static string ConvertHeading1 {
            get {
                return ResourceManager.GetString("ConvertHeading1", resourceCulture);
            }
        }
        
        public static string ConvertHeading1ToolTip {
            get {
                return ResourceManager.GetString("ConvertHeading1ToolTip", resourceCulture);
            }
        }
        
        public static string ConvertHeading2 {
            get {
                return ResourceManager.GetString("ConvertHeading2", resourceCulture);
            }
        }
        
        public static string ConvertHeading2ToolTip {
            get {
                return ResourceManager.GetString("ConvertHeading2ToolTip", resourceCulture);
            }
        }
        
        public static string ConvertHeading3 {
            get {
                return ResourceManager.GetString("ConvertHeading3", resourceCulture);
            }
        }
        
        public static string ConvertHeading3ToolTip {
            get {
                return ResourceManager.GetString("ConvertHeading3ToolTip", resourceCulture);
            }
        }
        
        public static string ConvertHeading4 {
            get {
                return ResourceManager.GetString("ConvertHeading4", resourceCulture);
            }
        }
        
        public static string ConvertHeading4ToolTip {
            get {
                return ResourceManager.GetString("ConvertHeading4ToolTip", resourceCulture);
            }
        }
        
        public static string ConvertHeading5 {
            get {
                return ResourceManager.GetString("ConvertHeading5", resourceCulture);
            }
        }
        
        public static string ConvertHeading5ToolTip {
            get {
                return ResourceManager.GetString("ConvertHeading5ToolTip", resourceCulture);
            }
        }
        
        public static string ConvertHeading6 {
            get {
                return ResourceManager.GetString("ConvertHeading6", resourceCulture);
            }
        }
        
        public static string ConvertHeading6ToolTip {
            get {
                return ResourceManager.GetString("ConvertHeading6ToolTip", resourceCulture);
            }
        }
        
        public static string ConvertHeadingToolTip {
            get {
                return ResourceManager.GetString("ConvertHeadingToolTip", resourceCulture);
            }
        }
        
        public static string ConvertLbl {
            get {
                return ResourceManager.GetString("ConvertLbl", resourceCulture);
            }
        }
        
        public static string ConvertLblToolTip {
            get {
                return ResourceManager.GetString("ConvertLblToolTip", resourceCulture);
            }
        }
        
        public static string ConvertLBody {
            get {
                return ResourceManager.GetString("ConvertLBody", resourceCulture);
            }
        }
        
        public static string ConvertLBodyToolTip {
            get {
                return ResourceManager.GetString("ConvertLBodyToolTip", resourceCulture);
            }
        }
        
        public static string ConvertLI {
            get {
                return ResourceManager.GetString("ConvertLI", resourceCulture);
            }
        }
        
        public static string ConvertLink {
            get {
                return ResourceManager.GetString("ConvertLink", resourceCulture);
            }
        }
        
        public static string ConvertLinkToolTip {
            get {
                return ResourceManager.GetString("ConvertLinkToolTip", resourceCulture);
            }
        }
        
        public static string ConvertList {
            get {
                return ResourceManager.GetString("ConvertList", resourceCulture);
            }
        }
        
        public static string ConvertListToolTip {
            get {
                return ResourceManager.GetString("ConvertListToolTip", resourceCulture);
            }
        }
        
        public static string ConvertLIToolTip {
            get {
                return ResourceManager.GetString("ConvertLIToolTip", resourceCulture);
            }
        }
        
        public static string ConvertNote {
            get {
                return ResourceManager.GetString("ConvertNote", resourceCulture);
            }
        }
        
        public static string ConvertNoteToolTip {
            get {
                return ResourceManager.GetString("ConvertNoteToolTip", resourceCulture);
            }
        }
        
        public static string ConvertParagraph {
            get {
                return ResourceManager.GetString("ConvertParagraph", resourceCulture);
            }
        }
        
        public static string ConvertParagraphToolTip {
            get {
                return ResourceManager.GetString("ConvertParagraphToolTip", resourceCulture);
            }
        }
        
        public static string ConvertReference {
            get {
                return ResourceManager.GetString("ConvertReference", resourceCulture);
            }
        }
        
        public static string ConvertReferenceToolTip {
            get {
                return ResourceManager.GetString("ConvertReferenceToolTip", resourceCulture);
            }
        }
        
        public static string ConvertReversedChars {
            get {
                return ResourceManager.GetString("ConvertReversedChars", resourceCulture);
            }
        }
        
        public static string ConvertReversedCharsToolTip {
            get {
                return ResourceManager.GetString("ConvertReversedCharsToolTip", resourceCulture);
            }
        }
        
        public static string ConvertSpan {
            get {
                return ResourceManager.GetString("ConvertSpan", resourceCulture);
            }
        }
        
        public static string ConvertSpanToolTip {
            get {
                return ResourceManager.GetString("ConvertSpanToolTip", resourceCulture);
            }
        }
        
        public static string ConvertTable {
            get {
                return ResourceManager.GetString("ConvertTable", resourceCulture);
            }
        }
        
        public static string ConvertTableToolTip {
            get {
                return ResourceManager.GetString("ConvertTableToolTip", resourceCulture);
            }
        }
        
        public static string ConvertTag {
            get {
                return ResourceManager.GetString("ConvertTag", resourceCulture);
            }
        }
        
        public static string ConvertTD {
            get {
                return ResourceManager.GetString("ConvertTD", resourceCulture);
            }
        }
        
        public static string ConvertTDToolTip {
            get {
                return ResourceManager.GetString("ConvertTDToolTip", resourceCulture);
            }
        }
        
        public static string ConvertTH {
            get {
                return ResourceManager.GetString("ConvertTH", resourceCulture);
            }
        }
        
        public static string ConvertTHColToolTip {
            get {
                return ResourceManager.GetString("ConvertTHColToolTip", resourceCulture);
            }
        }
        
        public static string ConvertTHRowToolTip {
            get {
                return ResourceManager.GetString("ConvertTHRowToolTip", resourceCulture);
            }
        }
        
        public static string ConvertTHToolTip {
            get {
                return ResourceManager.GetString("ConvertTHToolTip", resourceCulture);
            }
        }
        
        public static string ConvertTOC {
            get {
                return ResourceManager.GetString("ConvertTOC", resourceCulture);
            }
        }
        
        public static string ConvertTOCI {
            get {
                return ResourceManager.GetString("ConvertTOCI", resourceCulture);
            }
        }
        
        public static string ConvertTOCIToolTip {
            get {
                return ResourceManager.GetString("ConvertTOCIToolTip", resourceCulture);
            }
        }
        
        public static string ConvertTOCToolTip {
            get {
                return ResourceManager.GetString("ConvertTOCToolTip", resourceCulture);
            }
        }
        
        public static string ConvertTR {
            get {
                return ResourceManager.GetString("ConvertTR", resourceCulture);
            }
        }
        
        public static string ConvertTRToolTip {
            get {
                return ResourceManager.GetString("ConvertTRToolTip", resourceCulture);
            }
        }
        
        public static string CopyToolTip {
            get {
                return ResourceManager.GetString("CopyToolTip", resourceCulture);
            }
        }
        
        public static string CreateBookmarkChildTooltip {
            get {
                return ResourceManager.GetString("CreateBookmarkChildTooltip", resourceCulture);
            }
        }
        
        public static string CreateBookmarkSiblingTooltip {
            get {
                return ResourceManager.GetString("CreateBookmarkSiblingTooltip", resourceCulture);
            }
        }
        
        public static string CreateBookmarkTooltip {
            get {
                return ResourceManager.GetString("CreateBookmarkTooltip", resourceCulture);
            }
        }
        
        public static string CreateChildToolTip {
            get {
                return ResourceManager.GetString("CreateChildToolTip", resourceCulture);
            }
        }
        
        public static string CreateDocumentTagToolTip {
            get {
                return ResourceManager.GetString("CreateDocumentTagToolTip", resourceCulture);
            }
        }
        
        public static string CreateLinkedHeaders {
            get {
                return ResourceManager.GetString("CreateLinkedHeaders", resourceCulture);
            }
        }
        
        public static string CreateParentToolTip {
            get {
                return ResourceManager.GetString("CreateParentToolTip", resourceCulture);
            }
        }
        
        public static string CreateSiblingAfterToolTip {
            get {
                return ResourceManager.GetString("CreateSiblingAfterToolTip", resourceCulture);
            }
        }
        
        public static string CreateSiblingBeforeToolTip {
            get {
                return ResourceManager.GetString("CreateSiblingBeforeToolTip", resourceCulture);
            }
        }
        
        public static string CurrentPosition {
            get {
                return ResourceManager.GetString("CurrentPosition", resourceCulture);
            }
        }
        
        public static string CutBookmarkTooltip {
            get {
                return ResourceManager.GetString("CutBookmarkTooltip", resourceCulture);
            }
        }
        
        public static string CutToolTip {
            get {
                return ResourceManager.GetString("CutToolTip", resourceCulture);
            }
        }
        
        public static string DeleteBookmarkTooltip {
            get {
                return ResourceManager.GetString("DeleteBookmarkTooltip", resourceCulture);
            }
        }
        
        public static string DestinationsToolTip {
            get {
                return ResourceManager.GetString("DestinationsToolTip", resourceCulture);
            }
        }
        
        public static string Div {
            get {
                return ResourceManager.GetString("Div", resourceCulture);
            }
        }
        
        public static string Document {
            get {
                return ResourceManager.GetString("Document", resourceCulture);
            }
        }
        
        public static string Exact {
            get {
                return ResourceManager.GetString("Exact", resourceCulture);
            }
        }
        
        public static string ExactToolTip {
            get {
                return ResourceManager.GetString("ExactToolTip", resourceCulture);
            }
        }
        
        public static string ExpandAllToolTip {
            get {
                return ResourceManager.GetString("ExpandAllToolTip", resourceCulture);
            }
        }
        
        public static string ExpandBookmarkTooltip {
            get {
                return ResourceManager.GetString("ExpandBookmarkTooltip", resourceCulture);
            }
        }
        
        public static string ExpandTagsTooltip {
            get {
                return ResourceManager.GetString("ExpandTagsTooltip", resourceCulture);
            }
        }
        
        public static string Figure {
            get {
                return ResourceManager.GetString("Figure", resourceCulture);
            }
        }
        
        public static string FigureToolTip {
            get {
                return ResourceManager.GetString("FigureToolTip", resourceCulture);
            }
        }
        
        public static string FindAndReplace {
            get {
                return ResourceManager.GetString("FindAndReplace", resourceCulture);
            }
        }
        
        public static string FindToolTip {
            get {
                return ResourceManager.GetString("FindToolTip", resourceCulture);
            }
        }
        
        public static string FirstPage {
            get {
                return ResourceManager.GetString("FirstPage", resourceCulture);
            }
        }
        
        public static string FlattenTagsToolTip {
            get {
                return ResourceManager.GetString("FlattenTagsToolTip", resourceCulture);
            }
        }
        
        public static string Form {
            get {
                return ResourceManager.GetString("Form", resourceCulture);
            }
        }
        
        public static string FormToolTip {
            get {
                return ResourceManager.GetString("FormToolTip", resourceCulture);
            }
        }
        
        public static string Formula {
            get {
                return ResourceManager.GetString("Formula", resourceCulture);
            }
        }
        
        public static string GenerateList {
            get {
                return ResourceManager.GetString("GenerateList", resourceCulture);
            }
        }

        public static string GeneratePagination {
            get {
                return ResourceManager.GetString("GeneratePagination", resourceCulture);
            }
        }
        
        public static string GenerateProperCaseBookmarks {
            get {
                return ResourceManager.GetString("GenerateProperCaseBookmarks", resourceCulture);
            }
        }
        
        public static string GenerateSpans {
            get {
                return ResourceManager.GetString("GenerateSpans", resourceCulture);
            }
        }
        
        public static string GenerateSpansButton {
            get {
                return ResourceManager.GetString("GenerateSpansButton", resourceCulture);
            }
        }
        
        public static string GenerateTable {
            get {
                return ResourceManager.GetString("GenerateTable", resourceCulture);
            }
        }
        
        public static string GenerateTableofContent {
            get {
                return ResourceManager.GetString("GenerateTableofContent", resourceCulture);
            }
        }
        
        public static string GenerateTagFromSelection {
            get {
                return ResourceManager.GetString("GenerateTagFromSelection", resourceCulture);
            }
        }
        
        public static string GenerateXML {
            get {
                return ResourceManager.GetString("GenerateXML", resourceCulture);
            }
        }
        
        public static string Heading1ToolTip {
            get {
                return ResourceManager.GetString("Heading1ToolTip", resourceCulture);
            }
        }
        
        public static string Heading2ToolTip {
            get {
                return ResourceManager.GetString("Heading2ToolTip", resourceCulture);
            }
        }
        
        public static string Heading3ToolTip {
            get {
                return ResourceManager.GetString("Heading3ToolTip", resourceCulture);
            }
        }
        
        public static string Heading4ToolTip {
            get {
                return ResourceManager.GetString("Heading4ToolTip", resourceCulture);
            }
        }
        
        public static string Heading5ToolTip {
            get {
                return ResourceManager.GetString("Heading5ToolTip", resourceCulture);
            }
        }
        
        public static string Heading6ToolTip {
            get {
                return ResourceManager.GetString("Heading6ToolTip", resourceCulture);
            }
        }
        
        public static string HeadingToolTip {
            get {
                return ResourceManager.GetString("HeadingToolTip", resourceCulture);
            }
        }
        
        public static string Help {
            get {
                return ResourceManager.GetString("Help", resourceCulture);
            }
        }
        
        public static string HorizontallyToolTip {
            get {
                return ResourceManager.GetString("HorizontallyToolTip", resourceCulture);
            }
        }
        
        public static string Images {
            get {
                return ResourceManager.GetString("Images", resourceCulture);
            }
        }
        
        public static string ImagesToolTip {
            get {
                return ResourceManager.GetString("ImagesToolTip", resourceCulture);
            }
        }
        
        public static string Index {
            get {
                return ResourceManager.GetString("Index", resourceCulture);
            }
        }
        
        public static string IndividualParents {
            get {
                return ResourceManager.GetString("IndividualParents", resourceCulture);
            }
        }
        
        public static string IndividualParentsToolTip {
            get {
                return ResourceManager.GetString("IndividualParentsToolTip", resourceCulture);
            }
        }
        
        public static string InsertCaption {
            get {
                return ResourceManager.GetString("InsertCaption", resourceCulture);
            }
        }
        
        public static string InsertCaptionToolTip {
            get {
                return ResourceManager.GetString("InsertCaptionToolTip", resourceCulture);
            }
        }
        
        public static string InsertCellAfterToolTip {
            get {
                return ResourceManager.GetString("InsertCellAfterToolTip", resourceCulture);
            }
        }
        
        public static string InsertCellBeforeToolTip {
            get {
                return ResourceManager.GetString("InsertCellBeforeToolTip", resourceCulture);
            }
        }
        
        public static string InsertCellToolTip {
            get {
                return ResourceManager.GetString("InsertCellToolTip", resourceCulture);
            }
        }
        
        public static string InsertFigure {
            get {
                return ResourceManager.GetString("InsertFigure", resourceCulture);
            }
        }
        
        public static string InsertForm {
            get {
                return ResourceManager.GetString("InsertForm", resourceCulture);
            }
        }
        
        public static string InsertH {
            get {
                return ResourceManager.GetString("InsertH", resourceCulture);
            }
        }
        
        public static string InsertH1 {
            get {
                return ResourceManager.GetString("InsertH1", resourceCulture);
            }
        }
        
        public static string InsertH2 {
            get {
                return ResourceManager.GetString("InsertH2", resourceCulture);
            }
        }
        
        public static string InsertH3 {
            get {
                return ResourceManager.GetString("InsertH3", resourceCulture);
            }
        }
        
        public static string InsertH4 {
            get {
                return ResourceManager.GetString("InsertH4", resourceCulture);
            }
        }
        
        public static string InsertH5 {
            get {
                return ResourceManager.GetString("InsertH5", resourceCulture);
            }
        }
        
        public static string InsertH6 {
            get {
                return ResourceManager.GetString("InsertH6", resourceCulture);
            }
        }
        
        public static string InsertL {
            get {
                return ResourceManager.GetString("InsertL", resourceCulture);
            }
        }
        
        public static string InsertLbl {
            get {
                return ResourceManager.GetString("InsertLbl", resourceCulture);
            }
        }
        
        public static string InsertLblToolTip {
            get {
                return ResourceManager.GetString("InsertLblToolTip", resourceCulture);
            }
        }
        
        public static string InsertLBody {
            get {
                return ResourceManager.GetString("InsertLBody", resourceCulture);
            }
        }
        
        public static string InsertLBodyToolTip {
            get {
                return ResourceManager.GetString("InsertLBodyToolTip", resourceCulture);
            }
        }
        
        public static string InsertLI {
            get {
                return ResourceManager.GetString("InsertLI", resourceCulture);
            }
        }
        
        public static string InsertLink {
            get {
                return ResourceManager.GetString("InsertLink", resourceCulture);
            }
        }
        
        public static string InsertLIToolTip {
            get {
                return ResourceManager.GetString("InsertLIToolTip", resourceCulture);
            }
        }
        
        public static string InsertLToolTip {
            get {
                return ResourceManager.GetString("InsertLToolTip", resourceCulture);
            }
        }
        
        public static string InsertNonStructToolTip {
            get {
                return ResourceManager.GetString("InsertNonStructToolTip", resourceCulture);
            }
        }
        
        public static string InsertNote {
            get {
                return ResourceManager.GetString("InsertNote", resourceCulture);
            }
        }
        
        public static string InsertP {
            get {
                return ResourceManager.GetString("InsertP", resourceCulture);
            }
        }
        
        public static string InsertPToolTip {
            get {
                return ResourceManager.GetString("InsertPToolTip", resourceCulture);
            }
        }
        
        public static string InsertReference {
            get {
                return ResourceManager.GetString("InsertReference", resourceCulture);
            }
        }
        
        public static string InsertReferenceToolTip {
            get {
                return ResourceManager.GetString("InsertReferenceToolTip", resourceCulture);
            }
        }
        
        public static string InsertReversedChars {
            get {
                return ResourceManager.GetString("InsertReversedChars", resourceCulture);
            }
        }
        
        public static string InsertRowAfterToolTip {
            get {
                return ResourceManager.GetString("InsertRowAfterToolTip", resourceCulture);
            }
        }
        
        public static string InsertRowBeforeToolTip {
            get {
                return ResourceManager.GetString("InsertRowBeforeToolTip", resourceCulture);
            }
        }
        
        public static string InsertRowToolTip {
            get {
                return ResourceManager.GetString("InsertRowToolTip", resourceCulture);
            }
        }
        
        public static string InsertSpan {
            get {
                return ResourceManager.GetString("InsertSpan", resourceCulture);
            }
        }
        
        public static string InsertTable {
            get {
                return ResourceManager.GetString("InsertTable", resourceCulture);
            }
        }
        
        public static string InsertTag {
            get {
                return ResourceManager.GetString("InsertTag", resourceCulture);
            }
        }
        
        public static string InsertTD {
            get {
                return ResourceManager.GetString("InsertTD", resourceCulture);
            }
        }
        
        public static string InsertTH {
            get {
                return ResourceManager.GetString("InsertTH", resourceCulture);
            }
        }
        
        public static string InsertTOC {
            get {
                return ResourceManager.GetString("InsertTOC", resourceCulture);
            }
        }
        
        public static string InsertTOCI {
            get {
                return ResourceManager.GetString("InsertTOCI", resourceCulture);
            }
        }
        
        public static string InsertTOCIToolTip {
            get {
                return ResourceManager.GetString("InsertTOCIToolTip", resourceCulture);
            }
        }
        
        public static string InsertTOCLblToolTip {
            get {
                return ResourceManager.GetString("InsertTOCLblToolTip", resourceCulture);
            }
        }
        
        public static string InsertTOCToolTip {
            get {
                return ResourceManager.GetString("InsertTOCToolTip", resourceCulture);
            }
        }
        
        public static string InsertTR {
            get {
                return ResourceManager.GetString("InsertTR", resourceCulture);
            }
        }
        
        public static string KeepTrying {
            get {
                return ResourceManager.GetString("KeepTrying", resourceCulture);
            }
        }
        
        public static string KeepTryingToolTip {
            get {
                return ResourceManager.GetString("KeepTryingToolTip", resourceCulture);
            }
        }
        
        public static string LastPage {
            get {
                return ResourceManager.GetString("LastPage", resourceCulture);
            }
        }
        
        public static string LBody {
            get {
                return ResourceManager.GetString("LBody", resourceCulture);
            }
        }
        
        public static string LBodyToolTip {
            get {
                return ResourceManager.GetString("LBodyToolTip", resourceCulture);
            }
        }
        
        public static string LeftToRight {
            get {
                return ResourceManager.GetString("LeftToRight", resourceCulture);
            }
        }
        
        public static string LevelUpChildrenToolTip {
            get {
                return ResourceManager.GetString("LevelUpChildrenToolTip", resourceCulture);
            }
        }
        
        public static string LevelUpToolTip {
            get {
                return ResourceManager.GetString("LevelUpToolTip", resourceCulture);
            }
        }
        
        public static string Link {
            get {
                return ResourceManager.GetString("Link", resourceCulture);
            }
        }
        
        public static string LinkToolTip {
            get {
                return ResourceManager.GetString("LinkToolTip", resourceCulture);
            }
        }
        
        public static string List {
            get {
                return ResourceManager.GetString("List", resourceCulture);
            }
        }
        
        public static string ListItem {
            get {
                return ResourceManager.GetString("ListItem", resourceCulture);
            }
        }
        
        public static string ListItemToolTip {
            get {
                return ResourceManager.GetString("ListItemToolTip", resourceCulture);
            }
        }
        
        public static string ListLbl {
            get {
                return ResourceManager.GetString("ListLbl", resourceCulture);
            }
        }
        
        public static string ListLblToolTip {
            get {
                return ResourceManager.GetString("ListLblToolTip", resourceCulture);
            }
        }
        
        public static string ListToolTip {
            get {
                return ResourceManager.GetString("ListToolTip", resourceCulture);
            }
        }
        
        public static string LogicalOrder {
            get {
                return ResourceManager.GetString("LogicalOrder", resourceCulture);
            }
        }
        
        public static string LogicalOrderToolTip {
            get {
                return ResourceManager.GetString("LogicalOrderToolTip", resourceCulture);
            }
        }
        
        public static string MergeByColToolTip {
            get {
                return ResourceManager.GetString("MergeByColToolTip", resourceCulture);
            }
        }
        
        public static string MergeByRowToolTip {
            get {
                return ResourceManager.GetString("MergeByRowToolTip", resourceCulture);
            }
        }
        
        public static string MergeCellsByRow {
            get {
                return ResourceManager.GetString("MergeCellsByRow", resourceCulture);
            }
        }
        
        public static string MergeTablesByColumn {
            get {
                return ResourceManager.GetString("MergeTablesByColumn", resourceCulture);
            }
        }
        
        public static string MergeTooltip {
            get {
                return ResourceManager.GetString("MergeTooltip", resourceCulture);
            }
        }
        
        public static string Metadata {
            get {
                return ResourceManager.GetString("Metadata", resourceCulture);
            }
        }
        
        public static string Next {
            get {
                return ResourceManager.GetString("Next", resourceCulture);
            }
        }
        
        public static string NextPage {
            get {
                return ResourceManager.GetString("NextPage", resourceCulture);
            }
        }
        
        public static string NextView {
            get {
                return ResourceManager.GetString("NextView", resourceCulture);
            }
        }
        
        public static string NonStruct {
            get {
                return ResourceManager.GetString("NonStruct", resourceCulture);
            }
        }
        
        public static string Note {
            get {
                return ResourceManager.GetString("Note", resourceCulture);
            }
        }
        
        public static string NoteToolTip {
            get {
                return ResourceManager.GetString("NoteToolTip", resourceCulture);
            }
        }
        
        public static string NotShowgapsbetweenPages {
            get {
                return ResourceManager.GetString("NotShowgapsbetweenPages", resourceCulture);
            }
        }
        
        public static string OneLevelLinkedHeader {
            get {
                return ResourceManager.GetString("OneLevelLinkedHeader", resourceCulture);
            }
        }
        
        public static string Operations {
            get {
                return ResourceManager.GetString("Operations", resourceCulture);
            }
        }
        
        public static string Others {
            get {
                return ResourceManager.GetString("Others", resourceCulture);
            }
        }
        
        public static string OtherTags {
            get {
                return ResourceManager.GetString("OtherTags", resourceCulture);
            }
        }
        
        public static string PageNum {
            get {
                return ResourceManager.GetString("PageNum", resourceCulture);
            }
        }
        
        public static string Pagination {
            get {
                return ResourceManager.GetString("Pagination", resourceCulture);
            }
        }
        
        public static string Paragraph {
            get {
                return ResourceManager.GetString("Paragraph", resourceCulture);
            }
        }
        
        public static string ParagraphToolTip {
            get {
                return ResourceManager.GetString("ParagraphToolTip", resourceCulture);
            }
        }
        
        public static string Part {
            get {
                return ResourceManager.GetString("Part", resourceCulture);
            }
        }
        
        public static string PasteAsChildToolTip {
            get {
                return ResourceManager.GetString("PasteAsChildToolTip", resourceCulture);
            }
        }
        
        public static string PasteAsSiblingToolTip {
            get {
                return ResourceManager.GetString("PasteAsSiblingToolTip", resourceCulture);
            }
        }
        
        public static string PasteBookmarkTooltip {
            get {
                return ResourceManager.GetString("PasteBookmarkTooltip", resourceCulture);
            }
        }
        
        public static string PasteToolTip {
            get {
                return ResourceManager.GetString("PasteToolTip", resourceCulture);
            }
        }
        
        public static string PhysicalOrder {
            get {
                return ResourceManager.GetString("PhysicalOrder", resourceCulture);
            }
        }
        
        public static string PhysicalOrderToolTip {
            get {
                return ResourceManager.GetString("PhysicalOrderToolTip", resourceCulture);
            }
        }
        
        public static string PhysicalViewHighlightTooltip {
            get {
                return ResourceManager.GetString("PhysicalViewHighlightTooltip", resourceCulture);
            }
        }
        
        public static string Previous {
            get {
                return ResourceManager.GetString("Previous", resourceCulture);
            }
        }
        
        public static string PreviousPage {
            get {
                return ResourceManager.GetString("PreviousPage", resourceCulture);
            }
        }
        
        public static string PreviousView {
            get {
                return ResourceManager.GetString("PreviousView", resourceCulture);
            }
        }
        
        public static string Private {
            get {
                return ResourceManager.GetString("Private", resourceCulture);
            }
        }
        
        public static string Properties {
            get {
                return ResourceManager.GetString("Properties", resourceCulture);
            }
        }
        
        public static string QuickSave {
            get {
                return ResourceManager.GetString("QuickSave", resourceCulture);
            }
        }
        
        public static string Quote {
            get {
                return ResourceManager.GetString("Quote", resourceCulture);
            }
        }
        
        public static string RB {
            get {
                return ResourceManager.GetString("RB", resourceCulture);
            }
        }
        
        public static string Recall {
            get {
                return ResourceManager.GetString("Recall", resourceCulture);
            }
        }
        
        public static string RecursiveLinkedHeader {
            get {
                return ResourceManager.GetString("RecursiveLinkedHeader", resourceCulture);
            }
        }
        
        public static string Redo {
            get {
                return ResourceManager.GetString("Redo", resourceCulture);
            }
        }
        
        public static string RedoToolTip {
            get {
                return ResourceManager.GetString("RedoToolTip", resourceCulture);
            }
        }
        
        public static string Reference {
            get {
                return ResourceManager.GetString("Reference", resourceCulture);
            }
        }
        
        public static string ReferenceToolTip {
            get {
                return ResourceManager.GetString("ReferenceToolTip", resourceCulture);
            }
        }
        
        public static string RegenerateBookmarkTooltip {
            get {
                return ResourceManager.GetString("RegenerateBookmarkTooltip", resourceCulture);
            }
        }
        
        public static string RemoveRolemapsToolTip {
            get {
                return ResourceManager.GetString("RemoveRolemapsToolTip", resourceCulture);
            }
        }
        
        public static string RenameBookmarkTooltip {
            get {
                return ResourceManager.GetString("RenameBookmarkTooltip", resourceCulture);
            }
        }
        
        public static string RenameNamedDestinationTooltip {
            get {
                return ResourceManager.GetString("RenameNamedDestinationTooltip", resourceCulture);
            }
        }
        
        public static string ReplaceToolTip {
            get {
                return ResourceManager.GetString("ReplaceToolTip", resourceCulture);
            }
        }
        
        public static string ResetPanelsLocation {
            get {
                return ResourceManager.GetString("ResetPanelsLocation", resourceCulture);
            }
        }
        
        public static string ResetPanelsLocationToolTip {
            get {
                return ResourceManager.GetString("ResetPanelsLocationToolTip", resourceCulture);
            }
        }
        
        public static string Results {
            get {
                return ResourceManager.GetString("Results", resourceCulture);
            }
        }
        
        public static string ReversedChars {
            get {
                return ResourceManager.GetString("ReversedChars", resourceCulture);
            }
        }
        
        public static string ReversedCharsToolTip {
            get {
                return ResourceManager.GetString("ReversedCharsToolTip", resourceCulture);
            }
        }
        
        public static string RightToLeft {
            get {
                return ResourceManager.GetString("RightToLeft", resourceCulture);
            }
        }
        
        public static string RoleMap {
            get {
                return ResourceManager.GetString("RoleMap", resourceCulture);
            }
        }
        
        public static string RoleMaptags {
            get {
                return ResourceManager.GetString("RoleMaptags", resourceCulture);
            }
        }
        
        public static string RotateClockwise {
            get {
                return ResourceManager.GetString("RotateClockwise", resourceCulture);
            }
        }
        
        public static string RotateCounterClockwise {
            get {
                return ResourceManager.GetString("RotateCounterClockwise", resourceCulture);
            }
        }
        
        public static string RP {
            get {
                return ResourceManager.GetString("RP", resourceCulture);
            }
        }
        
        public static string RT {
            get {
                return ResourceManager.GetString("RT", resourceCulture);
            }
        }
        
        public static string Ruby {
            get {
                return ResourceManager.GetString("Ruby", resourceCulture);
            }
        }
        
        public static string Salem {
            get {
                return ResourceManager.GetString("Salem", resourceCulture);
            }
        }
        
        public static string SaveClose {
            get {
                return ResourceManager.GetString("SaveClose", resourceCulture);
            }
        }
        
        public static string SaveToolTip {
            get {
                return ResourceManager.GetString("SaveToolTip", resourceCulture);
            }
        }
        
        public static string SearchTags {
            get {
                return ResourceManager.GetString("SearchTags", resourceCulture);
            }
        }
        
        public static string Sect {
            get {
                return ResourceManager.GetString("Sect", resourceCulture);
            }
        }
        
        public static string Security {
            get {
                return ResourceManager.GetString("Security", resourceCulture);
            }
        }
        
        public static string SecurityToolTip {
            get {
                return ResourceManager.GetString("SecurityToolTip", resourceCulture);
            }
        }
        
        public static string Selection {
            get {
                return ResourceManager.GetString("Selection", resourceCulture);
            }
        }
        
        public static string SelectionBehavior {
            get {
                return ResourceManager.GetString("SelectionBehavior", resourceCulture);
            }
        }
        
        public static string SelectionOrder {
            get {
                return ResourceManager.GetString("SelectionOrder", resourceCulture);
            }
        }
        
        public static string SelectionTool {
            get {
                return ResourceManager.GetString("SelectionTool", resourceCulture);
            }
        }
        
        public static string Settings {
            get {
                return ResourceManager.GetString("Settings", resourceCulture);
            }
        }
        
        public static string ShowGapsbetweenPages {
            get {
                return ResourceManager.GetString("ShowGapsbetweenPages", resourceCulture);
            }
        }
        
        public static string SinglePageScrolling {
            get {
                return ResourceManager.GetString("SinglePageScrolling", resourceCulture);
            }
        }
        
        public static string SinglePageView {
            get {
                return ResourceManager.GetString("SinglePageView", resourceCulture);
            }
        }
        
        public static string skipEmptyCellsToolTip {
            get {
                return ResourceManager.GetString("skipEmptyCellsToolTip", resourceCulture);
            }
        }
        
        public static string Span {
            get {
                return ResourceManager.GetString("Span", resourceCulture);
            }
        }
        
        public static string SpanToolTip {
            get {
                return ResourceManager.GetString("SpanToolTip", resourceCulture);
            }
        }
        
        public static string SplitRowToolTip {
            get {
                return ResourceManager.GetString("SplitRowToolTip", resourceCulture);
            }
        }
        
        public static string SplitTextRunLeadersToolTip {
            get {
                return ResourceManager.GetString("SplitTextRunLeadersToolTip", resourceCulture);
            }
        }
        
        public static string SplitToolTip {
            get {
                return ResourceManager.GetString("SplitToolTip", resourceCulture);
            }
        }
        
        public static string SplitTwoColumnsToolTip {
            get {
                return ResourceManager.GetString("SplitTwoColumnsToolTip", resourceCulture);
            }
        }
        
        public static string SplitTwoRowToolTip {
            get {
                return ResourceManager.GetString("SplitTwoRowToolTip", resourceCulture);
            }
        }
        
        public static string Standards {
            get {
                return ResourceManager.GetString("Standards", resourceCulture);
            }
        }
        
        public static string Standardtags {
            get {
                return ResourceManager.GetString("Standardtags", resourceCulture);
            }
        }
        
        public static string StickyButton {
            get {
                return ResourceManager.GetString("StickyButton", resourceCulture);
            }
        }
        
        public static string StickyButtonToolTip {
            get {
                return ResourceManager.GetString("StickyButtonToolTip", resourceCulture);
            }
        }
        
        public static string Table {
            get {
                return ResourceManager.GetString("Table", resourceCulture);
            }
        }
        
        public static string TableData {
            get {
                return ResourceManager.GetString("TableData", resourceCulture);
            }
        }
        
        public static string TableDataToolTip {
            get {
                return ResourceManager.GetString("TableDataToolTip", resourceCulture);
            }
        }
        
        public static string TableEditorToolTip {
            get {
                return ResourceManager.GetString("TableEditorToolTip", resourceCulture);
            }
        }
        
        public static string TableHeader {
            get {
                return ResourceManager.GetString("TableHeader", resourceCulture);
            }
        }
        
        public static string TableHeaderToolTip {
            get {
                return ResourceManager.GetString("TableHeaderToolTip", resourceCulture);
            }
        }
        
        public static string TableRow {
            get {
                return ResourceManager.GetString("TableRow", resourceCulture);
            }
        }
        
        public static string TableRowToolTip {
            get {
                return ResourceManager.GetString("TableRowToolTip", resourceCulture);
            }
        }
        
        public static string TableTools {
            get {
                return ResourceManager.GetString("TableTools", resourceCulture);
            }
        }
        
        public static string TableToolTip {
            get {
                return ResourceManager.GetString("TableToolTip", resourceCulture);
            }
        }
        
        public static string TagDownToolTip {
            get {
                return ResourceManager.GetString("TagDownToolTip", resourceCulture);
            }
        }
        
        public static string Tagged {
            get {
                return ResourceManager.GetString("Tagged", resourceCulture);
            }
        }
        
        public static string TaggedToolTip {
            get {
                return ResourceManager.GetString("TaggedToolTip", resourceCulture);
            }
        }
        
        public static string Tagproperties {
            get {
                return ResourceManager.GetString("Tagproperties", resourceCulture);
            }
        }
        
        public static string Tags {
            get {
                return ResourceManager.GetString("Tags", resourceCulture);
            }
        }
        
        
        public static string TagSimilarToolTip {
            get {
                return ResourceManager.GetString("TagSimilarToolTip", resourceCulture);
            }
        }

        public static string TagsToolTip {
            get {
                return ResourceManager.GetString("TagsToolTip", resourceCulture);
            }
        }

        public static string TagsTree {
            get {
                return ResourceManager.GetString("TagsTree", resourceCulture);
            }
        }
        
        public static string TagUpToolTip {
            get {
                return ResourceManager.GetString("TagUpToolTip", resourceCulture);
            }
        }
        
        public static string TBody {
            get {
                return ResourceManager.GetString("TBody", resourceCulture);
            }
        }
        
        public static string Text {
            get {
                return ResourceManager.GetString("Text", resourceCulture);
            }
        }
        
        public static string TextDirection {
            get {
                return ResourceManager.GetString("TextDirection", resourceCulture);
            }
        }
        
        public static string TextSelection {
            get {
                return ResourceManager.GetString("TextSelection", resourceCulture);
            }
        }
        
        public static string TextSelectionToolTip {
            get {
                return ResourceManager.GetString("TextSelectionToolTip", resourceCulture);
            }
        }
        
        public static string TextToolTip {
            get {
                return ResourceManager.GetString("TextToolTip", resourceCulture);
            }
        }
        
        public static string TFoot {
            get {
                return ResourceManager.GetString("TFoot", resourceCulture);
            }
        }
        
        public static string THead {
            get {
                return ResourceManager.GetString("THead", resourceCulture);
            }
        }
        
        public static string TOC {
            get {
                return ResourceManager.GetString("TOC", resourceCulture);
            }
        }
        
        public static string TOCI {
            get {
                return ResourceManager.GetString("TOCI", resourceCulture);
            }
        }
        
        public static string TOCIToolTip {
            get {
                return ResourceManager.GetString("TOCIToolTip", resourceCulture);
            }
        }
        
        public static string TOCToolTip {
            get {
                return ResourceManager.GetString("TOCToolTip", resourceCulture);
            }
        }
        
        public static string Toggle {
            get {
                return ResourceManager.GetString("Toggle", resourceCulture);
            }
        }
        
        public static string TotalPages {
            get {
                return ResourceManager.GetString("TotalPages", resourceCulture);
            }
        }
        
        public static string TwoPageScrolling {
            get {
                return ResourceManager.GetString("TwoPageScrolling", resourceCulture);
            }
        }
        
        public static string TwoPageView {
            get {
                return ResourceManager.GetString("TwoPageView", resourceCulture);
            }
        }
        
        public static string Undo {
            get {
                return ResourceManager.GetString("Undo", resourceCulture);
            }
        }
        
        public static string UndoToolTip {
            get {
                return ResourceManager.GetString("UndoToolTip", resourceCulture);
            }
        }
        
        public static string Untagged {
            get {
                return ResourceManager.GetString("Untagged", resourceCulture);
            }
        }
        
        public static string UntaggedContent {
            get {
                return ResourceManager.GetString("UntaggedContent", resourceCulture);
            }
        }
        
        public static string UntaggedToolTip {
            get {
                return ResourceManager.GetString("UntaggedToolTip", resourceCulture);
            }
        }
        
        public static string UntagToolTip {
            get {
                return ResourceManager.GetString("UntagToolTip", resourceCulture);
            }
        }
        
        public static string UpdatesManager {
            get {
                return ResourceManager.GetString("UpdatesManager", resourceCulture);
            }
        }
        
        public static string UpdatesSettings {
            get {
                return ResourceManager.GetString("UpdatesSettings", resourceCulture);
            }
        }
        
        public static string UpgradeLicense {
            get {
                return ResourceManager.GetString("UpgradeLicense", resourceCulture);
            }
        }
        
        public static string UpgradeLicenseToolTip {
            get {
                return ResourceManager.GetString("UpgradeLicenseToolTip", resourceCulture);
            }
        }
        
        public static string UserPreference {
            get {
                return ResourceManager.GetString("UserPreference", resourceCulture);
            }
        }
        
        public static string UserPreferenceToolTip {
            get {
                return ResourceManager.GetString("UserPreferenceToolTip", resourceCulture);
            }
        }
        
        public static string UserTags {
            get {
                return ResourceManager.GetString("UserTags", resourceCulture);
            }
        }
        
        public static string UserTagsClear {
            get {
                return ResourceManager.GetString("UserTagsClear", resourceCulture);
            }
        }
        
        public static string UserTagsClose {
            get {
                return ResourceManager.GetString("UserTagsClose", resourceCulture);
            }
        }
        
        public static string UserTagsTip {
            get {
                return ResourceManager.GetString("UserTagsTip", resourceCulture);
            }
        }
        
        public static string VerticallyToolTip {
            get {
                return ResourceManager.GetString("VerticallyToolTip", resourceCulture);
            }
        }
        
        public static string Warichu {
            get {
                return ResourceManager.GetString("Warichu", resourceCulture);
            }
        }
        
        public static string Windows {
            get {
                return ResourceManager.GetString("Windows", resourceCulture);
            }
        }
        
        public static string WP {
            get {
                return ResourceManager.GetString("WP", resourceCulture);
            }
        }
        
        public static string WT {
            get {
                return ResourceManager.GetString("WT", resourceCulture);
            }
        }
        
        public static string ZoomIn {
            get {
                return ResourceManager.GetString("ZoomIn", resourceCulture);
            }
        }
        
        public static string ZoomOut {
            get {
                return ResourceManager.GetString("ZoomOut", resourceCulture);
            }
        }
        
        public static string ZoomValue {
            get {
                return ResourceManager.GetString("ZoomValue", resourceCulture);
            }
        }
    }
}
