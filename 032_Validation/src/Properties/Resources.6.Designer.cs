namespace Validation.Properties {
    public partial class Resources {
        public static string PDF_UA_7_5_TABLES_TH_SCOPE {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_TABLES_TH_SCOPE", resourceCulture);
            }
        }
        public static string PDF_UA_7_5_TABLES_TH_SCOPE_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_TABLES_TH_SCOPE_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_7_6_LIST_LIST_NUMBERING {
            get {
                return ResourceManager.GetString("PDF_UA_7_6_LIST_LIST_NUMBERING", resourceCulture);
            }
        }
        public static string PDF_UA_7_6_LIST_LIST_NUMBERING_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_6_LIST_LIST_NUMBERING_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_7_6_LIST_STRUCTURE_LBL {
            get {
                return ResourceManager.GetString("PDF_UA_7_6_LIST_STRUCTURE_LBL", resourceCulture);
            }
        }
        public static string PDF_UA_7_6_LIST_STRUCTURE_LBL_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_6_LIST_STRUCTURE_LBL_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_7_6_LIST_STRUCTURE_LBODY {
            get {
                return ResourceManager.GetString("PDF_UA_7_6_LIST_STRUCTURE_LBODY", resourceCulture);
            }
        }
        public static string PDF_UA_7_6_LIST_STRUCTURE_LBODY_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_6_LIST_STRUCTURE_LBODY_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_7_6_LIST_STRUCTURE_LI {
            get {
                return ResourceManager.GetString("PDF_UA_7_6_LIST_STRUCTURE_LI", resourceCulture);
            }
        }
        public static string PDF_UA_7_6_LIST_STRUCTURE_LI_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_6_LIST_STRUCTURE_LI_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_7_6_LIST_STRUCTURE_LIST {
            get {
                return ResourceManager.GetString("PDF_UA_7_6_LIST_STRUCTURE_LIST", resourceCulture);
            }
        }
        public static string PDF_UA_7_6_LIST_STRUCTURE_LIST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_6_LIST_STRUCTURE_LIST_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_7_6_LISTS {
            get {
                return ResourceManager.GetString("PDF_UA_7_6_LISTS", resourceCulture);
            }
        }
        public static string PDF_UA_7_7_FORMULA {
            get {
                return ResourceManager.GetString("PDF_UA_7_7_FORMULA", resourceCulture);
            }
        }
        public static string PDF_UA_7_7_FORMULA_ALT {
            get {
                return ResourceManager.GetString("PDF_UA_7_7_FORMULA_ALT", resourceCulture);
            }
        }
        public static string PDF_UA_7_7_FORMULA_ALT_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_7_FORMULA_ALT_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_7_7_FORMULA_ALTORACUAL {
            get {
                return ResourceManager.GetString("PDF_UA_7_7_FORMULA_ALTORACUAL", resourceCulture);
            }
        }
        public static string PDF_UA_7_7_FORMULA_ALTORACUAL_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_7_FORMULA_ALTORACUAL_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_7_7_FORMULA_IN_FORMULA_TAG {
            get {
                return ResourceManager.GetString("PDF_UA_7_7_FORMULA_IN_FORMULA_TAG", resourceCulture);
            }
        }
        public static string PDF_UA_7_7_FORMULA_IN_FORMULA_TAG_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_7_FORMULA_IN_FORMULA_TAG_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_7_8_PAGE_HEADERS_FOOTERS {
            get {
                return ResourceManager.GetString("PDF_UA_7_8_PAGE_HEADERS_FOOTERS", resourceCulture);
            }
        }
        public static string PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST", resourceCulture);
            }
        }
        public static string PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_7_9_NOTES_ID_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_9_NOTES_ID_TEST", resourceCulture);
            }
        }
        public static string PDF_UA_7_9_NOTES_ID_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_9_NOTES_ID_TEST_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_7_9_NOTES_REFERENCES {
            get {
                return ResourceManager.GetString("PDF_UA_7_9_NOTES_REFERENCES", resourceCulture);
            }
        }
        public static string PDF_UA_7_9_REFERENCES_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_9_REFERENCES_TEST", resourceCulture);
            }
        }
        public static string PDF_UA_7_9_REFERENCES_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_9_REFERENCES_TEST_DESC", resourceCulture);
            }
        }
        public static string PDF_UA_TIMED_RESPONSE_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("PDF_UA_TIMED_RESPONSE_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string PDF_UA_TIMED_RESPONSE_PASSED {
            get {
                return ResourceManager.GetString("PDF_UA_TIMED_RESPONSE_PASSED", resourceCulture);
            }
        }
        public static string PDF_UA_TIMED_RESPONSE_USER_VERIFY {
            get {
                return ResourceManager.GetString("PDF_UA_TIMED_RESPONSE_USER_VERIFY", resourceCulture);
            }
        }
        public static string PDFUA_SECURITY_ACCESSIBILITY_FAILED {
            get {
                return ResourceManager.GetString("PDFUA_SECURITY_ACCESSIBILITY_FAILED", resourceCulture);
            }
        }
        public static string PDFUA_SECURITY_ACCESSIBILITY_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("PDFUA_SECURITY_ACCESSIBILITY_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string PDFUA_SECURITY_ACCESSIBILITY_PASSED {
            get {
                return ResourceManager.GetString("PDFUA_SECURITY_ACCESSIBILITY_PASSED", resourceCulture);
            }
        }
        public static string PDFUA_USER_VERIFY_COLOR_CONTRAST {
            get {
                return ResourceManager.GetString("PDFUA_USER_VERIFY_COLOR_CONTRAST", resourceCulture);
            }
        }
        public static string PER_DOCUMENT_VALIDATOR_STATUS {
            get {
                return ResourceManager.GetString("PER_DOCUMENT_VALIDATOR_STATUS", resourceCulture);
            }
        }
        public static string PLACEMENT_ATTRIBUTE_FAILED {
            get {
                return ResourceManager.GetString("PLACEMENT_ATTRIBUTE_FAILED", resourceCulture);
            }
        }
        public static string PLACEMENT_ATTRIBUTE_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("PLACEMENT_ATTRIBUTE_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string PLACEMENT_ATTRIBUTE_PASSED {
            get {
                return ResourceManager.GetString("PLACEMENT_ATTRIBUTE_PASSED", resourceCulture);
            }
        }
        public static string PLACEMENT_BLOCK {
            get {
                return ResourceManager.GetString("PLACEMENT_BLOCK", resourceCulture);
            }
        }
        public static string PLACEMENT_INLINE {
            get {
                return ResourceManager.GetString("PLACEMENT_INLINE", resourceCulture);
            }
        }
        public static string PRINTERMARK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("PRINTERMARK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string PRINTERMARK_ANNOTATIONS_STRUCTURAL_PASSED {
            get {
                return ResourceManager.GetString("PRINTERMARK_ANNOTATIONS_STRUCTURAL_PASSED", resourceCulture);
            }
        }
        public static string PROP_BOOKMARKS_MIN_NUM_PAGES {
            get {
                return ResourceManager.GetString("PROP_BOOKMARKS_MIN_NUM_PAGES", resourceCulture);
            }
        }
        public static string PROP_BOOKMARKS_UP_TO_HEADING_LEVEL {
            get {
                return ResourceManager.GetString("PROP_BOOKMARKS_UP_TO_HEADING_LEVEL", resourceCulture);
            }
        }
        public static string PROP_DOCUMENT_NO_HEADINGS {
            get {
                return ResourceManager.GetString("PROP_DOCUMENT_NO_HEADINGS", resourceCulture);
            }
        }
        public static string PROP_FIGURE_BBOX_TOLERANCE {
            get {
                return ResourceManager.GetString("PROP_FIGURE_BBOX_TOLERANCE", resourceCulture);
            }
        }
        public static string PROP_OBNERIA_FILE_NAME_MEANINGFUL {
            get {
                return ResourceManager.GetString("PROP_OBNERIA_FILE_NAME_MEANINGFUL", resourceCulture);
            }
        }
        public static string PROP_OBNERIA_FILE_NAME_NUM_CHARS {
            get {
                return ResourceManager.GetString("PROP_OBNERIA_FILE_NAME_NUM_CHARS", resourceCulture);
            }
        }
        public static string PROP_OBNERIA_KEYBOARD_ACCESS_HIDDEN_UNTAGGED {
            get {
                return ResourceManager.GetString("PROP_OBNERIA_KEYBOARD_ACCESS_HIDDEN_UNTAGGED", resourceCulture);
            }
        }
        public static string PROP_OBNERIA_RECOMMENDED_FONTS {
            get {
                return ResourceManager.GetString("PROP_OBNERIA_RECOMMENDED_FONTS", resourceCulture);
            }
        }
        public static string PROP_OBNERIA_SPECIAL_CHARACTERS_IN_FILE_NAME {
            get {
                return ResourceManager.GetString("PROP_OBNERIA_SPECIAL_CHARACTERS_IN_FILE_NAME", resourceCulture);
            }
        }
        public static string PROP_OBNERIA_TREAT_MISSING_TOC {
            get {
                return ResourceManager.GetString("PROP_OBNERIA_TREAT_MISSING_TOC", resourceCulture);
            }
        }
        public static string PROP_OCR_AREA_INTERSECTION_PERCENTAGE {
            get {
                return ResourceManager.GetString("PROP_OCR_AREA_INTERSECTION_PERCENTAGE", resourceCulture);
            }
        }
        public static string PROP_OCR_RENDER_MODE {
            get {
                return ResourceManager.GetString("PROP_OCR_RENDER_MODE", resourceCulture);
            }
        }
        public static string PROP_STATUS_WHEN_BM_NOT_LIKE_HEADINGS {
            get {
                return ResourceManager.GetString("PROP_STATUS_WHEN_BM_NOT_LIKE_HEADINGS", resourceCulture);
            }
        }
        public static string PROP_WARN_FOR_NON_RADIOBUTTONS {
            get {
                return ResourceManager.GetString("PROP_WARN_FOR_NON_RADIOBUTTONS", resourceCulture);
            }
        }
        public static string RADIOBUTTONS_FAILED {
            get {
                return ResourceManager.GetString("RADIOBUTTONS_FAILED", resourceCulture);
            }
        }
        public static string RADIOBUTTONS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("RADIOBUTTONS_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string RADIOBUTTONS_PASSED {
            get {
                return ResourceManager.GetString("RADIOBUTTONS_PASSED", resourceCulture);
            }
        }
        public static string REFERENCE_FORMXOBJECTS_FAILED {
            get {
                return ResourceManager.GetString("REFERENCE_FORMXOBJECTS_FAILED", resourceCulture);
            }
        }
        public static string REFERENCE_FORMXOBJECTS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("REFERENCE_FORMXOBJECTS_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string REFERENCE_FORMXOBJECTS_PASSED {
            get {
                return ResourceManager.GetString("REFERENCE_FORMXOBJECTS_PASSED", resourceCulture);
            }
        }
        public static string REFERENCES_FAILED {
            get {
                return ResourceManager.GetString("REFERENCES_FAILED", resourceCulture);
            }
        }
        public static string REFERENCES_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("REFERENCES_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string REFERENCES_PASSED {
            get {
                return ResourceManager.GetString("REFERENCES_PASSED", resourceCulture);
            }
        }
        public static string Reflow_Passed {
            get {
                return ResourceManager.GetString("Reflow_Passed", resourceCulture);
            }
        }
        public static string REQUIRE_VERIFY_FOR_SUMMARY {
            get {
                return ResourceManager.GetString("REQUIRE_VERIFY_FOR_SUMMARY", resourceCulture);
            }
        }
        public static string RICHMEDIA_FILEATTACHMENT_ACTION_MSG {
            get {
                return ResourceManager.GetString("RICHMEDIA_FILEATTACHMENT_ACTION_MSG", resourceCulture);
            }
        }
        public static string RICHMEDIA_FILEATTACHMENT_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("RICHMEDIA_FILEATTACHMENT_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string RICHMEDIA_FILEATTACHMENT_PASSED {
            get {
                return ResourceManager.GetString("RICHMEDIA_FILEATTACHMENT_PASSED", resourceCulture);
            }
        }
        public static string RICHMEDUA_FILEATTACHMENT_MSG {
            get {
                return ResourceManager.GetString("RICHMEDUA_FILEATTACHMENT_MSG", resourceCulture);
            }
        }
        public static string ROLEMAP_SEMANTIC_USERVERIFY {
            get {
                return ResourceManager.GetString("ROLEMAP_SEMANTIC_USERVERIFY", resourceCulture);
            }
        }
        public static string ROLEMAPS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("ROLEMAPS_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string ROLEMAPS_PASSED {
            get {
                return ResourceManager.GetString("ROLEMAPS_PASSED", resourceCulture);
            }
        }
        public static string ROW_HEADERS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("ROW_HEADERS_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string ROW_HEADERS_PASSED {
            get {
                return ResourceManager.GetString("ROW_HEADERS_PASSED", resourceCulture);
            }
        }
        public static string RP_RB_RT_STRUCTURAL_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("RP_RB_RT_STRUCTURAL_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string RP_RB_RT_STRUCTURAL_PASSED {
            get {
                return ResourceManager.GetString("RP_RB_RT_STRUCTURAL_PASSED", resourceCulture);
            }
        }
        public static string RPT_ACCESSIBILITY_RESULTS_LBL {
            get {
                return ResourceManager.GetString("RPT_ACCESSIBILITY_RESULTS_LBL", resourceCulture);
            }
        }
        public static string RPT_DATE_LBL {
            get {
                return ResourceManager.GetString("RPT_DATE_LBL", resourceCulture);
            }
        }
        public static string RPT_FILE_NAME_LBL {
            get {
                return ResourceManager.GetString("RPT_FILE_NAME_LBL", resourceCulture);
            }
        }
        public static string RPT_NUM_FAILED_LBL {
            get {
                return ResourceManager.GetString("RPT_NUM_FAILED_LBL", resourceCulture);
            }
        }
        public static string RPT_NUM_NA_LBL {
            get {
                return ResourceManager.GetString("RPT_NUM_NA_LBL", resourceCulture);
            }
        }
        public static string RPT_NUM_PAGES_LBL {
            get {
                return ResourceManager.GetString("RPT_NUM_PAGES_LBL", resourceCulture);
            }
        }
        public static string RPT_NUM_PASSED_LBL {
            get {
                return ResourceManager.GetString("RPT_NUM_PASSED_LBL", resourceCulture);
            }
        }
        public static string RPT_NUM_TESTS_LBL {
            get {
                return ResourceManager.GetString("RPT_NUM_TESTS_LBL", resourceCulture);
            }
        }
        public static string RPT_NUM_USER_VERIFY_LBL {
            get {
                return ResourceManager.GetString("RPT_NUM_USER_VERIFY_LBL", resourceCulture);
            }
        }
        public static string RPT_NUM_WARNING_LBL {
            get {
                return ResourceManager.GetString("RPT_NUM_WARNING_LBL", resourceCulture);
            }
        }
        public static string RPT_RESULTS_SUMMARY_LBL {
            get {
                return ResourceManager.GetString("RPT_RESULTS_SUMMARY_LBL", resourceCulture);
            }
        }
        public static string RPT_STRUCTURAL_RESULTS_LBL {
            get {
                return ResourceManager.GetString("RPT_STRUCTURAL_RESULTS_LBL", resourceCulture);
            }
        }
        public static string RPT_TITLE {
            get {
                return ResourceManager.GetString("RPT_TITLE", resourceCulture);
            }
        }
        public static string RUBY_STRUCTURAL_FAILED {
            get {
                return ResourceManager.GetString("RUBY_STRUCTURAL_FAILED", resourceCulture);
            }
        }
        public static string RUBY_STRUCTURAL_INVALID_ORDER_FAILED {
            get {
                return ResourceManager.GetString("RUBY_STRUCTURAL_INVALID_ORDER_FAILED", resourceCulture);
            }
        }
        public static string RUBY_STRUCTURAL_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("RUBY_STRUCTURAL_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string RUBY_STRUCTURAL_PASSED {
            get {
                return ResourceManager.GetString("RUBY_STRUCTURAL_PASSED", resourceCulture);
            }
        }
        public static string S508 {
            get {
                return ResourceManager.GetString("S508", resourceCulture);
            }
        }
        public static string S508_A {
            get {
                return ResourceManager.GetString("S508_A", resourceCulture);
            }
        }
        public static string S508_A_FIGURE {
            get {
                return ResourceManager.GetString("S508_A_FIGURE", resourceCulture);
            }
        }
        public static string S508_A_FIGURE_DESC {
            get {
                return ResourceManager.GetString("S508_A_FIGURE_DESC", resourceCulture);
            }
        }
        public static string S508_A_FORMULA {
            get {
                return ResourceManager.GetString("S508_A_FORMULA", resourceCulture);
            }
        }
        public static string S508_A_FORMULA_DESC {
            get {
                return ResourceManager.GetString("S508_A_FORMULA_DESC", resourceCulture);
            }
        }
        public static string S508_B {
            get {
                return ResourceManager.GetString("S508_B", resourceCulture);
            }
        }
        public static string S508_B_ALTERNATIVES {
            get {
                return ResourceManager.GetString("S508_B_ALTERNATIVES", resourceCulture);
            }
        }
        public static string S508_B_ALTERNATIVES_DESC {
            get {
                return ResourceManager.GetString("S508_B_ALTERNATIVES_DESC", resourceCulture);
            }
        }
        public static string S508_C {
            get {
                return ResourceManager.GetString("S508_C", resourceCulture);
            }
        }
        public static string S508_C_TEST {
            get {
                return ResourceManager.GetString("S508_C_TEST", resourceCulture);
            }
        }
        public static string S508_C_TEST_DESC {
            get {
                return ResourceManager.GetString("S508_C_TEST_DESC", resourceCulture);
            }
        }
        public static string S508_D {
            get {
                return ResourceManager.GetString("S508_D", resourceCulture);
            }
        }
        public static string S508_D_CORRECT_READING_ORDER {
            get {
                return ResourceManager.GetString("S508_D_CORRECT_READING_ORDER", resourceCulture);
            }
        }
        public static string S508_D_CORRECT_READING_ORDER_DESC {
            get {
                return ResourceManager.GetString("S508_D_CORRECT_READING_ORDER_DESC", resourceCulture);
            }
        }
        public static string S508_D_FORM_ANNOT_VALID_TAGGING {
            get {
                return ResourceManager.GetString("S508_D_FORM_ANNOT_VALID_TAGGING", resourceCulture);
            }
        }
        public static string S508_D_FORM_ANNOT_VALID_TAGGING_DESC {
            get {
                return ResourceManager.GetString("S508_D_FORM_ANNOT_VALID_TAGGING_DESC", resourceCulture);
            }
        }
        public static string S508_D_LINK_ANNOT_VALID_TAGGING {
            get {
                return ResourceManager.GetString("S508_D_LINK_ANNOT_VALID_TAGGING", resourceCulture);
            }
        }
        public static string S508_D_LINK_ANNOT_VALID_TAGGING_DESC {
            get {
                return ResourceManager.GetString("S508_D_LINK_ANNOT_VALID_TAGGING_DESC", resourceCulture);
            }
        }
        public static string S508_D_OTHER_ANNOT_VALID_TAGGING {
            get {
                return ResourceManager.GetString("S508_D_OTHER_ANNOT_VALID_TAGGING", resourceCulture);
            }
        }
        public static string S508_D_OTHER_ANNOT_VALID_TAGGING_DESC {
            get {
                return ResourceManager.GetString("S508_D_OTHER_ANNOT_VALID_TAGGING_DESC", resourceCulture);
            }
        }
        public static string S508_D_TABLE_CELL_STRUCTURAL {
            get {
                return ResourceManager.GetString("S508_D_TABLE_CELL_STRUCTURAL", resourceCulture);
            }
        }
        public static string S508_D_TABLE_ROW_STRUCTURAL {
            get {
                return ResourceManager.GetString("S508_D_TABLE_ROW_STRUCTURAL", resourceCulture);
            }
        }
        public static string S508_D_TABLE_STRUCTURAL {
            get {
                return ResourceManager.GetString("S508_D_TABLE_STRUCTURAL", resourceCulture);
            }
        }
        public static string S508_D_THEAD_TFOOT_TBODY_STRUCTURAL {
            get {
                return ResourceManager.GetString("S508_D_THEAD_TFOOT_TBODY_STRUCTURAL", resourceCulture);
            }
        }
        public static string S508_D_UNTAGGED_CONTENT {
            get {
                return ResourceManager.GetString("S508_D_UNTAGGED_CONTENT", resourceCulture);
            }
        }
        public static string S508_D_UNTAGGED_CONTENT_DESC {
            get {
                return ResourceManager.GetString("S508_D_UNTAGGED_CONTENT_DESC", resourceCulture);
            }
        }
        public static string S508_E {
            get {
                return ResourceManager.GetString("S508_E", resourceCulture);
            }
        }
        public static string S508_E_EXISTS {
            get {
                return ResourceManager.GetString("S508_E_EXISTS", resourceCulture);
            }
        }
        public static string S508_E_EXSITS_DESC {
            get {
                return ResourceManager.GetString("S508_E_EXSITS_DESC", resourceCulture);
            }
        }
        public static string S508_F {
            get {
                return ResourceManager.GetString("S508_F", resourceCulture);
            }
        }
        public static string S508_F_REPLACE_SERVER_SIDE_WITH_CLIENT_SIDE {
            get {
                return ResourceManager.GetString("S508_F_REPLACE_SERVER_SIDE_WITH_CLIENT_SIDE", resourceCulture);
            }
        }
        public static string S508_F_REPLACE_SERVER_SIDE_WITH_CLIENT_SIDE_DESC {
            get {
                return ResourceManager.GetString("S508_F_REPLACE_SERVER_SIDE_WITH_CLIENT_SIDE_DESC", resourceCulture);
            }
        }
        public static string S508_G_AND_H {
            get {
                return ResourceManager.GetString("S508_G_AND_H", resourceCulture);
            }
        }
        public static string S508_G_AND_H_HEADERS {
            get {
                return ResourceManager.GetString("S508_G_AND_H_HEADERS", resourceCulture);
            }
        }
        public static string S508_G_AND_H_HEADERS_DESC {
            get {
                return ResourceManager.GetString("S508_G_AND_H_HEADERS_DESC", resourceCulture);
            }
        }
        public static string S508_G_AND_H_SCOPE {
            get {
                return ResourceManager.GetString("S508_G_AND_H_SCOPE", resourceCulture);
            }
        }
        public static string S508_G_AND_H_SCOPE_DESC {
            get {
                return ResourceManager.GetString("S508_G_AND_H_SCOPE_DESC", resourceCulture);
            }
        }
        public static string S508_I {
            get {
                return ResourceManager.GetString("S508_I", resourceCulture);
            }
        }
        public static string S508_I_TITLED_FRAMES {
            get {
                return ResourceManager.GetString("S508_I_TITLED_FRAMES", resourceCulture);
            }
        }
        public static string S508_I_TITLED_FRAMES_DESC {
            get {
                return ResourceManager.GetString("S508_I_TITLED_FRAMES_DESC", resourceCulture);
            }
        }
        public static string S508_J {
            get {
                return ResourceManager.GetString("S508_J", resourceCulture);
            }
        }
        public static string S508_J_NO_FLICKER {
            get {
                return ResourceManager.GetString("S508_J_NO_FLICKER", resourceCulture);
            }
        }
        public static string S508_J_NO_FLICKER_DESC {
            get {
                return ResourceManager.GetString("S508_J_NO_FLICKER_DESC", resourceCulture);
            }
        }
        public static string S508_K {
            get {
                return ResourceManager.GetString("S508_K", resourceCulture);
            }
        }
        public static string S508_K_ALTERNATE {
            get {
                return ResourceManager.GetString("S508_K_ALTERNATE", resourceCulture);
            }
        }
        public static string S508_K_ALTERNATE_DESC {
            get {
                return ResourceManager.GetString("S508_K_ALTERNATE_DESC", resourceCulture);
            }
        }
        public static string S508_L {
            get {
                return ResourceManager.GetString("S508_L", resourceCulture);
            }
        }
        public static string S508_L_FUNCTIONAL_TEXT {
            get {
                return ResourceManager.GetString("S508_L_FUNCTIONAL_TEXT", resourceCulture);
            }
        }
        public static string S508_L_FUNCTIONAL_TEXT_DESC {
            get {
                return ResourceManager.GetString("S508_L_FUNCTIONAL_TEXT_DESC", resourceCulture);
            }
        }
        public static string S508_M {
            get {
                return ResourceManager.GetString("S508_M", resourceCulture);
            }
        }
        public static string S508_M_FORMULA {
            get {
                return ResourceManager.GetString("S508_M_FORMULA", resourceCulture);
            }
        }
        public static string S508_M_FORMULA_DESC {
            get {
                return ResourceManager.GetString("S508_M_FORMULA_DESC", resourceCulture);
            }
        }
        public static string S508_M_TEST {
            get {
                return ResourceManager.GetString("S508_M_TEST", resourceCulture);
            }
        }
        public static string S508_M_TEST_DESC {
            get {
                return ResourceManager.GetString("S508_M_TEST_DESC", resourceCulture);
            }
        }
        public static string S508_N {
            get {
                return ResourceManager.GetString("S508_N", resourceCulture);
            }
        }
        public static string S508_N_RADIO_BUTTONS {
            get {
                return ResourceManager.GetString("S508_N_RADIO_BUTTONS", resourceCulture);
            }
        }
        public static string S508_N_RADIO_BUTTONS_DESC {
            get {
                return ResourceManager.GetString("S508_N_RADIO_BUTTONS_DESC", resourceCulture);
            }
        }
        public static string S508_N_TAB_ORDER {
            get {
                return ResourceManager.GetString("S508_N_TAB_ORDER", resourceCulture);
            }
        }
        public static string S508_N_TAB_ORDER_DESC {
            get {
                return ResourceManager.GetString("S508_N_TAB_ORDER_DESC", resourceCulture);
            }
        }
        public static string S508_N_TOOLTIP {
            get {
                return ResourceManager.GetString("S508_N_TOOLTIP", resourceCulture);
            }
        }
        public static string S508_N_TOOLTIP_DESC {
            get {
                return ResourceManager.GetString("S508_N_TOOLTIP_DESC", resourceCulture);
            }
        }
        public static string S508_O {
            get {
                return ResourceManager.GetString("S508_O", resourceCulture);
            }
        }
        public static string S508_O_REP_NAV_LINKS {
            get {
                return ResourceManager.GetString("S508_O_REP_NAV_LINKS", resourceCulture);
            }
        }
        public static string S508_O_REP_NAV_LINKS_DESC {
            get {
                return ResourceManager.GetString("S508_O_REP_NAV_LINKS_DESC", resourceCulture);
            }
        }
        public static string S508_P {
            get {
                return ResourceManager.GetString("S508_P", resourceCulture);
            }
        }
        public static string S508_P_NO_TIMED {
            get {
                return ResourceManager.GetString("S508_P_NO_TIMED", resourceCulture);
            }
        }
        public static string S508_P_NO_TIMED_DESC {
            get {
                return ResourceManager.GetString("S508_P_NO_TIMED_DESC", resourceCulture);
            }
        }
        public static string S508_TAB_ORDER_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("S508_TAB_ORDER_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string S508_TAB_ORDER_PASSED {
            get {
                return ResourceManager.GetString("S508_TAB_ORDER_PASSED", resourceCulture);
            }
        }
        public static string SCRIPTS_BEEP_USER_VERIFY {
            get {
                return ResourceManager.GetString("SCRIPTS_BEEP_USER_VERIFY", resourceCulture);
            }
        }
        public static string SCRIPTS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("SCRIPTS_NOT_APPLICABLE", resourceCulture);
            }
        }
        public static string SCRIPTS_PASSED {
            get {
                return ResourceManager.GetString("SCRIPTS_PASSED", resourceCulture);
            }
        }
        public static string SCRIPTS_USER_VERIFY {
            get {
                return ResourceManager.GetString("SCRIPTS_USER_VERIFY", resourceCulture);
            }
        }
    }
}
