using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Tests.Untagged
{
    // The Untagged panel's view models cannot be loaded under Mono: ContainerViewModel has a static
    // BitmapImage cache and IUntaggedViewModel/IStructureViewModel declare an ImageSource Image, so
    // the type load itself fails without PresentationCore. These tests run, on a model loaded from
    // XML, the model half of the panel's jobs: the wrapper calls that ContainerViewModel (dropping
    // content on the Artifacts node) and the structure tree (tagging dropped untagged content)
    // make when their child collections change.
    public class UntaggedContentTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "untagged-" + Guid.NewGuid() + ".xml");
        readonly IDoc doc;
        readonly PDFDocument document;

        static string Text(int id, string text) =>
            $"<Text id='{id}' pageNum='0' BBox='' optional='0'><TextRun id='{id + 1}' pageNum='0' BBox='' optional='0' fontId='-1' renderMode='0' " +
            $"splittable='0' unicodeEncodingIssues='0' numChars='{text.Length}' orientation='Horizontal'>{text}</TextRun></Text>";

        static string Info(string name, int id, int parent, string type = null) =>
            $"<{name} id='{id}'{(type == null ? "" : $" elementType='{type}'")} flatIndex='0' acrobatParentID='-1' indexWithinAcrobatParent='0' modelParentID='{parent}'/>";

        // Page 0: Artifacts > Artifact 30 (pagination) > Text "Page 1", Text "Draft"; Tags: Document (empty)
        static readonly string ModelXml =
            "<Doc id='20' SessionID='s1' numPages='1' filePath='in.pdf' pdfVersion='1.7' layoutMode='0' zoom='0' zoomType='0' rotate='0' hasDefaultOCG='0' hasOCP='0'>" +
            "<MetaData id='9' hasDocLang='0' isPDFUACompliant='0' hasDispDocTitle='0' hasDCTitle='0' isSection508Compliant='0' isWCAG2Compliant='0' " +
            "isOBNERIACompliant='0' isOBNERIA2018Compliant='0' isWCAG2_1Compliant='0' isWCAG2_2Compliant='0' isMarked='1'>" +
            "<Title id='1'/><Author id='2'/><Subject id='3'/><Keywords id='4'/><DocLang id='5'/><DisplayDocTitle id='6'>0</DisplayDocTitle><Suspects id='7'>0</Suspects><XMP id='8'/></MetaData>" +
            "<OCConfigs id='10'/><OCConfig id='11' name='' hasName='0' hasAS='0'/><Threads id='12'/><Fonts id='13'/><Bookmarks id='14'/><RoleMap id='15'/>" +
            "<UntaggedContent id='17'><Pages id='16'><Page id='23' pageNum='0' Tabs='S' mediaBox='0,0,40108032,51904512' cropBox='' bleedBox='' " +
            "artBox='' trimBox='' duration='0' hasTransition='0' rotate='0'><Artifacts id='21'>" +
            "<Artifact id='30' pageNum='0' BBox='' optional='0' ocgMember='' Type='Pagination' Subtype='' Attached='' actual='1' nestedTagged='0'>" +
            Text(31, "Page 1") + Text(33, "Draft") + "</Artifact></Artifacts><Annotations id='22'/></Page></Pages></UntaggedContent>" +
            "<Tags id='18'><Tag id='24' elementType='Document' tagTypeName='Document' PdfID='' Title='' Alt='' ActualText='' E='' Lang='' " +
            "hasTitle='0' hasAlt='0' hasActualText='0' hasE='0' hasLang='0'/></Tags><NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24/></tagIDsToDirectChildren><pages><Page id='23' pageNum='0'/></pages>" +
            "<rootTagDirectChildren><Tag id='24' elementType='Document'/></rootTagDirectChildren><rootBookmarkDirectChildren/></ModelElementCollections></Doc>";

        public UntaggedContentTests()
        {
            File.WriteAllText(file, ModelXml);
            var handler = (IInternalModelHandler)ModelHandlerProvider.GetModelHandlerImpl(ModelElementFactoryType.Xml);
            IInternalModel model = handler.GetModelElementFactory().CreateModel();
            handler.ReLoadModelFromXmlFile(model, file);
            doc = model.GetDoc();

            // the hand-over DisplayDoc makes with the host, done by reflection
            DocumentFactory.TheEventAggregator = new EventAggregator();
            document = (PDFDocument)typeof(PDFDocument).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(IDoc) }, null)
                .Invoke(new object[] { doc });
            SetDocument(document);
        }

        static void SetDocument(PDFDocument value) =>
            typeof(DocumentFactory).GetProperty("Document", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);

        public void Dispose()
        {
            SetDocument(null);
            File.Delete(file);
        }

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
