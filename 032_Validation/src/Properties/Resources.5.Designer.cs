namespace Validation.Properties {
    /// <summary>
    ///   A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    public partial class Resources {
        
        public static string PDF_UA_7_1_SOUND_ALTERNATIVES {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_SOUND_ALTERNATIVES", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_SOUND_ALTERNATIVES_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_SOUND_ALTERNATIVES_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_SOUND_BEEP {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_SOUND_BEEP", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_SOUND_BEEP_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_SOUND_BEEP_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_SUSPECTS {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_SUSPECTS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_SUSPECTS_COMPLETE {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_SUSPECTS_COMPLETE", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_SUSPECTS_COMPLETE_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_SUSPECTS_COMPLETE_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_TOC_CORRECT_TAGGING {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_TOC_CORRECT_TAGGING", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_TOCI_CORRECT_TAGGING {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_TOCI_CORRECT_TAGGING", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_UNTAGGED_CONTENT {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_UNTAGGED_CONTENT", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_UNTAGGED_CONTENT_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_UNTAGGED_CONTENT_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_1_UNTAGGED_CONTENT_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_1_UNTAGGED_CONTENT_TEST_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_10_OPTIONAL_CONTENT {
            get {
                return ResourceManager.GetString("PDF_UA_7_10_OPTIONAL_CONTENT", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_10_OPTIONAL_CONTENT_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_10_OPTIONAL_CONTENT_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_10_OPTIONAL_CONTENT_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_10_OPTIONAL_CONTENT_TEST_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_11_EMBEDDED_FILES {
            get {
                return ResourceManager.GetString("PDF_UA_7_11_EMBEDDED_FILES", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_11_EMBEDDED_FILES_FS_KEYS {
            get {
                return ResourceManager.GetString("PDF_UA_7_11_EMBEDDED_FILES_FS_KEYS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_11_EMBEDDED_FILES_FS_KEYS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_11_EMBEDDED_FILES_FS_KEYS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_12_ARTICLE_THREADS {
            get {
                return ResourceManager.GetString("PDF_UA_7_12_ARTICLE_THREADS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_12_ARTICLE_THREADS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_12_ARTICLE_THREADS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_12_ARTICLE_THREADS_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_12_ARTICLE_THREADS_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_14_NONINTERACTIVE_FORMS {
            get {
                return ResourceManager.GetString("PDF_UA_7_14_NONINTERACTIVE_FORMS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_14_NONINTERACTIVE_FORMS_PRINTFIELD {
            get {
                return ResourceManager.GetString("PDF_UA_7_14_NONINTERACTIVE_FORMS_PRINTFIELD", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_14_NONINTERACTIVE_FORMS_PRINTFIELD_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_14_NONINTERACTIVE_FORMS_PRINTFIELD_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_15_DYNAMIC_RENDER {
            get {
                return ResourceManager.GetString("PDF_UA_7_15_DYNAMIC_RENDER", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_15_DYNAMIC_RENDER_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_15_DYNAMIC_RENDER_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_15_XFA {
            get {
                return ResourceManager.GetString("PDF_UA_7_15_XFA", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_16_SECURITY {
            get {
                return ResourceManager.GetString("PDF_UA_7_16_SECURITY", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_16_SECURITY_ACCESSIBILITY_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_16_SECURITY_ACCESSIBILITY_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_16_SECURITY_ACCESSIBILITY_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_16_SECURITY_ACCESSIBILITY_TEST_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_17_NAVIGATION {
            get {
                return ResourceManager.GetString("PDF_UA_7_17_NAVIGATION", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_17_NAVIGATION_BOOKMARKS {
            get {
                return ResourceManager.GetString("PDF_UA_7_17_NAVIGATION_BOOKMARKS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_17_NAVIGATION_BOOKMARKS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_17_NAVIGATION_BOOKMARKS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_1_ANNOTATIONS {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_1_ANNOTATIONS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_1_ANNOTATIONS_CORRECT_ORDER {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_1_ANNOTATIONS_CORRECT_ORDER", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_1_ANNOTATIONS_CORRECT_ORDER_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_1_ANNOTATIONS_CORRECT_ORDER_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_1_ANNOTATIONS_VISUAL_FORMATTING {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_1_ANNOTATIONS_VISUAL_FORMATTING", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_1_ANNOTATIONS_VISUAL_FORMATTING_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_1_ANNOTATIONS_VISUAL_FORMATTING_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_1_FORM_FIELD_WITHOUT_TU_PARENT_WITHOUT_ALT {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_1_FORM_FIELD_WITHOUT_TU_PARENT_WITHOUT_ALT", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_1_FORM_FIELD_WITHOUT_TU_PARENT_WITHOUT_ALT_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_1_FORM_FIELD_WITHOUT_TU_PARENT_WITHOUT_ALT_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_2 {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_2", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_2_TRAP_NET {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_2_TRAP_NET", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_2_TRAP_NET_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_2_TRAP_NET_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_2_UNKNOWN_ANNOTATIONS {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_2_UNKNOWN_ANNOTATIONS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_2_UNKNOWN_ANNOTATIONS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_2_UNKNOWN_ANNOTATIONS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_3_TAB_ORDER {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_3_TAB_ORDER", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_3_TAB_ORDER_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_3_TAB_ORDER_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_3_TAB_ORDER_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_3_TAB_ORDER_TEST_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_4_FORMS {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_4_FORMS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_4_FORMS_ALT {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_4_FORMS_ALT", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_4_FORMS_ALT_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_4_FORMS_ALT_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_5_LINKS {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_5_LINKS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_5_LINKS_ALT {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_5_LINKS_ALT", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_5_LINKS_ALT_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_5_LINKS_ALT_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_5_LINKS_IS_MAP {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_5_LINKS_IS_MAP", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_5_LINKS_IS_MAP_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_5_LINKS_IS_MAP_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_8_PRINTERMARK_ANNOTATIONS {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_8_PRINTERMARK_ANNOTATIONS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_8_PRINTERMARK_ANNOTATIONS_TEST {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_8_PRINTERMARK_ANNOTATIONS_TEST", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_18_8_PRINTERMARK_ANNOTATIONS_TEST_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_18_8_PRINTERMARK_ANNOTATIONS_TEST_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_19_ACTIONS {
            get {
                return ResourceManager.GetString("PDF_UA_7_19_ACTIONS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_19_ACTIONS_SCRIPT_TIMING {
            get {
                return ResourceManager.GetString("PDF_UA_7_19_ACTIONS_SCRIPT_TIMING", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_19_ACTIONS_SCRIPT_TIMING_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_19_ACTIONS_SCRIPT_TIMING_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_2_1_SEMANTIC_STRUCTURAL_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_2_1_SEMANTIC_STRUCTURAL_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_2_1_SEMANTIC_STRUCTURAL_TAGS {
            get {
                return ResourceManager.GetString("PDF_UA_7_2_1_SEMANTIC_STRUCTURAL_TAGS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_2_SEMANTIC_STRUCTURAL {
            get {
                return ResourceManager.GetString("PDF_UA_7_2_SEMANTIC_STRUCTURAL", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_2_TEXT {
            get {
                return ResourceManager.GetString("PDF_UA_7_2_TEXT", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_2_TEXT_LANGUAGE {
            get {
                return ResourceManager.GetString("PDF_UA_7_2_TEXT_LANGUAGE", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_2_TEXT_LANGUAGE_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_2_TEXT_LANGUAGE_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_2_TEXT_UNICODE_MAPPING {
            get {
                return ResourceManager.GetString("PDF_UA_7_2_TEXT_UNICODE_MAPPING", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_2_TEXT_UNICODE_MAPPING_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_2_TEXT_UNICODE_MAPPING_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_20_1_REFERENCE_FORMXOBJECTS {
            get {
                return ResourceManager.GetString("PDF_UA_7_20_1_REFERENCE_FORMXOBJECTS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_20_1_REFERENCE_FORMXOBJECTS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_20_1_REFERENCE_FORMXOBJECTS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_20_XOBJECTS {
            get {
                return ResourceManager.GetString("PDF_UA_7_20_XOBJECTS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_20_XOBJECTS_MCIDS {
            get {
                return ResourceManager.GetString("PDF_UA_7_20_XOBJECTS_MCIDS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_20_XOBJECTS_MCIDS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_20_XOBJECTS_MCIDS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_1_FONT_DIACTIONARIES {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_1_FONT_DIACTIONARIES", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_1_FONT_DIACTIONARIES_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_1_FONT_DIACTIONARIES_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_CIDFONT_TYPE2_CIDTOGID_IDENTITY_OR_STREAM {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_CIDFONT_TYPE2_CIDTOGID_IDENTITY_OR_STREAM", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_CIDFONT_TYPE2_CIDTOGID_IDENTITY_OR_STREAM_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_CIDFONT_TYPE2_CIDTOGID_IDENTITY_OR_STREAM_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_CIDFONT_TYPE2_NO_CIDTOGID {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_CIDFONT_TYPE2_NO_CIDTOGID", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_CIDFONT_TYPE2_NO_CIDTOGID_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_CIDFONT_TYPE2_NO_CIDTOGID_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_ENCODING {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_ENCODING", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_ENCODING_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_ENCODING_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_ENCODING_USECMAP {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_ENCODING_USECMAP", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_ENCODING_USECMAP_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_ENCODING_USECMAP_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_ORDERING {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_ORDERING", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_ORDERING_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_ORDERING_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_REGISTRY {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_REGISTRY", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_REGISTRY_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_REGISTRY_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_SUPPLEMENT {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_SUPPLEMENT", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_SUPPLEMENT_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_SUPPLEMENT_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_WMODE {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_WMODE", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_3_TYPE0_WMODE_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_3_TYPE0_WMODE_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_4_EMBEDDING {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_4_EMBEDDING", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_4_EMBEDDING_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_4_EMBEDDING_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_6_TRUETYPE_ENCODING {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_6_TRUETYPE_ENCODING", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_6_TRUETYPE_ENCODING_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_6_TRUETYPE_ENCODING_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_7_TOUNICODE_EXISTS {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_7_TOUNICODE_EXISTS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_7_TOUNICODE_EXISTS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_7_TOUNICODE_EXISTS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_21_FONTS {
            get {
                return ResourceManager.GetString("PDF_UA_7_21_FONTS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_FIGURE_WITHOUT_CAPTION {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_FIGURE_WITHOUT_CAPTION", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_FIGURE_WITHOUT_CAPTION_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_FIGURE_WITHOUT_CAPTION_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_GRAPHICS {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_GRAPHICS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_GRAPHICS_ALT {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_GRAPHICS_ALT", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_GRAPHICS_ALT_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_GRAPHICS_ALT_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_GRAPHICS_ALTORACUAL {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_GRAPHICS_ALTORACUAL", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_GRAPHICS_ALTORACUAL_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_GRAPHICS_ALTORACUAL_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_GRAPHICS_INCLUDED_IN_FIGURES {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_GRAPHICS_INCLUDED_IN_FIGURES", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_GRAPHICS_INCLUDED_IN_FIGURES_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_GRAPHICS_INCLUDED_IN_FIGURES_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_GRAPHICS_INCLUDED_IN_LINKS {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_GRAPHICS_INCLUDED_IN_LINKS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_GRAPHICS_INCLUDED_IN_LINKS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_GRAPHICS_INCLUDED_IN_LINKS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_SEMANTIC_VALUE_FIGURE {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_SEMANTIC_VALUE_FIGURE", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_3_SEMANTIC_VALUE_FIGURE_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_3_SEMANTIC_VALUE_FIGURE_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_4_2_HEADINGS_NUMBERED_HEADINGS {
            get {
                return ResourceManager.GetString("PDF_UA_7_4_2_HEADINGS_NUMBERED_HEADINGS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_4_2_HEADINGS_NUMBERED_HEADINGS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_4_2_HEADINGS_NUMBERED_HEADINGS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_4_3_HEADINGS_ARABIC_NUMERALS {
            get {
                return ResourceManager.GetString("PDF_UA_7_4_3_HEADINGS_ARABIC_NUMERALS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_4_3_HEADINGS_ARABIC_NUMERALS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_4_3_HEADINGS_ARABIC_NUMERALS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_4_4_HEADING_REPRESENTING_7LEVEL {
            get {
                return ResourceManager.GetString("PDF_UA_7_4_4_HEADING_REPRESENTING_7LEVEL", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_4_4_HEADING_REPRESENTING_7LEVEL_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_4_4_HEADING_REPRESENTING_7LEVEL_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_4_4_MIXED_HEADINGS {
            get {
                return ResourceManager.GetString("PDF_UA_7_4_4_MIXED_HEADINGS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_4_4_MIXED_HEADINGS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_4_4_MIXED_HEADINGS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_4_4_UNNUMBERED_HEADINGS {
            get {
                return ResourceManager.GetString("PDF_UA_7_4_4_UNNUMBERED_HEADINGS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_4_4_UNNUMBERED_HEADINGS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_4_4_UNNUMBERED_HEADINGS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_4_HEADINGS {
            get {
                return ResourceManager.GetString("PDF_UA_7_4_HEADINGS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_1_COLUMN_HEADERS {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_1_COLUMN_HEADERS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_1_COLUMN_HEADERS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_1_COLUMN_HEADERS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_1_ROW_HEADERS {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_1_ROW_HEADERS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_1_ROW_HEADERS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_1_ROW_HEADERS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_3_NON_ORGANIZED_TABLE {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_3_NON_ORGANIZED_TABLE", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_3_NON_ORGANIZED_TABLE_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_3_NON_ORGANIZED_TABLE_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_TABLE_HEADERS {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_TABLE_HEADERS", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_TABLE_HEADERS_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_TABLE_HEADERS_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_TABLE_SUMMARY {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_TABLE_SUMMARY", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_TABLE_SUMMARY_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_TABLE_SUMMARY_DESC", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_TABLES {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_TABLES", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_TABLES_REGULARITY {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_TABLES_REGULARITY", resourceCulture);
            }
        }
        
        public static string PDF_UA_7_5_TABLES_REGULARITY_DESC {
            get {
                return ResourceManager.GetString("PDF_UA_7_5_TABLES_REGULARITY_DESC", resourceCulture);
            }
        }
    }
}
