// Written from its one caller (CreateBookmarkFromSelection): the action type a new bookmark is
// given, stored on the model as its name ("GoTo").
namespace GarsaNex.LanteTro.PDF.Bookmarks
{
    /// <summary>
    /// Action types given to bookmarks that the panel creates.
    /// </summary>
    internal enum BookmarkType
    {
        GoTo
    }
}
