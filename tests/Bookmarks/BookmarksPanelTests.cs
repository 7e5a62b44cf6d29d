using System.IO;
using System.Linq;
using System.Reflection.Metadata;
using System.Reflection.PortableExecutable;
using System.Text.RegularExpressions;
using Xunit;

namespace Tests.Bookmarks
{
    // The bookmark row view model implements an interface that carries a WPF type, which Mono cannot
    // load, so the row's bindings are checked against its compiled metadata, the way WPF resolves a
    // binding path on the row at run time.
    public class BookmarksPanelTests
    {
        [Fact]
        public void RowTextIsBoundToTheBookmarkLabelAndRenamesInPlace()
        {
            string row = Regex.Match(File.ReadAllText(TestDocument.RepoFile("017_GarsaNexLanteTroPDFBookmarks/src/BookmarksView.xaml")), "<DataTemplate>(.*?)</DataTemplate>", RegexOptions.Singleline).Groups[1].Value;
            string[] paths = Regex.Matches(row, @"\{Binding (\w+)").Cast<Match>().Select(m => m.Groups[1].Value).ToArray();

            using (var pe = new PEReader(File.OpenRead(Path.Combine(Path.GetDirectoryName(typeof(BookmarksPanelTests).Assembly.Location), "GarsaNex.LanteTro.PDF.Bookmarks.dll"))))
            {
                MetadataReader md = pe.GetMetadataReader();
                TypeDefinition vm = md.TypeDefinitions.Select(md.GetTypeDefinition).Single(t => md.GetString(t.Name) == "BookmarkViewModel");
                string[] properties = vm.GetProperties().Select(p => md.GetString(md.GetPropertyDefinition(p).Name)).ToArray();

                Assert.Equal("Label", paths[0]);
                Assert.Contains("IsEditingName", paths);
                Assert.All(paths, p => Assert.Contains(p, properties));
            }
        }
    }
}
