using PropertyTools;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Represent root element
    /// </summary>
    public interface ITagRootViewModel : IStructureViewModel, IDragSource, IDropTarget, IMultipleSelection<IStructureViewModel>
    {
        /// <summary>
        /// Flatten all children of current element
        /// </summary>
        void FlattenTags();

        /// <summary>
        /// Create Document tag
        /// </summary>
        void CreateDocumentTag();

        /// <summary>
        /// Checks possibility to create Document tag
        /// </summary>
        bool CanCreateDocumentTag();

        /// <summary>
        /// Remove all rolemaps
        /// </summary>
        void RemoveRoleMaps();
    }
}
