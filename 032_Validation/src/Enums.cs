/*
 * Declares the enums and string constants the validators share. These cover the outcome of a check
 * and the names it is written under in XML, the standards a check can report under, the ids of
 * available fixes, table and header shapes, destination and fit kinds, and list numbering names.
 * Most enums take implicit values from 0, so their member order fixes their numbers and their
 * default value.
 */
using System; 
using System.Xml.Serialization;

namespace Validation
{
    /// <summary>
    /// The status of a cell while its headers are being validated.
    /// </summary>
    public enum CellValidationStatus
    {
        /// <summary>
        /// Records which header kinds a cell has been found to have: none, column only, row only,
        /// or both.
        /// </summary>
        None,
        ColumnHeadersOnly,
        RowHeadersOnly,
        Both

    }

    /// <summary>
    /// Validation result.
    /// </summary>
    [XmlType(IncludeInSchema = true)]
    public enum ValidationResult
    {
        /// <summary>
        /// Not Tested.
        /// </summary>
        [XmlEnum(Name = "Not Tested")]
        NOT_TESTED,
        /// <summary>
        /// Passed. 
        /// </summary>
        [XmlEnum(Name = "Passed")]
        PASSED,
        /// <summary>
        /// Failed.
        /// </summary>
        [XmlEnum(Name = "Failed")]
        FAILED,
        /// <summary>
        /// Not Applicable.
        /// </summary>
        [XmlEnum(Name = "Not Applicable")]
        NOT_APPLICABLE,
        /// <summary>
        /// Requires user verification.
        /// </summary>
        [XmlEnum(Name = "User Verification")]
        USER_VERIFICATION,
        /// <summary>
        /// Warning.
        /// </summary>
        [XmlEnum(Name = "Warning")]
        WARNING,
        /// <summary>
        /// Skipped.
        /// </summary>
        [XmlEnum(Name = "Skipped")]
        SKIPPED,
        /// <summary>
        /// Verified as passed by the user.
        /// </summary>
        [XmlEnum(Name = "Verified Pass")]
        VERIFIED_PASS,
    }


    /// <summary>
    /// Destination type for GoToAction.
    /// </summary>
    public enum DestinationType
    {
        /// <summary>
        /// UNKNOWN is 0, so an unassigned DestinationType reads as UNKNOWN rather than NAMED or
        /// EXPLICIT.
        /// </summary>
        UNKNOWN,
        NAMED,
        EXPLICIT
    }


    /// <summary>
    /// Fit type.
    /// </summary>
    public enum FitType
    {
        /// <summary>
        /// Names are spelled as the PDF explicit-destination fit types, and XYZ is 0 and so is the
        /// default.
        /// </summary>
        XYZ,
        Fit,
        FitV,
        FitH,
        FitR,
        FitB,
        FitBH,
        FitBV
    }

    /// <summary>
    /// IDs of document fixes (fix objects) are available for.
    /// </summary>
    public enum FixObjectIds
    {
        /// <summary>
        /// Members take implicit sequential values from 0, with NOT_AVAILABLE as 0 and so the
        /// default of any unassigned FixObjectIds field.
        /// </summary>
        NOT_AVAILABLE,
        VIEWER_PREFERENCES_DISPLAY_DOC,
        ELEMENT_NO_ALTERNATIVE_TEXT,
       PAGE_TAB_ORDER,
        HEADING_NESTING_NO_ACTION,
        NO_HEADINGS,
        HEADING_NESTING_INCORRECT,
        FORM_ANNOTATION_UNTAGGED,
        FORM_ANNOTATION_NO_TOOLTIP,
        FORM_ANNOTATION_SINGLE_VAR_NAME,
        FORM_ANNOTATION_NOT_IN_FORM_TAG,
        TABLE_NO_HEADERS,
        TAG_ALT_TEXT,
        EMPTY_TAG,
        LINK_ANNOTATION_UNTAGGED,
        LINK_ANNOTATION_NOT_IN_LINK_TAG,
        OTHER_ANNOTATION_UNTAGGED,
        OTHER_ANNOTATION_NOT_IN_ANNOT_TAG,
        TABLE_HEADER_MISSING_SCOPE,
        DOCUMENT_LANGUAGE_MISSING,
        ANNOTATION_NO_LANGUAGE,
        TAG_NO_LANGUAGE,
        HEADING_CONTAINS_HEADING,
        INCORRECT_LIST_STRUCTURE,
        UNSPECIFIED_LIST_NUMBERING,
        INCORRECT_LIST_NUMBERING,
        STANDARD_TAG_ROLEMAPPED,
        ROLEMAP_MISSING,
        INVALID_LINKED_HEADER,
        TD_NO_COL_HEADERS,
        TD_NO_ROW_HEADERS,
        TABLE_MISSING_SUMMARY,
        SUSPECTS_SET_TO_TRUE,
        LINK_NO_CONTENTS,
        TABLE_NOT_REGULAR,
        IMAGE_NOT_IN_FIG_FORMULA_OR_ARTIFACTED,
        ALT_TEXT_NO_CONTENT,
        MULTIPLE_DOCUMENT_TAGS,
        REGENERATE_BOOKMARKS,
        NO_LABELS_LISTNUM_NOT_NONE,
        DOCUMENT_TITLE_MISSING,
        DOCUMENT_AUTHOR_MISSING,
        DOCUMENT_KEYWORDS_MISSING,
        DOCUMENT_SUBJECT_MISSING,
        INCORRECT_ROLEMAP,
        CIRCULAR_ROLEMAP,
        MISSING_PDFUA_ID,
        MISSING_BBOX_ATT,
        REMOVE_BBOX_ATT,
        PRINTFIELD_ROLE_CHECKED,
        PRINTFIELD_DESCRIPTION,
        URL_INCORRECT,
        CELL_NO_LINKED_HEADERS,
        MISSING_TAG_ID,
        MISSING_REFERENCE,
        BOOKMARK_INCORRECT,
        FIGURE_AND_FORMULA_APPROPERIATE_ALTERNATIVE_TEXT,
        FIGURE_AND_FORMULA_APPROPERIATE_ACTUAL_TEXT,
        TAG_NESTING_SEMATIC_APPROPRIATENESS,
        OCR_TEXT_ERROR,
        OCR_TAG,
        LINK_WITH_GRAPHICS,
        FIGURE_WITHOUT_CAPTION,
        SEMANTIC_VALUE_FIGURE,
        GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION,
        ROW_HEADERS,
        COLUMN_HEADERS,
        NON_ORGANIZED_TABLE,
        LAYOUT_TABLE,
        ANNOTATIONS_CORRECT_ORDER,
        ANNOTATIONS_VISUAL_FORMATTING,
        HEADING_ARABIC_NUMERALS,
        /// <summary>
        /// The animated content check sets this id on each failed entry for a multimedia annotation
        /// with neither Contents nor Alt text.
        /// </summary>
        NON_HIDDEN_ANNOTATIONS,
        FORM_FIELD_WITHOUT_TU_PARENT_WITHOUT_ALT,
        OBNERIA_CUSTOM_TAGS_MAPPING,
        ARTICLE_THREADS,
        MISSING_FORMULA_TAG,
        OC_CONFIG_MISSING_NAME,
        OC_CONFIG_HAS_AS_KEY,
        INCORRECT_ELEMENT_NESTING,
        INCORRECT_TAG_NESTING,
        PLACEMENT_TO_CORRECT_VALUE,
        ELEMENT_SHOULD_BE_IN_LINK,
        TEXT_INCORRECTLY_FORMATTED,
        NO_LINK_ANNOTATION_IN_LINK_TAG,
        MARKED_SET_TO_FALSE,

        /// <summary>
        /// Inserting a member anywhere but the end shifts the number of every later member, which
        /// matters wherever these values are stored as integers.
        /// </summary>
        ModifyBackColor,
        OVERLAPPED_CONTENT_BCP,
        DECORATIVE_IN_STRUCTURE,
}

    /// <summary>
    /// Plain string constants rather than an enum, each holding exactly its own member name.
    /// </summary>
    public static class ListNumberingTypes
    {
        public const string UpperRoman = "UpperRoman";
        public const string LowerRoman = "LowerRoman";
        public const string UpperAlpha = "UpperAlpha";
        public const string LowerAlpha = "LowerAlpha";
        public const string Decimal = "Decimal";
        public const string None = "None";
        public const string Disc = "Disc";
        public const string Circle = "Circle";
        public const string Square = "Square";
        public const string Unknown = "Unknown";
    }

    /// <summary>
    /// Row column type.
    /// </summary>
    public enum RowColumnType
    {
        /// <summary>
        /// Describes how many rows or columns carry headers: none, some or all. NoHeaders is 0 and
        /// so the default.
        /// </summary>
        NoHeaders,
        SomeHeaders,
        AllHeaders
    }

    /// <summary>
    /// Standards.
    /// </summary>
    public enum Standards
    {
        /// <summary>
        /// Values are implicit, from STRUCTURAL at 0 to WCAG2_2 at 8. OBNERIA_2021 is 7 and is the
        /// key of the animated content check's profile.
        /// </summary>
        STRUCTURAL,
        S508,
        WCAG2_0,
        PDF_UA_1,
        OBNERIA,
        OBNERIA_2018,
        WCAG2_1,
        OBNERIA_2021,
        WCAG2_2
      
    }

    /// <summary>
    /// These values match Standards only up to OBNERIA; the two enums differ from OBNERIA_2018 onward, so a
    /// value cannot be cast from one to the other beyond that point.
    /// </summary>
    public enum StandardsEnum
    {
        /// <summary>
        /// For example, Standards.OBNERIA_2018 is 5, a value that no member here has.
        /// </summary>
        STRUCTURAL = 0,
        S508 = 1,
        WCAG_2 = 2,
        PDF_UA_1 = 3,
        OBNERIA = 4
    }

    /// <summary>
    /// Table type.
    /// </summary>
    public enum TableType
    {
        /// <summary>
        /// NoHeaders is set to -1, so the default 0 is SingleColumnHeaderSingleRowHeader, and an
        /// unassigned TableType does not mean no headers.
        /// </summary>
        NoHeaders = -1,
        SingleColumnHeaderSingleRowHeader = 0,
        MoreThanOneColumnOrRowHeader = 1,
        SingleColumnHeaderOnly = 2,
        SingleRowHeaderOnly = 3,
        MissingColumnOrRowHeaders = 4,
        IrregularTable = 5
    }

    public enum TriState
    {
        /// <summary>
        /// UNSPECIFIED is -1, FALSE is 0 and TRUE is 1, so default(TriState) is FALSE, not
        /// UNSPECIFIED.
        /// </summary>
        UNSPECIFIED = -1,
        FALSE,
        TRUE
    }


}
