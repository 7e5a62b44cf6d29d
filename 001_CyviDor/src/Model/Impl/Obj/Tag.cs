/*
 * Models one structure element of a tagged document. It holds a type name, an element type, a PDF
 * identifier and optional text attributes, each with its own presence flag, plus one
 * extended-attributes object chosen by element type. CreateExtendedAttributes builds that object
 * in one of two ways. It is built lazily on the first GetExtendedAttributes call, or eagerly when
 * SetTagTypeName switches to a different type, after the old object is discarded. The private
 * nested classes share storage through inheritance: bounded kinds get bounding box, width, height
 * and placement, and table cells get spans and linked headers. Every method and constructor writes
 * a Begin and a Finish entry to the shared action logger around its work.
 */
using System.Collections.Generic;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Model.Impl.Obj
{
    //This class specifies that a Tag is a PDF structure element type and attribute information
    public class Tag : ModelElementContainer, ITag
    {
        /// <summary>
        /// Passed to the base constructor as the generic element kind. GetModelElementTypeName does
        /// not return it; it returns the per-instance tag type name.
        /// </summary>
        public static readonly string ModelElementTypeName = "Tag";
        /// <summary>
        /// Key names for the tag's own text values. ExpansionTextAttributeName pairs expansion text
        /// with the short key "E". No getter or setter in this class reads these keys; they all
        /// work on the fields directly.
        /// </summary>
        public static readonly string TitleAttributeName = "Title";
        public static readonly string AltTextAttributeName = "Alt";
        public static readonly string ActualTextAttributeName = "ActualText";
        public static readonly string ExpansionTextAttributeName = "E";
        public static readonly string LangAttributeName = "Lang";
        public static readonly string PdfIDAttributeName = "PdfID";
        public static readonly string TagTypeNameAttributeName = "tagTypeName";
        /// <summary>
        /// Keys for the presence flags. Each flag lives in a field separate from its value, so the
        /// two can disagree, for example an empty title with hasTitle true.
        /// </summary>
        public static readonly string HasTitleAttributeName = "hasTitle";
        public static readonly string HasAltTextAttributeName = "hasAlt";
        public static readonly string HasActualTextAttributeName = "hasActualText";
        public static readonly string HasExpansionTextAttributeName = "hasE";
        public static readonly string HasLangAttributeName = "hasLang";

        /// <summary>
        /// Abstract base for the kinds that carry geometry. It stores bounding box, width, height
        /// and placement as raw strings with no parsing or checks, so any text, null included, is
        /// kept exactly as given. TableTagExtendedAttributes adds a summary; every other subclass
        /// adds only a constructor and an interface.
        /// </summary>
        private abstract class BoundedTagExtendedAttributes : ModelElementExtendedAttributes, IBoundedTagExtendedAttributes
        {
            public static readonly string BBoxAttributeName = "BBox";
            public static readonly string WidthAttributeName = "Width";
            public static readonly string HeightAttributeName = "Height";
            public static readonly string PlacementAttributeName = "Placement";
            /// <summary>
            /// Declared as the default placement. The placement field starts as an empty string and
            /// no code in this class assigns this constant, so GetPlacement returns empty until
            /// SetPlacement is called.
            /// </summary>
            public static readonly string PlacementDefaultValue = "Inline";

            /// <summary>
            /// All four values start empty rather than null, so a fresh object returns empty
            /// strings from every getter.
            /// </summary>
            private string bbox = string.Empty;
            private string width = string.Empty;
            private string height = string.Empty;
            private string placement = string.Empty;

            /// <summary>
            /// The class is abstract, so this runs only as part of a subclass constructor. It hands
            /// the owning tag to the shared base.
            /// </summary>
            public BoundedTagExtendedAttributes(ITag tag)
                : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "BoundedTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "BoundedTagExtendedAttributes", "Finish");
            }
            /// <summary>
            /// Returns the box string exactly as stored; this class enforces no format on it.
            /// </summary>
            public string GetBoundingBox()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetBoundingBox", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetBoundingBox", "Finish");
                return bbox;
            }
            public string GetWidth()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetWidth", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetWidth", "Finish");
                return width;
            }
            public string GetHeight()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetHeight", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetHeight", "Finish");
                return height;
            }
            public string GetPlacement()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetPlacement", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "GetPlacement", "Finish");
                return placement;
            }
            /// <summary>
            /// Overwrites the box without validation. Width and height have their own setters, and
            /// nothing keeps them consistent with the box.
            /// </summary>
            public void SetBoundingBox(string boundingBox)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetBoundingBox", "Begin");
                bbox = boundingBox;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetBoundingBox", "Finish");
            }
            public void SetWidth(string width)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetWidth", "Begin");
                this.width = width;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetWidth", "Finish");
            }
            public void SetHeight(string height)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetHeight", "Begin");
                this.height = height;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetHeight", "Finish");
            }
            public void SetPlacement(string placement)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetPlacement", "Begin");
                this.placement = placement;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "BoundedTagExtendedAttributes", "SetPlacement", "Finish");
            }
        }

        /// <summary>
        /// Built for ElementType.Code. It inherits the four geometry values and declares
        /// INoteTagExtendedAttributes. Note, reference, annot, link and quote declare the same
        /// interface, so code typed on it handles all six the same way.
        /// </summary>
        private class CodeTagExtendedAttributes : BoundedTagExtendedAttributes, INoteTagExtendedAttributes
        {
            public CodeTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "CodeTagExtendedAttributes", "CodeTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "CodeTagExtendedAttributes", "CodeTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Built for ElementType.Formula. It adds nothing beyond the inherited geometry values and
        /// exposes them through IFormulaTagExtendedAttributes.
        /// </summary>
        private class FormulaTagExtendedAttributes : BoundedTagExtendedAttributes, IFormulaTagExtendedAttributes
        {
            public FormulaTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormulaTagExtendedAttributes", "FormulaTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormulaTagExtendedAttributes", "FormulaTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Built for ElementType.Figure. Only its interface, IFigureTagExtendedAttributes, sets it
        /// apart from the other bounded kinds.
        /// </summary>
        private class FigureTagExtendedAttributes : BoundedTagExtendedAttributes, IFigureTagExtendedAttributes
        {
            public FigureTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FigureTagExtendedAttributes", "FigureTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FigureTagExtendedAttributes", "FigureTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Built for ElementType.Note. Apart from the class name in its log entries, it matches the
        /// code, reference, annot, link and quote variants.
        /// </summary>
        private class NoteTagExtendedAttributes : BoundedTagExtendedAttributes, INoteTagExtendedAttributes
        {
            public NoteTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NoteTagExtendedAttributes", "NoteTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "NoteTagExtendedAttributes", "NoteTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Built for ElementType.Reference. It holds only the inherited geometry values.
        /// </summary>
        private class ReferenceTagExtendedAttributes : BoundedTagExtendedAttributes, INoteTagExtendedAttributes
        {
            public ReferenceTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ReferenceTagExtendedAttributes", "ReferenceTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ReferenceTagExtendedAttributes", "ReferenceTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Built for ElementType.Annot. Same shape and interface as the note variant.
        /// </summary>
        private class AnnotTagExtendedAttributes : BoundedTagExtendedAttributes, INoteTagExtendedAttributes
        {
            public AnnotTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "AnnotTagExtendedAttributes", "AnnotTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "AnnotTagExtendedAttributes", "AnnotTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Built for ElementType.Link. Same shape and interface as the note variant.
        /// </summary>
        private class LinkTagExtendedAttributes : BoundedTagExtendedAttributes, INoteTagExtendedAttributes
        {
            public LinkTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkTagExtendedAttributes", "LinkTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "LinkTagExtendedAttributes", "LinkTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Built for ElementType.Quote. It holds only the inherited geometry values and is reached
        /// through INoteTagExtendedAttributes.
        /// </summary>
        private class QuoteTagExtendedAttributes : BoundedTagExtendedAttributes, INoteTagExtendedAttributes
        {
            public QuoteTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "QuoteTagExtendedAttributes", "QuoteTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "QuoteTagExtendedAttributes", "QuoteTagExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Built for ElementType.Table. It adds a summary text and its own presence flag on top of
        /// the geometry values.
        /// </summary>
        private class TableTagExtendedAttributes : BoundedTagExtendedAttributes, ITableTagExtendedAttributes
        {
            public static readonly string SummaryAttributeName = "Summary";
            public static readonly string HasSummaryAttributeName = "hasSummary";

            /// <summary>
            /// Starts false and changes only through SetHasSummary. SetSummary leaves it as it is,
            /// so a caller that stores a summary and wants it flagged must call both.
            /// </summary>
            private bool hasSummary = false;

            private string summary = string.Empty;

            public TableTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "TableTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "TableTagExtendedAttributes", "Finish");
            }

            public string GetSummary()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "GetSummary", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "GetSummary", "Finish");
                return summary;
            }

            /// <summary>
            /// Replaces the summary text only; the flag keeps whatever value it had.
            /// </summary>
            public void SetSummary(string summary)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "SetSummary", "Begin");
                this.summary = summary;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "SetSummary", "Finish");
            }

            /// <summary>
            /// Reports the stored flag, not whether a summary exists. After SetSummary("x") alone
            /// this still returns false.
            /// </summary>
            public bool HasSummary()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "HasSummary", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "HasSummary", "Finish");
                return hasSummary;
            }

            public void SetHasSummary(bool hasSummary)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "SetHasSummary", "Begin");
                this.hasSummary = hasSummary;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableTagExtendedAttributes", "SetHasSummary", "Finish");
            }
        }


        /// <summary>
        /// Built for ElementType.Form. It derives straight from ModelElementExtendedAttributes, not
        /// the bounded base, so a form tag has no bounding box, width, height or placement.
        /// </summary>
        private class FormTagExtendedAttributes : ModelElementExtendedAttributes, IFormTagExtendedAttributes
        {
            public static readonly string RoleAttributeName = "Role";
            public static readonly string CheckedAttributeName = "Checked";
            public static readonly string DescriptionAttributeName = "Description";
            public static readonly string HasDescriptionAttributeName = "hasDescription";

            /// <summary>
            /// Independent of description: both start in their defaults, and each setter changes
            /// only its own field.
            /// </summary>
            private bool hasDescription = false;

            private string description = string.Empty;
            /// <summary>
            /// Held as a string rather than a bool, so whatever text is set is stored verbatim and
            /// not interpreted here.
            /// </summary>
            private string checkedAttribute = string.Empty;
            private string role = string.Empty;

            public FormTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "FormTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "FormTagExtendedAttributes", "Finish");
            }

            /// <summary>
            /// Returns the role string as stored; empty until SetRole is called.
            /// </summary>
            public string GetRole()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetRole", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetRole", "Finish");
                return role;
            }

            public string GetChecked()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetChecked", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetChecked", "Finish");
                return checkedAttribute;
            }

            public string GetDescription()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetDescription", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "GetDescription", "Finish");
                return description;
            }

            public void SetRole(string role)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetRole", "Begin");
                this.role = role;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetRole", "Finish");
            }

            /// <summary>
            /// Stores the new checked text unchanged; no value is rejected or normalised.
            /// </summary>
            public void SetChecked(string newChecked)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetChecked", "Begin");
                this.checkedAttribute = newChecked;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetChecked", "Finish");
            }

            /// <summary>
            /// Changes only the text. HasDescription keeps its earlier result until
            /// SetHasDescription runs.
            /// </summary>
            public void SetDescription(string description)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetDescription", "Begin");
                this.description = description;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetDescription", "Finish");
            }

            /// <summary>
            /// Returns the separate flag, so a non-empty description can still report false here.
            /// </summary>
            public bool HasDescription()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "HasDescription", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "HasDescription", "Finish");
                return hasDescription;
            }

            public void SetHasDescription(bool hasDescription)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetHasDescription", "Begin");
                this.hasDescription = hasDescription;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "FormTagExtendedAttributes", "SetHasDescription", "Finish");
            }
        }

        /// <summary>
        /// Built for ElementType.L. It holds only the list numbering string and has no geometry,
        /// since it derives from the plain base.
        /// </summary>
        private class ListTagExtendedAttributes : ModelElementExtendedAttributes, IListTagExtendedAttributes
        {
            public static readonly string ListNumberingAttributeName = "ListNumbering";

            private string listNumbering = string.Empty;

            public ListTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "ListTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "ListTagExtendedAttributes", "Finish");
            }
            /// <summary>
            /// Returns empty until SetListNumbering stores a value.
            /// </summary>
            public string GetListNumbering()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "GetListNumbering", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "GetListNumbering", "Finish");
                return listNumbering;
            }

            /// <summary>
            /// Stores the numbering text as given, with no check against a fixed set of values.
            /// </summary>
            public void SetListNumbering(string listNumbering)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "SetListNumbering", "Begin");
                this.listNumbering = listNumbering;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ListTagExtendedAttributes", "SetListNumbering", "Finish");
            }
        }



        /// <summary>
        /// Abstract base for the TD and TH cell kinds. It holds row span, column span and a list of
        /// linked header identifiers. It does not derive from the bounded base, so cells carry no
        /// geometry.
        /// </summary>
        private abstract class TableCellTagExtendedAttributes
            : ModelElementExtendedAttributes, ITableCellTagExtendedAttributes
        {
            public static readonly string RowSpanAttributeName = "RowSpan";
            public static readonly string ColSpanAttributeName = "ColSpan";
            public static readonly string LinkedHeadersAttributeName = "LinkedHeaders";
            /// <summary>
            /// Both spans start at this value, so a fresh cell reports a span of 1 in each
            /// direction until a setter changes it.
            /// </summary>
            public static readonly int ColRowSpanDefaultValue = 1;

            private int rowSpan = ColRowSpanDefaultValue;
            private int columnSpan = ColRowSpanDefaultValue;
            /// <summary>
            /// The list object is created once and never replaced. SetLinkedHeaders refills it in
            /// place, so a reference a caller already holds from GetLinkedHeaders sees later
            /// changes.
            /// </summary>
            private readonly List<string> linkedHeaders = new List<string>();

            public TableCellTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "TableCellTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "TableCellTagExtendedAttributes", "Finish");
            }

            public int GetRowSpan()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetRowSpan", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetRowSpan", "Finish");
                return rowSpan;
            }

            public int GetColumnSpan()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetColumnSpan", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetColumnSpan", "Finish");
                return columnSpan;
            }

            /// <summary>
            /// Returns the internal list itself, not a copy. Adding or removing through the
            /// returned reference changes this cell's headers directly.
            /// </summary>
            public List<string> GetLinkedHeaders()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetLinkedHeaders", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "GetLinkedHeaders", "Finish");
                return linkedHeaders;
            }

            /// <summary>
            /// Stores any int as given. No check keeps spans at 1 or more, so 0 or a negative value
            /// is kept and returned by GetRowSpan.
            /// </summary>
            public void SetRowSpan(int rowSpan)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetRowSpan", "Begin");
                this.rowSpan = rowSpan;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetRowSpan", "Finish");
            }

            /// <summary>
            /// Same rule as the row span: the value is stored unchecked, and the two spans are
            /// independent.
            /// </summary>
            public void SetColumnSpan(int columnSpan)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetColumnSpan", "Begin");
                this.columnSpan = columnSpan;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetColumnSpan", "Finish");
            }

            /// <summary>
            /// Clears first, then copies the elements of the argument. Passing the list returned by
            /// GetLinkedHeaders empties it before AddRange reads it, so no headers remain. Passing
            /// null makes AddRange throw ArgumentNullException after the old headers are already
            /// cleared.
            /// </summary>
            public void SetLinkedHeaders(List<string> linkedHeaders)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetLinkedHeaders", "Begin");
                this.linkedHeaders.Clear();
                this.linkedHeaders.AddRange(linkedHeaders);
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableCellTagExtendedAttributes", "SetLinkedHeaders", "Finish");
            }
        }


        /// <summary>
        /// Built for ElementType.TD. A data cell uses only the inherited spans and linked headers.
        /// </summary>
        private class TableDataCellTagExtendedAttributes : TableCellTagExtendedAttributes, ITableDataCellTagExtendedAttributes
        {
            public TableDataCellTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableDataCellTagExtendedAttributes", "TableDataCellTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableDataCellTagExtendedAttributes", "TableDataCellTagExtendedAttributes", "Finish");
            }
        }


        /// <summary>
        /// Built for ElementType.TH. It adds a scope text and its presence flag to the shared cell
        /// data.
        /// </summary>
        private class TableHeaderCellTagExtendedAttributes : TableCellTagExtendedAttributes, ITableHeaderCellTagExtendedAttributes
        {
            public static readonly string ScopeAttributeName = "Scope";
            public static readonly string HasScopeAttributeName = "hasScope";
            
            /// <summary>
            /// Set only by SetHasScope. SetScope never changes it, so scope text and flag can
            /// differ.
            /// </summary>
            private bool hasScope = false;

            private string scope = string.Empty;

            public TableHeaderCellTagExtendedAttributes(ITag tag) : base(tag)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "TableHeaderCellTagExtendedAttributes", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "TableHeaderCellTagExtendedAttributes", "Finish");
            }

            public string GetScope()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "GetScope", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "GetScope", "Finish");
                return scope;
            }

            /// <summary>
            /// Replaces the scope string only; the presence flag stays as it was.
            /// </summary>
            public void SetScope(string scope)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "SetScope", "Begin");
                this.scope = scope;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "SetScope", "Finish");
            }

            /// <summary>
            /// Reports the stored flag, not whether scope is non-empty.
            /// </summary>
            public bool HasScope()
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "HasScope", "Begin");
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "HasScope", "Finish");
                return hasScope;
            }

            public void SetHasScope(bool hasScope)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "SetHasScope", "Begin");
                this.hasScope = hasScope;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "TableHeaderCellTagExtendedAttributes", "SetHasScope", "Finish");
            }
        }


        /// <summary>
        /// Filled by the constructor only when the model is not loading. While loading it stays
        /// empty until SetTagTypeName runs, and GetModelElementTypeName returns that empty string
        /// meanwhile.
        /// </summary>
        private string tagTypeName = string.Empty;
        /// <summary>
        /// Each presence flag defaults to false and changes only through its own setter; none of
        /// the text setters touch them.
        /// </summary>
        private bool hasTitle;
        private bool hasAltText;
        private bool hasActualText;
        private bool hasExpansionText;
        private bool hasLanguage;
        /// <summary>
        /// Text values start empty, not null, so the getters return empty strings on a new tag.
        /// </summary>
        private string title = string.Empty;
        private string altText = string.Empty;
        private string actualText = string.Empty;
        private string expansionText = string.Empty;
        private string lang = string.Empty;
        private string pdfID = string.Empty;
        /// <summary>
        /// Assigned first in the constructor and afterwards only by SetTagTypeName.
        /// CreateExtendedAttributes reads it through GetElementType to pick the attributes class.
        /// </summary>
        private ElementType elementType;

        /// <summary>
        /// Null until GetExtendedAttributes or a type change in SetTagTypeName builds it. It stays
        /// null for element types that have no dedicated class.
        /// </summary>
        private ModelElementExtendedAttributes extendedAttributes;


        /// <summary>
        /// Assigns elementType before calling SetTagTypeName, so that call sees no type change and
        /// builds no extended attributes; they are created later, on demand. Trace: new
        /// Tag(ElementType.Table, model) on a model that is not loading sets tagTypeName to
        /// ModelUtil's name for Table and leaves extendedAttributes null. The first
        /// GetExtendedAttributes call then builds a TableTagExtendedAttributes.
        /// </summary>
        public Tag(ElementType elementType, IInternalModel model) : base(ModelElementTypeName, model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "Tag", "Begin");
            this.elementType = elementType;
            // While the model reports it is loading, the name lookup is skipped and tagTypeName
            // stays empty; the element type is stored either way.
            if (!model.IsLoading())
            {
                SetTagTypeName(ModelUtil.GetElementTypeName(elementType), elementType);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "Tag", "Finish");
        }


        /// <summary>
        /// Overrides the base to report the type held here, which SetTagTypeName can change after
        /// construction.
        /// </summary>
        public override ElementType GetElementType()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetElementType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetElementType", "Finish");
            return elementType;
        }

        /// <summary>
        /// Reports the per-instance tag type name rather than the fixed ModelElementTypeName, so
        /// tags of different types return different names here.
        /// </summary>
        public override string GetModelElementTypeName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetModelElementTypeName", "Begin");
            string result = GetTagTypeName();
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetModelElementTypeName", "Finish");
            return result;
        }

        public string GetTagTypeName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetTagTypeName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetTagTypeName", "Finish");
            return tagTypeName;
        }

        /// <summary>
        /// Always replaces the type name. It swaps the extended attributes only when newElementType
        /// differs from the current type: the old object gets Discard, then a new one is built. A
        /// call with the same type and a new name keeps the existing attributes and their values.
        /// The field must be assigned before CreateExtendedAttributes, because that method switches
        /// on GetElementType.
        /// </summary>
        public void SetTagTypeName(string newTypeName, ElementType newElementType)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetTagTypeName", "Begin");
            this.tagTypeName = newTypeName;

            if (elementType != newElementType)
            {
                elementType = newElementType;
                // Covers a tag whose attributes were never built, and a previous type that mapped
                // to no class.
                if (extendedAttributes != null)
                {
                    extendedAttributes.Discard();
                }
                // Can store null when the new type has no dedicated class. For example, switching
                // from Table to a type that reaches the default branch drops the table attributes
                // and leaves none.
                extendedAttributes = CreateExtendedAttributes();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetTagTypeName", "Finish");
        }

        public string GetPdfID()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetPdfID", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetPdfID", "Finish");
            return pdfID;
        }

        /// <summary>
        /// Stores the identifier as given; this method does not check it for uniqueness among tags.
        /// </summary>
        public void SetPdfID(string newTagID)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetPdfID", "Begin");
            this.pdfID = newTagID;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetPdfID", "Finish");
        }

        public string GetTitle()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetTitle", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetTitle", "Finish");
            return this.title;
        }

        /// <summary>
        /// Changes only the value; HasTitle keeps its previous result until SetHasTitle is called.
        /// </summary>
        public void SetTitle(string newTitle)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetTitle", "Begin");
            this.title = newTitle;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetTitle", "Finish");
        }

        public string GetAltText()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetAltText", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetAltText", "Finish");
            return this.altText;
        }

        /// <summary>
        /// Replaces the alternate text only; the hasAltText flag is untouched.
        /// </summary>
        public void SetAltText(string newAltText)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetAltText", "Begin");
            this.altText = newAltText;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetAltText", "Finish");
        }

        public string GetActualText()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetActualText", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetActualText", "Finish");
            return this.actualText;
        }

        /// <summary>
        /// Replaces the actual text only; pair it with SetHasActualText if the flag should follow.
        /// </summary>
        public void SetActualText(string newActualText)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetActualText", "Begin");
            this.actualText = newActualText;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetActualText", "Finish");
        }

        public string GetExpansionText()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetExpansionText", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetExpansionText", "Finish");
            return this.expansionText;
        }

        /// <summary>
        /// Backs the value whose key name is "E". The flag for it is set separately.
        /// </summary>
        public void SetExpansionText(string newExpansionText)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetExpansionText", "Begin");
            this.expansionText = newExpansionText;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetExpansionText", "Finish");
        }

        public string GetLanguage()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetLanguage", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetLanguage", "Finish");
            return this.lang;
        }

        /// <summary>
        /// Stored verbatim; no language code format is checked here.
        /// </summary>
        public void SetLanguage(string newLanguage)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetLanguage", "Begin");
            this.lang = newLanguage;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetLanguage", "Finish");
        }

        /// <summary>
        /// Builds the attributes on the first call and caches them. For a type with no dedicated
        /// class the result is null, and because the cache then stays null, the switch runs again
        /// on every call. The concrete classes are private, so callers reach their values only
        /// through the interfaces those classes implement.
        /// </summary>
        public IModelElementExtendedAttributes GetExtendedAttributes()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetExtendedAttributes", "Begin");
            if (extendedAttributes == null)
            {
                extendedAttributes = CreateExtendedAttributes();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "GetExtendedAttributes", "Finish");
            return extendedAttributes;
        }

        /// <summary>
        /// Maps the current element type to a new attributes object bound to this tag. Thirteen
        /// types have a class; every other value falls to the default and gets null. Each branch
        /// logs Finish before the constructor runs, so the new object's own Begin and Finish
        /// entries follow this method's Finish in the log.
        /// </summary>
        private ModelElementExtendedAttributes CreateExtendedAttributes()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Begin");
            switch (GetElementType())
            {
                case ElementType.Table:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new TableTagExtendedAttributes(this);
                // The two cell kinds share the abstract cell base but get distinct classes, so
                // only TH carries scope.
                case ElementType.TD:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new TableDataCellTagExtendedAttributes(this);
                case ElementType.TH:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new TableHeaderCellTagExtendedAttributes(this);
                case ElementType.Figure:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new FigureTagExtendedAttributes(this);
                case ElementType.Formula:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new FormulaTagExtendedAttributes(this);
                // Form maps to the non-bounded form class, so it gets role, checked and
                // description instead of geometry.
                case ElementType.Form:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new FormTagExtendedAttributes(this);
                // ElementType.L maps to the list-numbering attributes.
                case ElementType.L:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new ListTagExtendedAttributes(this);
                case ElementType.Note:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new NoteTagExtendedAttributes(this);
                case ElementType.Quote:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new QuoteTagExtendedAttributes(this);
                case ElementType.Link:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new LinkTagExtendedAttributes(this);
                case ElementType.Reference:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new ReferenceTagExtendedAttributes(this);
                case ElementType.Annot:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new AnnotTagExtendedAttributes(this);
                case ElementType.Code:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return new CodeTagExtendedAttributes(this);
                // Any ElementType value not named above ends here with null, leaving the tag
                // without an attributes object.
                default:
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "CreateExtendedAttributes", "Finish");
                    return null;
            }
        }

        /// <summary>
        /// Returns the stored flag only; it is not derived from actualText. The text can be empty
        /// while the flag is true, or set while the flag is false.
        /// </summary>
        public bool HasActualText()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasActualText", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasActualText", "Finish");
            return this.hasActualText;
        }

        /// <summary>
        /// Sets the flag alone; the actual text keeps its value.
        /// </summary>
        public void SetHasActualText(bool hasActualText)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasActualText", "Begin");
            this.hasActualText = hasActualText;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasActualText", "Finish");
        }

        /// <summary>
        /// Independent of the alternate text value, as with the other presence flags.
        /// </summary>
        public bool HasAltText()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasAltText", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasAltText", "Finish");
            return this.hasAltText;
        }

        /// <summary>
        /// Changes only the flag; SetAltText must be called separately to change the text.
        /// </summary>
        public void SetHasAltText(bool hasAltText)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasAltText", "Begin");
            this.hasAltText = hasAltText;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasAltText", "Finish");
        }

        /// <summary>
        /// Reports whether expansion text is marked present, not whether expansionText is
        /// non-empty.
        /// </summary>
        public bool HasExpansionText()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasExpansionText", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasExpansionText", "Finish");
            return this.hasExpansionText;
        }

        /// <summary>
        /// Flag for the "E" value; it is stored apart from the text itself.
        /// </summary>
        public void SetHasExpansionText(bool hasExpansionText)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasExpansionText", "Begin");
            this.hasExpansionText = hasExpansionText;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasExpansionText", "Finish");
        }

        /// <summary>
        /// Returns the flag only; GetLanguage may still return empty while this is true.
        /// </summary>
        public bool HasLanguage()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasLanguage", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasLanguage", "Finish");
            return this.hasLanguage;
        }

        /// <summary>
        /// Sets the language presence flag without touching the stored language text.
        /// </summary>
        public void SetHasLanguage(bool hasLanguage)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasLanguage", "Begin");
            this.hasLanguage = hasLanguage;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasLanguage", "Finish");
        }

        /// <summary>
        /// Reports the title flag. It has no link to the value returned by GetTitle.
        /// </summary>
        public bool HasTitle()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasTitle", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "HasTitle", "Finish");
            return this.hasTitle;
        }

        /// <summary>
        /// Last of the presence setters; like the others, it stores the bool and changes nothing
        /// else.
        /// </summary>
        public void SetHasTitle(bool hasTitle)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasTitle", "Begin");
            this.hasTitle = hasTitle;
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "Tag", "SetHasTitle", "Finish");
        }
    }
}
