using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Structure;
using Xunit;

namespace Tests.Structure
{
    // The line detection that the list, table and TOC builders run first on the selected content
    // (StructureViewModel.ElementsHasSameLine), over the text runs of a model loaded from XML.
    public class LineDetectionTests : TestDocument
    {
        readonly List<BasicElement> runs;

        const int U = 65536; // one point in the model's fixed-point boxes

        static string Run(int id, string text, int left, int bottom) =>
            $"<Text id='{id}'><TextRun id='{id + 1}' pageNum='0' BBox='{left * U},{bottom * U},{(left + 50) * U},{(bottom + 12) * U}' optional='0' " +
            $"fontId='-1' renderMode='0' splittable='0' unicodeEncodingIssues='0' numChars='{text.Length}' orientation='Horizontal'>{text}</TextRun></Text>";

        // Document > P with runs "B" (x 200) and "A" (x 100) on one line, a blank run alone on the
        // line below, and "C" lower still.
        static readonly string ModelXml =
            Head + "<RoleMap id='15'/>" + Page + "<Tags id='18'>" +
            Tag(24, "Document", "", Tag(25, "P", "", Run(40, "B", 200, 700) + Run(42, "A", 100, 700) + Run(44, " ", 100, 680) + Run(46, "C", 100, 660))) + "</Tags>" +
            "<NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") +
            Info("Tag", 25, 24, "P") + Info("Text", 40, 25) + Info("Text", 42, 25) + Info("Text", 44, 25) + Info("Text", 46, 25) + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24><Tag id='25' elementType='P'/></TagID24></tagIDsToDirectChildren>" +
            Tail;

        public LineDetectionTests() : base(ModelXml) => runs = BasicElements(document.Structure.Children).ToList();

        static IEnumerable<BasicElement> BasicElements(IEnumerable<IStructureElement> elements) =>
            elements.SelectMany(e => e is BasicElement b ? new[] { b } : BasicElements(e.Children));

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

        // The TOC builder makes an entry (PDFTOC) of a line's runs; it reaches from the highest run's top to the lowest one's bottom.
        [Fact]
        public void ATocEntryReachesFromItsHighestTopToItsLowestBottom()
        {
            Type toc = typeof(StructureViewModel).Assembly.GetType("GarsaNex.LanteTro.PDF.Structure.PDFTOC");
            object entry = Activator.CreateInstance(toc, BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { new List<BasicElement> { runs[3], runs[1] } }, null); // C, A

            Assert.Equal(712 * U, toc.GetProperty("Top", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(entry));
            Assert.Equal(660 * U, toc.GetProperty("Bottom", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(entry));
        }
    }
}
