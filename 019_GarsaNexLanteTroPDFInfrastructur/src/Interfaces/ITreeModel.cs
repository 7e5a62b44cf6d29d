using System.Collections;
using System.ComponentModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Tree source that exposes children on demand and batches selection.
    /// </summary>
    public interface ITreeModel : INotifyPropertyChanged
    {
        /// <summary>
        /// Method should return children nodes
        /// </summary>
        IEnumerable GetChildren(object parent);

        /// <summary>
        /// Method should return indicator if node has children
        /// </summary>
        bool HasChildren(object parent);

        /// <summary>
        /// determine selection state
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Expansion and user-selection flags for the tree.
        /// </summary>
        bool IsExpanded { get; set; }

        bool IsUserSelected { get; set; }

        /// <summary>
        /// Read-only; true while a selection batch is open, ended by EndBatchAndClearSelectedNodes.
        /// </summary>
        bool IsInBatch { get; }

        /// <summary>
        /// Method should return selected nodes
        /// </summary>
        IList GetSelectedNodes();

        /// <summary>
        /// Method should end batch and clear selected nodes
        /// </summary>
        /// <param name = "clearSelection">indicator clear selection</param>
        void EndBatchAndClearSelectedNodes(bool clearSelection = true);

        /// <summary>
        /// Raise selection changed event
        /// </summary>
        /// <param name = "expandNodes">should tree expand nodes</param>
        /// <param name = "highlightPhysical">should tree highlight physical elements</param>
        /// <param name = "bringIntoView">should tree bring highlighted elements into view</param>
        void RaiseSelectionChanged(bool expandNodes = false, bool highlightPhysical = true, bool bringIntoView = true);

        /// <summary>
        /// Disable and enable selection events. Used on upload
        /// </summary>
        bool IsNotificationDisable { get; set; }

        /// <summary>
        /// Moves the selected tag up when isUp is true, otherwise down.
        /// </summary>
        void MoveTagUporDown(bool isUp);
    }
}
