using System.ComponentModel.Composition.Hosting;
using System.Linq;
using System.Threading;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Structure;
using GarsaNex.LanteTro.PDF.Untagged;
using Xunit;

namespace Tests.Structure
{
    // Find and replace, search tags and the tree's Expand commands over the Structure panel's tree of a
    // model loaded from XML, driven as their views drive them: what the views bind is set on the view
    // models, and their commands are run as the bound buttons run them.
    public class FindAndSearchTests : TestDocument
    {
        static string Font(int id, string name, int size) =>
            $"<TrueTypeFont id='{id}' name='{name}' size='{size}' textSize='{size}' sizeFloat='{size}' textSizeFloat='{size}' scaledSize='{size}' encoding='WinAnsiEncoding' " +
            $"bold='0' italic='0' color='0' smallCaps='0' allCaps='0' isEmbedded='1' subtype='TrueType' toUnicode='' symbolic='0' encodingTypeName='' encodingEntry='' " +
            $"fontDescriptor='' baseFont='{name}'/>";

        static string Run(int id, string text, int font) =>
            $"<Text id='{id}'><TextRun id='{id + 1}' pageNum='0' BBox='0,0,10,10' optional='0' fontId='{font}' renderMode='0' splittable='1' " +
            $"unicodeEncodingIssues='0' numChars='{text.Length}' orientation='Horizontal'>{text}</TextRun></Text>";

        // Document > P "cat" in Arial 12, Sect > P "cat" in Times 10
        static readonly string ModelXml =
            Head.Replace("<Fonts id='13'/>", "<Fonts id='13'>" + Font(50, "Arial", 12) + Font(51, "Times", 10) + "</Fonts>") + "<RoleMap id='15'/>" + Page +
            "<Tags id='18'>" + Tag(24, "Document", "", Tag(25, "P", "", Run(40, "cat", 50)) + Tag(26, "Sect", "", Tag(27, "P", "", Run(42, "cat", 51)))) + "</Tags>" +
            "<NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") +
            Info("Tag", 25, 24, "P") + Info("Tag", 26, 24, "Sect") + Info("Tag", 27, 26, "P") + Info("Text", 40, 25) + Info("Text", 42, 27) + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24><Tag id='25' elementType='P'/><Tag id='26' elementType='Sect'/></TagID24><TagID26><Tag id='27' elementType='P'/></TagID26>" +
            "</tagIDsToDirectChildren>" + Tail;

        readonly StructureViewModel tree;

        public FindAndSearchTests() : base(ModelXml) => tree = new StructureViewModel();

        // Find all and replace all over the whole document, with Arial ticked in the font-name filter box,
        // and the Untagged panel's tree made as the shell makes it before a find.
        [Fact]
        public void FindAndReplaceAllTakeOnlyTheRunsInTheTickedFont()
        {
            new UntaggedViewModel();
            var find = new FindReplaceViewModel();
            find.TextToFind = "cat";
            find.SearchCriteria.ReplacementText = "dog";
            find.SearchCriteria.Font.Name = true;
            find.SelectedFontName = find.FontsName.Where(f => f.Key == "Arial").ToDictionary(f => f.Key, f => f.Value);

            find.FindAllCommand.Execute();
            Assert.True(SpinWait.SpinUntil(() => !document.IsBussy, 5000));
            IStructureViewModel arial = tree.TreeRoot.Children.Single().Children[0], times = tree.TreeRoot.Children.Single().Children[1].Children.Single();
            Assert.Equal(new[] { arial.Children.Single().Children.Single() }, find.AllSearchElements);

            // a replaced run is wrapped in a new tag that carries the replacement as its alternate text
            find.ReplaceAllCommand.Execute();
            Assert.Equal("dog", ((ITag)arial.Children.Single().StructureElement.ModelElement).GetAltText());
            Assert.IsType<TextViewModel>(times.Children.Single());
        }

        // The tree control placed over the panel's tree as the view places it (Model bound to TreeRoot), and
        // Expand, Collapse and Expand tags run on the selected Document row.
        [Fact]
        public void ExpandCollapseAndExpandTagsOpenAndCloseTheRowsUnderTheSelectedRow()
        {
            PlaceTreeControl(tree.TreeRoot);
            IStructureViewModel root = tree.TreeRoot.Children.Single(), p = root.Children[0], sect = root.Children[1];
            IStructureViewModel[] rows = { root, p, p.Children.Single(), sect, sect.Children.Single(), sect.Children.Single().Children.Single() };
            root.IsUserSelected = true; // a click on the Document row
            root.IsSelected = true;

            StructureElementAbstractViewModel.ExpandCommand.Execute();
            Assert.All(rows, r => Assert.True(r.IsExpanded));
            StructureElementAbstractViewModel.CollapseCommand.Execute();
            Assert.All(rows, r => Assert.False(r.IsExpanded));
            StructureElementAbstractViewModel.ExpandTagCommand.Execute();
            Assert.Equal(new[] { true, true, false, true, true, false }, rows.Select(r => r.IsExpanded));
        }

        // A group and its rule, added as the advanced-search expander's buttons add them and set as the
        // rule grid's cells set them.
        [Fact]
        public void RuleGroupSearchFindsOnlyTheTagsItsRuleNames()
        {
            // made as the shell's container makes it (its importing constructor is internal)
            var search = new CompositionContainer(new TypeCatalog(typeof(SearchTagsViewModel))).GetExportedValue<SearchTagsViewModel>();
            search.SearchType = "P";
            SearchTagsViewModel.AddGroupCommand.Execute(search.Groups.Single());
            SearchGroupProperties group = search.Groups.Single().Groups.Single();
            SearchTagsViewModel.AddRuleCommand.Execute(group);
            SearchProperties rule = group.Properties.Single();
            rule.SelectedProperty = rule.PropertiesNames.Single(p => (string)p.Key == "Parent Tag");
            rule.Value = "Sect";

            search.SearchTagsCommand.Execute();
            Assert.True(SpinWait.SpinUntil(() => search.TreeVisability, 5000));
            Assert.Equal(new[] { 27 }, search.TreeRoot.Children.Select(c => c.StructureElement.ModelElement.GetID()));
        }

        // The results list's double-click: WPF asks the command first with no result under the click.
        [Fact]
        public void DoubleClickedResultIsSelectedInTheTagTree()
        {
            var find = new FindReplaceViewModel();
            IStructureViewModel p = tree.TreeRoot.Children.Single().Children[1].Children.Single();
            Assert.False(find.SelectedElementsCommand.CanExecute(null));

            find.SelectedElementsCommand.Execute(p);
            Assert.Same(p, TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Single());
        }
    }
}
