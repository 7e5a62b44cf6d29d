using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.NamedDestination;
using Microsoft.Practices.Prism.Events;
using MonitoredUndo;
using Xunit;

namespace Tests.NamedDestination
{
    // The named destinations panel over a model loaded from XML with no host; the document is handed
    // to DocumentFactory by reflection, as DisplayDoc would after the host opened it.
    // Adding and renaming raise element changes that the panel handles in a method that also shows
    // WPF message boxes, so they run only inside WPF; deleting runs here.
    public class NamedDestinationPanelTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "dests-" + Guid.NewGuid() + ".xml");
        readonly IDoc doc;
        readonly PDFDocument document;
        NamedDestinationViewModel panel;

        static string Dest(int id, string name) =>
            $"<NamedDestination id='{id}' FitType='FitV' PageType='' PageNo='0' Left='' Right='' Top='' Bottom='' Zoom='' Name='{name}' NameType='String'/>";

        static readonly string ModelXml =
            "<Doc id='20' SessionID='s1' numPages='1' filePath='in.pdf' pdfVersion='1.7' layoutMode='0' zoom='0' zoomType='0' rotate='0' hasDefaultOCG='0' hasOCP='0'>" +
            "<MetaData id='9' hasDocLang='0' isPDFUACompliant='0' hasDispDocTitle='0' hasDCTitle='0' isSection508Compliant='0' isWCAG2Compliant='0' " +
            "isOBNERIACompliant='0' isOBNERIA2018Compliant='0' isWCAG2_1Compliant='0' isWCAG2_2Compliant='0' isMarked='1'>" +
            "<Title id='1'/><Author id='2'/><Subject id='3'/><Keywords id='4'/><DocLang id='5'/><DisplayDocTitle id='6'>0</DisplayDocTitle><Suspects id='7'>0</Suspects><XMP id='8'/></MetaData>" +
            "<OCConfigs id='10'/><OCConfig id='11' name='' hasName='0' hasAS='0'/><Threads id='12'/><Fonts id='13'/><Bookmarks id='14'/><RoleMap id='15'/>" +
            "<UntaggedContent id='17'><Pages id='16'/></UntaggedContent><Tags id='18'/>" +
            "<NamedDestinations id='19'>" + Dest(50, "Intro") + Dest(51, "Summary") + "</NamedDestinations>" +
            "<ModelElementCollections><modelElementInfos/><rootTagDirectChildren/><rootBookmarkDirectChildren/></ModelElementCollections></Doc>";

        public NamedDestinationPanelTests()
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

        static string[] Names(IDoc d) => d.GetNamedDestinations().Cast<INamedDestination>().Select(n => n.GetName()).ToArray();

        [Fact]
        public void DeletedDestinationLeavesTheModelAndUndoPutsItBack()
        {
            panel = new NamedDestinationViewModel();
            NamedDestinationElement intro = panel.GetNamedDestinations[0];
            panel.SelectedItem = intro;
            panel.SelectedItems = new List<NamedDestinationElement> { intro };

            panel.DeleteNamedDestinationCommand.Execute();

            Assert.Equal(new[] { "Summary" }, Names(doc));
            Assert.Equal("Summary", panel.SelectedItem.Name); // the one after the deleted one

            UndoService.Current[document].Undo();

            Assert.Same(intro, document.NamedDestination[0]);
            Assert.Equal(new[] { "Summary", "Intro" }, Names(doc));
        }
    }
}
