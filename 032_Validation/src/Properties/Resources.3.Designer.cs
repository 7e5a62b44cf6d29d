namespace Validation.Properties {
    public partial class Resources {
        
        public static string OBNERIA_CHECKPOINT_D_5 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D_5", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_D_5_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D_5_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_D4 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D4", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_D4_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D4_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_D6 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D6", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_D6_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_D6_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E1 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E1", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E1_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E1_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E2 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E2", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E2_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E2_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E3 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E3", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E3_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E3_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E4 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E4", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E4_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E4_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E5 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E5", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E5_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E5_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E6 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E6", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E6_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E6_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E7 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E7", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_E7_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_E7_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_F1 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_F1", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_F1_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_F1_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_F2 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_F2", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_F2_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_F2_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_F3 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_F3", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_F3_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_F3_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_G1 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_G1", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_G1_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_G1_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_G2 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_G2", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_G2_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_G2_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_G3_G4 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_G3_G4", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_G3_G4_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_G3_G4_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_H1 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_H1", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_H1_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_H1_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_H2 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_H2", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_H2_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_H2_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_H3 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_H3", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_H3_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_H3_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I1 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I1", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I1_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I1_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I2 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I2", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I2_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I2_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I3 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I3", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I3_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I3_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I4 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I4", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I4_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I4_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I5 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I5", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I5_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I5_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I6 {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I6", resourceCulture);
            }
        }
        
        public static string OBNERIA_CHECKPOINT_I6_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_CHECKPOINT_I6_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_COMPLEX_IMAGES_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_COMPLEX_IMAGES_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_COMPLEX_IMAGES_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_COMPLEX_IMAGES_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_COMPLEX_TABLES_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_COMPLEX_TABLES_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_COMPLEX_TABLES_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_COMPLEX_TABLES_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_CUSTOM_TAGS_ROLE_MAPPED_USER_VERIFY {
            get {
                return ResourceManager.GetString("OBNERIA_CUSTOM_TAGS_ROLE_MAPPED_USER_VERIFY", resourceCulture);
            }
        }
        
        public static string OBNERIA_DEFAULT_LANGUAGE {
            get {
                return ResourceManager.GetString("OBNERIA_DEFAULT_LANGUAGE", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_ANNOTATION_WATERMARKS {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_ANNOTATION_WATERMARKS", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_ARTIFACT_WATERMARKS {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_ARTIFACT_WATERMARKS", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_BOOKMARK_HEADING_LEVEL_MISMATCH {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_BOOKMARK_HEADING_LEVEL_MISMATCH", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_BOOKMARKS_HEADINGS_NUM_MISMATCH {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_BOOKMARKS_HEADINGS_NUM_MISMATCH", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_DECORATIVE_IMAGE_FIGURE {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_DECORATIVE_IMAGE_FIGURE", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_DECORATIVE_IMAGE_FIGURE_NON_DETAILED {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_DECORATIVE_IMAGE_FIGURE_NON_DETAILED", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_MEANINGFUL_30_FILE_NAME {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_MEANINGFUL_30_FILE_NAME", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_METADATA_AUTHOR {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_METADATA_AUTHOR", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_METADATA_KEYWORDS {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_METADATA_KEYWORDS", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_METADATA_LANGUAGE {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_METADATA_LANGUAGE", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_METADATA_SUBJECT {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_METADATA_SUBJECT", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_METADATA_TITLE {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_METADATA_TITLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_NO_BOOKMARKS {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_NO_BOOKMARKS", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_RECOMMENDED_FONTS {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_RECOMMENDED_FONTS", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_SPECIAL_CHAR_FILE_NAME {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_SPECIAL_CHAR_FILE_NAME", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_TAGGING {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_TAGGING", resourceCulture);
            }
        }
        
        public static string OBNERIA_FAILED_TEXT_HEADING_BOOKMARK_MISMATCH {
            get {
                return ResourceManager.GetString("OBNERIA_FAILED_TEXT_HEADING_BOOKMARK_MISMATCH", resourceCulture);
            }
        }
        
        public static string OBNERIA_FORM_FIELDS_TOOLTIP_FAILED {
            get {
                return ResourceManager.GetString("OBNERIA_FORM_FIELDS_TOOLTIP_FAILED", resourceCulture);
            }
        }
        
        public static string OBNERIA_FORM_FIELDS_TOOLTIP_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_FORM_FIELDS_TOOLTIP_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_FORM_FIELDS_TOOLTIP_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_FORM_FIELDS_TOOLTIP_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_HEADINGS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_HEADINGS_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_HEADINGS_SECTION_USER_VERIFICATION {
            get {
                return ResourceManager.GetString("OBNERIA_HEADINGS_SECTION_USER_VERIFICATION", resourceCulture);
            }
        }
        
        public static string OBNERIA_IGNORE_CHILDREN_OF {
            get {
                return ResourceManager.GetString("OBNERIA_IGNORE_CHILDREN_OF", resourceCulture);
            }
        }
        
        public static string OBNERIA_LANGUAGE_WORD_FAILED {
            get {
                return ResourceManager.GetString("OBNERIA_LANGUAGE_WORD_FAILED", resourceCulture);
            }
        }
        
        public static string OBNERIA_LAYOUT_TABLE_FAILED {
            get {
                return ResourceManager.GetString("OBNERIA_LAYOUT_TABLE_FAILED", resourceCulture);
            }
        }
        
        public static string OBNERIA_LAYOUT_TABLES_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_LAYOUT_TABLES_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_LAYOUT_TABLES_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_LAYOUT_TABLES_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_LINK_DESTINATION_TEST {
            get {
                return ResourceManager.GetString("OBNERIA_LINK_DESTINATION_TEST", resourceCulture);
            }
        }
        
        public static string OBNERIA_LINK_DESTINATION_TEST_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_LINK_DESTINATION_TEST_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_LISTS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_LISTS_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_LOGICAL_BOOKMARKS_NOT_APPLICABLE_PAGE_NUM {
            get {
                return ResourceManager.GetString("OBNERIA_LOGICAL_BOOKMARKS_NOT_APPLICABLE_PAGE_NUM", resourceCulture);
            }
        }
        
        public static string OBNERIA_LOGICAL_BOOKMARKS_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_LOGICAL_BOOKMARKS_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_METADATA {
            get {
                return ResourceManager.GetString("OBNERIA_METADATA", resourceCulture);
            }
        }
        
        public static string OBNERIA_METADATA_TEST_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_METADATA_TEST_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_NESTED_LISTS_FAILED {
            get {
                return ResourceManager.GetString("OBNERIA_NESTED_LISTS_FAILED", resourceCulture);
            }
        }
        
        public static string OBNERIA_NESTED_LISTS_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_NESTED_LISTS_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_NESTED_LISTS_USER_VERIFICATION {
            get {
                return ResourceManager.GetString("OBNERIA_NESTED_LISTS_USER_VERIFICATION", resourceCulture);
            }
        }
        
        public static string OBNERIA_NO_PARAGRAPHS_IN_DOC {
            get {
                return ResourceManager.GetString("OBNERIA_NO_PARAGRAPHS_IN_DOC", resourceCulture);
            }
        }
        
        public static string OBNERIA_NOT_APPLICABLE_FONT_LIST {
            get {
                return ResourceManager.GetString("OBNERIA_NOT_APPLICABLE_FONT_LIST", resourceCulture);
            }
        }
        
        public static string OBNERIA_NOT_APPLICABLE_MEANINGFUL_FILE_NAME {
            get {
                return ResourceManager.GetString("OBNERIA_NOT_APPLICABLE_MEANINGFUL_FILE_NAME", resourceCulture);
            }
        }
        
        public static string OBNERIA_NOT_APPLICABLE_SCANNED_SIGNATURES {
            get {
                return ResourceManager.GetString("OBNERIA_NOT_APPLICABLE_SCANNED_SIGNATURES", resourceCulture);
            }
        }
        
        public static string OBNERIA_NOT_APPLICABLE_SPECIAL_CHAR_FILE_NAME {
            get {
                return ResourceManager.GetString("OBNERIA_NOT_APPLICABLE_SPECIAL_CHAR_FILE_NAME", resourceCulture);
            }
        }
        
        public static string OBNERIA_PASSED_FONT_LIST {
            get {
                return ResourceManager.GetString("OBNERIA_PASSED_FONT_LIST", resourceCulture);
            }
        }
        
        public static string OBNERIA_PASSED_MEANINGFUL_FILE_NAME {
            get {
                return ResourceManager.GetString("OBNERIA_PASSED_MEANINGFUL_FILE_NAME", resourceCulture);
            }
        }
        
        public static string OBNERIA_PASSED_SCANNED_SIGNATURES {
            get {
                return ResourceManager.GetString("OBNERIA_PASSED_SCANNED_SIGNATURES", resourceCulture);
            }
        }
        
        public static string OBNERIA_PASSED_SPECIAL_CHAR_FILE_NAME {
            get {
                return ResourceManager.GetString("OBNERIA_PASSED_SPECIAL_CHAR_FILE_NAME", resourceCulture);
            }
        }
        
        public static string OBNERIA_PASSED_TAGGING {
            get {
                return ResourceManager.GetString("OBNERIA_PASSED_TAGGING", resourceCulture);
            }
        }
        
        public static string OBNERIA_PASSED_WATERMARKS {
            get {
                return ResourceManager.GetString("OBNERIA_PASSED_WATERMARKS", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_A {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_A", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_B {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_B", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_C {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_C", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_D {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_D", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_E {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_E", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_F {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_F", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_G {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_G", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_H {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_H", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_H4 {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_H4", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_H4_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_H4_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_H5 {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_H5", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_H5_DESC {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_H5_DESC", resourceCulture);
            }
        }
        
        public static string OBNERIA_SECTION_I {
            get {
                return ResourceManager.GetString("OBNERIA_SECTION_I", resourceCulture);
            }
        }
        
        public static string OBNERIA_SIMPLE_TABLES_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_SIMPLE_TABLES_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_SIMPLE_TABLES_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_SIMPLE_TABLES_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_SPECIAL_GLYPHS_FAILED {
            get {
                return ResourceManager.GetString("OBNERIA_SPECIAL_GLYPHS_FAILED", resourceCulture);
            }
        }
        
        public static string OBNERIA_SPECIAL_GLYPHS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_SPECIAL_GLYPHS_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_SPECIAL_GLYPHS_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_SPECIAL_GLYPHS_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_TABLE_DATA_CELLS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_TABLE_DATA_CELLS_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_TABLE_DATA_CELLS_USER_VERIFY {
            get {
                return ResourceManager.GetString("OBNERIA_TABLE_DATA_CELLS_USER_VERIFY", resourceCulture);
            }
        }
        
        public static string OBNERIA_TABLE_LABELS_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_TABLE_LABELS_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_TABLE_LABELS_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_TABLE_LABELS_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_TABLE_READING_ORDER_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_TABLE_READING_ORDER_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_TABLE_READING_ORDER_USER_VERIFY {
            get {
                return ResourceManager.GetString("OBNERIA_TABLE_READING_ORDER_USER_VERIFY", resourceCulture);
            }
        }
        
        public static string OBNERIA_TABLE_ROW_HEADERS_REP_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_TABLE_ROW_HEADERS_REP_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_TABLE_ROW_HEADERS_REP_USER_VERIFY {
            get {
                return ResourceManager.GetString("OBNERIA_TABLE_ROW_HEADERS_REP_USER_VERIFY", resourceCulture);
            }
        }
        
        public static string OBNERIA_TEXT_CORRECTLY_FORMATTED_FAILED {
            get {
                return ResourceManager.GetString("OBNERIA_TEXT_CORRECTLY_FORMATTED_FAILED", resourceCulture);
            }
        }
        
        public static string OBNERIA_TEXT_CORRECTLY_FORMATTED_NO_DICTIONARY {
            get {
                return ResourceManager.GetString("OBNERIA_TEXT_CORRECTLY_FORMATTED_NO_DICTIONARY", resourceCulture);
            }
        }
        
        public static string OBNERIA_TEXT_CORRECTLY_FORMATTED_NOT_APPLICABLE_PROPERTY {
            get {
                return ResourceManager.GetString("OBNERIA_TEXT_CORRECTLY_FORMATTED_NOT_APPLICABLE_PROPERTY", resourceCulture);
            }
        }
        
        public static string OBNERIA_TEXT_CORRECTLY_FORMATTED_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_TEXT_CORRECTLY_FORMATTED_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_TEXT_CORRECTLY_FORMATTED_PASSED_PROPERTY {
            get {
                return ResourceManager.GetString("OBNERIA_TEXT_CORRECTLY_FORMATTED_PASSED_PROPERTY", resourceCulture);
            }
        }
        
        public static string OBNERIA_TEXT_RESIZABLE_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_TEXT_RESIZABLE_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_TOC_LINKS_USER_VERIFY {
            get {
                return ResourceManager.GetString("OBNERIA_TOC_LINKS_USER_VERIFY", resourceCulture);
            }
        }
        
        public static string OBNERIA_TOC_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("OBNERIA_TOC_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string OBNERIA_TOC_PAGE_NUMBERS_USER_VERIFY {
            get {
                return ResourceManager.GetString("OBNERIA_TOC_PAGE_NUMBERS_USER_VERIFY", resourceCulture);
            }
        }
        
        public static string OBNERIA_TOC_TOCI_HAS_NO_CHILDREN {
            get {
                return ResourceManager.GetString("OBNERIA_TOC_TOCI_HAS_NO_CHILDREN", resourceCulture);
            }
        }
        
        public static string OBNERIA_TOC_TOCI_INVALID_CHILD {
            get {
                return ResourceManager.GetString("OBNERIA_TOC_TOCI_INVALID_CHILD", resourceCulture);
            }
        }
        
        public static string OBNERIA_TOC_TOCI_PASSED {
            get {
                return ResourceManager.GetString("OBNERIA_TOC_TOCI_PASSED", resourceCulture);
            }
        }
        
        public static string OBNERIA_TOOLTIP_FORMAT_REQ_USER_VERIFY {
            get {
                return ResourceManager.GetString("OBNERIA_TOOLTIP_FORMAT_REQ_USER_VERIFY", resourceCulture);
            }
        }
        
        public static string OBNERIA_USER_VERIFY_AUTOMATED_CHECKER {
            get {
                return ResourceManager.GetString("OBNERIA_USER_VERIFY_AUTOMATED_CHECKER", resourceCulture);
            }
        }
        
        public static string OBNERIA_USER_VERIFY_CELL_SPAN {
            get {
                return ResourceManager.GetString("OBNERIA_USER_VERIFY_CELL_SPAN", resourceCulture);
            }
        }
        
        public static string OBNERIA_USER_VERIFY_CELL_SPAN_NONE {
            get {
                return ResourceManager.GetString("OBNERIA_USER_VERIFY_CELL_SPAN_NONE", resourceCulture);
            }
        }
        
        public static string OBNERIA_USER_VERIFY_COLOR_CONTRAST {
            get {
                return ResourceManager.GetString("OBNERIA_USER_VERIFY_COLOR_CONTRAST", resourceCulture);
            }
        }
        
        public static string OBNERIA_USER_VERIFY_LIST_VISUAL_LAYOUT {
            get {
                return ResourceManager.GetString("OBNERIA_USER_VERIFY_LIST_VISUAL_LAYOUT", resourceCulture);
            }
        }
        
        public static string OBNERIA_USER_VERIFY_MEANINGFUL_FILE_NAME {
            get {
                return ResourceManager.GetString("OBNERIA_USER_VERIFY_MEANINGFUL_FILE_NAME", resourceCulture);
            }
        }
        
        public static string OBNERIA_USER_VERIFY_MULTICOLUMN {
            get {
                return ResourceManager.GetString("OBNERIA_USER_VERIFY_MULTICOLUMN", resourceCulture);
            }
        }
        
        public static string OBNERIA_USER_VERIFY_SCANNED_SIGNATURES {
            get {
                return ResourceManager.GetString("OBNERIA_USER_VERIFY_SCANNED_SIGNATURES", resourceCulture);
            }
        }
        
        public static string OBNERIA_USER_VERIFY_TABULAR_APPEARANCE {
            get {
                return ResourceManager.GetString("OBNERIA_USER_VERIFY_TABULAR_APPEARANCE", resourceCulture);
            }
        }
        
        public static string OBNERIA_USER_VERIFY_VISUAL_LAYOUT {
            get {
                return ResourceManager.GetString("OBNERIA_USER_VERIFY_VISUAL_LAYOUT", resourceCulture);
            }
        }
        
        public static string OBNERIA_VISUAL_HEADING_USER_VERIFY {
            get {
                return ResourceManager.GetString("OBNERIA_VISUAL_HEADING_USER_VERIFY", resourceCulture);
            }
        }
        
        public static string OBNERIA_VISUAL_HEADING_USER_VERIFY_SINGLE_ENTRY {
            get {
                return ResourceManager.GetString("OBNERIA_VISUAL_HEADING_USER_VERIFY_SINGLE_ENTRY", resourceCulture);
            }
        }
        
        public static string HTTP_REQUEST_TIMEOUT {
            get {
                return ResourceManager.GetString("HTTP_REQUEST_TIMEOUT", resourceCulture);
            }
        }
        
        public static string IGNORE_WORDS_IN_UPPERCASE {
            get {
                return ResourceManager.GetString("IGNORE_WORDS_IN_UPPERCASE", resourceCulture);
            }
        }
        
        public static string IGNORE_WORDS_THAT_CONTAIN_NUMBER {
            get {
                return ResourceManager.GetString("IGNORE_WORDS_THAT_CONTAIN_NUMBER", resourceCulture);
            }
        }
        
        public static string IMAGES_ACCESSIBILITY_NOT_APPLICABLE {
            get {
                return ResourceManager.GetString("IMAGES_ACCESSIBILITY_NOT_APPLICABLE", resourceCulture);
            }
        }
        
        public static string IMAGES_ACCESSIBILITY_PASSED {
            get {
                return ResourceManager.GetString("IMAGES_ACCESSIBILITY_PASSED", resourceCulture);
            }
        }
        
        public static string Input_Purpose_User_Verification {
            get {
                return ResourceManager.GetString("Input_Purpose_User_Verification", resourceCulture);
            }
        }
        
        public static string INVALID_CAPTION {
            get {
                return ResourceManager.GetString("INVALID_CAPTION", resourceCulture);
            }
        }
        
        public static string INVALID_CAPTION_CONTENTS {
            get {
                return ResourceManager.GetString("INVALID_CAPTION_CONTENTS", resourceCulture);
            }
        }
        
        public static string INVALID_CHILD {
            get {
                return ResourceManager.GetString("INVALID_CHILD", resourceCulture);
            }
        }
    }
}
