using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Structure;
using GarsaNex.LanteTro.PDF.Untagged;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Tests.Shell
{
    // The shell composes the panels before DisplayDoc opens the document; they build their trees
    // when DocumentFactory publishes it.
    public class PanelsFollowTheDocumentTests : TestDocument
    {
        public PanelsFollowTheDocumentTests() : base(EmptyDocument) { }

        [Fact]
        public void PanelsMadeBeforeTheDocumentShowItsTagsAndPages()
        {
            Close(); // the model is loaded; the shell has not opened it yet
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
