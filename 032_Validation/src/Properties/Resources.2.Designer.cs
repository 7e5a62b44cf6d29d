namespace Validation.Properties
{
    public partial class Resources
    {
        public static string FORM_LABEL_VALIDATION_NOT_APPLICABLE
        {
            get
            {
                return ResourceManager.GetString("FORM_LABEL_VALIDATION_NOT_APPLICABLE", resourceCulture);
            }
        }

        public static string FORM_LABEL_VALIDATION_PASSED
        {
            get
            {
                return ResourceManager.GetString("FORM_LABEL_VALIDATION_PASSED", resourceCulture);
            }
        }

        public static string FORM_LABEL_VALIDATION_USER_VERIFY
        {
            get
            {
                return ResourceManager.GetString("FORM_LABEL_VALIDATION_USER_VERIFY", resourceCulture);
            }
        }

        public static string FORM_VALIDATION_NOT_APPLICABLE
        {
            get
            {
                return ResourceManager.GetString("FORM_VALIDATION_NOT_APPLICABLE", resourceCulture);
            }
        }

        public static string FORM_VALIDATION_PASSED
        {
            get
            {
                return ResourceManager.GetString("FORM_VALIDATION_PASSED", resourceCulture);
            }
        }

        public static string FORM_VALIDATION_USER_VERIFY
        {
            get
            {
                return ResourceManager.GetString("FORM_VALIDATION_USER_VERIFY", resourceCulture);
            }
        }

        public static string FormAnnotNotInFormTag
        {
            get
            {
                return ResourceManager.GetString("FormAnnotNotInFormTag", resourceCulture);
            }
        }

        public static string FORMULA_ALT_NOT_APPLICABLE
        {
            get
            {
                return ResourceManager.GetString("FORMULA_ALT_NOT_APPLICABLE", resourceCulture);
            }
        }

        public static string FORMULA_ALT_PASSED
        {
            get
            {
                return ResourceManager.GetString("FORMULA_ALT_PASSED", resourceCulture);
            }
        }

        public static string FORMULA_TAG_NOT_APPLICABLE
        {
            get
            {
                return ResourceManager.GetString("FORMULA_TAG_NOT_APPLICABLE", resourceCulture);
            }
        }

        public static string FORMULA_TAG_PASSED
        {
            get
            {
                return ResourceManager.GetString("FORMULA_TAG_PASSED", resourceCulture);
            }
        }

        public static string FormUntagged
        {
            get
            {
                return ResourceManager.GetString("FormUntagged", resourceCulture);
            }
        }

        public static string GENERATE_DETAILED_LOGS
        {
            get
            {
                return ResourceManager.GetString("GENERATE_DETAILED_LOGS", resourceCulture);
            }
        }

        public static string GENERATE_DETAILED_UNTAGGED_LOG
        {
            get
            {
                return ResourceManager.GetString("GENERATE_DETAILED_UNTAGGED_LOG", resourceCulture);
            }
        }

        public static string GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION_NOT_APPLICABLE
        {
            get
            {
                return ResourceManager.GetString("GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION_NOT_APPLICABLE", resourceCulture);
            }
        }

        public static string GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION_PASSED
        {
            get
            {
                return ResourceManager.GetString("GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION_PASSED", resourceCulture);
            }
        }

        public static string OBNERIA
        {
            get
            {
                return ResourceManager.GetString("OBNERIA", resourceCulture);
            }
        }

        public static string OBNERIA_1_1_SPECIAL_CHAR_FILE_NAME
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_1_SPECIAL_CHAR_FILE_NAME", resourceCulture);
            }
        }

        public static string OBNERIA_1_1_SPECIAL_CHAR_FILE_NAME_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_1_SPECIAL_CHAR_FILE_NAME_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_1_12_ALTERNATE_FORMAT
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_12_ALTERNATE_FORMAT", resourceCulture);
            }
        }

        public static string OBNERIA_1_12_ALTERNATE_FORMAT_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_12_ALTERNATE_FORMAT_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_1_13_COLOR_CONTRAST
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_13_COLOR_CONTRAST", resourceCulture);
            }
        }

        public static string OBNERIA_1_13_COLOR_CONTRAST_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_13_COLOR_CONTRAST_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_1_14_PRINT_PREVIEW
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_14_PRINT_PREVIEW", resourceCulture);
            }
        }

        public static string OBNERIA_1_14_PRINT_PREVIEW_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_14_PRINT_PREVIEW_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_1_2_MEANINGFUL_FILE_NAME
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_2_MEANINGFUL_FILE_NAME", resourceCulture);
            }
        }

        public static string OBNERIA_1_2_MEANINGFUL_FILE_NAME_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_2_MEANINGFUL_FILE_NAME_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_1_3_METADATA_TEST
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_3_METADATA_TEST", resourceCulture);
            }
        }

        public static string OBNERIA_1_4_RECOMMENDED_FONTS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_4_RECOMMENDED_FONTS", resourceCulture);
            }
        }

        public static string OBNERIA_1_4_RECOMMENDED_FONTS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_4_RECOMMENDED_FONTS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_1_5_TRACK_CHANGES
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_5_TRACK_CHANGES", resourceCulture);
            }
        }

        public static string OBNERIA_1_5_TRACK_CHANGES_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_5_TRACK_CHANGES_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_1_6_COMMENTS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_6_COMMENTS", resourceCulture);
            }
        }

        public static string OBNERIA_1_6_COMMENTS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_6_COMMENTS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_1_7_FLASHING_FLICKERING
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_7_FLASHING_FLICKERING", resourceCulture);
            }
        }

        public static string OBNERIA_1_7_FLASHING_FLICKERING_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_7_FLASHING_FLICKERING_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_1_8_DESCRIPTIVE_HYPERLINKS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_8_DESCRIPTIVE_HYPERLINKS", resourceCulture);
            }
        }

        public static string OBNERIA_1_8_DESCRIPTIVE_HYPERLINKS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_8_DESCRIPTIVE_HYPERLINKS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_1_MASTER_REQUIREMENTS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_1_MASTER_REQUIREMENTS", resourceCulture);
            }
        }

        public static string OBNERIA_2_1_SCANNED_IMAGES
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_1_SCANNED_IMAGES", resourceCulture);
            }
        }

        public static string OBNERIA_2_1_SCANNED_IMAGES_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_1_SCANNED_IMAGES_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_2_2_LOGICAL_BOOKMARKS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_2_LOGICAL_BOOKMARKS", resourceCulture);
            }
        }

        public static string OBNERIA_2_2_LOGICAL_BOOKMARKS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_2_LOGICAL_BOOKMARKS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_2_3_DECORATIVE_IMAGES
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_3_DECORATIVE_IMAGES", resourceCulture);
            }
        }

        public static string OBNERIA_2_3_DECORATIVE_IMAGES_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_3_DECORATIVE_IMAGES_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_2_4_SCANNED_SIGNATURES
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_4_SCANNED_SIGNATURES", resourceCulture);
            }
        }

        public static string OBNERIA_2_4_SCANNED_SIGNATURES_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_4_SCANNED_SIGNATURES_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_2_5_AUTOMATED_CHECKER
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_5_AUTOMATED_CHECKER", resourceCulture);
            }
        }

        public static string OBNERIA_2_5_AUTOMATED_CHECKER_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_5_AUTOMATED_CHECKER_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_2_6_LAYOUT_TABLES
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_6_LAYOUT_TABLES", resourceCulture);
            }
        }

        public static string OBNERIA_2_6_LAYOUT_TABLES_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_6_LAYOUT_TABLES_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_2_7_CRISP_GRAPHICS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_7_CRISP_GRAPHICS", resourceCulture);
            }
        }

        public static string OBNERIA_2_7_CRISP_GRAPHICS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_7_CRISP_GRAPHICS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_2_8_TOC_FUNCTIONING
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_8_TOC_FUNCTIONING", resourceCulture);
            }
        }

        public static string OBNERIA_2_8_TOC_FUNCTIONING_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_8_TOC_FUNCTIONING_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_2_LAYOUT_FORMATTING
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2_LAYOUT_FORMATTING", resourceCulture);
            }
        }

        public static string OBNERIA_2018
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_2018", resourceCulture);
            }
        }

        public static string OBNERIA_3_1_TAGS_ADDED
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_1_TAGS_ADDED", resourceCulture);
            }
        }

        public static string OBNERIA_3_1_TAGS_ADDED_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_1_TAGS_ADDED_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_3_2_TAG_ORDER
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_2_TAG_ORDER", resourceCulture);
            }
        }

        public static string OBNERIA_3_2_TAG_ORDER_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_2_TAG_ORDER_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_3_3_STYLES_USED
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_3_STYLES_USED", resourceCulture);
            }
        }

        public static string OBNERIA_3_3_STYLES_USED_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_3_STYLES_USED_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_3_4_HEADING_LEVELS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_4_HEADING_LEVELS", resourceCulture);
            }
        }

        public static string OBNERIA_3_4_HEADING_LEVELS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_4_HEADING_LEVELS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_3_5_CUSTOM_TAGS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_5_CUSTOM_TAGS", resourceCulture);
            }
        }

        public static string OBNERIA_3_5_CUSTOM_TAGS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_5_CUSTOM_TAGS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_3_6_MULTICOLUMN
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_6_MULTICOLUMN", resourceCulture);
            }
        }

        public static string OBNERIA_3_6_MULTICOLUMN_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_6_MULTICOLUMN_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_3_7_REFERENCES_NOTES
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_7_REFERENCES_NOTES", resourceCulture);
            }
        }

        public static string OBNERIA_3_7_REFERENCES_NOTES_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_7_REFERENCES_NOTES_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_3_TAGGING_ACCESSIBILITY_READING
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_3_TAGGING_ACCESSIBILITY_READING", resourceCulture);
            }
        }

        public static string OBNERIA_4_1_WATERMARKS_BACKGROUND_IMAGES
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_4_1_WATERMARKS_BACKGROUND_IMAGES", resourceCulture);
            }
        }

        public static string OBNERIA_4_1_WATERMARKS_BACKGROUND_IMAGES_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_4_1_WATERMARKS_BACKGROUND_IMAGES_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_4_2_GROUPED_IMAGES
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_4_2_GROUPED_IMAGES", resourceCulture);
            }
        }

        public static string OBNERIA_4_2_GROUPED_IMAGES_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_4_2_GROUPED_IMAGES_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_4_4_ALT_TEXT
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_4_4_ALT_TEXT", resourceCulture);
            }
        }

        public static string OBNERIA_4_4_ALT_TEXT_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_4_4_ALT_TEXT_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_4_5_FIGURE_CAPTIONS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_4_5_FIGURE_CAPTIONS", resourceCulture);
            }
        }

        public static string OBNERIA_4_5_FIGURE_CAPTIONS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_4_5_FIGURE_CAPTIONS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_4_IMAGES_REQUIREMENTS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_4_IMAGES_REQUIREMENTS", resourceCulture);
            }
        }

        public static string OBNERIA_5_1_LIST
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_1_LIST", resourceCulture);
            }
        }

        public static string OBNERIA_5_1_LIST_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_1_LIST_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_5_10_HEADER_IDS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_10_HEADER_IDS", resourceCulture);
            }
        }

        public static string OBNERIA_5_10_HEADER_IDS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_10_HEADER_IDS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_5_11_TABLE_LABELS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_11_TABLE_LABELS", resourceCulture);
            }
        }

        public static string OBNERIA_5_11_TABLE_LABELS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_11_TABLE_LABELS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_5_2_TABULAR_APPEARANCE
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_2_TABULAR_APPEARANCE", resourceCulture);
            }
        }

        public static string OBNERIA_5_2_TABULAR_APPEARANCE_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_2_TABULAR_APPEARANCE_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_5_3_BLANK_CELLS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_3_BLANK_CELLS", resourceCulture);
            }
        }

        public static string OBNERIA_5_3_BLANK_CELLS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_3_BLANK_CELLS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_5_4_TABLE_READING_ORDER
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_4_TABLE_READING_ORDER", resourceCulture);
            }
        }

        public static string OBNERIA_5_4_TABLE_READING_ORDER_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_4_TABLE_READING_ORDER_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_5_5_HEADER_CELLS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_5_HEADER_CELLS", resourceCulture);
            }
        }

        public static string OBNERIA_5_5_HEADER_CELLS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_5_HEADER_CELLS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_5_6_ROW_HEADERS_REP
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_6_ROW_HEADERS_REP", resourceCulture);
            }
        }

        public static string OBNERIA_5_6_ROW_HEADERS_REP_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_6_ROW_HEADERS_REP_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_5_7_TABLE_DATA_CELLS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_7_TABLE_DATA_CELLS", resourceCulture);
            }
        }

        public static string OBNERIA_5_7_TABLE_DATA_CELLS_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_7_TABLE_DATA_CELLS_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_5_8_CELLS_SPLIT
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_8_CELLS_SPLIT", resourceCulture);
            }
        }

        public static string OBNERIA_5_8_CELLS_SPLIT_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_8_CELLS_SPLIT_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_5_9_SCOPE
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_9_SCOPE", resourceCulture);
            }
        }

        public static string OBNERIA_5_9_SCOPE_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_9_SCOPE_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_5_LISTS_AND_TABLES
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_5_LISTS_AND_TABLES", resourceCulture);
            }
        }

        public static string OBNERIA_6_1_FORM_FIELDS_TOOLTIP
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_6_1_FORM_FIELDS_TOOLTIP", resourceCulture);
            }
        }

        public static string OBNERIA_6_1_FORM_FIELDS_TOOLTIP_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_6_1_FORM_FIELDS_TOOLTIP_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_6_2_KEYBOARD_ACCESSIBLE
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_6_2_KEYBOARD_ACCESSIBLE", resourceCulture);
            }
        }

        public static string OBNERIA_6_2_KEYBOARD_ACCESSIBLE_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_6_2_KEYBOARD_ACCESSIBLE_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_6_2_KEYBOARD_ACCESSIBLE_FAILED_UNTAGGED
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_6_2_KEYBOARD_ACCESSIBLE_FAILED_UNTAGGED", resourceCulture);
            }
        }

        public static string OBNERIA_6_2_KEYBOARD_ACCESSIBLE_NOT_APPLICABLE
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_6_2_KEYBOARD_ACCESSIBLE_NOT_APPLICABLE", resourceCulture);
            }
        }

        public static string OBNERIA_6_2_KEYBOARD_ACCESSIBLE_PASSED
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_6_2_KEYBOARD_ACCESSIBLE_PASSED", resourceCulture);
            }
        }

        public static string OBNERIA_6_FORM_FIELDS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_6_FORM_FIELDS", resourceCulture);
            }
        }

        public static string OBNERIA_ADDITIONAL_CHECKS
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_ADDITIONAL_CHECKS", resourceCulture);
            }
        }

        public static string OBNERIA_C2_USER_VERIFICATION
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_C2_USER_VERIFICATION", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_1
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_1", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_1_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_1_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_2
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_2", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_2_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_2_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_1
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_1", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_1_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_1_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_1_PASSED
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_1_PASSED", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_10
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_10", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_10_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_10_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_11
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_11", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_11_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_11_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_12
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_12", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_12_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_12_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_13
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_13", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_13_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_13_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_2
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_2", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_2_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_2_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_3
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_3", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_3_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_3_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_4
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_4", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_4_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_4_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_5
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_5", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_5_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_5_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_6
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_6", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_6_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_6_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_7
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_7", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_8
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_8", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_8_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_8_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_9
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_9", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A_9_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A_9_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A11
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A11", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A11_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A11_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A12
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A12", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A12_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A12_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A13
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A13", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A13_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A13_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A9
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A9", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_A9_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_A9_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_B_1
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_B_1", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_B_1_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_B_1_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_B_2
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_B_2", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_B_2_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_B_2_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_C1
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_C1", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_C1_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_C1_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_C2
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_C2", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_C2_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_C2_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_C3
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_C3", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_C3_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_C3_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_D_1
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D_1", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_D_1_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D_1_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_D_2
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D_2", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_D_2_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D_2_DESC", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_D_3
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D_3", resourceCulture);
            }
        }

        public static string OBNERIA_CHECKPOINT_D_3_DESC
        {
            get
            {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D_3_DESC", resourceCulture);
            }
        }
    }
}
