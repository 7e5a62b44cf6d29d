// Written from its callers (FindAndReplaceManager, FindAndReplaceRange, FindResult, FindReplaceViewModel,
// LeaderContainerViewModel): one tree element with logical text taking part in a find and replace.
using System.Linq;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public class FindAndReplaceElement
    {
        public FindAndReplaceElement(StructureElementAbstractViewModel logicalViewModel)
        {
            LogicalViewModel = logicalViewModel;
            LogicalText = logicalViewModel.LogicalText ?? string.Empty;
            // One-based, as FindAndReplaceCriteria.PageFrom/PageTo; BasicElement.PageNumber is zero-based.
            var first = StructureViewModel.GetBasicElementsOfStructureElement(logicalViewModel).FirstOrDefault();
            pageNumber = first != null ? first.PageNumber + 1 : 0;
        }

        public StructureElementAbstractViewModel LogicalViewModel { get; private set; }

        /// <summary>The element's text; a font filter may swap it for a filler character.</summary>
        public string LogicalText { get; set; }

        /// <summary>Offset of this element's text in the joined text of its range.</summary>
        public int TextStartIndex { get; set; }

        /// <summary>False keeps the element's text in the range but its element out of the matches.</summary>
        public bool IsInclude { get; set; } = true;

        public int pageNumber { get; private set; }
    }
}
