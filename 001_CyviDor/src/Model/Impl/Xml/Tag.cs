/*
 * Represents one tag of the document model as an XML-backed element whose properties all live as
 * string attributes in the inherited Attributes collection. Init seeds every base attribute with
 * an empty string. Each getter or setter then reads or writes one attribute directly, and boolean
 * flags are stored as "1" or "0". Extras that depend on the tag type are handled by nested
 * ModelElementExtendedAttributes subclasses, which CreateExtendedAttributes picks from the element
 * type. GetExtendedAttributes builds that set lazily, and SetTagTypeName discards and rebuilds it
 * when the element type changes. Every method writes a Begin and a Finish entry through
 * ActionLogger around its work.
 */
using LoggerLibrary;
using System.Collections.Generic;
using System.Xml;

namespace CyviDor.Model.Impl.Xml
{
    /// <summary>
    /// The tag type name and the element type together decide which extended attribute set applies,
    /// and the cached extendedAttributes object has to match the current element type. After
    /// construction, SetTagTypeName is the only method here that replaces an existing extended set.
    /// GetExtendedAttributes only fills the cache when it is null.
    /// </summary>
    public class Tag: ModelElementContainer, ITag
    {
        /// <summary>
        /// This name is handed to the base constructor. GetModelElementTypeName below does not
        /// return it; it reports the tag type name instead.
        /// </summary>
        public static readonly string ModelElementTypeName = "Tag";

        /// <summary>
        /// Names of the attributes that hold the tag's descriptive text. Init creates each one
        /// empty, and the matching getter and setter read and write it verbatim.
        /// </summary>
        public static readonly string TitleAttributeName = "Title";
        public static readonly string AltTextAttributeName = "Alt";
        public static readonly string ActualTextAttributeName = "ActualText";
        public static readonly string ExpansionTextAttributeName = "E";
        public static readonly string LangAttributeName = "Lang";

        /// <summary>
        /// PdfID, tagTypeName and elementType hold identity and typing data. elementType stores an
        /// ElementType enum name as text, which GetElementType parses back into the enum.
        /// </summary>
        public static readonly string PdfIDAttributeName = "PdfID";
        public static readonly string TagTypeNameAttributeName = "tagTypeName";
        public static readonly string ElementTypeAttributeName = "elementType";
        /// <summary>
        /// Flag attributes paired with Title, Alt, ActualText, E and Lang. Once set they hold "1"
        /// for true or "0" for false. They start as the empty string, which the Has methods read as
        /// false.
        /// </summary>
        public static readonly string HasTitleAttributeName = "hasTitle";
        public static readonly string HasAltTextAttributeName = "hasAlt";
        public static readonly string HasActualTextAttributeName = "hasActualText";
        public static readonly string HasExpansionTextAttributeName = "hasE";
        public static readonly string HasLangAttributeName = "hasLang";

        /// <summary>
        /// Cached extended attribute set for the current element type. It is null until
        /// GetExtendedAttributes or a type change in SetTagTypeName creates it. It stays null for
        /// element types that CreateExtendedAttributes does not map to a class.
        /// </summary>
        ModelElementExtendedAttributes extendedAttributes;

        /// <summary>
        /// The base constructor receives "Tag" as the model element type name. elementType is
        /// stored as its enum name, so ElementType.Table is written as the text "Table".
        /// </summary>
        public Tag(ElementType elementType, CyviDor.Model.Impl.Common.IInternalModel model) : base(ModelElementTypeName, model)
        {
            // Each method logs a Begin and a Finish entry under "CyviDor" with the class and
            // method name. An exception thrown between the two leaves only the Begin entry in the
            // log.
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "Tag", "Begin");
            // The element type is written before SetTagTypeName runs. SetTagTypeName compares
            // against GetElementType, so it then finds the type already equal and skips building
            // extended attributes. The extended set is created later, on the first
            // GetExtendedAttributes call. The null check skips the write when Attributes has no
            // elementType entry.
            if (Attributes[ElementTypeAttributeName] != null)
                Attributes[ElementTypeAttributeName].Value = elementType.ToString();

            // Because elementType was just stored above, the SetTagTypeName call in this branch
            // only fills tagTypeName and does not touch the extended attributes.
            if (!model.IsLoading())
            {
                /*
                 * If the model isn't loading it's because it's being created.
                 * If the model isn't loading, we'll need to set the TagTypeName at this point to make it similar to the UI (applies to Word documents (not AND)).  
                 * However, if the model is loading then we'll don't need to make this extra call (it consumes performance time!) as it'll be set when the elements attributes are set.
                 */
                SetTagTypeName(ModelUtil.GetElementTypeName(elementType), elementType);
            }
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "Tag", "Finish");
        }

        /// <summary>
        /// Seeds all thirteen base attributes with empty strings after base initialisation, so the
        /// indexer lookups in the getters and setters below find an attribute to read or write.
        /// Init itself adds none of the extended attributes; the nested classes add those when an
        /// extended set is created.
        /// </summary>
        protected override void Init(CyviDor.Model.Impl.Common.IInternalModel model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "Init", "Begin");
            base.Init(model);

            SetAttribute(PdfIDAttributeName, string.Empty);
            SetAttribute(TagTypeNameAttributeName, string.Empty);
            // elementType starts empty, and GetElementType cannot parse an empty string. The
            // constructor or SetTagTypeName therefore has to store an enum name before anything
            // reads the type.
            SetAttribute(ElementTypeAttributeName, string.Empty);
            SetAttribute(TitleAttributeName, string.Empty);
            SetAttribute(AltTextAttributeName, string.Empty);
            SetAttribute(ActualTextAttributeName, string.Empty);
            SetAttribute(ExpansionTextAttributeName, string.Empty);
            SetAttribute(LangAttributeName, string.Empty);
            // The flags start empty rather than "0". The Has methods still report false for them
            // because only "1" counts as true.
            SetAttribute(HasTitleAttributeName, string.Empty);
            SetAttribute(HasAltTextAttributeName, string.Empty);
            SetAttribute(HasActualTextAttributeName, string.Empty);
            SetAttribute(HasExpansionTextAttributeName, string.Empty);
            SetAttribute(HasLangAttributeName, string.Empty);
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "Init", "Finish");
        }

        /// <summary>
        /// Parses the stored enum name back into ElementType. Enum.Parse here is case-sensitive and
        /// throws ArgumentException for an empty or unknown name. So a stored value such as "table"
        /// or "" raises an exception instead of mapping to None.
        /// </summary>
        public override ElementType GetElementType()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetElementType", "Begin");
            // Only an absent attribute yields ElementType.None. An attribute that exists but holds
            // an empty string still goes to Enum.Parse.
            if (Attributes[ElementTypeAttributeName] != null)
            {
                ElementType elementType = (ElementType)(System.Enum.Parse(typeof(ElementType), Attributes[ElementTypeAttributeName].Value));
                ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetElementType", "Finish");
                return elementType;
            }
            else {
                // The Finish entry is logged separately on each branch so that both exit paths
                // record it before returning.
                ElementType elementType = ElementType.None;
                ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetElementType", "Finish");
                return elementType;
            }
        }

        /// <summary>
        /// Reports the tag type name rather than the constant "Tag". Callers asking for the model
        /// element type name therefore get whatever name SetTagTypeName last stored, or an empty
        /// string if it never ran.
        /// </summary>
        public override string GetModelElementTypeName()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetModelElementTypeName", "Begin");
            string returnString = GetTagTypeName();
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetModelElementTypeName", "Finish");
            return returnString;
        }

        /// <summary>
        /// Returns the raw tagTypeName value. Init leaves it empty, and the constructor skips
        /// setting it while the model is loading.
        /// </summary>
        public string GetTagTypeName()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetTagTypeName", "Begin");
            string tagTypeName = Attributes[TagTypeNameAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetTagTypeName", "Finish");
            return tagTypeName;
        }

        /// <summary>
        /// Always stores newTypeName, but changes the element type and extended attributes only
        /// when newElementType differs from the current type. For example, renaming a Figure tag
        /// with ElementType.Table writes "Table", discards the Figure extended set and creates a
        /// TableTagExtendedAttributes. Renaming with the same type changes only the name.
        /// </summary>
        public void SetTagTypeName(string newTypeName, ElementType newElementType)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetTagTypeName", "Begin");
            Attributes[TagTypeNameAttributeName].Value = newTypeName;
            
            // GetElementType parses the stored name, so this comparison throws if elementType
            // still holds the empty string from Init.
            if (GetElementType() != newElementType)
            {
                // The new type is written before CreateExtendedAttributes runs, because that
                // method chooses the subclass by reading GetElementType.
                Attributes[ElementTypeAttributeName].Value = newElementType.ToString();

                // The previous set is discarded before it is replaced. It is null when no set had
                // been created yet or when the old type had no extended class.
                if (extendedAttributes != null) 
                {
                    extendedAttributes.Discard();
                }

                // This may store null when the new type is none of the twelve cases handled in
                // CreateExtendedAttributes.
                extendedAttributes = CreateExtendedAttributes();
            }
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetTagTypeName", "Finish");
        }

        /// <summary>
        /// Returns PdfID exactly as stored. Init seeds it empty, and SetPdfID overwrites it without
        /// any check.
        /// </summary>
        public string GetPdfID()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetPdfID", "Begin");
            string pdfID = Attributes[PdfIDAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetPdfID", "Finish");
            return pdfID;
        }

        public void SetPdfID(string newTagID)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetPdfID", "Begin");
            Attributes[PdfIDAttributeName].Value = newTagID;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetPdfID", "Finish");
        }

        /// <summary>
        /// The Title, Alt, ActualText, E and Lang accessors below share one pattern: the getter
        /// returns the attribute string unchanged and the setter overwrites it. No setter touches
        /// the matching has-flag, so callers keep text and flag in step themselves.
        /// </summary>
        public string GetTitle()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetTitle", "Begin");
            string title = Attributes[TitleAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetTitle", "Finish");
            return title;
        }

        /// <summary>
        /// Writes newTitle directly, including an empty string. HasTitle keeps its previous value
        /// whatever is written here.
        /// </summary>
        public void SetTitle(string newTitle)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetTitle", "Begin");
            Attributes[TitleAttributeName].Value = newTitle;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetTitle", "Finish");
        }

        public string GetAltText()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetAltText", "Begin");
            string altText = Attributes[AltTextAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetAltText", "Finish");
            return altText;
        }

        /// <summary>
        /// Any string is accepted. The indexer lookup relies on Init having created the Alt
        /// attribute on this element.
        /// </summary>
        public void SetAltText(string newAltText)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetAltText", "Begin");
            Attributes[AltTextAttributeName].Value = newAltText;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetAltText", "Finish");
        }

        public string GetActualText()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetActualText", "Begin");
            string actualText = Attributes[ActualTextAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetActualText", "Finish");
            return actualText;
        }

        public void SetActualText(string newActualText)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetActualText", "Begin");
            Attributes[ActualTextAttributeName].Value = newActualText;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetActualText", "Finish");
        }

        /// <summary>
        /// The expansion text is kept under the attribute named E. Its flag is stored separately
        /// under hasE.
        /// </summary>
        public string GetExpansionText()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetExpansionText", "Begin");
            string expansionText = Attributes[ExpansionTextAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetExpansionText", "Finish");
            return expansionText;
        }

        public void SetExpansionText(string newExpansionText)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetExpansionText", "Begin");
            Attributes[ExpansionTextAttributeName].Value = newExpansionText;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetExpansionText", "Finish");
        }

        /// <summary>
        /// The language value is stored under Lang in whatever form the caller passes. No parsing
        /// or normalisation happens here.
        /// </summary>
        public string GetLanguage()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetLanguage", "Begin");
            string language = Attributes[LangAttributeName].Value;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetLanguage", "Finish");
            return language;
        }

        public void SetLanguage(string newLanguage)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetLanguage", "Begin");
            Attributes[LangAttributeName].Value = newLanguage;
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetLanguage", "Finish");
        }

        /// <summary>
        /// Creates the extended set on first use and caches it in extendedAttributes. For element
        /// types without a matching class, CreateExtendedAttributes returns null. The cache then
        /// stays null, so every later call tries creation again and returns null, which callers
        /// must handle.
        /// </summary>
        public IModelElementExtendedAttributes GetExtendedAttributes()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetExtendedAttributes", "Begin");
            if (extendedAttributes == null) 
            {
                extendedAttributes = CreateExtendedAttributes();
            }
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetExtendedAttributes", "Finish");
            return extendedAttributes;
        }

        /// <summary>
        /// Maps the current element type to a new extended set bound to this tag. Table maps to the
        /// table class and TD and TH to the two cell classes. Figure, Formula, Note, Quote, Link,
        /// Reference and Annot map to bounded classes, Form to the form class and L to the list
        /// class. Every other type yields null. Each call constructs a fresh object, and both
        /// callers above store it in extendedAttributes.
        /// </summary>
        private ModelElementExtendedAttributes CreateExtendedAttributes() 
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Begin");
            // The type is read through GetElementType, so the elementType attribute must already
            // hold the intended enum name.
            switch (GetElementType()) 
            {
                case ElementType.Table:
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new TableTagExtendedAttributes(this);
                case ElementType.TD:
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new TableDataCellTagExtendedAttributes(this);
                case ElementType.TH:
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new TableHeaderCellTagExtendedAttributes(this);
                case ElementType.Figure:
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new FigureTagExtendedAttributes(this);
                case ElementType.Formula:
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new FormulaTagExtendedAttributes(this);
                case ElementType.Note:
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new NoteTagExtendedAttributes(this);
                case ElementType.Form: // Form Fields typically contain Role, Checked and Description
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new FormTagExtendedAttributes(this);
                case ElementType.L: // List
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new ListTagExtendedAttributes(this);
                case ElementType.Quote:
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new QuoteTagExtendedAttributes(this);
                case ElementType.Link: // Link Annotations:  A link is a rectangular area of the page that is sensitive to mouse clicks and will perform some action when activated.
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new LinkTagExtendedAttributes(this);
                case ElementType.Reference: // Reference Xobjects:  groups together a set of graphic objects that can be painted using a single operator. 
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new ReferenceTagExtendedAttributes(this);
                case ElementType.Annot: // Annotations: similar to Link but may or may not have an activation action
                    ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new AnnotTagExtendedAttributes(this);
            }
            // Reached for every element type not listed above, such as ElementType.None.
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
            return null;
        }


        /// <summary>
        /// Only the exact string "1" counts as true. "0", the empty initial value or any other text
        /// reads as false.
        /// </summary>
        public bool HasActualText()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasActualText", "Begin");
            bool hasActualText = Attributes[HasActualTextAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasActualText", "Finish");
            return hasActualText;
        }

        /// <summary>
        /// Stores the flag as "1" or "0", so after this call the attribute holds one of those two
        /// values instead of the empty initial one.
        /// </summary>
        public void SetHasActualText(bool hasActualText)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasActualText", "Begin");
            Attributes[HasActualTextAttributeName].Value = hasActualText ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasActualText", "Finish");
        }

        /// <summary>
        /// Uses the same "1"-only test as the other flag readers, so a value such as "true" written
        /// elsewhere reads as false.
        /// </summary>
        public bool HasAltText()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasAltText", "Begin");
            bool hasAltText = Attributes[HasAltTextAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasAltText", "Finish");
            return hasAltText;
        }

        public void SetHasAltText(bool hasAltText)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasAltText", "Begin");
            Attributes[HasAltTextAttributeName].Value = hasAltText ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasAltText", "Finish");
        }


        /// <summary>
        /// The hasE flag is read independently of the E text. An expansion text can be present
        /// while this still returns false.
        /// </summary>
        public bool HasExpansionText()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasExpansionText", "Begin");
            bool hasExpansionText = Attributes[HasExpansionTextAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasExpansionText", "Finish");
            return hasExpansionText;
        }

        public void SetHasExpansionText(bool hasExpansionText)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasExpansionText", "Begin");
            Attributes[HasExpansionTextAttributeName].Value = hasExpansionText ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasExpansionText", "Finish");
        }


        /// <summary>
        /// As with the other flags, the empty value Init stores reads as false here.
        /// </summary>
        public bool HasLanguage()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasLanguage", "Begin");
            bool hasLanguage = Attributes[HasLangAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasLanguage", "Finish");
            return hasLanguage;
        }

        public void SetHasLanguage(bool hasLanguage)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasLanguage", "Begin");
            Attributes[HasLangAttributeName].Value = hasLanguage ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasLanguage", "Finish");
        }


        /// <summary>
        /// Reads hasTitle with the same exact-match test; surrounding spaces or other casing do not
        /// count as true.
        /// </summary>
        public bool HasTitle()
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasTitle", "Begin");
            bool hasTitle =  Attributes[HasTitleAttributeName].Value == "1";
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasTitle", "Finish");
            return hasTitle;
        }

        public void SetHasTitle(bool hasTitle)
        {
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasTitle", "Begin");
            Attributes[HasTitleAttributeName].Value = hasTitle ? "1" : "0";
            ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasTitle", "Finish");
        }

        /// <summary>
        /// Shared base for tag types that carry a bounding box, width, height and placement. The
        /// four values are kept as plain strings on the element through modelElement, with no
        /// parsing. Eight classes inherit from it: Figure, Formula, Note, Reference, Annot, Link,
        /// Quote and Table.
        /// </summary>
        private abstract class BoundedTagExtendedAttributes: ModelElementExtendedAttributes, IBoundedTagExtendedAttributes
        {
            public static readonly string BBoxAttributeName = "BBox";
            public static readonly string WidthAttributeName = "Width";
            public static readonly string HeightAttributeName = "Height";
            public static readonly string PlacementAttributeName = "Placement";

            public BoundedTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "BoundedTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "BoundedTagExtendedAttributes", "Finish");
            }

            /// <summary>
            /// Each of the four attributes is added only when missing, so a value already on the
            /// element is kept and repeated calls do not reset it. Newly added attributes start
            /// empty.
            /// </summary>
            protected override void AddExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "AddExtendedAttributes", "Begin");
                if (!modelElement.HasAttribute(BBoxAttributeName))
                {
                    modelElement.SetAttribute(BBoxAttributeName, string.Empty);
                }

                if (!modelElement.HasAttribute(WidthAttributeName))
                {
                    modelElement.SetAttribute(WidthAttributeName, string.Empty);
                }

                if (!modelElement.HasAttribute(HeightAttributeName))
                {
                    modelElement.SetAttribute(HeightAttributeName, string.Empty);
                }

                if (!modelElement.HasAttribute(PlacementAttributeName))
                {
                    modelElement.SetAttribute(PlacementAttributeName, string.Empty);
                }
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "AddExtendedAttributes", "Finish");
            }

            /// <summary>
            /// Removes all four attributes without checking that they exist. The getters and
            /// setters below depend on these attributes being present.
            /// </summary>
            protected override void RemoveExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "RemoveExtendedAttributes", "Begin");
                modelElement.RemoveAttribute(BBoxAttributeName);
                modelElement.RemoveAttribute(WidthAttributeName);
                modelElement.RemoveAttribute(HeightAttributeName);
                modelElement.RemoveAttribute(PlacementAttributeName);
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "RemoveExtendedAttributes", "Finish");
            }

            /// <summary>
            /// Returns the BBox string as stored; no coordinate format is checked here.
            /// </summary>
            public string GetBoundingBox()
            {
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetBoundingBox", "Begin");
                string boundingBoxAttribute = modelElement.Attributes[BBoxAttributeName].Value;
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetBoundingBox", "Finish");
                return boundingBoxAttribute;
            }

            public string GetWidth()
            {
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetWidth", "Begin");
                string widthAttribute = modelElement.Attributes[WidthAttributeName].Value;
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetWidth", "Finish");
                return widthAttribute;
            }

            public string GetHeight()
            {
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetHeight", "Begin");
                string heightAttribute = modelElement.Attributes[HeightAttributeName].Value;
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetHeight", "Finish");
                return heightAttribute;
            }

            public string GetPlacement()
            {
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetPlacement", "Begin");
                string placementAttribute = modelElement.Attributes[PlacementAttributeName].Value;
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetPlacement", "Finish");
                return placementAttribute;
            }

            /// <summary>
            /// These setters overwrite the values without checking. Bounding box, width, height and
            /// placement are all opaque strings to this class.
            /// </summary>
            public void SetBoundingBox(string boundingBox)
            {
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetBoundingBox", "Begin");
                modelElement.Attributes[BBoxAttributeName].Value = boundingBox;
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetBoundingBox", "Finish");
            }

            public void SetWidth(string width)
            {
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetWidth", "Begin");
                modelElement.Attributes[WidthAttributeName].Value = width;
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetWidth", "Finish");
            }

            public void SetHeight(string height)
            {
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetHeight", "Begin");
                modelElement.Attributes[HeightAttributeName].Value = height;
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetHeight", "Finish");
            }

            public void SetPlacement(string placement)
            {
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetPlacement", "Begin");
                modelElement.Attributes[PlacementAttributeName].Value = placement;
                ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetPlacement", "Finish");
            }
        }

        /// <summary>
        /// Adds nothing beyond the bounded attributes, so a Figure tag exposes the bounded getters
        /// and setters through IFigureTagExtendedAttributes.
        /// </summary>
        private class FigureTagExtendedAttributes: BoundedTagExtendedAttributes, IFigureTagExtendedAttributes
        {
            public FigureTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "FigureTagExtendedAttributes", "FigureTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "FigureTagExtendedAttributes", "FigureTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Like the figure class, this adds no attributes of its own and exposes the bounded set
        /// through IFormulaTagExtendedAttributes.
        /// </summary>
        private class FormulaTagExtendedAttributes: BoundedTagExtendedAttributes, IFormulaTagExtendedAttributes
        {
            public FormulaTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormulaTagExtendedAttributes", "FormulaTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "FormulaTagExtendedAttributes", "FormulaTagExtendedAttributes", "Finish");
            }
        }

        /**
        * A Note is a part of a document that is separate from the main flow but contains important information to the understanding 
        * of the document, such as a footnote, endnote, sidebar, or comment. Some document editing applications would normally indicate 
        * such a note by a significant change in formatting from the main body text, such as changes in color or font size or by a change 
        * in position (as in footnotes) and likely in an assistive technology.
        */
        private class NoteTagExtendedAttributes: BoundedTagExtendedAttributes, INoteTagExtendedAttributes
        {
            public NoteTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "NoteTagExtendedAttributes", "NoteTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "NoteTagExtendedAttributes", "NoteTagExtendedAttributes", "Finish");
            }
        }


        /**
        * Reference: A reference to a different part of a document, such as an index entry pointing to a page phrase and/or a cross reference to a different location in the document.
        */
        private class ReferenceTagExtendedAttributes: BoundedTagExtendedAttributes, INoteTagExtendedAttributes
        {
            public ReferenceTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ReferenceTagExtendedAttributes", "ReferenceTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "ReferenceTagExtendedAttributes", "ReferenceTagExtendedAttributes", "Finish");
            }
        }

        /**
        * Annot:  An annotation providing additional information, such as a comment or a form field. 
        */
        private class AnnotTagExtendedAttributes: BoundedTagExtendedAttributes, INoteTagExtendedAttributes
        {
            public AnnotTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "AnnotTagExtendedAttributes", "AnnotTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "AnnotTagExtendedAttributes", "AnnotTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Link, and likewise Quote below, adds no attributes of its own. Callers see it through
        /// INoteTagExtendedAttributes, the same interface as the note class.
        /// </summary>
        private class LinkTagExtendedAttributes: BoundedTagExtendedAttributes, INoteTagExtendedAttributes
        {
            public LinkTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "LinkTagExtendedAttributes", "LinkTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "LinkTagExtendedAttributes", "LinkTagExtendedAttributes", "Finish");
            }
        }

        private class QuoteTagExtendedAttributes: BoundedTagExtendedAttributes, INoteTagExtendedAttributes
        {
            public QuoteTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "QuoteTagExtendedAttributes", "QuoteTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "QuoteTagExtendedAttributes", "QuoteTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Extends the bounded set with Summary and its hasSummary flag. The base attributes are
        /// added or removed first, then the summary pair.
        /// </summary>
        private class TableTagExtendedAttributes: BoundedTagExtendedAttributes, ITableTagExtendedAttributes
        {
            public static readonly string SummaryAttributeName = "Summary";
            public static readonly string HasSummaryAttributeName = "hasSummary";

            public TableTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "TableTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "TableTagExtendedAttributes", "Finish");
            }

            /// <summary>
            /// Calling the base first keeps the four bounded attributes alongside the summary pair.
            /// Without that call a table tag would get no bounding attributes.
            /// </summary>
            protected override void AddExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "AddExtendedAttributes", "Begin");
                base.AddExtendedAttributes();

                if (!modelElement.HasAttribute(SummaryAttributeName))
                {
                    modelElement.SetAttribute(SummaryAttributeName, string.Empty);
                }

                if (!modelElement.HasAttribute(HasSummaryAttributeName))
                {
                    modelElement.SetAttribute(HasSummaryAttributeName, string.Empty);
                }
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "AddExtendedAttributes", "Finish");
            }

            /// <summary>
            /// The base removal runs first, then the summary pair is removed, so a type change away
            /// from Table strips all six attributes.
            /// </summary>
            protected override void RemoveExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "RemoveExtendedAttributes", "Begin");
                base.RemoveExtendedAttributes();
                modelElement.RemoveAttribute(SummaryAttributeName);
                modelElement.RemoveAttribute(HasSummaryAttributeName);
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "RemoveExtendedAttributes", "Finish");
            }

            public string GetSummary()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "GetSummary", "Begin");
                string summary = modelElement.Attributes[SummaryAttributeName].Value;
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "GetSummary", "Finish");
                return summary;
            }

            public void SetSummary(string summary)
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "SetSummary", "Begin");
                modelElement.Attributes[SummaryAttributeName].Value = summary;
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "SetSummary", "Finish");
            }

            /// <summary>
            /// Only "1" reads as true. The empty value that AddExtendedAttributes gives a new
            /// hasSummary attribute reads as false.
            /// </summary>
            public bool HasSummary()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "HasSummary", "Begin");
                bool hasSummary = modelElement.Attributes[HasSummaryAttributeName].Value == "1";
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "HasSummary", "Finish");
                return hasSummary;
            }

            public void SetHasSummary(bool hasSummary)
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "SetHasSummary", "Begin");
                modelElement.Attributes[HasSummaryAttributeName].Value = hasSummary ? "1" : "0";
                ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "SetHasSummary", "Finish");
            }
        }

        /// <summary>
        /// Form tags get no bounding attributes. This class manages Role, Checked, Description and
        /// hasDescription directly on the element, adding each only when missing.
        /// </summary>
        private class FormTagExtendedAttributes: ModelElementExtendedAttributes, IFormTagExtendedAttributes
        {
            public static readonly string RoleAttributeName = "Role";
            public static readonly string CheckedAttributeName = "Checked";
            public static readonly string DescriptionAttributeName = "Description";
            public static readonly string HasDescriptionAttributeName = "hasDescription";

            public FormTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "FormTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "FormTagExtendedAttributes", "Finish");
            }

            protected override void AddExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "AddExtendedAttributes", "Begin");
                if (!modelElement.HasAttribute(RoleAttributeName))
                {
                    modelElement.SetAttribute(RoleAttributeName, string.Empty);
                }

                if (!modelElement.HasAttribute(CheckedAttributeName))
                {
                    modelElement.SetAttribute(CheckedAttributeName, string.Empty);
                }

                if (!modelElement.HasAttribute(DescriptionAttributeName))
                {
                    modelElement.SetAttribute(DescriptionAttributeName, string.Empty);
                }

                if (!modelElement.HasAttribute(HasDescriptionAttributeName))
                {
                    modelElement.SetAttribute(HasDescriptionAttributeName, string.Empty);
                }
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "AddExtendedAttributes", "Finish");
            }

            protected override void RemoveExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "RemoveExtendedAttributes", "Begin");
                modelElement.RemoveAttribute(RoleAttributeName);
                modelElement.RemoveAttribute(CheckedAttributeName);
                modelElement.RemoveAttribute(DescriptionAttributeName);
                modelElement.RemoveAttribute(HasDescriptionAttributeName);
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "RemoveExtendedAttributes", "Finish");
            }

            public string GetRole()
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetRole", "Begin");
                string role = modelElement.Attributes[RoleAttributeName].Value;
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetRole", "Finish");
                return role;
            }

            /// <summary>
            /// Checked is returned as a raw string, unlike the has-flags. No "1"/"0" mapping
            /// applies, so the result is whatever SetChecked last stored, or the empty initial
            /// value.
            /// </summary>
            public string GetChecked()
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetChecked", "Begin");
                string checkAttribute = modelElement.Attributes[CheckedAttributeName].Value;
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetChecked", "Finish");
                return checkAttribute;
            }

            public string GetDescription()
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetDescription", "Begin");
                string description = modelElement.Attributes[DescriptionAttributeName].Value;
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetDescription", "Finish");
                return description;
            }

            public void SetRole(string role)
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetRole", "Begin");
                modelElement.Attributes[RoleAttributeName].Value = role;
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetRole", "Finish");
            }

            public void SetChecked(string newChecked)
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetChecked", "Begin");
                modelElement.Attributes[CheckedAttributeName].Value = newChecked;
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetChecked", "Finish");
            }

            public void SetDescription(string description)
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetDescription", "Begin");
                modelElement.Attributes[DescriptionAttributeName].Value = description;
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetDescription", "Finish");
            }

            public bool HasDescription()
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "HasDescription", "Begin");
                bool hasDescription = modelElement.Attributes[HasDescriptionAttributeName].Value == "1";
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "HasDescription", "Finish");
                return hasDescription;
            }

            /// <summary>
            /// Stores "1" or "0"; HasDescription then reports true only for "1".
            /// </summary>
            public void SetHasDescription(bool hasDescription)
            {
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetHasDescription", "Begin");
                modelElement.Attributes[HasDescriptionAttributeName].Value = hasDescription ? "1" : "0";
                ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetHasDescription", "Finish");
            }
        }

        /// <summary>
        /// Manages a single ListNumbering string. AddExtendedAttributes keeps an existing value,
        /// and RemoveExtendedAttributes deletes it when the tag stops being a list.
        /// </summary>
        private class ListTagExtendedAttributes: ModelElementExtendedAttributes, IListTagExtendedAttributes
        {
            public static readonly string ListNumberingAttributeName = "ListNumbering";

            public ListTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "ListTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "ListTagExtendedAttributes", "Finish");
            }

            protected override void AddExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "AddExtendedAttributes", "Begin");
                if (!modelElement.HasAttribute(ListNumberingAttributeName))
                {
                    modelElement.SetAttribute(ListNumberingAttributeName, string.Empty);
                }
                ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "AddExtendedAttributes", "Finish");
            }

            protected override void RemoveExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "RemoveExtendedAttributes", "Begin");
                modelElement.RemoveAttribute(ListNumberingAttributeName);
                ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "RemoveExtendedAttributes", "Finish");
            }

            public string GetListNumbering()
            {
                ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "GetListNumbering", "Begin");
                string listNumbering = modelElement.Attributes[ListNumberingAttributeName].Value;
                ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "GetListNumbering", "Finish");
                return listNumbering;
            }

            public void SetListNumbering(string listNumbering)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "SetListNumbering", "Begin");
                modelElement.Attributes[ListNumberingAttributeName].Value = listNumbering;
                ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "SetListNumbering", "Finish");
            }
        }

        /// <summary>
        /// Common base for TD and TH cells. RowSpan and ColSpan start at "1" rather than empty so
        /// the integer getters can parse them straight away. LinkedHeaders holds a serialised list
        /// of strings.
        /// </summary>
        private abstract class TableCellTagExtendedAttributes: ModelElementExtendedAttributes, ITableCellTagExtendedAttributes
        {
            public static readonly string RowSpanAttributeName = "RowSpan";
            public static readonly string ColSpanAttributeName = "ColSpan";
            public static readonly string LinkedHeadersAttributeName = "LinkedHeaders";
            /// <summary>
            /// Default span of one row or one column. It is written only when the span attribute is
            /// missing.
            /// </summary>
            public static readonly string ColRowSpanDefaultValue = "1";

            public TableCellTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "TableCellTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "TableCellTagExtendedAttributes", "Finish");
            }

            protected override void AddExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "AddExtendedAttributes", "Begin");
                if (!modelElement.HasAttribute(RowSpanAttributeName))
                {
                    modelElement.SetAttribute(RowSpanAttributeName, ColRowSpanDefaultValue);
                }

                if (!modelElement.HasAttribute(ColSpanAttributeName))
                {
                    modelElement.SetAttribute(ColSpanAttributeName, ColRowSpanDefaultValue);
                }

                if (!modelElement.HasAttribute(LinkedHeadersAttributeName))
                {
                    modelElement.SetAttribute(LinkedHeadersAttributeName, string.Empty);
                }
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "AddExtendedAttributes", "Finish");
            }

            protected override void RemoveExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "RemoveExtendedAttributes", "Begin");
                modelElement.RemoveAttribute(RowSpanAttributeName);
                modelElement.RemoveAttribute(ColSpanAttributeName);
                modelElement.RemoveAttribute(LinkedHeadersAttributeName);
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "RemoveExtendedAttributes", "Finish");
            }

            /// <summary>
            /// XmlConvert.ToInt32 parses the stored text. For example "2" gives 2, an empty or
            /// non-numeric value throws FormatException, and a value outside the int range throws
            /// OverflowException.
            /// </summary>
            public int GetRowSpan()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetRowSpan", "Begin");
                int rowSpan = XmlConvert.ToInt32(modelElement.Attributes[RowSpanAttributeName].Value);
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetRowSpan", "Finish");
                return rowSpan;
            }

            public int GetColumnSpan()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetColumnSpan", "Begin");
                int columnSpan = XmlConvert.ToInt32(modelElement.Attributes[ColSpanAttributeName].Value);
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetColumnSpan", "Finish");
                return columnSpan;
            }

            /// <summary>
            /// An empty or null value gives a new empty list without calling
            /// ModelUtil.DeserializeObject. Any other value goes to that helper, which must accept
            /// the form SetLinkedHeaders writes through ModelUtil.SerializeObject. Changes to the
            /// returned list reach the attribute only through SetLinkedHeaders.
            /// </summary>
            public List<string> GetLinkedHeaders()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetLinkedHeaders", "Begin");
                List<string> linkedHeaders = string.IsNullOrEmpty(modelElement.Attributes[LinkedHeadersAttributeName].Value) ? new List<string>() : ModelUtil.DeserializeObject<List<string>>(modelElement.Attributes[LinkedHeadersAttributeName].Value);
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetLinkedHeaders", "Finish");
                return linkedHeaders;
            }

            /// <summary>
            /// Stores the span as decimal text so GetRowSpan can parse it back; SetRowSpan(3)
            /// writes "3". No range check is made, so zero or negative values are stored as given.
            /// </summary>
            public void SetRowSpan(int rowSpan)
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetRowSpan", "Begin");
                modelElement.Attributes[RowSpanAttributeName].Value = rowSpan.ToString();
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetRowSpan", "Finish");
            }

            public void SetColumnSpan(int columnSpan)
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetColumnSpan", "Begin");
                modelElement.Attributes[ColSpanAttributeName].Value = columnSpan.ToString();
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetColumnSpan", "Finish");
            }

            /// <summary>
            /// Replaces the whole stored list with its serialised form. There is no per-header add
            /// or remove.
            /// </summary>
            public void SetLinkedHeaders(List<string> linkedHeaders)
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetLinkedHeaders", "Begin");
                modelElement.Attributes[LinkedHeadersAttributeName].Value = ModelUtil.SerializeObject<List<string>>(linkedHeaders);
                ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetLinkedHeaders", "Finish");
            }
        }

        /// <summary>
        /// Data cells use the common cell attributes unchanged, exposed through
        /// ITableDataCellTagExtendedAttributes.
        /// </summary>
        private class TableDataCellTagExtendedAttributes: TableCellTagExtendedAttributes, ITableDataCellTagExtendedAttributes
        {
            public TableDataCellTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableDataCellTagExtendedAttributes", "TableDataCellTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "TableDataCellTagExtendedAttributes", "TableDataCellTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Header cells add Scope and its hasScope flag on top of the cell attributes. The base
        /// methods run first in both Add and Remove, so spans and linked headers are handled before
        /// the scope pair.
        /// </summary>
        private class TableHeaderCellTagExtendedAttributes: TableCellTagExtendedAttributes, ITableHeaderCellTagExtendedAttributes
        {
            public static readonly string ScopeAttributeName = "Scope";
            public static readonly string HasScopeAttributeName = "hasScope";

            public TableHeaderCellTagExtendedAttributes(Tag tag): base(tag)
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "TableHeaderCellTagExtendedAttributes", "Begin");
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "TableHeaderCellTagExtendedAttributes", "Finish");
            }

            protected override void AddExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "AddExtendedAttributes", "Begin");
                base.AddExtendedAttributes();

                if (!modelElement.HasAttribute(ScopeAttributeName))
                {
                    modelElement.SetAttribute(ScopeAttributeName, string.Empty);
                }

                if (!modelElement.HasAttribute(HasScopeAttributeName))
                {
                    modelElement.SetAttribute(HasScopeAttributeName, string.Empty);
                }
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "AddExtendedAttributes", "Finish");
            }

            protected override void RemoveExtendedAttributes()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "RemoveExtendedAttributes", "Begin");
                base.RemoveExtendedAttributes();
                modelElement.RemoveAttribute(ScopeAttributeName);
                modelElement.RemoveAttribute(HasScopeAttributeName);
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "RemoveExtendedAttributes", "Finish");
            }

            public string GetScope()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "GetScope", "Begin");
                string scopeAttribute = modelElement.Attributes[ScopeAttributeName].Value;
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "GetScope", "Finish");
                return scopeAttribute;
            }

            public void SetScope(string scope)
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "SetScope", "Begin");
                modelElement.Attributes[ScopeAttributeName].Value = scope;
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "SetScope", "Finish");
            }

            /// <summary>
            /// Only "1" counts as true, so a newly added hasScope, which starts empty, reads as
            /// false.
            /// </summary>
            public bool HasScope()
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "HasScope", "Begin");
                bool hasScope = modelElement.Attributes[HasScopeAttributeName].Value == "1";
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "HasScope", "Finish");
                return hasScope;
            }

            public void SetHasScope(bool hasScope)
            {
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "SetHasScope", "Begin");
                modelElement.Attributes[HasScopeAttributeName].Value = hasScope ? "1" : "0";
                ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "SetHasScope", "Finish");
            }
        }
    }
}
