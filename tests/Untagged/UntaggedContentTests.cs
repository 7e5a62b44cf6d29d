using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using Xunit;

namespace Tests.Untagged
{
    // The Untagged panel's view models cannot be loaded under Mono: ContainerViewModel has a static
    // BitmapImage cache and IUntaggedViewModel/IStructureViewModel declare an ImageSource Image, so
    // the type load itself fails without PresentationCore. These tests run, on a model loaded from
    // XML, the model half of the panel's jobs: the wrapper calls that ContainerViewModel (dropping
    // content on the Artifacts node) and the structure tree (tagging dropped untagged content)
    // make when their child collections change.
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

        [Fact]
        public void ContentDroppedOnTheArtifactsNodeBecomesANewArtifact()
        {
            PageElement page = document.UntaggedRoot.Pages.Single();
            ArtifactsElement artifacts = page.Artifacts;
            ArtifactElement pagination = artifacts.Artifacts.Single();
            BasicElement draft = pagination.BasicElements[1];

            // Detach from the old artifact, then the auto artifact is made for the page, placed
            // in the Artifacts node and given the content.
            pagination.RemoveChild(draft);
            var made = new ArtifactElement(page);
            artifacts.InsertChildAt(1, made);
            made.InsertChildAt(0, draft);

            IModelElement[] kids = ((IArtifacts)artifacts.ModelElement).Cast<IModelElement>().ToArray();
            Assert.Equal(2, kids.Length);
            Assert.Same(pagination.ModelElement, kids[0]);
            Assert.Equal(new[] { "Page 1" }, Texts(kids[0]));
            Assert.Equal(new[] { "Draft" }, Texts(kids[1]));
            Assert.Equal(0, ((IArtifact)kids[1]).GetPageNumber());
            Assert.Same(kids[1], draft.ModelElement.GetParent());
        }

        [Fact]
        public void UntaggedContentIsTaggedAsANewTag()
        {
            ArtifactElement pagination = document.UntaggedRoot.Pages.Single().Artifacts.Artifacts.Single();
            var root = (StructureElement)document.Structure.Children.Single();
            // the artifact's text as the untagged tree wraps it
            var draft = new TextElement(pagination.BasicElements[1].ModelElement, null);

            // A new P tag under Document receives the content taken out of the untagged tree.
            pagination.RemoveChild(draft);
            var p = StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.P), root);
            root.InsertChildAt(0, p);
            p.InsertChildAt(0, draft);

            ITag tag = (ITag)((ITag)doc.GetModel().GetModelElementById(24)).GetFirstChildElement();
            Assert.Equal(ElementType.P, tag.GetElementType());
            Assert.Equal(new[] { "Draft" }, Texts(tag));
            Assert.Equal(new[] { "Page 1" }, Texts(pagination.ModelElement));
        }
    }
}
