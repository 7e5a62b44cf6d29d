using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Bookmarks;
using Xunit;

namespace Tests.Bookmarks
{
    // The bookmarks panel over a model with one bookmark. The binding engine runs only inside WPF, so the
    // row's binding paths are read from the view and the row's properties of those names are driven.
    public class BookmarksPanelTests : TestDocument
    {
        public BookmarksPanelTests() : base(Head.Replace("<Bookmarks id='14'/>", "<Bookmarks id='14'><Bookmark id='30' Type='GoTo' Title='Chapter 1' Dest=''/></Bookmarks>") +
            "<RoleMap id='15'/><UntaggedContent id='17'><Pages id='16'/></UntaggedContent><Tags id='18'/><NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" +
            "<Bookmark id='30' flatIndex='0' acrobatParentID='14' indexWithinAcrobatParent='0' modelParentID='14'/></modelElementInfos><rootTagDirectChildren/>" +
            "<rootBookmarkDirectChildren><Bookmark id='30'/></rootBookmarkDirectChildren></ModelElementCollections></Doc>") { }

        [Fact]
        public void RowShowsTheBookmarkLabelAndRenamesItInPlace()
        {
            string template = Regex.Match(File.ReadAllText(RepoFile("017_GarsaNexLanteTroPDFBookmarks/src/BookmarksView.xaml")), "<DataTemplate>(.*?)</DataTemplate>", RegexOptions.Singleline).Groups[1].Value;
            string[] paths = Regex.Matches(template, @"\{Binding (\w+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();
            Assert.Equal(new[] { "Label", "IsEditingName", "IsEditingName" }, paths); // text; typing and focus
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
    }
}
