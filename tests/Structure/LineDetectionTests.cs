using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Structure;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Tests.Structure
{
    // The line detection that the list, table and TOC builders run first on the selected content
    // (StructureViewModel.ElementsHasSameLine), over the text runs of a model loaded from XML.
    // The panel's view models themselves cannot load here: their fields are WPF types (Mono has no WPF).
    public class LineDetectionTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "structure-" + Guid.NewGuid() + ".xml");
        readonly List<BasicElement> runs;

        const int U = 65536; // one point in the model's fixed-point boxes

        static string Run(int id, string text, int left, int bottom) =>
            $"<Text id='{id}'><TextRun id='{id + 1}' pageNum='0' BBox='{left * U},{bottom * U},{(left + 50) * U},{(bottom + 12) * U}' optional='0' " +
            $"fontId='-1' renderMode='0' splittable='0' unicodeEncodingIssues='0' numChars='{text.Length}' orientation='Horizontal'>{text}</TextRun></Text>";

        static string Info(string name, int id, int parent, string type = null) =>
            $"<{name} id='{id}'{(type == null ? "" : $" elementType='{type}'")} flatIndex='0' acrobatParentID='-1' indexWithinAcrobatParent='0' modelParentID='{parent}'/>";

        // Document > P with runs "B" (x 200) and "A" (x 100) on one line, a blank run alone on the
        // line below, and "C" lower still.
        static readonly string ModelXml =
            "<Doc id='20' SessionID='s1' numPages='1' filePath='in.pdf' pdfVersion='1.7' layoutMode='0' zoom='0' zoomType='0' rotate='0' hasDefaultOCG='0' hasOCP='0'>" +
            "<MetaData id='9' hasDocLang='0' isPDFUACompliant='0' hasDispDocTitle='0' hasDCTitle='0' isSection508Compliant='0' isWCAG2Compliant='0' " +
            "isOBNERIACompliant='0' isOBNERIA2018Compliant='0' isWCAG2_1Compliant='0' isWCAG2_2Compliant='0' isMarked='1'>" +
            "<Title id='1'/><Author id='2'/><Subject id='3'/><Keywords id='4'/><DocLang id='5'/><DisplayDocTitle id='6'>0</DisplayDocTitle><Suspects id='7'>0</Suspects><XMP id='8'/></MetaData>" +
            "<OCConfigs id='10'/><OCConfig id='11' name='' hasName='0' hasAS='0'/><Threads id='12'/><Fonts id='13'/><Bookmarks id='14'/><RoleMap id='15'/>" +
            "<UntaggedContent id='17'><Pages id='16'><Page id='23' pageNum='0' Tabs='S' mediaBox='0,0,40108032,51904512' cropBox='' bleedBox='' " +
            "artBox='' trimBox='' duration='0' hasTransition='0' rotate='0'><Artifacts id='21'/><Annotations id='22'/></Page></Pages></UntaggedContent>" +
            "<Tags id='18'><Tag id='24' elementType='Document' tagTypeName='Document' PdfID='' Title='' Alt='' ActualText='' E='' Lang='' hasTitle='0' hasAlt='0' hasActualText='0' hasE='0' hasLang='0'>" +
            "<Tag id='25' elementType='P' tagTypeName='P' PdfID='' Title='' Alt='' ActualText='' E='' Lang='' hasTitle='0' hasAlt='0' hasActualText='0' hasE='0' hasLang='0'>" +
            Run(40, "B", 200, 700) + Run(42, "A", 100, 700) + Run(44, " ", 100, 680) + Run(46, "C", 100, 660) + "</Tag></Tag></Tags>" +
            "<NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") +
            Info("Tag", 25, 24, "P") + Info("Text", 40, 25) + Info("Text", 42, 25) + Info("Text", 44, 25) + Info("Text", 46, 25) + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24><Tag id='25' elementType='P'/></TagID24></tagIDsToDirectChildren>" +
            "<pages><Page id='23' pageNum='0'/></pages><rootTagDirectChildren><Tag id='24' elementType='Document'/></rootTagDirectChildren>" +
            "<rootBookmarkDirectChildren/></ModelElementCollections></Doc>";

        public LineDetectionTests()
        {
            File.WriteAllText(file, ModelXml);
            var handler = (IInternalModelHandler)ModelHandlerProvider.GetModelHandlerImpl(ModelElementFactoryType.Xml);
            IInternalModel model = handler.GetModelElementFactory().CreateModel();
            handler.ReLoadModelFromXmlFile(model, file);

            // The document is handed to DocumentFactory as DisplayDoc would (that step needs the host).
            DocumentFactory.TheEventAggregator = new EventAggregator();
            var document = (PDFDocument)typeof(PDFDocument).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(IDoc) }, null)
                .Invoke(new object[] { model.GetDoc() });
            SetDocument(document);
            runs = BasicElements(document.Structure.Children).ToList();
        }

        static IEnumerable<BasicElement> BasicElements(IEnumerable<IStructureElement> elements) =>
            elements.SelectMany(e => e is BasicElement b ? new[] { b } : BasicElements(e.Children));

        static void SetDocument(PDFDocument value) =>
            typeof(DocumentFactory).GetProperty("Document", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);

        public void Dispose()
        {
            SetDocument(null);
            File.Delete(file);
        }

        static IEnumerable<string> Texts(List<BasicElement> line) => line.Select(b => ((TextRunElement)b).Text);

        [Fact]
        public void RunsAreGroupedIntoLinesTopDownAndReadLeftToRight()
        {
            Assert.Equal(4, runs.Count);

            var lines = StructureViewModel.ElementsHasSameLine(runs, true).Values.ToList();

            Assert.Equal(2, lines.Count);
            Assert.Equal(new[] { "A", "B" }, Texts(lines[0]));
            Assert.Equal(new[] { "C" }, Texts(lines[1]));
        }

        [Fact]
        public void ABlankRunStartsALineOnlyWhenSpacesAreKept()
        {
            // Lists keep blank runs (notincludeSpace false); tables and TOCs leave them out.
            var lines = StructureViewModel.ElementsHasSameLine(runs, false).Values.ToList();

            Assert.Equal(3, lines.Count);
            Assert.Same(runs[2], lines[1].Single());
        }
    }
}
