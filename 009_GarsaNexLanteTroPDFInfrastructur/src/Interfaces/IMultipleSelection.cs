using System.Collections;
using System.Collections.ObjectModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Provides an interface that identifies a object that supports multiple selection of their children.
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public interface IMultipleSelection<T> {
        /// <summary>
        /// Gets or sets a value indicating whether the object is selected.
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the object is expanded.
        /// </summary>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the object is selected in TagsView.
        /// </summary>
        bool SetSelected { set; }

        /// <summary>
        /// Gets or sets a value indicating whether the object is selected by user.
        /// </summary>
        bool IsUserSelected { get; set; }

        /// <summary>
        /// Gets or sets the parent object.
        /// </summary>
        T Parent { get; set; }

        /// <summary>
        /// Gets the child object collection.
        /// </summary>
        ObservableCollection<T> Children { get; }

        /// <summary>
        /// This method prepares the bookmark tree to bring the instance of BookmarkViewModel into view.
        /// </summary>
        void BringIntoView();

        /// <summary>
        /// Gets the list of elements that are on the page.
        /// </summary>
        /// <returns>The list of elements that are on the page.</returns>
        IList GetPageElements();
    }
}
