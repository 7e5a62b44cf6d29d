using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Structure;
using PropertyTools;
using Xunit;

namespace Tests.Structure
{
    // The Structure panel's tree over a model loaded from XML. The tree control's drop handler asks
    // the node dropped on CanDrop for each dragged node, then Drop with the dragged list; its WPF
    // drag events carry no data under the inert WPF, so the test makes those two calls as it does.
    public class TagDropTests : TestDocument
    {
        // Document > P (Span, run "ab"), Sect
        static readonly string ModelXml =
            Head + "<RoleMap id='15'/>" + Page + "<Tags id='18'>" + Tag(24, "Document", "", Tag(25, "P", "", Tag(27, "Span", "", "") +
            "<TextRun id='28' pageNum='0' BBox='0,0,3276800,786432' optional='0' fontId='-1' renderMode='0' splittable='1' unicodeEncodingIssues='0' " +
            "numChars='2' orientation='Horizontal'>ab</TextRun>") + Tag(26, "Sect", "", "")) + "</Tags>" +
            "<NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") +
            Info("Tag", 25, 24, "P") + Info("Tag", 26, 24, "Sect") + Info("Tag", 27, 25, "Span") + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24><Tag id='25' elementType='P'/><Tag id='26' elementType='Sect'/></TagID24></tagIDsToDirectChildren>" +
            Tail;

        public TagDropTests() : base(ModelXml) { }

        [Fact]
        public void ATagDroppedInsideAnotherBecomesItsChildInTheModel()
        {
            var panel = new StructureViewModel();
            IStructureViewModel root = panel.TreeRoot.Children.Single();
            IStructureViewModel p = root.Children[0], sect = root.Children[1];

            // the tree drags the selected rows' draggable nodes and drops them on the middle of Sect's row
            List<IDragSource> dragged = new[] { p }.OfType<IDragSource>().Where(n => n.IsDraggable).ToList();
            var target = (IDropTarget)sect;
            Assert.True(dragged.All(n => target.CanDrop(n, DropPosition.Inside, false)));
            target.Drop(dragged, DropPosition.Inside, false);

            Assert.Same(sect.StructureElement, p.StructureElement.StructureParent);
            Assert.Same(doc.GetModel().GetModelElementById(26), p.StructureElement.ModelElement.GetParent());
            Assert.Equal(new[] { 26 }, ((ITag)doc.GetModel().GetModelElementById(24)).Cast<IModelElement>().Select(e => e.GetID()));
        }

        // Tagging an annotation first splits off the part of the run before its first run that lies in the
        // annotation's box (CheckSplitableTextRuns); a run with a tag before it is left whole.
        [Fact]
        public void ARunAfterATagIsLeftWholeWhenAnAnnotationOverItIsTagged()
        {
            var panel = new StructureViewModel();
            var run = (TextRunViewModel)panel.TreeRoot.Children.Single().Children[0].Children[1];
            var elements = new List<IPageContentElement> { (IPageContentElement)run.StructureElement.ModelElement };

            panel.CheckSplitableTextRuns(run, ref elements, ((TextRunElement)run.StructureElement).BoundingBox, true);

            Assert.Equal("ab", ((ITextRun)elements.Single()).GetText());
        }
    }
}
