using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Structure;
using GarsaNex.LanteTro.PDF.Untagged;
using Mono.Cecil;
using PropertyTools;
using Xunit;

namespace Tests.Untagged
{
    // The Untagged and Structure panels' trees over a model loaded from XML; a dragged row is handed to
    // the target row as the tree control hands it over.
    public class UntaggedContentTests : TestDocument
    {
        static string Text(int id, string text) =>
            $"<Text id='{id}' pageNum='0' BBox='' optional='0'><TextRun id='{id + 1}' pageNum='0' BBox='' optional='0' fontId='-1' renderMode='0' " +
            $"splittable='0' unicodeEncodingIssues='0' numChars='{text.Length}' orientation='Horizontal'>{text}</TextRun></Text>";

        // Page 0: Artifacts > Artifact 30 (pagination) > Text "Page 1", Text "Draft"; Tags: Document (empty)
        static readonly string ModelXml =
            Head + "<RoleMap id='15'/>" + PageStart + "<Artifacts id='21'>" +
            "<Artifact id='30' pageNum='0' BBox='' optional='0' ocgMember='' Type='Pagination' Subtype='' Attached='' actual='1' nestedTagged='0'>" +
            Text(31, "Page 1") + Text(33, "Draft") + "</Artifact></Artifacts><Annotations id='22'/></Page></Pages></UntaggedContent>" +
            "<Tags id='18'>" + Tag(24, "Document", "", "") + "</Tags><NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24/></tagIDsToDirectChildren>" + Tail;

        public UntaggedContentTests() : base(ModelXml) { }

        static string[] Texts(IModelElement container) =>
            ((System.Collections.IEnumerable)container).Cast<IModelElement>().Select(e => ((IText)e).GetText()).ToArray();

        // page 0's Artifacts node in the Untagged panel
        static IUntaggedViewModel Artifacts() => new UntaggedViewModel().TreeRoot.Children.Single().Children.Single(c => c.PDFElement is ArtifactsElement);

        // as the tree control drops a dragged row on a target row
        static void Drag(IUntaggedViewModel row, IDropTarget target, DropPosition place)
        {
            Assert.True(target.CanDrop(row, place, false));
            target.Drop(new List<IDragSource> { (IDragSource)row }, place, false);
        }

        [Fact]
        public void ContentDroppedOnTheArtifactsNodeBecomesANewArtifact()
        {
            IUntaggedViewModel artifacts = Artifacts();

            Drag(artifacts.Children.Single().Children[1], (IDropTarget)artifacts, DropPosition.Node); // Draft

            IModelElement[] kids = ((IArtifacts)document.UntaggedRoot.Pages.Single().Artifacts.ModelElement).Cast<IModelElement>().ToArray();
            Assert.Equal(new[] { "Page 1" }, Texts(kids[0]));
            Assert.Equal(new[] { "Draft" }, Texts(kids[1]));
            Assert.Equal(0, ((IArtifact)kids[1]).GetPageNumber());
        }

        // The Menu getter's two setters on each item, followed in the order it calls them.
        [Fact]
        public void MenuItemsGetTheirParameterBeforeTheirCommand()
        {
            string[] setters;
            using (var module = ModuleDefinition.ReadModule(typeof(UntaggedViewModel).Assembly.Location))
                setters = module.GetType(typeof(UntaggedViewModel).FullName).Properties.Single(p => p.Name == "Menu").GetMethod.Body.Instructions
                    .Select(i => (i.Operand as MethodReference)?.Name).Where(n => n == "set_Command" || n == "set_CommandParameter").Select(n => n.Substring(4)).ToArray();

            SetAsWpfDoes(new UntaggedViewModel().TreeRoot.MenuOptions, setters); // Expand and Collapse parse their parameter
        }

        // The menu's Expand and Collapse on the selected Artifacts row, with the tree control placed over the
        // panel's tree as the view places it.
        [Fact]
        public void MenuExpandAndCollapseOpenAndCloseTheRowsUnderTheSelectedRow()
        {
            var panel = new UntaggedViewModel();
            panel.TreeRoot.Children.Single().IsExpanded = true; // the page's row is open
            PlaceTreeControl(panel.TreeRoot);
            IUntaggedViewModel artifacts = panel.TreeRoot.Children.Single().Children.Single(c => c.PDFElement is ArtifactsElement);
            IUntaggedViewModel[] rows = { artifacts, artifacts.Children.Single(), artifacts.Children.Single().Children[0] };
            artifacts.IsUserSelected = true; // a click on the Artifacts row
            artifacts.IsSelected = true;

            foreach (bool expand in new[] { true, false })
            {
                Operation item = panel.TreeRoot.MenuOptions.Single(o => o.Text == (expand ? Operations.Expand : Operations.Collapse));
                item.Command.Execute(item.CommandParameter);
                Assert.All(rows, r => Assert.Equal(expand, r.IsExpanded));
            }
        }

        [Fact]
        public void UntaggedContentDroppedOnATagIsTagged()
        {
            var structure = new StructureViewModel();

            Drag(Artifacts().Children.Single().Children[1], structure.TreeRoot.Children.Single(), DropPosition.Inside); // Draft on the Document tag

            var tag = (ITag)doc.GetModel().GetModelElementById(24);
            Assert.Equal(new[] { "Draft" }, Texts(tag));
            Assert.Equal(new[] { "Page 1" }, Texts(document.UntaggedRoot.Pages.Single().Artifacts.Artifacts.Single().ModelElement));
        }
    }

    // Page 0: Artifacts > Artifact 30 > Text 31 (run "1"), Text 33 (run "D"), Text 35 (runs "A", "B")
    public class UntaggedMergeTests : TestDocument
    {
        static string Run(int id, string text) =>
            $"<TextRun id='{id}' pageNum='0' BBox='' optional='0' fontId='-1' renderMode='0' splittable='0' unicodeEncodingIssues='0' numChars='1' orientation='Horizontal'>{text}</TextRun>";

        static readonly string ModelXml =
            Head + "<RoleMap id='15'/>" + PageStart + "<Artifacts id='21'>" +
            "<Artifact id='30' pageNum='0' BBox='' optional='0' ocgMember='' Type='Pagination' Subtype='' Attached='' actual='1' nestedTagged='0'>" +
            "<Text id='31' pageNum='0' BBox='' optional='0'>" + Run(32, "1") + "</Text><Text id='33' pageNum='0' BBox='' optional='0'>" + Run(34, "D") + "</Text>" +
            "<Text id='35' pageNum='0' BBox='' optional='0'>" + Run(36, "A") + Run(37, "B") + "</Text></Artifact></Artifacts><Annotations id='22'/></Page></Pages></UntaggedContent>" +
            "<Tags id='18'>" + Tag(24, "Document", "", "") + "</Tags><NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24/></tagIDsToDirectChildren>" + Tail;

        public UntaggedMergeTests() : base(ModelXml) { }

        [Theory]
        [InlineData(DropPosition.Before, "ABD")]
        [InlineData(DropPosition.After, "DAB")]
        public void TextDroppedBesideARunKeepsTheOrderOfItsRuns(DropPosition place, string merged)
        {
            IUntaggedViewModel artifact = new UntaggedViewModel().TreeRoot.Children.Single().Children.Single(c => c.PDFElement is ArtifactsElement).Children.Single();
            IUntaggedViewModel text = artifact.Children[1];
            var target = (IDropTarget)text.Children.Single(); // the run "D"

            Assert.True(target.CanDrop(artifact.Children[2], place, false));
            target.Drop(new List<IDragSource> { (IDragSource)artifact.Children[2] }, place, false);

            Assert.Equal(merged, ((IText)text.PDFElement.ModelElement).GetText());
        }
    }

    // Page 0 in the untagged content, page 1 in the model only; Tags: Document > P > Text (run "ab" on page 1)
    public class UntaggedPagesTests : TestDocument
    {
        static readonly string ModelXml =
            Head.Replace("numPages='1'", "numPages='2'") + "<RoleMap id='15'/>" + Page + "<Tags id='18'>" + Tag(24, "Document", "", Tag(25, "P", "",
            "<Text id='40' pageNum='1' BBox='' optional='0'><TextRun id='41' pageNum='1' BBox='' optional='0' fontId='-1' renderMode='0' splittable='0' " +
            "unicodeEncodingIssues='0' numChars='2' orientation='Horizontal'>ab</TextRun></Text>")) + "</Tags><NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") + Info("Tag", 25, 24, "P") + Info("Text", 40, 25) +
            "<Page id='50' pageNum='1' Tabs='S' mediaBox='0,0,40108032,51904512' cropBox='' bleedBox='' artBox='' trimBox='' duration='0' hasTransition='0' rotate='0' " +
            "flatIndex='0' acrobatParentID='-1' indexWithinAcrobatParent='0' modelParentID='16'><Artifacts id='51'/><Annotations id='52'/></Page>" +
            Info("Artifacts", 51, 50) + Info("Annotations", 52, 50) + "</modelElementInfos><tagIDsToDirectChildren><TagID24><Tag id='25' elementType='P'/></TagID24></tagIDsToDirectChildren>" +
            Tail.Replace("</pages>", "<Page id='50' pageNum='1'/></pages>");

        public UntaggedPagesTests() : base(ModelXml) { }

        [Fact]
        public void ATagDroppedOnAPageNodeAddsItsContentsPageToThePages()
        {
            IStructureViewModel p = new StructureViewModel().TreeRoot.Children.Single().Children.Single();
            var artifacts = (IDropTarget)new UntaggedViewModel().TreeRoot.Children.Single().Children.Single(c => c.PDFElement is ArtifactsElement);

            Assert.True(artifacts.CanDrop(p, DropPosition.Node, false)); // P dragged from the Structure panel onto page 0's Artifacts
            artifacts.Drop(new List<IDragSource> { (IDragSource)p }, DropPosition.Node, false);

            Assert.Equal(new[] { 23, 50 }, ((IEnumerableModelElement)doc.GetModel().GetModelElementById(16)).Cast<IModelElement>().Select(e => e.GetID()));
        }
    }
}
