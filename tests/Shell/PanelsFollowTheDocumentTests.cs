using System;
using System.IO;
using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Structure;
using GarsaNex.LanteTro.PDF.Untagged;
using Microsoft.Practices.Prism.Events;
using Xunit;
using static Tests.TestDocument;

namespace Tests.Shell
{
    // The shell composes the panels before DisplayDoc opens the document; they build their trees
    // when DocumentFactory publishes it.
    public class PanelsFollowTheDocumentTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "model-" + Guid.NewGuid() + ".xml");

        public void Dispose()
        {
            Close();
            File.Delete(file);
        }

        [Fact]
        public void PanelsMadeBeforeTheDocumentShowItsTagsAndPages()
        {
            var doc = Load(file, Head + "<RoleMap id='15'/>" + Page + "<Tags id='18'>" +
                Tag(24, "Document", "", "") + "</Tags><NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" +
                Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") + "</modelElementInfos>" +
                "<tagIDsToDirectChildren><TagID24/></tagIDsToDirectChildren>" + Tail).GetDoc();
            Close();
            var events = new EventAggregator();
            DocumentFactory.TheEventAggregator = events;
            var structure = new StructureViewModel();
            var untagged = new UntaggedViewModel();
            Assert.Null(structure.TreeRoot);
            Assert.Null(untagged.TreeRoot);

            Open(doc, events);

            Assert.Equal(24, structure.TreeRoot.Children.Single().StructureElement.ID); // the Document tag
            Assert.Equal(23, untagged.TreeRoot.Children.Single().PDFElement.ID); // page 0
        }
    }
}
