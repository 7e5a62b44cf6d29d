using System.Collections;
using System.Collections.ObjectModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Tree node contract for multi-select trees, with parent and child links of the same type.
    /// </summary>
    public interface IMultipleSelection<T>
    {
        /// <summary>
        /// Is element selected
        /// </summary>
        bool IsSelected { get; set; }

        /// <summary>
        /// Is node expanded
        /// </summary>
        bool IsExpanded { get; set; }

        /// <summary>
        /// Multieselected
        /// </summary>
        bool SetSelected { set; }

        /// <summary>
        /// User seleted
        /// </summary>
        bool IsUserSelected { get; set; }

        /// <summary>
        /// Parent element
        /// </summary>
        T Parent { get; set; }

        /// <summary>
        /// Children
        /// </summary>
        ObservableCollection<T> Children { get; }

        /// <summary>
        /// Scroll 
        /// </summary>
        void BringIntoView();

        /// <summary>
        /// Retrive all PDF Page elements
        /// </summary>
        IList GetPageElements();
    }
}
