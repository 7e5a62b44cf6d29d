using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using PropertyTools;
using System.Collections.Generic;
using System.Windows.Media;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Bookmark tree node that supports drag and drop and multiple selection.
    /// </summary>
    public interface IBookmarkViewModel : IDragSource, IDropTarget, IMultipleSelection<IBookmarkViewModel>, ITreeModel
    {
        // IsSelected, IsExpanded and IsUserSelected come from both ITreeModel and IMultipleSelection; one member each.
        new bool IsSelected { get; set; }
        new bool IsExpanded { get; set; }
        new bool IsUserSelected { get; set; }

        /// <summary>
        /// Multieselection service
        /// </summary>
        MultipleSelection<IBookmarkViewModel> MultipleSelectionService { get; }
        
        /// <summary>
        /// Element which represented as ViewModel
        /// </summary>
        BookMarkElement Element { get; }
        
        /// <summary>
        /// Defines is current ViewModel in edit mode
        /// </summary>
        bool IsEditingName { get; set; }
        
        /// <summary>
        /// Menu options for the item
        /// </summary>
        List<Operation> MenuOptions { get; }
        
        /// <summary>
        /// Path to image
        /// </summary>
        ImageSource Image { get; }

        /// <summary>
        /// Event which fires when finish delete confirmation
        /// </summary>
        InteractionRequest<Confirmation> ConfirmationRequest { get; }
        
        /// <summary>
        /// Adds viewmodel to ViewModel children in the specified position
        /// </summary>
        /// <param name="index">position inside tree</param>
        /// <param name="cvm">element which required to insert</param>
        void InsertViewAt(int index, IBookmarkViewModel cvm);

        /// <summary>
        /// Add viewmodel at the end of ViewModel children
        /// </summary>
        /// <param name="cvm">element which required to add</param>
        void AppendToView(IBookmarkViewModel cvm);

        /// <summary>
        /// Restore actual viewmodel children
        /// </summary>
        void RegenerateBookmark();
        
        /// <summary>
        /// Retrive root element
        /// </summary>
        /// <returns>root element</returns>
        IBookmarkViewModel GetBookmarkRoot();

        /// <summary>
        /// Delete current viewmodel
        /// </summary>
        void Delete();
    }
}
