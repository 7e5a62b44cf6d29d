namespace Validation.Properties
{
    public partial class Resources
    {
        public static string SEMANTIC_NONE_TAG_FAILED
        {
            get { return ResourceManager.GetString("SEMANTIC_NONE_TAG_FAILED", resourceCulture); }
        }

        public static string SEMANTIC_TAGS_FAILED
        {
            get { return ResourceManager.GetString("SEMANTIC_TAGS_FAILED", resourceCulture); }
        }

        public static string SEMANTIC_TAGS_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("SEMANTIC_TAGS_NOT_APPLICABLE", resourceCulture); }
        }

        public static string SEMANTIC_TAGS_PASSED
        {
            get { return ResourceManager.GetString("SEMANTIC_TAGS_PASSED", resourceCulture); }
        }

        public static string SEMANTIC_VALUE_FIGURE_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("SEMANTIC_VALUE_FIGURE_NOT_APPLICABLE", resourceCulture); }
        }

        public static string SEMANTIC_VALUE_FIGURE_PASSED
        {
            get { return ResourceManager.GetString("SEMANTIC_VALUE_FIGURE_PASSED", resourceCulture); }
        }

        public static string SERIAL
        {
            get { return ResourceManager.GetString("SERIAL", resourceCulture); }
        }

        public static string SKIPPED
        {
            get { return ResourceManager.GetString("SKIPPED", resourceCulture); }
        }

        public static string STANDARD_NAME
        {
            get { return ResourceManager.GetString("STANDARD_NAME", resourceCulture); }
        }

        public static string Status_Message_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("Status_Message_NOT_APPLICABLE", resourceCulture); }
        }

        public static string STATUS_NOTE_NO_ID
        {
            get { return ResourceManager.GetString("STATUS_NOTE_NO_ID", resourceCulture); }
        }

        public static string STATUS_REASON
        {
            get { return ResourceManager.GetString("STATUS_REASON", resourceCulture); }
        }

        public static string STATUS_SET_BY_PROPERTY
        {
            get { return ResourceManager.GetString("STATUS_SET_BY_PROPERTY", resourceCulture); }
        }

        public static string STATUS_WHEN_ALT_NO_CONTENT
        {
            get { return ResourceManager.GetString("STATUS_WHEN_ALT_NO_CONTENT", resourceCulture); }
        }

        public static string STATUS_WHEN_EMPTY_CELL
        {
            get { return ResourceManager.GetString("STATUS_WHEN_EMPTY_CELL", resourceCulture); }
        }

        public static string STATUS_WHEN_EMPTY_TAG
        {
            get { return ResourceManager.GetString("STATUS_WHEN_EMPTY_TAG", resourceCulture); }
        }

        public static string STRUCTURAL
        {
            get { return ResourceManager.GetString("STRUCTURAL", resourceCulture); }
        }

        public static string STRUCTURAL_CATEGORY
        {
            get { return ResourceManager.GetString("STRUCTURAL_CATEGORY", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_DOCUMENT
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_DOCUMENT", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_DOCUMENT_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_DOCUMENT_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_DOCUMENT_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_DOCUMENT_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_HEADINGS
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_HEADINGS", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_HEADINGS_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_HEADINGS_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_HEADINGS_TEST_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_HEADINGS_TEST_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_LABEL_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_LABEL_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_LABEL_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_LABEL_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_LBODY
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_LBODY", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_LBODY_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_LBODY_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_LBODY_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_LBODY_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_LIST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_LIST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_LIST_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_LIST_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_LIST_ITEM
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_LIST_ITEM", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_LIST_ITEM_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_LIST_ITEM_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_LIST_ITEM_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_LIST_ITEM_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_LIST_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_LIST_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_RP_RB_RT
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_RP_RB_RT", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_RUBY
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_RUBY", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_RUBY_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_RUBY_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_RUBY_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_RUBY_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TABLE
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TABLE", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TABLE_CELL
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TABLE_CELL", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TABLE_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TABLE_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TABLE_ROW
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TABLE_ROW", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TABLE_ROW_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TABLE_ROW_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TABLE_ROW_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TABLE_ROW_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TABLE_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TABLE_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TOC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TOC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TOC_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TOC_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TOC_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TOC_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TOCI
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TOCI", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TOCI_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TOCI_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_TOCI_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_TOCI_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WARICHU
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WARICHU", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WARICHU_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WARICHU_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WARICHU_TEST_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WARICHU_TEST_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WARNINGS
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WARNINGS", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WARNINGS_ALT_NO_CONTENT
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WARNINGS_ALT_NO_CONTENT", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WARNINGS_ALT_NO_CONTENT_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WARNINGS_ALT_NO_CONTENT_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WARNINGS_EMPTY_SEMANTIC_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WARNINGS_EMPTY_SEMANTIC_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WARNINGS_EMPTY_TAGS
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WARNINGS_EMPTY_TAGS", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WARNINGS_EMPTY_TAGS_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WARNINGS_EMPTY_TAGS_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WARNINGS_SEMANTIC_TAGS
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WARNINGS_SEMANTIC_TAGS", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WP_WT
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WP_WT", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WP_WT_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WP_WT_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_CHECKPOINT_WP_WT_TEST_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_CHECKPOINT_WP_WT_TEST_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_FORM_ANNOTATIONS_CHECKPOINT
        {
            get { return ResourceManager.GetString("STRUCTURAL_FORM_ANNOTATIONS_CHECKPOINT", resourceCulture); }
        }

        public static string STRUCTURAL_FORM_ANNOTATIONS_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_FORM_ANNOTATIONS_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_FORM_ANNOTATIONS_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_FORM_ANNOTATIONS_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_LINK_ANNOTATIONS_CHECKPOINT
        {
            get { return ResourceManager.GetString("STRUCTURAL_LINK_ANNOTATIONS_CHECKPOINT", resourceCulture); }
        }

        public static string STRUCTURAL_LINK_ANNOTATIONS_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_LINK_ANNOTATIONS_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_LINK_ANNOTATIONS_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_LINK_ANNOTATIONS_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_LINK_CHECKPOINT
        {
            get { return ResourceManager.GetString("STRUCTURAL_LINK_CHECKPOINT", resourceCulture); }
        }

        public static string STRUCTURAL_LINK_DESTINATION_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_LINK_DESTINATION_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_LINK_DESTINATION_TEST_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_LINK_DESTINATION_TEST_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_LINK_FAILED
        {
            get { return ResourceManager.GetString("STRUCTURAL_LINK_FAILED", resourceCulture); }
        }

        public static string STRUCTURAL_LINK_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_LINK_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_LINK_TEST_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_LINK_TEST_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_OTHER_ANNOTATIONS_CHECKPOINT
        {
            get { return ResourceManager.GetString("STRUCTURAL_OTHER_ANNOTATIONS_CHECKPOINT", resourceCulture); }
        }

        public static string STRUCTURAL_OTHER_ANNOTATIONS_TEST
        {
            get { return ResourceManager.GetString("STRUCTURAL_OTHER_ANNOTATIONS_TEST", resourceCulture); }
        }

        public static string STRUCTURAL_OTHER_ANNOTATIONS_TEST_DESC
        {
            get { return ResourceManager.GetString("STRUCTURAL_OTHER_ANNOTATIONS_TEST_DESC", resourceCulture); }
        }

        public static string STRUCTURAL_STANDARD
        {
            get { return ResourceManager.GetString("STRUCTURAL_STANDARD", resourceCulture); }
        }

        public static string SUSPECTS_PASSED
        {
            get { return ResourceManager.GetString("SUSPECTS_PASSED", resourceCulture); }
        }

        public static string TAB_ORDER_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("TAB_ORDER_NOT_APPLICABLE", resourceCulture); }
        }

        public static string TAB_ORDER_PASSED
        {
            get { return ResourceManager.GetString("TAB_ORDER_PASSED", resourceCulture); }
        }

        public static string TABLE_CELL_INVALID_LINKED_HEADERS
        {
            get { return ResourceManager.GetString("TABLE_CELL_INVALID_LINKED_HEADERS", resourceCulture); }
        }

        public static string TABLE_CELL_NO_LINKED_HEADERS
        {
            get { return ResourceManager.GetString("TABLE_CELL_NO_LINKED_HEADERS", resourceCulture); }
        }

        public static string TABLE_CELL_STRUCTURAL_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("TABLE_CELL_STRUCTURAL_NOT_APPLICABLE", resourceCulture); }
        }

        public static string TABLE_CELL_STRUCTURAL_PASSED
        {
            get { return ResourceManager.GetString("TABLE_CELL_STRUCTURAL_PASSED", resourceCulture); }
        }

        public static string TABLE_ROW_STRUCTURAL_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("TABLE_ROW_STRUCTURAL_NOT_APPLICABLE", resourceCulture); }
        }

        public static string TABLE_ROW_STRUCTURAL_PASSED
        {
            get { return ResourceManager.GetString("TABLE_ROW_STRUCTURAL_PASSED", resourceCulture); }
        }

        public static string TABLE_STRUCTURAL_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("TABLE_STRUCTURAL_NOT_APPLICABLE", resourceCulture); }
        }

        public static string TABLE_STRUCTURAL_PASSED
        {
            get { return ResourceManager.GetString("TABLE_STRUCTURAL_PASSED", resourceCulture); }
        }

        public static string TEST
        {
            get { return ResourceManager.GetString("TEST", resourceCulture); }
        }

        public static string TEST_NAME
        {
            get { return ResourceManager.GetString("TEST_NAME", resourceCulture); }
        }

        public static string TEST_STATUS
        {
            get { return ResourceManager.GetString("TEST_STATUS", resourceCulture); }
        }

        public static string TextSpacing_Passed
        {
            get { return ResourceManager.GetString("TextSpacing_Passed", resourceCulture); }
        }

        public static string THEAD_FOOT_BODY_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("THEAD_FOOT_BODY_NOT_APPLICABLE", resourceCulture); }
        }

        public static string THEAD_FOOT_BODY_PASSED
        {
            get { return ResourceManager.GetString("THEAD_FOOT_BODY_PASSED", resourceCulture); }
        }

        public static string TIMED_RESPONSE_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("TIMED_RESPONSE_NOT_APPLICABLE", resourceCulture); }
        }

        public static string TIMED_RESPONSE_PASSED
        {
            get { return ResourceManager.GetString("TIMED_RESPONSE_PASSED", resourceCulture); }
        }

        public static string TIMED_RESPONSE_USER_VERIFY
        {
            get { return ResourceManager.GetString("TIMED_RESPONSE_USER_VERIFY", resourceCulture); }
        }

        public static string TO_UNICODE_ENTRY_FAILED
        {
            get { return ResourceManager.GetString("TO_UNICODE_ENTRY_FAILED", resourceCulture); }
        }

        public static string TOC_STRUCTURAL_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("TOC_STRUCTURAL_NOT_APPLICABLE", resourceCulture); }
        }

        public static string TOC_STRUCTURAL_PASSED
        {
            get { return ResourceManager.GetString("TOC_STRUCTURAL_PASSED", resourceCulture); }
        }

        public static string TOCI_STRUCTURAL_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("TOCI_STRUCTURAL_NOT_APPLICABLE", resourceCulture); }
        }

        public static string TOCI_STRUCTURAL_PASSED
        {
            get { return ResourceManager.GetString("TOCI_STRUCTURAL_PASSED", resourceCulture); }
        }

        public static string TOUNICODE_ENTRY_PASSED
        {
            get { return ResourceManager.GetString("TOUNICODE_ENTRY_PASSED", resourceCulture); }
        }

        public static string TRAPNET_PASSED
        {
            get { return ResourceManager.GetString("TRAPNET_PASSED", resourceCulture); }
        }

        public static string TREAT_APPLETS_AND_PLUGINS_AS
        {
            get { return ResourceManager.GetString("TREAT_APPLETS_AND_PLUGINS_AS", resourceCulture); }
        }

        public static string TREAT_CELLS_MULTI_PAGE_AS
        {
            get { return ResourceManager.GetString("TREAT_CELLS_MULTI_PAGE_AS", resourceCulture); }
        }

        public static string TREAT_EMPTY_CELLS_AS
        {
            get { return ResourceManager.GetString("TREAT_EMPTY_CELLS_AS", resourceCulture); }
        }

        public static string TREAT_FLICKER_FOUND_ELEMENTS_AS
        {
            get { return ResourceManager.GetString("TREAT_FLICKER_FOUND_ELEMENTS_AS", resourceCulture); }
        }

        public static string TREAT_LISTS_WITH_NO_NESTED_LISTS_AS
        {
            get { return ResourceManager.GetString("TREAT_LISTS_WITH_NO_NESTED_LISTS_AS", resourceCulture); }
        }

        public static string TREAT_MISSING_CAPTIONS_AS
        {
            get { return ResourceManager.GetString("TREAT_MISSING_CAPTIONS_AS", resourceCulture); }
        }

        public static string TREAT_MISSING_PROPERTIES_FOR_STANDARD_FONTS_AS
        {
            get { return ResourceManager.GetString("TREAT_MISSING_PROPERTIES_FOR_STANDARD_FONTS_AS", resourceCulture); }
        }

        public static string TREAT_MISSING_SCOPE_AS
        {
            get { return ResourceManager.GetString("TREAT_MISSING_SCOPE_AS", resourceCulture); }
        }

        public static string TREAT_MISSING_SUMMARY_AS
        {
            get { return ResourceManager.GetString("TREAT_MISSING_SUMMARY_AS", resourceCulture); }
        }

        public static string TREAT_MISSING_WORDS_AS
        {
            get { return ResourceManager.GetString("TREAT_MISSING_WORDS_AS", resourceCulture); }
        }

        public static string TREAT_RICHMEDIA_AND_FILEATTACHMENT_AS
        {
            get { return ResourceManager.GetString("TREAT_RICHMEDIA_AND_FILEATTACHMENT_AS", resourceCulture); }
        }

        public static string UNICODE_MAPPING_FAILED
        {
            get { return ResourceManager.GetString("UNICODE_MAPPING_FAILED", resourceCulture); }
        }

        public static string UNICODE_MAPPING_PASSED
        {
            get { return ResourceManager.GetString("UNICODE_MAPPING_PASSED", resourceCulture); }
        }

        public static string UNKNOWN_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("UNKNOWN_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE", resourceCulture); }
        }

        public static string UNKNOWN_ANNOTATIONS_STRUCTURAL_PASSED
        {
            get { return ResourceManager.GetString("UNKNOWN_ANNOTATIONS_STRUCTURAL_PASSED", resourceCulture); }
        }

        public static string UNNUMBERED_HEADINGS_FAILED
        {
            get { return ResourceManager.GetString("UNNUMBERED_HEADINGS_FAILED", resourceCulture); }
        }

        public static string UNNUMBERED_HEADINGS_NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("UNNUMBERED_HEADINGS_NOT_APPLICABLE", resourceCulture); }
        }

        public static string UNNUMBERED_HEADINGS_PASSED
        {
            get { return ResourceManager.GetString("UNNUMBERED_HEADINGS_PASSED", resourceCulture); }
        }

        public static string UNTAGGED_PAGE_CONTENT_PASSED
        {
            get { return ResourceManager.GetString("UNTAGGED_PAGE_CONTENT_PASSED", resourceCulture); }
        }

        public static string USE_HEAD_FIRST
        {
            get { return ResourceManager.GetString("USE_HEAD_FIRST", resourceCulture); }
        }

        public static string USER_INTERFACE_COMPONENTS__NOT_APPLICABLE
        {
            get { return ResourceManager.GetString("USER_INTERFACE_COMPONENTS__NOT_APPLICABLE", resourceCulture); }
        }

        public static string USER_INTERFACE_COMPONENTS_FAILED
        {
            get { return ResourceManager.GetString("USER_INTERFACE_COMPONENTS_FAILED", resourceCulture); }
        }

        public static string USER_INTERFACE_COMPONENTS_PASSED
        {
            get { return ResourceManager.GetString("USER_INTERFACE_COMPONENTS_PASSED", resourceCulture); }
        }

        public static string USER_VERIFICATION
        {
            get { return ResourceManager.GetString("USER_VERIFICATION", resourceCulture); }
        }

        public static string USER_VERIFY_7_LEVEL
        {
            get { return ResourceManager.GetString("USER_VERIFY_7_LEVEL", resourceCulture); }
        }

        public static string USER_VERIFY_ALT_ACTUAL_VALUE
        {
            get { return ResourceManager.GetString("USER_VERIFY_ALT_ACTUAL_VALUE", resourceCulture); }
        }

        public static string USER_VERIFY_ALTERNATE_TEXT_ONLY
        {
            get { return ResourceManager.GetString("USER_VERIFY_ALTERNATE_TEXT_ONLY", resourceCulture); }
        }

        public static string USER_VERIFY_ALTORACTUAL_VALUE
        {
            get { return ResourceManager.GetString("USER_VERIFY_ALTORACTUAL_VALUE", resourceCulture); }
        }

        public static string USER_VERIFY_ANNOTATION_READING_ORDER
        {
            get { return ResourceManager.GetString("USER_VERIFY_ANNOTATION_READING_ORDER", resourceCulture); }
        }

        public static string USER_VERIFY_ANNOTATION_VISUAL_FORMATTING
        {
            get { return ResourceManager.GetString("USER_VERIFY_ANNOTATION_VISUAL_FORMATTING", resourceCulture); }
        }

        public static string USER_VERIFY_ARABIC_NUMERAL
        {
            get { return ResourceManager.GetString("USER_VERIFY_ARABIC_NUMERAL", resourceCulture); }
        }

        public static string USER_VERIFY_ARTICLE_THREADS
        {
            get { return ResourceManager.GetString("USER_VERIFY_ARTICLE_THREADS", resourceCulture); }
        }

        public static string USER_VERIFY_COLUMN_HEADERS
        {
            get { return ResourceManager.GetString("USER_VERIFY_COLUMN_HEADERS", resourceCulture); }
        }

        public static string USER_VERIFY_CORRECT_READING_ORDER
        {
            get { return ResourceManager.GetString("USER_VERIFY_CORRECT_READING_ORDER", resourceCulture); }
        }

        public static string USER_VERIFY_CRISP_GRAPHICS
        {
            get { return ResourceManager.GetString("USER_VERIFY_CRISP_GRAPHICS", resourceCulture); }
        }

        public static string USER_VERIFY_FIGURE_WITHOUT_CAPTION
        {
            get { return ResourceManager.GetString("USER_VERIFY_FIGURE_WITHOUT_CAPTION", resourceCulture); }
        }

        public static string USER_VERIFY_FORM_FIELD_WITHOUT_TU_PARENT_WITOUT_ALT
        {
            get { return ResourceManager.GetString("USER_VERIFY_FORM_FIELD_WITHOUT_TU_PARENT_WITOUT_ALT", resourceCulture); }
        }

        public static string USER_VERIFY_GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION
        {
            get { return ResourceManager.GetString("USER_VERIFY_GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION", resourceCulture); }
        }

        public static string USER_VERIFY_LINK_SERVER_SIDE_IMAGE_MAPS
        {
            get { return ResourceManager.GetString("USER_VERIFY_LINK_SERVER_SIDE_IMAGE_MAPS", resourceCulture); }
        }
    }
}
