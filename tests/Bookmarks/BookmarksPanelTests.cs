using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Bookmarks;
using PropertyTools;
using Xunit;

namespace Tests.Bookmarks
{
    // The bookmarks panel over a model with one bookmark: its row as the view shows and edits it.
    public class BookmarksPanelTests : TestDocument
    {
        public BookmarksPanelTests() : base(Head.Replace("<Bookmarks id='14'/>", "<Bookmarks id='14'><Bookmark id='30' Type='GoTo' Title='Chapter 1' Dest=''/></Bookmarks>") +
            "<RoleMap id='15'/><UntaggedContent id='17'><Pages id='16'/></UntaggedContent><Tags id='18'/><NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" +
            "<Bookmark id='30' flatIndex='0' acrobatParentID='14' indexWithinAcrobatParent='0' modelParentID='14'/></modelElementInfos><rootTagDirectChildren/>" +
            "<rootBookmarkDirectChildren><Bookmark id='30'/></rootBookmarkDirectChildren></ModelElementCollections></Doc>") { }

        [Fact]
        public void RowShowsTheBookmarkLabelAndRenamesItInPlace()
        {
            var row = (BookmarkViewModel)new BookmarksViewModel().BookmarkChildren.Single().Children.Single();
            Assert.Equal("Chapter 1", row.Label);

            // Rename in the row's menu (or F2) opens the text box; Return hands the typed text back.
            var rename = row.MenuOptions.Single(o => o.Command == row.RenameBookmarkCommand);
            rename.Command.Execute(rename.CommandParameter);
            Assert.True(row.IsEditingName);
            row.Label = "Introduction";

            Assert.Equal("Introduction", ((IBookmark)doc.GetModel().GetModelElementById(30)).GetTitle());
            Assert.False(row.IsEditingName);
        }

        // The tree control asks the row under the drop for each dragged row: a row dropped on itself
        // would become its own child.
        [Fact]
        public void RowDraggedOntoItselfIsRefused()
        {
            var row = (BookmarkViewModel)new BookmarksViewModel().BookmarkChildren.Single().Children.Single();

            Assert.False(row.CanDrop(row, DropPosition.Add, false));
        }

        // A panel made while no document is open leaves the open document's panel editing its model.
        [Fact]
        public void RowDeletedAfterAPanelWasMadeWithNoDocumentLeavesTheModel()
        {
            var row = (BookmarkViewModel)new BookmarksViewModel().BookmarkChildren.Single().Children.Single();
            Close();
            new BookmarksViewModel();
            Open(doc);

            row.IsSelected = true;
            BookmarkViewModel.DeleteBookmarkCommand.Execute();

            Assert.False(((IEnumerableModelElement)doc.GetBookmarks()).HasChildren());
        }
    }
}
