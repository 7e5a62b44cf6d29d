namespace Remediation.Properties {
    /// <summary>
    ///   A strongly-typed resource class for the fix labels and descriptions (Resources.resx).
    /// </summary>
    internal class Resources {
        private static global::System.Resources.ResourceManager resourceMan;
        private static global::System.Globalization.CultureInfo resourceCulture;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    resourceMan = new global::System.Resources.ResourceManager("Remediation.Properties.Resources", typeof(Resources).Assembly);
                }
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static string ACTUAL_OR_ALTERNATE_TEXT_MORE_APPROPERIATE => ResourceManager.GetString("ACTUAL_OR_ALTERNATE_TEXT_MORE_APPROPERIATE", resourceCulture);
        internal static string ACTUAL_TEXT => ResourceManager.GetString("ACTUAL_TEXT", resourceCulture);
        internal static string ADD_WORD_DICTIONARY => ResourceManager.GetString("ADD_WORD_DICTIONARY", resourceCulture);
        internal static string ALT_TEXT => ResourceManager.GetString("ALT_TEXT", resourceCulture);
        internal static string ARTICLE_THREADS => ResourceManager.GetString("ARTICLE_THREADS", resourceCulture);
        internal static string ASSIGN_LINKED_HEADERS => ResourceManager.GetString("ASSIGN_LINKED_HEADERS", resourceCulture);
        internal static string ASSIGN_RECURSIVE_LINKED_HEADERS => ResourceManager.GetString("ASSIGN_RECURSIVE_LINKED_HEADERS", resourceCulture);
        internal static string BOOKMARK_DESTINATION => ResourceManager.GetString("BOOKMARK_DESTINATION", resourceCulture);
        internal static string CALCULATE_BBOX => ResourceManager.GetString("CALCULATE_BBOX", resourceCulture);
        internal static string CHECKED => ResourceManager.GetString("CHECKED", resourceCulture);
        internal static string CONTENTS => ResourceManager.GetString("CONTENTS", resourceCulture);
        internal static string CONVERT_PARENT_TO_TYPE => ResourceManager.GetString("CONVERT_PARENT_TO_TYPE", resourceCulture);
        internal static string CONVERT_ROLEMAP => ResourceManager.GetString("CONVERT_ROLEMAP", resourceCulture);
        internal static string CONVERT_TAG_TO => ResourceManager.GetString("CONVERT_TAG_TO", resourceCulture);
        internal static string CONVERT_TAG_TO_TYPE => ResourceManager.GetString("CONVERT_TAG_TO_TYPE", resourceCulture);
        internal static string CORRECT_WORD => ResourceManager.GetString("CORRECT_WORD", resourceCulture);
        internal static string CREATE_ROLEMAP_ENTRY => ResourceManager.GetString("CREATE_ROLEMAP_ENTRY", resourceCulture);
        internal static string CREATE_TYPE_AS_PARENT => ResourceManager.GetString("CREATE_TYPE_AS_PARENT", resourceCulture);
        internal static string CUSTOM_TAG => ResourceManager.GetString("CUSTOM_TAG", resourceCulture);
        internal static string DATA_TABLE => ResourceManager.GetString("DATA_TABLE", resourceCulture);
        internal static string DESCRIPTION => ResourceManager.GetString("DESCRIPTION", resourceCulture);
        internal static string DETECT_TAG_ANNOTATION => ResourceManager.GetString("DETECT_TAG_ANNOTATION", resourceCulture);
        internal static string DOCUMENT_AUTHOR => ResourceManager.GetString("DOCUMENT_AUTHOR", resourceCulture);
        internal static string DOCUMENT_KEYWORDS => ResourceManager.GetString("DOCUMENT_KEYWORDS", resourceCulture);
        internal static string DOCUMENT_SUBJECT => ResourceManager.GetString("DOCUMENT_SUBJECT", resourceCulture);
        internal static string DOCUMENT_TITLE => ResourceManager.GetString("DOCUMENT_TITLE", resourceCulture);
        internal static string EXPANSION_TEXT => ResourceManager.GetString("EXPANSION_TEXT", resourceCulture);
        internal static string FIGURE_WITHOUT_CAPTION_DESC => ResourceManager.GetString("FIGURE_WITHOUT_CAPTION_DESC", resourceCulture);
        internal static string FIGURE_WITHOUT_CAPTION_LABEL => ResourceManager.GetString("FIGURE_WITHOUT_CAPTION_LABEL", resourceCulture);
        internal static string FLATTEN_TAGS_CREATE_DOCUMENT => ResourceManager.GetString("FLATTEN_TAGS_CREATE_DOCUMENT", resourceCulture);
        internal static string FORM_ANNOTATION_CREATE_FORM_TAG => ResourceManager.GetString("FORM_ANNOTATION_CREATE_FORM_TAG", resourceCulture);
        internal static string FORM_ANNOTATION_TO_FORM => ResourceManager.GetString("FORM_ANNOTATION_TO_FORM", resourceCulture);
        internal static string FORM_FIELD_TOOLTIP => ResourceManager.GetString("FORM_FIELD_TOOLTIP", resourceCulture);
        internal static string FULL_CLEANUP => ResourceManager.GetString("FULL_CLEANUP", resourceCulture);
        internal static string GRAPHICS_INSIDE_LINK_ALT_TEXT => ResourceManager.GetString("GRAPHICS_INSIDE_LINK_ALT_TEXT", resourceCulture);
        internal static string GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION => ResourceManager.GetString("GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION", resourceCulture);
        internal static string IMAGE_CREATE_FIGURE => ResourceManager.GetString("IMAGE_CREATE_FIGURE", resourceCulture);
        internal static string IMAGE_CREATE_FORMULA => ResourceManager.GetString("IMAGE_CREATE_FORMULA", resourceCulture);
        internal static string IMAGE_TO_FIGURE => ResourceManager.GetString("IMAGE_TO_FIGURE", resourceCulture);
        internal static string IMAGE_TO_FORMULA => ResourceManager.GetString("IMAGE_TO_FORMULA", resourceCulture);
        internal static string LANGUAGE => ResourceManager.GetString("LANGUAGE", resourceCulture);
        internal static string LEVEL_UP_TAG => ResourceManager.GetString("LEVEL_UP_TAG", resourceCulture);
        internal static string LEVEL_UP_TAG_CHILDREN => ResourceManager.GetString("LEVEL_UP_TAG_CHILDREN", resourceCulture);
        internal static string LINK_ANNOTATION_CREATE_LINK_TAG => ResourceManager.GetString("LINK_ANNOTATION_CREATE_LINK_TAG", resourceCulture);
        internal static string LINK_ANNOTATION_CREATE_REFERENCE_TAG => ResourceManager.GetString("LINK_ANNOTATION_CREATE_REFERENCE_TAG", resourceCulture);
        internal static string LINK_ANNOTATION_TO_LINK => ResourceManager.GetString("LINK_ANNOTATION_TO_LINK", resourceCulture);
        internal static string LINK_ANNOTATION_TO_REFERENCE => ResourceManager.GetString("LINK_ANNOTATION_TO_REFERENCE", resourceCulture);
        internal static string LINK_CREATE_REFERENCE => ResourceManager.GetString("LINK_CREATE_REFERENCE", resourceCulture);
        internal static string LISTNUMBERING => ResourceManager.GetString("LISTNUMBERING", resourceCulture);
        internal static string MAPPED_TO => ResourceManager.GetString("MAPPED_TO", resourceCulture);
        internal static string MARKED_DESC => ResourceManager.GetString("MARKED_DESC", resourceCulture);
        internal static string NUM_COLUMN_HEADER_ROWS => ResourceManager.GetString("NUM_COLUMN_HEADER_ROWS", resourceCulture);
        internal static string NUM_ROW_HEADER_COLUMNS => ResourceManager.GetString("NUM_ROW_HEADER_COLUMNS", resourceCulture);
        internal static string OCR_GENERATED_TEXT => ResourceManager.GetString("OCR_GENERATED_TEXT", resourceCulture);
        internal static string OCR_TAGGED_CORRECTLY => ResourceManager.GetString("OCR_TAGGED_CORRECTLY", resourceCulture);
        internal static string OTHER_ANNOTATION_CREATE_ANNOT => ResourceManager.GetString("OTHER_ANNOTATION_CREATE_ANNOT", resourceCulture);
        internal static string OTHER_ANNOTATION_TO_ANNOT => ResourceManager.GetString("OTHER_ANNOTATION_TO_ANNOT", resourceCulture);
        internal static string PAGE_TAB_ORDER_DESC => ResourceManager.GetString("PAGE_TAB_ORDER_DESC", resourceCulture);
        internal static string PDF_UA_IDENTIFIER_DESC => ResourceManager.GetString("PDF_UA_IDENTIFIER_DESC", resourceCulture);
        internal static string PRESENTATION_TABLE => ResourceManager.GetString("PRESENTATION_TABLE", resourceCulture);
        internal static string PRESENTATION_TABLE_LINEARIZE_HORIZONTALLY => ResourceManager.GetString("PRESENTATION_TABLE_LINEARIZE_HORIZONTALLY", resourceCulture);
        internal static string PRESENTATION_TABLE_LINEARIZE_VERTICALLY => ResourceManager.GetString("PRESENTATION_TABLE_LINEARIZE_VERTICALLY", resourceCulture);
        internal static string PROVIDE_ACTUAL_TEXT => ResourceManager.GetString("PROVIDE_ACTUAL_TEXT", resourceCulture);
        internal static string PROVIDE_ALT_ACTUAL_EXPANSION_DESC => ResourceManager.GetString("PROVIDE_ALT_ACTUAL_EXPANSION_DESC", resourceCulture);
        internal static string PROVIDE_ALT_ANNOTATION_PARENT => ResourceManager.GetString("PROVIDE_ALT_ANNOTATION_PARENT", resourceCulture);
        internal static string PROVIDE_ALT_TEXT => ResourceManager.GetString("PROVIDE_ALT_TEXT", resourceCulture);
        internal static string PROVIDE_BOOKMARK_DESTINATION => ResourceManager.GetString("PROVIDE_BOOKMARK_DESTINATION", resourceCulture);
        internal static string PROVIDE_COLUMN_AND_ROW_HEADERS => ResourceManager.GetString("PROVIDE_COLUMN_AND_ROW_HEADERS", resourceCulture);
        internal static string PROVIDE_COLUMN_HEADERS => ResourceManager.GetString("PROVIDE_COLUMN_HEADERS", resourceCulture);
        internal static string PROVIDE_CONTENTS => ResourceManager.GetString("PROVIDE_CONTENTS", resourceCulture);
        internal static string PROVIDE_DESCRIPTION => ResourceManager.GetString("PROVIDE_DESCRIPTION", resourceCulture);
        internal static string PROVIDE_DOCUMENT_AUTHOR => ResourceManager.GetString("PROVIDE_DOCUMENT_AUTHOR", resourceCulture);
        internal static string PROVIDE_DOCUMENT_KEYWORDS => ResourceManager.GetString("PROVIDE_DOCUMENT_KEYWORDS", resourceCulture);
        internal static string PROVIDE_DOCUMENT_LANGUAGE => ResourceManager.GetString("PROVIDE_DOCUMENT_LANGUAGE", resourceCulture);
        internal static string PROVIDE_DOCUMENT_SUBJECT => ResourceManager.GetString("PROVIDE_DOCUMENT_SUBJECT", resourceCulture);
        internal static string PROVIDE_DOCUMENT_TITLE => ResourceManager.GetString("PROVIDE_DOCUMENT_TITLE", resourceCulture);
        internal static string PROVIDE_EXPANSION_TEXT => ResourceManager.GetString("PROVIDE_EXPANSION_TEXT", resourceCulture);
        internal static string PROVIDE_ID_FOR_TAG => ResourceManager.GetString("PROVIDE_ID_FOR_TAG", resourceCulture);
        internal static string PROVIDE_LINK_DESTINATION => ResourceManager.GetString("PROVIDE_LINK_DESTINATION", resourceCulture);
        internal static string PROVIDE_LISTNUMBERING => ResourceManager.GetString("PROVIDE_LISTNUMBERING", resourceCulture);
        internal static string PROVIDE_NAME_FOR_OC => ResourceManager.GetString("PROVIDE_NAME_FOR_OC", resourceCulture);
        internal static string PROVIDE_PRINTFIELD => ResourceManager.GetString("PROVIDE_PRINTFIELD", resourceCulture);
        internal static string PROVIDE_ROW_HEADERS => ResourceManager.GetString("PROVIDE_ROW_HEADERS", resourceCulture);
        internal static string PROVIDE_SCOPE => ResourceManager.GetString("PROVIDE_SCOPE", resourceCulture);
        internal static string PROVIDE_SUMMARY => ResourceManager.GetString("PROVIDE_SUMMARY", resourceCulture);
        internal static string PROVIDE_TAG_LANGUAGE => ResourceManager.GetString("PROVIDE_TAG_LANGUAGE", resourceCulture);
        internal static string PROVIDE_TAG_PARENT_OF_TEXTRUN_LANGUAGE => ResourceManager.GetString("PROVIDE_TAG_PARENT_OF_TEXTRUN_LANGUAGE", resourceCulture);
        internal static string PROVIDE_TEXTRUN_LANGUAGE => ResourceManager.GetString("PROVIDE_TEXTRUN_LANGUAGE", resourceCulture);
        internal static string PROVIDE_TOOLTIP => ResourceManager.GetString("PROVIDE_TOOLTIP", resourceCulture);
        internal static string REARRANGE_ARTICLE_THREADS => ResourceManager.GetString("REARRANGE_ARTICLE_THREADS", resourceCulture);
        internal static string REGENERATE_BOOKMARS => ResourceManager.GetString("REGENERATE_BOOKMARS", resourceCulture);
        internal static string REGENERATE_LIST => ResourceManager.GetString("REGENERATE_LIST", resourceCulture);
        internal static string REMOVE_ALT_TEXT => ResourceManager.GetString("REMOVE_ALT_TEXT", resourceCulture);
        internal static string REMOVE_ASKEY_FROM_OCCONFIG => ResourceManager.GetString("REMOVE_ASKEY_FROM_OCCONFIG", resourceCulture);
        internal static string REMOVE_BBOX => ResourceManager.GetString("REMOVE_BBOX", resourceCulture);
        internal static string REMOVE_INVALID_LINKED_HEADERS => ResourceManager.GetString("REMOVE_INVALID_LINKED_HEADERS", resourceCulture);
        internal static string REMOVE_ROLEMAP_ENTRY => ResourceManager.GetString("REMOVE_ROLEMAP_ENTRY", resourceCulture);
        internal static string REMOVE_ROLE_MAPS => ResourceManager.GetString("REMOVE_ROLE_MAPS", resourceCulture);
        internal static string ROLE => ResourceManager.GetString("ROLE", resourceCulture);
        internal static string ROW_COLUMN_HEADERS => ResourceManager.GetString("ROW_COLUMN_HEADERS", resourceCulture);
        internal static string ROW_COLUMN_HEADERS_DESC => ResourceManager.GetString("ROW_COLUMN_HEADERS_DESC", resourceCulture);
        internal static string SCOPE => ResourceManager.GetString("SCOPE", resourceCulture);
        internal static string SEMANTIC_VALUE_FIGURE => ResourceManager.GetString("SEMANTIC_VALUE_FIGURE", resourceCulture);
        internal static string SET_PLACEMENT_TO_CORRECT_VALUE => ResourceManager.GetString("SET_PLACEMENT_TO_CORRECT_VALUE", resourceCulture);
        internal static string SHOW_ROLEMAP_EDITOR => ResourceManager.GetString("SHOW_ROLEMAP_EDITOR", resourceCulture);
        internal static string SHOW_TABLE_EDITOR => ResourceManager.GetString("SHOW_TABLE_EDITOR", resourceCulture);
        internal static string SKIP_EMPTY_CELLS_CLEANUP => ResourceManager.GetString("SKIP_EMPTY_CELLS_CLEANUP", resourceCulture);
        internal static string SUMMARY => ResourceManager.GetString("SUMMARY", resourceCulture);
        internal static string SUSPECTS_DESC => ResourceManager.GetString("SUSPECTS_DESC", resourceCulture);
        internal static string TAG_TYPE => ResourceManager.GetString("TAG_TYPE", resourceCulture);
        internal static string TEXT_INCORRECT_FORMATTED => ResourceManager.GetString("TEXT_INCORRECT_FORMATTED", resourceCulture);
        internal static string TEXT_INCORRECT_FORMATTED_REPLACE => ResourceManager.GetString("TEXT_INCORRECT_FORMATTED_REPLACE", resourceCulture);
        internal static string TOOLTIP => ResourceManager.GetString("TOOLTIP", resourceCulture);
        internal static string UNTAG_ELEMENT => ResourceManager.GetString("UNTAG_ELEMENT", resourceCulture);
        internal static string UNTAG_LINK_AND_TAG_IN_PLACE => ResourceManager.GetString("UNTAG_LINK_AND_TAG_IN_PLACE", resourceCulture);
        internal static string URL_DESTINATION => ResourceManager.GetString("URL_DESTINATION", resourceCulture);
        internal static string VIEWER_PREFERENCES_DESC => ResourceManager.GetString("VIEWER_PREFERENCES_DESC", resourceCulture);
    }
}
