using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.RoleMap;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using Microsoft.Practices.Prism.Events;
using MonitoredUndo;
using Xunit;
using Entry = GarsaNex.LanteTro.PDF.Infrastructure.RoleMap;

namespace Tests.RoleMap
{
    // The role map panel over a model loaded from XML with no host; the document is handed to
    // DocumentFactory by reflection, as DisplayDoc would after the host opened it.
    // The panel's own constructor finishes an added entry through the Structure panel's tag root,
    // whose interface carries WPF types, so adding runs here through the fix-wizard constructor.
    public class RoleMapPanelTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "rolemap-" + Guid.NewGuid() + ".xml");
        readonly IDoc doc;
        readonly PDFDocument document;
        RoleMapViewModel panel;

        // Role map: Section1 -> Chapter.
        static readonly string ModelXml =
            "<Doc id='20' SessionID='s1' numPages='1' filePath='in.pdf' pdfVersion='1.7' layoutMode='0' zoom='0' zoomType='0' rotate='0' hasDefaultOCG='0' hasOCP='0'>" +
            "<MetaData id='9' hasDocLang='0' isPDFUACompliant='0' hasDispDocTitle='0' hasDCTitle='0' isSection508Compliant='0' isWCAG2Compliant='0' " +
            "isOBNERIACompliant='0' isOBNERIA2018Compliant='0' isWCAG2_1Compliant='0' isWCAG2_2Compliant='0' isMarked='1'>" +
            "<Title id='1'/><Author id='2'/><Subject id='3'/><Keywords id='4'/><DocLang id='5'/><DisplayDocTitle id='6'>0</DisplayDocTitle><Suspects id='7'>0</Suspects><XMP id='8'/></MetaData>" +
            "<OCConfigs id='10'/><OCConfig id='11' name='' hasName='0' hasAS='0'/><Threads id='12'/><Fonts id='13'/><Bookmarks id='14'/>" +
            "<RoleMap id='15'><Entry id='50'><CustomTag id='51'>Section1</CustomTag><MappedTo id='52'>Chapter</MappedTo></Entry></RoleMap>" +
            "<UntaggedContent id='17'><Pages id='16'/></UntaggedContent><Tags id='18'/><NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos/><rootTagDirectChildren/><rootBookmarkDirectChildren/></ModelElementCollections></Doc>";

        public RoleMapPanelTests()
        {
            // A panel left by an earlier test clears the shared static commands when finalized.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            File.WriteAllText(file, ModelXml);
            var handler = (IInternalModelHandler)ModelHandlerProvider.GetModelHandlerImpl(ModelElementFactoryType.Xml);
            IInternalModel model = handler.GetModelElementFactory().CreateModel();
            handler.ReLoadModelFromXmlFile(model, file);
            doc = model.GetDoc();

            DocumentFactory.TheEventAggregator = new EventAggregator();
            document = (PDFDocument)typeof(PDFDocument).GetConstructor(BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { typeof(IDoc) }, null)
                .Invoke(new object[] { doc });
            SetDocument(document);
            DocumentFactory.tagsList = new List<string>(); // DisplayDoc fills it with the document's custom types
        }

        static void SetDocument(PDFDocument value) =>
            typeof(DocumentFactory).GetProperty("Document", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, value);

        public void Dispose()
        {
            SetDocument(null);
            File.Delete(file);
        }

        [Fact]
        public void AddedEntryHoldsItsMappingAndResolvesTheChainThroughIt()
        {
            panel = new RoleMapViewModel(string.Empty);
            RoleMapViewModel.AddRoleMapCommand.Execute();
            Entry row = document.RoleMaps.Last();
            Assert.Equal(2, document.RoleMaps.Count);
            Assert.False(RoleMapViewModel.AddRoleMapCommand.CanExecute()); // an unfinished row blocks the next one

            row.From = "Chapter";
            row.To = "Sect";

            Assert.Equal("Chapter", ((IEntry)row.ModelElement).GetCustomTag());
            Assert.Equal("Sect", ((IEntry)row.ModelElement).GetMappedTo());
            Assert.True(RoleMapViewModel.AddRoleMapCommand.CanExecute());
            Assert.Equal("Sect", document.RoleMapedTypes["Section1"]); // Section1 -> Chapter -> Sect
            Assert.Contains("Chapter", RoleMapViewModel.GetElementsType());
        }

        [Fact]
        public void EntryMappedToItselfIsRefused()
        {
            panel = new RoleMapViewModel(string.Empty);
            RoleMapViewModel.AddRoleMapCommand.Execute();
            Entry row = document.RoleMaps.Last();
            row.From = "Chapter";

            row.To = "Chapter";

            Assert.Equal("", row.To);
            Assert.Equal("", ((IEntry)row.ModelElement).GetMappedTo());
            Assert.Equal(Messages.RoleMapMessage, row.ErrorMessage);
            Assert.False(RoleMapViewModel.AddRoleMapCommand.CanExecute());
        }

        [Fact]
        public void DeletedEntryLeavesTheModelAndUndoPutsItBack()
        {
            panel = new RoleMapViewModel();
            Entry entry = document.RoleMaps.Single();
            panel.SelectedItems.Add(entry);

            RoleMapViewModel.DeleteCommand.Execute();

            Assert.Empty(document.RoleMaps);
            Assert.Equal(0, doc.GetRoleMap().GetChildrenCount());

            UndoService.Current[document].Undo();

            Assert.Same(entry, document.RoleMaps.Single());
            Assert.Same(entry.ModelElement, doc.GetRoleMap().GetFirstChildElement());
        }
    }
}
