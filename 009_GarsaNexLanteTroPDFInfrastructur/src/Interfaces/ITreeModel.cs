/*
 * Tree data source contract: callers ask for and test the children of each parent object, read
 * selection and expansion state, and end batched selection.
 */
using System.Collections;
using System.ComponentModel;


namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces {
    public interface ITreeModel: INotifyPropertyChanged {
        IEnumerable GetChildren(object parent);
        bool HasChildren(object parent);
        bool IsSelected { get; set; }
        bool IsExpanded { get; set; }
        bool IsUserSelected { get; set; }
        IList GetSelectedNodes();
        /// <summary>
        /// Clears the selected nodes by default; pass false to end the batch but keep them.
        /// </summary>
        void EndBatchAndClearSelectedNodes(bool clearSelection = true);
        void RaiseSelectionChanged(bool expandNodes = false,
                                   bool highlightPhysical = true,
                                   bool bringIntoView = true);
    }
}
