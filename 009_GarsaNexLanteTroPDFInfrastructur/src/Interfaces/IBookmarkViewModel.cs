using System.Windows.Media;
using BookMark;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Provides an interface for BookmarkViewModel class.
    /// </summary>
    public interface IBookmarkViewModel : IMultipleSelection<IBookmarkViewModel> {
        /// <summary>
        /// Gets the MultipleSelection service.
        /// </summary>
        MultipleSelection<IBookmarkViewModel> MultipleSelectionService { get; }

        /// <summary>
        /// Gets the bookmark element that is represented by instance of a BookmarkViewModel.
        /// </summary>
        BookMarkElement Element { get; }

        /// <summary>
        /// Gets the ImageSource for the BookmarkViewModel instance.
        /// </summary>
        ImageSource Image { get; }
    }
}
