using PropertyTools;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    ///  Generic StructureElement
    /// </summary>
    public interface ITagViewModel : IStructureViewModel, IDragSource, IDropTarget, IMultipleSelection<IStructureViewModel>
    {
        /// <summary>
        /// Merge similar elements
        /// </summary>
        bool TagSimilar();

        /// <summary>
        /// Checks is tag has logical Text
        /// </summary>
        bool HasLogicalText { get; }

        /// <summary>
        /// Merges tag content.
        /// </summary>
        void Merge();

        /// <summary>
        /// Text values on the tag, alongside Caption and ToolTip.
        /// </summary>
        string AltText { get; set; }

        string ActualText { get; set; }

        string ExpansionText { get; set; }
    }
}
