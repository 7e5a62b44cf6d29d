/*
 * Enumerates element kinds for the model: document metadata, pages and their content, fonts and
 * encodings, role maps, tag names, and destinations. Values are implicit and run from None = 0 to
 * SoftMask = 108 in declaration order, so inserting or reordering members renumbers everything
 * after the change.
 */
using System;

namespace CyviDor.Model
{
    /**
     * This enumeration classification distinguishes tagged elements.
     * Enum names are consistent with PDF names and tags
     */
    public enum ElementType
    {
        /// <summary>
        /// None is 0 and so is also default(ElementType).
        /// </summary>
        None,
        Model,
        Doc,
        MetaData,
        OCConfigs,
        OCConfig,
        Threads,
        Thread,
        Bead,
        Title,
        Author,
        Subject,
        Keywords,
        DocLang,
        DisplayDocTitle,
        Suspects,
        XMP,
        UntaggedContent,
        Pages,
        /// <summary>
        /// Page is 19 because it is the twentieth member; any stored integer depends on this
        /// position.
        /// </summary>
        Page,
        Bookmarks,
        Bookmark,
        Annotations,
        Annotation,
        MarkedContainer,
        Artifacts,
        Artifact,
        InternalText,
        Text,
        TextRun,
        XObject,
        Image,
        PS,
        FormXObject,
        Path,
        Shading,
        Fonts,
        Font,
        Type0Font,
        Type1Font,
        TrueTypeFont,
        Type3Font,
        DescendantFont,
        NameEncoding,
        DictionaryEncoding,
        CIDSystemInfo,
        StreamEncoding,
        FontDescriptor,
        RoleMap,
        Entry,
        CustomTag,
        MappedTo,
        Tags,
        Script,
        Tag,
        /// <summary>
        /// Document through WP use the standard PDF structure type names.
        /// </summary>
        Document,
        Part,
        Table,
        TD,
        TH,
        TR,
        Figure,
        Sect,
        Div,
        Span,
        P,
        Caption,
        BlockQuote,
        H,
        H1,
        H2,
        H3,
        H4,
        H5,
        H6,
        Link,
        Quote,
        Code,
        Art,
        Annot,
        BibEntry,
        Form,
        Formula,
        Index,
        NonStruct,
        Private,
        L,
        LI,
        Lbl,
        LBody,
        Note,
        Reference,
        TOC,
        TOCI,
        TBody,
        TFoot,
        THead,
        Ruby,
        RB,
        RT,
        RP,
        Warichu,
        WT,
        WP,
        NamedDestinations,
        NamedDestination,
        Destination,
        NamedAction,
        SoftMask,
    };
}
