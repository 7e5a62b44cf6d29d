namespace Validation.Properties {
    
    
    public partial class Resources {
        
        public static string INVALID_CHILDREN {
            get {
                return ResourceManager.GetString("INVALID_CHILDREN", resourceCulture);
            }
        }
        
        public static string INVALID_FILE_SPECIFICATION {
            get {
                return ResourceManager.GetString("INVALID_FILE_SPECIFICATION", resourceCulture);
            }
        }
        
        public static string INVALID_FIT_TYPE {
            get {
                return ResourceManager.GetString("INVALID_FIT_TYPE", resourceCulture);
            }
        }
        
        public static string INVALID_PAGE_OBJECT {
            get {
                return ResourceManager.GetString("INVALID_PAGE_OBJECT", resourceCulture);
            }
        }
        
        public static string INVALID_PARENT {
            get {
                return ResourceManager.GetString("INVALID_PARENT", resourceCulture);
            }
        }
        
        public static string INVALID_PARENT_FOR_TAG {
            get {
                return ResourceManager.GetString("INVALID_PARENT_FOR_TAG", resourceCulture);
            }
        }
        
        public static string INVALID_PARENT_NON_DETAILED {
            get {
                return ResourceManager.GetString("INVALID_PARENT_NON_DETAILED", resourceCulture);
            }
        }
        
        public static string LABEL_STRUCTURAL_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("LABEL_STRUCTURAL_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string LABEL_STRUCTURAL_PASSED {
            get {
                return ResourceManager.GetString("LABEL_STRUCTURAL_PASSED", resourceCulture);
            }
        }
        
        public static string LabelTextNotSameToolTip {
            get {
                return ResourceManager.GetString("LabelTextNotSameToolTip", resourceCulture);
            }
        }
        
        public static string LANGUAGE_ATTRIBUTE_FAILED {
            get {
                return ResourceManager.GetString("LANGUAGE_ATTRIBUTE_FAILED", resourceCulture);
            }
        }
        
        public static string LANGUAGE_BOOKMARK_LEVEL_FAILED {
            get {
                return ResourceManager.GetString("LANGUAGE_BOOKMARK_LEVEL_FAILED", resourceCulture);
            }
        }
        
        public static string LANGUAGE_CHANGE_APPROPRIATE_USER_VERIFY {
            get {
                return ResourceManager.GetString("LANGUAGE_CHANGE_APPROPRIATE_USER_VERIFY", resourceCulture);
            }
        }
        
        public static string LANGUAGE_DEFINED_APPROPRIATE_USER_VERIFY {
            get {
                return ResourceManager.GetString("LANGUAGE_DEFINED_APPROPRIATE_USER_VERIFY", resourceCulture);
            }
        }
        
        public static string LANGUAGE_DOCUMENT_LEVEL_FAILED {
            get {
                return ResourceManager.GetString("LANGUAGE_DOCUMENT_LEVEL_FAILED", resourceCulture);
            }
        }
        
        public static string LANGUAGE_METADATA_FAILED {
            get {
                return ResourceManager.GetString("LANGUAGE_METADATA_FAILED", resourceCulture);
            }
        }
        
        public static string LANGUAGE_PAGE_CONTENT_FAILED {
            get {
                return ResourceManager.GetString("LANGUAGE_PAGE_CONTENT_FAILED", resourceCulture);
            }
        }
        
        public static string LANGUAGE_PASSED {
            get {
                return ResourceManager.GetString("LANGUAGE_PASSED", resourceCulture);
            }
        }
        
        public static string LANGUAGE_TAG_LEVEL_FAILED {
            get {
                return ResourceManager.GetString("LANGUAGE_TAG_LEVEL_FAILED", resourceCulture);
            }
        }
        
        public static string LBODY_STRUCTURAL_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("LBODY_STRUCTURAL_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string LBODY_STRUCTURAL_PASSED {
            get {
                return ResourceManager.GetString("LBODY_STRUCTURAL_PASSED", resourceCulture);
            }
        }
        
        public static string LINK_ANNOT_TEXT_IN_LINK_TAG_PASSED {
            get {
                return ResourceManager.GetString("LINK_ANNOT_TEXT_IN_LINK_TAG_PASSED", resourceCulture);
            }
        }
        
        public static string LINK_ANNOTATION_NOT_IN_LINK_TAG {
            get {
                return ResourceManager.GetString("LINK_ANNOTATION_NOT_IN_LINK_TAG", resourceCulture);
            }
        }
        
        public static string LINK_ANNOTATIONS_ALT_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("LINK_ANNOTATIONS_ALT_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string LINK_ANNOTATIONS_ALT_PASSED {
            get {
                return ResourceManager.GetString("LINK_ANNOTATIONS_ALT_PASSED", resourceCulture);
            }
        }
        
        public static string LINK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("LINK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string LINK_ANNOTATIONS_STRUCTURAL_PASSED {
            get {
                return ResourceManager.GetString("LINK_ANNOTATIONS_STRUCTURAL_PASSED", resourceCulture);
            }
        }
        
        public static string LINK_DESTINATION_INVALID_PAGE_NO {
            get {
                return ResourceManager.GetString("LINK_DESTINATION_INVALID_PAGE_NO", resourceCulture);
            }
        }
        
        public static string LINK_DESTINATIONS_STRUCTURAL_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("LINK_DESTINATIONS_STRUCTURAL_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string LINK_DESTINATIONS_STRUCTURAL_PASSED {
            get {
                return ResourceManager.GetString("LINK_DESTINATIONS_STRUCTURAL_PASSED", resourceCulture);
            }
        }
        
        public static string LINK_STRUCTURAL_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("LINK_STRUCTURAL_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string LINK_STRUCTURAL_PASSED {
            get {
                return ResourceManager.GetString("LINK_STRUCTURAL_PASSED", resourceCulture);
            }
        }
        
        public static string LINK_WITH_GRAPHICS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("LINK_WITH_GRAPHICS_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string LINK_WITH_GRAPHICS_PASSED {
            get {
                return ResourceManager.GetString("LINK_WITH_GRAPHICS_PASSED", resourceCulture);
            }
        }
        
        public static string LIST_ITEM_STRUCTURAL_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("LIST_ITEM_STRUCTURAL_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string LIST_ITEM_STRUCTURAL_PASSED {
            get {
                return ResourceManager.GetString("LIST_ITEM_STRUCTURAL_PASSED", resourceCulture);
            }
        }
        
        public static string LIST_ITEMS_CONTAIN_MIX {
            get {
                return ResourceManager.GetString("LIST_ITEMS_CONTAIN_MIX", resourceCulture);
            }
        }
        
        public static string LIST_STRUCTURAL_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("LIST_STRUCTURAL_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string LIST_STRUCTURAL_PASSED {
            get {
                return ResourceManager.GetString("LIST_STRUCTURAL_PASSED", resourceCulture);
            }
        }
        
        public static string METADATA_PASSED {
            get {
                return ResourceManager.GetString("METADATA_PASSED", resourceCulture);
            }
        }
        
        public static string MISSING_CAPTION {
            get {
                return ResourceManager.GetString("MISSING_CAPTION", resourceCulture);
            }
        }
        
        public static string MISSING_SUMMARY {
            get {
                return ResourceManager.GetString("MISSING_SUMMARY", resourceCulture);
            }
        }
        
        public static string MIXED_HEADINGS_FAILED {
            get {
                return ResourceManager.GetString("MIXED_HEADINGS_FAILED", resourceCulture);
            }
        }
        
        public static string MIXED_HEADINGS_PASSED {
            get {
                return ResourceManager.GetString("MIXED_HEADINGS_PASSED", resourceCulture);
            }
        }
        
        public static string MORE_THAN_ONE_CAPTION {
            get {
                return ResourceManager.GetString("MORE_THAN_ONE_CAPTION", resourceCulture);
            }
        }
        
        public static string Motion_Actuation_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("Motion_Actuation_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string MULTIMEDIA_ALT_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("MULTIMEDIA_ALT_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string MULTIMEDIA_ALT_PASSED_S508 {
            get {
                return ResourceManager.GetString("MULTIMEDIA_ALT_PASSED_S508", resourceCulture);
            }
        }
        
        public static string NAV_LINKS_MSG {
            get {
                return ResourceManager.GetString("NAV_LINKS_MSG", resourceCulture);
            }
        }
        
        public static string NAV_LINKS_NOT_APPLICABLE_508 {
            get {
                return ResourceManager.GetString("NAV_LINKS_NOT_APPLICABLE_508", resourceCulture);
            }
        }
        
        public static string NAV_LINKS_PASSED_508 {
            get {
                return ResourceManager.GetString("NAV_LINKS_PASSED_508", resourceCulture);
            }
        }
        
        public static string NO_LABELS_LNUMBERING_NOT_NONE {
            get {
                return ResourceManager.GetString("NO_LABELS_LNUMBERING_NOT_NONE", resourceCulture);
            }
        }
        
        public static string Non_Contrast_User_Verify_Message {
            get {
                return ResourceManager.GetString("Non_Contrast_User_Verify_Message", resourceCulture);
            }
        }
        
        public static string Non_Detailed_Non_Contrast_User_Verify_Message {
            get {
                return ResourceManager.GetString("Non_Detailed_Non_Contrast_User_Verify_Message", resourceCulture);
            }
        }
        
        public static string NON_ORGANIZED_TABLE_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("NON_ORGANIZED_TABLE_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string NON_ORGANIZED_TABLE_PASSED {
            get {
                return ResourceManager.GetString("NON_ORGANIZED_TABLE_PASSED", resourceCulture);
            }
        }
        
        public static string NONINTERACTIVE_FORMS_DESCRIPTION_USER_VERIFY {
            get {
                return ResourceManager.GetString("NONINTERACTIVE_FORMS_DESCRIPTION_USER_VERIFY", resourceCulture);
            }
        }
        
        public static string NONINTERACTIVE_FORMS_INVALID_ROLE_FAILED {
            get {
                return ResourceManager.GetString("NONINTERACTIVE_FORMS_INVALID_ROLE_FAILED", resourceCulture);
            }
        }
        
        public static string NONINTERACTIVE_FORMS_NO_DESCRIPTION {
            get {
                return ResourceManager.GetString("NONINTERACTIVE_FORMS_NO_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string NONINTERACTIVE_FORMS_NO_ROLE_FAILED {
            get {
                return ResourceManager.GetString("NONINTERACTIVE_FORMS_NO_ROLE_FAILED", resourceCulture);
            }
        }
        
        public static string NONINTERACTIVE_FORMS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("NONINTERACTIVE_FORMS_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string NONINTERACTIVE_FORMS_PASSED {
            get {
                return ResourceManager.GetString("NONINTERACTIVE_FORMS_PASSED", resourceCulture);
            }
        }
        
        public static string NONINTERACTIVE_FORMS_RADIO_CHECK_INVALID_CHECKED_FAILED {
            get {
                return ResourceManager.GetString("NONINTERACTIVE_FORMS_RADIO_CHECK_INVALID_CHECKED_FAILED", resourceCulture);
            }
        }
        
        public static string NONINTERACTIVE_FORMS_RADIO_CHECK_NO_CHECKED_FAILED {
            get {
                return ResourceManager.GetString("NONINTERACTIVE_FORMS_RADIO_CHECK_NO_CHECKED_FAILED", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_CELLS_HAVE_HEADERS {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_CELLS_HAVE_HEADERS", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_CLIENT_SIDE_IMAGE_MAPS {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_CLIENT_SIDE_IMAGE_MAPS", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_COLOR {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_COLOR", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_CRISP_GRAPHICS {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_CRISP_GRAPHICS", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_FRAMES {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_FRAMES", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_HEADING_NESTING_LEVELS {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_HEADING_NESTING_LEVELS", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_HEADINGS_STRUCTURAL {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_HEADINGS_STRUCTURAL", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_LINK_SERVER_SIDE_MAP {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_LINK_SERVER_SIDE_MAP", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_SCANNED_IMAGES {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_SCANNED_IMAGES", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_SCOPE {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_SCOPE", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_SUMMARY {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_SUMMARY", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_TABLE_REGULARITY {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_TABLE_REGULARITY", resourceCulture);
            }
        }
        
        public static string NOT_APPLICABLE_Visual_Headings_Tagged_As_Headings {
            get {
                return ResourceManager.GetString("NOT_APPLICABLE_Visual_Headings_Tagged_As_Headings", resourceCulture);
            }
        }
        
        public static string NOTE_ID_FAILED {
            get {
                return ResourceManager.GetString("NOTE_ID_FAILED", resourceCulture);
            }
        }
        
        public static string NOTE_IDS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("NOTE_IDS_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string NOTE_IDS_PASSED {
            get {
                return ResourceManager.GetString("NOTE_IDS_PASSED", resourceCulture);
            }
        }
        
        public static string NoToolTip {
            get {
                return ResourceManager.GetString("NoToolTip", resourceCulture);
            }
        }
        
        public static string OCR_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OCR_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OCR_PASSED {
            get {
                return ResourceManager.GetString("OCR_PASSED", resourceCulture);
            }
        }
        
        public static string OPTIONAL_CONTENTS_CONFIGURATION_AS_KEY_FAILED {
            get {
                return ResourceManager.GetString("OPTIONAL_CONTENTS_CONFIGURATION_AS_KEY_FAILED", resourceCulture);
            }
        }
        
        public static string OPTIONAL_CONTENTS_CONFIGURATION_NO_NAME_FAILED {
            get {
                return ResourceManager.GetString("OPTIONAL_CONTENTS_CONFIGURATION_NO_NAME_FAILED", resourceCulture);
            }
        }
        
        public static string OPTIONAL_CONTENTS_NO_DEFAULT_FAILED {
            get {
                return ResourceManager.GetString("OPTIONAL_CONTENTS_NO_DEFAULT_FAILED", resourceCulture);
            }
        }
        
        public static string OPTIONAL_CONTENTS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OPTIONAL_CONTENTS_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OPTIONAL_CONTENTS_PASSED {
            get {
                return ResourceManager.GetString("OPTIONAL_CONTENTS_PASSED", resourceCulture);
            }
        }
        
        public static string Orientation_Passed {
            get {
                return ResourceManager.GetString("Orientation_Passed", resourceCulture);
            }
        }
        
        public static string OTHER_ANNOTATIONS_ALT_DESCRIPTION {
            get {
                return ResourceManager.GetString("OTHER_ANNOTATIONS_ALT_DESCRIPTION", resourceCulture);
            }
        }
        
        public static string OTHER_ANNOTATIONS_ALT_DESCRIPTION_DESC {
            get {
                return ResourceManager.GetString("OTHER_ANNOTATIONS_ALT_DESCRIPTION_DESC", resourceCulture);
            }
        }
        
        public static string OTHER_ANNOTATIONS_HIDDEN_FLAG {
            get {
                return ResourceManager.GetString("OTHER_ANNOTATIONS_HIDDEN_FLAG", resourceCulture);
            }
        }
        
        public static string OTHER_ANNOTATIONS_HIDDEN_FLAG_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OTHER_ANNOTATIONS_HIDDEN_FLAG_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OTHER_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OTHER_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OTHER_ANNOTATIONS_STRUCTURAL_PASSED {
            get {
                return ResourceManager.GetString("OTHER_ANNOTATIONS_STRUCTURAL_PASSED", resourceCulture);
            }
        }
        
        public static string OVERRIDING_TEXT {
            get {
                return ResourceManager.GetString("OVERRIDING_TEXT", resourceCulture);
            }
        }
        
        public static string PAGE_HEADERS_FOOTERS_NO_ARTIFACTS {
            get {
                return ResourceManager.GetString("PAGE_HEADERS_FOOTERS_NO_ARTIFACTS", resourceCulture);
            }
        }
        
        public static string PAGE_HEADERS_FOOTERS_NO_FOOTER_ARTIFACTS {
            get {
                return ResourceManager.GetString("PAGE_HEADERS_FOOTERS_NO_FOOTER_ARTIFACTS", resourceCulture);
            }
        }
        
        public static string PAGE_HEADERS_FOOTERS_NO_HEADER_ARTIFACTS {
            get {
                return ResourceManager.GetString("PAGE_HEADERS_FOOTERS_NO_HEADER_ARTIFACTS", resourceCulture);
            }
        }
        
        public static string PAGE_HEADERS_FOOTERS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("PAGE_HEADERS_FOOTERS_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string PAGE_HEADERS_FOOTERS_PASSED {
            get {
                return ResourceManager.GetString("PAGE_HEADERS_FOOTERS_PASSED", resourceCulture);
            }
        }
        
        public static string PAGE_NUM {
            get {
                return ResourceManager.GetString("PAGE_NUM", resourceCulture);
            }
        }
        
        public static string PAGE_NUMBERS {
            get {
                return ResourceManager.GetString("PAGE_NUMBERS", resourceCulture);
            }
        }
        
        public static string PASSED {
            get {
                return ResourceManager.GetString("PASSED", resourceCulture);
            }
        }
        
        public static string PASSED_CELLS_HAVE_HEADERS {
            get {
                return ResourceManager.GetString("PASSED_CELLS_HAVE_HEADERS", resourceCulture);
            }
        }
        
        public static string PASSED_COLOR {
            get {
                return ResourceManager.GetString("PASSED_COLOR", resourceCulture);
            }
        }
        
        public static string PASSED_COUNT_TEST {
            get {
                return ResourceManager.GetString("PASSED_COUNT_TEST", resourceCulture);
            }
        }
        
        public static string PASSED_DYNAMIC_RENDER {
            get {
                return ResourceManager.GetString("PASSED_DYNAMIC_RENDER", resourceCulture);
            }
        }
        
        public static string PASSED_HEADING_ARABIC_NUMERALS {
            get {
                return ResourceManager.GetString("PASSED_HEADING_ARABIC_NUMERALS", resourceCulture);
            }
        }
        
        public static string PASSED_HEADING_NESTING_LEVELS {
            get {
                return ResourceManager.GetString("PASSED_HEADING_NESTING_LEVELS", resourceCulture);
            }
        }
        
        public static string PASSED_HEADING_REPRESENTING_7LEVEL {
            get {
                return ResourceManager.GetString("PASSED_HEADING_REPRESENTING_7LEVEL", resourceCulture);
            }
        }
        
        public static string PASSED_HEADINGS_STRUCTURAL {
            get {
                return ResourceManager.GetString("PASSED_HEADINGS_STRUCTURAL", resourceCulture);
            }
        }
        
        public static string PASSED_LINK_SERVER_SIDE_MAP {
            get {
                return ResourceManager.GetString("PASSED_LINK_SERVER_SIDE_MAP", resourceCulture);
            }
        }
        
        public static string PASSED_SCOPE {
            get {
                return ResourceManager.GetString("PASSED_SCOPE", resourceCulture);
            }
        }
        
        public static string PASSED_STYLES_USED {
            get {
                return ResourceManager.GetString("PASSED_STYLES_USED", resourceCulture);
            }
        }
        
        public static string PASSED_SUMMARY {
            get {
                return ResourceManager.GetString("PASSED_SUMMARY", resourceCulture);
            }
        }
        
        public static string PASSED_TABLE_REGULARITY {
            get {
                return ResourceManager.GetString("PASSED_TABLE_REGULARITY", resourceCulture);
            }
        }
        
        public static string PASSED_Visual_Headings_Tagged_As_Headings {
            get {
                return ResourceManager.GetString("PASSED_Visual_Headings_Tagged_As_Headings", resourceCulture);
            }
        }
        
        public static string PASSED_XOBJECTS_MCIDS {
            get {
                return ResourceManager.GetString("PASSED_XOBJECTS_MCIDS", resourceCulture);
            }
        }
        
        public static string PDF_UA_1 {
            get {
                return ResourceManager.GetString("PDF_UA_1", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_COLOR_CONTRAST {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_COLOR_CONTRAST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_COLOR_CONTRAST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_COLOR_CONTRAST_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_COLOR_CONTRAST_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_COLOR_CONTRAST_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_DOCUMENT_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_DOCUMENT_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_DOCUMENT_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_DOCUMENT_TEST_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_ORDER {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_ORDER", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_ORDER_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_ORDER_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_RB_RP_RT_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_RB_RP_RT_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_RB_RP_RT_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_RB_RP_RT_TEST_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_RUBY_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_RUBY_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_FIGURE_FORMULA_BBOX {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_FIGURE_FORMULA_BBOX", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_FIGURE_FORMULA_BBOX_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_FIGURE_FORMULA_BBOX_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_FLICKER {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_FLICKER", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_FLICKER_NO_FLICKER {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_FLICKER_NO_FLICKER", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_FLICKER_NO_FLICKER_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_FLICKER_NO_FLICKER_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_METADATA {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_METADATA", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_METADATA_COMPLETE {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_METADATA_COMPLETE", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_METADATA_COMPLETE_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_METADATA_COMPLETE_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_OCR {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_OCR", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_OCR_VALIDATION {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_OCR_VALIDATION", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_OCR_VALIDATION_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_OCR_VALIDATION_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_PLACEMENT_ATTRIBUTE {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_PLACEMENT_ATTRIBUTE", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_PLACEMENT_ATTRIBUTE_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_PLACEMENT_ATTRIBUTE_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_ROLEMAPS {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_ROLEMAPS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_ROLEMAPS_SEMANTICS {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_ROLEMAPS_SEMANTICS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_ROLEMAPS_SEMANTICS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_ROLEMAPS_SEMANTICS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_ROLEMAPS_VALID {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_ROLEMAPS_VALID", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_ROLEMAPS_VALID_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_ROLEMAPS_VALID_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_SOUND {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_SOUND", resourceCulture);
            }
        }
    }
}
