using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using Microsoft.Practices.Prism.Events;
using MonitoredUndo;
using Xunit;

namespace Tests.Infrastructure
{
    // The Infrastructure wrappers over a model loaded from XML with no host. DocumentFactory gets the
    // document the way DisplayDoc gives it one (a PDFDocument over the model's IDoc); only that
    // hand-over, which needs the host, is done here by reflection.
    public class ElementWrapperTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "infra-" + Guid.NewGuid() + ".xml");
        readonly IDoc doc;
        readonly PDFDocument document;

        static string Tag(int id, string type, string alt, string kids) =>
            $"<Tag id='{id}' elementType='{type}' tagTypeName='{type}' PdfID='' Title='' Alt='{alt}' ActualText='' E='' Lang='' " +
            $"hasTitle='0' hasAlt='{(alt == "" ? 0 : 1)}' hasActualText='0' hasE='0' hasLang='0'>{kids}</Tag>";

        static string Info(string name, int id, int parent, string type = null) =>
            $"<{name} id='{id}'{(type == null ? "" : $" elementType='{type}'")} flatIndex='0' acrobatParentID='-1' indexWithinAcrobatParent='0' modelParentID='{parent}'/>";

        // Document > P, Figure (alternate text), P
        static readonly string ModelXml =
            "<Doc id='20' SessionID='s1' numPages='1' filePath='in.pdf' pdfVersion='1.7' layoutMode='0' zoom='0' zoomType='0' rotate='0' hasDefaultOCG='0' hasOCP='0'>" +
            "<MetaData id='9' hasDocLang='0' isPDFUACompliant='0' hasDispDocTitle='0' hasDCTitle='0' isSection508Compliant='0' isWCAG2Compliant='0' " +
            "isOBNERIACompliant='0' isOBNERIA2018Compliant='0' isWCAG2_1Compliant='0' isWCAG2_2Compliant='0' isMarked='1'>" +
            "<Title id='1'/><Author id='2'/><Subject id='3'/><Keywords id='4'/><DocLang id='5'/><DisplayDocTitle id='6'>0</DisplayDocTitle><Suspects id='7'>0</Suspects><XMP id='8'/></MetaData>" +
            "<OCConfigs id='10'/><OCConfig id='11' name='' hasName='0' hasAS='0'/><Threads id='12'/><Fonts id='13'/><Bookmarks id='14'/><RoleMap id='15'/>" +
            "<UntaggedContent id='17'><Pages id='16'><Page id='23' pageNum='0' Tabs='S' mediaBox='0,0,40108032,51904512' cropBox='' bleedBox='' " +
            "artBox='' trimBox='' duration='0' hasTransition='0' rotate='0'><Artifacts id='21'/><Annotations id='22'/></Page></Pages></UntaggedContent>" +
            "<Tags id='18'>" + Tag(24, "Document", "", Tag(25, "P", "", "") + Tag(26, "Figure", "A chart", "") + Tag(27, "P", "", "")) + "</Tags>" +
            "<NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") +
            Info("Tag", 25, 24, "P") + Info("Tag", 26, 24, "Figure") + Info("Tag", 27, 24, "P") + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24><Tag id='25' elementType='P'/><Tag id='26' elementType='Figure'/><Tag id='27' elementType='P'/></TagID24></tagIDsToDirectChildren>" +
            "<pages><Page id='23' pageNum='0'/></pages><rootTagDirectChildren><Tag id='24' elementType='Document'/></rootTagDirectChildren>" +
            "<rootBookmarkDirectChildren/></ModelElementCollections></Doc>";

        public ElementWrapperTests()
        {
            File.WriteAllText(file, ModelXml);
            var handler = (IInternalModelHandler)ModelHandlerProvider.GetModelHandlerImpl(ModelElementFactoryType.Xml);
            IInternalModel model = handler.GetModelElementFactory().CreateModel();
            handler.ReLoadModelFromXmlFile(model, file);
            doc = model.GetDoc();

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

        StructureElement Root => (StructureElement)document.Structure.Children.Single();

        [Fact]
        public void WrappersReadTheTagTreeByStandardRole()
        {
            StructureElement root = Root;
            Assert.IsType<GroupingElement>(root);
            Assert.Equal("Document", root.Type);
            var kids = root.Children;
            Assert.Equal(new[] { "P", "Figure", "P" }, kids.Select(k => ((StructureElement)k).Type));
            Assert.IsType<SizedElement>(kids[1]);
            Assert.Equal("A chart", ((RoleMappedElement)kids[1]).AltText);
            Assert.Same(root, kids[0].StructureParent);
        }

        [Fact]
        public void AlternateTextIsWrittenToTheTagAndUndone()
        {
            var figure = (RoleMappedElement)Root.Children[1];
            figure.AltText = "Sales by year";
            ITag tag = (ITag)doc.GetModel().GetModelElementById(26);
            Assert.Equal("Sales by year", tag.GetAltText());

            figure.AltText = "";
            Assert.Equal("", tag.GetAltText());
            Assert.False(figure.HasAltText);

            UndoService.Current[document].Undo();
            Assert.Equal("Sales by year", tag.GetAltText());
        }

        [Fact]
        public void HeadingBeyondSixIsRoleMappedToH6WhenTheTypeChanges()
        {
            TagChangeType change = null;
            DocumentFactory.TheEventAggregator.GetEvent<TagChangeTypeCompositePresentationEvent>().Subscribe(c => change = c);
            var p = (RoleMappedElement)Root.Children[0];

            p.Type = "H7";

            Assert.Equal("H7", change.Type);
            Assert.Equal("P", change.OldType);
            Assert.Equal(ElementType.H6, change.ElementType);
            Assert.Equal(25, change.ModelElement.GetID());
            Assert.Contains(document.RoleMaps, r => r.From == "H7" && r.To == "H6");
        }

        [Fact]
        public void ChildrenAreMovedThroughTheModel()
        {
            StructureElement root = Root;
            var figure = root.Children[1];
            Assert.True(root.RemoveChild(figure));
            Assert.Equal(new[] { 25, 27 }, root.Children.Select(k => k.ID));

            root.InsertChildAt(0, figure);
            Assert.Equal(new[] { 26, 25, 27 }, root.Children.Select(k => k.ID));
            Assert.Same(doc.GetModel().GetModelElementById(24), doc.GetModel().GetModelElementById(26).GetParent());

            Assert.False(root.RemoveChild(root)); // not its own child
        }
    }
}
