/*
 * Tests the Infrastructure wrappers over a Document tag holding P, Figure and P. The tests check
 * that the wrappers read types and alternate text, and that alternate text, role-map marks and
 * type changes reach the model tags. They also check undo through UndoService, a type-change event
 * with its role map, and moving children through the model. Each test gets a new instance, so each
 * has its own temp file, model and PDFDocument. DocumentFactory's static document and event
 * aggregator are replaced on each Open. The font colour tests call the static ColorName and use no
 * document.
 */
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using MonitoredUndo;
using Xunit;

namespace Tests.Infrastructure
{
    // The Infrastructure wrappers over a model loaded from XML with no host. DocumentFactory gets the
    // document the way DisplayDoc gives it one (a PDFDocument over the model's IDoc); only that
    // hand-over, which needs the host, is done here by reflection.
    public class ElementWrapperTests : TestDocument
    {
        // Document > P, Figure (alternate text), P
        static readonly string ModelXml =
            Head + "<RoleMap id='15'/>" + Page + "<Tags id='18'>" + Tag(24, "Document", "", Tag(25, "P", "", "") + Tag(26, "Figure", "A chart", "") + Tag(27, "P", "", "")) + "</Tags>" +
            "<NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") +
            Info("Tag", 25, 24, "P") + Info("Tag", 26, 24, "Figure") + Info("Tag", 27, 24, "P") + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24><Tag id='25' elementType='P'/><Tag id='26' elementType='Figure'/><Tag id='27' elementType='P'/></TagID24></tagIDsToDirectChildren>" +
            Tail;

        /// <summary>
        /// TestDocument writes this XML to a temp file, loads it and opens a PDFDocument over it;
        /// Dispose clears DocumentFactory's document and deletes the file.
        /// </summary>
        public ElementWrapperTests() : base(ModelXml) { }

        /// <summary>
        /// The structure root is expected to hold only the Document tag 24, and Single throws
        /// otherwise, so a wrong tree fails the test at once.
        /// </summary>
        StructureElement Root => (StructureElement)document.Structure.Children.Single();

        [Fact]
        public void WrappersReadTheTagTreeByStandardRole()
        {
            StructureElement root = Root;
            Assert.IsType<GroupingElement>(root);
            Assert.Equal("Document", root.Type);
            var kids = root.Children;
            Assert.Equal(new[] { "P", "Figure", "P" }, kids.Select(k => ((StructureElement)k).Type));
            // Index 1 is the Figure; it is expected to wrap as SizedElement, while the Document
            // above wraps as GroupingElement.
            Assert.IsType<SizedElement>(kids[1]);
            Assert.Equal("A chart", ((RoleMappedElement)kids[1]).AltText);
            // Assert.Same compares references, so the child's StructureParent must be the very
            // wrapper read as Root, not an equal copy.
            Assert.Same(root, kids[0].StructureParent);
        }

        [Fact]
        public void AlternateTextIsWrittenToTheTagAndUndone()
        {
            var figure = (RoleMappedElement)Root.Children[1];
            // The setter writes through to model tag 26, which the test reads back from the model
            // rather than from the wrapper.
            figure.AltText = "Sales by year";
            ITag tag = (ITag)doc.GetModel().GetModelElementById(26);
            Assert.Equal("Sales by year", tag.GetAltText());

            // An empty string is stored as empty, and HasAltText then reports false.
            figure.AltText = "";
            Assert.Equal("", tag.GetAltText());
            Assert.False(figure.HasAltText);

            // One Undo steps back only the last change, the clearing, so the value returns to
            // "Sales by year" and not to "A chart".
            UndoService.Current[document].Undo();
            Assert.Equal("Sales by year", tag.GetAltText());
        }

        // A document left behind by a newer one is finalized while the newer one is open.
        [Fact]
        public void AnEarlierDocumentFinalizedLaterLeavesTheOpenOnesUndo()
        {
            bool raised = false;
            // The earlier document is made inside a non-inlined method, so nothing in this frame
            // still references it after the call.
            PDFDocument open = OpenAfterAnother(() => raised = true);
            var figure = (RoleMappedElement)((StructureElement)open.Structure.Children.Single()).Children[1];
            figure.AltText = "Sales by year";
            // Forces the earlier document to be collected and finalized while open is
            // DocumentFactory's current document.
            System.GC.Collect();
            System.GC.WaitForPendingFinalizers();

            // The undo still working and raised staying false show that finalizing the earlier
            // document neither disturbed open's undo history nor raised PropertyChanged.
            UndoService.Current[open].Undo();
            Assert.Equal("A chart", figure.AltText);
            Assert.False(raised);
        }

        /// <summary>
        /// NoInlining keeps the local earlier inside this method's own frame, so the collection in
        /// the caller can finalize it.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        PDFDocument OpenAfterAnother(System.Action propertyChanged)
        {
            PDFDocument earlier = Open(doc);
            var roleMaps = earlier.RoleMaps; // read, so that setting them to null is a change
            earlier.PropertyChanged += (s, e) => propertyChanged();
            // The second Open replaces DocumentFactory's document, which leaves earlier
            // unreferenced.
            return Open(doc);
        }

        [Fact]
        public void MarkingAnElementRemovedByTheRoleMapIsUndone()
        {
            var p = (RoleMappedElement)Root.Children[0];
            // The flag change is recorded as an undo step on the document, so one Undo sets it
            // back to false.
            p.IsRoleMapRemoved = true;

            UndoService.Current[document].Undo();
            Assert.False(p.IsRoleMapRemoved);
        }

        // The colour of a text run's font as the model gives it (colour space, then its components)
        [Fact]
        public void AGrayFontColourIsShownAtItsLevel()
        {
            // The colour space comes first and its components follow in 0 to 1; the result is ARGB
            // hex with alpha FF. Gray 0.50 is expected as 0x80 (128) in each of red, green and
            // blue, and 1.00 as FF.
            Assert.Equal("#FF808080", TextRunElement.ColorName("DeviceGray,0.50"));
            Assert.Equal("#FFFFFFFF", TextRunElement.ColorName("DeviceGray,1.00"));
        }

        [Fact]
        public void AnRgbFontColourAtFullIntensityIsShownFull()
        {
            Assert.Equal("#FFFF0000", TextRunElement.ColorName("DeviceRGB,1.00,0.00,0.00"));
        }

        // The model writes the components with a decimal point whatever the machine's culture.
        [Fact]
        public void FontColoursReadTheSameUnderACommaCulture()
        {
            var culture = System.Threading.Thread.CurrentThread.CurrentCulture;
            // de-DE uses a comma as its decimal separator, so parsing "1.00" by the current
            // culture would misread it; finally restores the thread's culture for later tests.
            System.Threading.Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            try
            {
                Assert.Equal("#FFFF0000", TextRunElement.ColorName("ICCBased,1.00,0.00,0.00"));
                // CMYK with 0.05 magenta is expected to give green (1 − 0.05) × 255 = 242.25,
                // shown as F2 (242), with red and blue at FF.
                Assert.Equal("#FFFFF2FF", TextRunElement.ColorName("DeviceCMYK,0.00,0.05,0.00,0.00"));
            }
            finally { System.Threading.Thread.CurrentThread.CurrentCulture = culture; }
        }

        [Fact]
        public void HeadingBeyondSixIsRoleMappedToH6WhenTheTypeChanges()
        {
            TagChangeType change = null;
            // Subscribes on the aggregator that Open installed for this test; the lambda keeps the
            // last event published.
            DocumentFactory.TheEventAggregator.GetEvent<TagChangeTypeCompositePresentationEvent>().Subscribe(c => change = c);
            var p = (RoleMappedElement)Root.Children[0];

            // H7 lies beyond the standard H1 to H6. The event is expected to carry the requested
            // H7, the old type P, the standard type H6 and tag 25. A role map from H7 to H6 is
            // also expected on the document.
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
            // RemoveChild returns true when it removed the child; the model's order then reads 25,
            // 27.
            Assert.True(root.RemoveChild(figure));
            Assert.Equal(new[] { 25, 27 }, root.Children.Select(k => k.ID));

            // Inserting at 0 puts tag 26 first again and makes tag 24 its parent in the model.
            root.InsertChildAt(0, figure);
            Assert.Equal(new[] { 26, 25, 27 }, root.Children.Select(k => k.ID));
            Assert.Same(doc.GetModel().GetModelElementById(24), doc.GetModel().GetModelElementById(26).GetParent());

            // A request that does not match a child returns false rather than throwing.
            Assert.False(root.RemoveChild(root)); // not its own child
        }

        [Fact]
        public void AChildInsertedPastTheEndGoesLast()
        {
            StructureElement root = Root;
            var figure = root.Children[1];
            Assert.True(root.RemoveChild(figure));

            // Index 5 is past the two remaining children, so the figure is appended after 25 and
            // 27.
            root.InsertChildAt(5, figure);
            Assert.Equal(new[] { 25, 27, 26 }, root.Children.Select(k => k.ID));
        }

        [Fact]
        public void TheStructureRootAppendsPastItsEndAndTellsOfARemoval()
        {
            StructureRoot top = document.Structure;
            var figure = Root.Children[1];
            Assert.True(Root.RemoveChild(figure));

            // The root holds only tag 24, so index 5 appends the figure after it, giving 24, 26.
            top.InsertChildAt(5, figure);
            Assert.Equal(new[] { 24, 26 }, top.Children.Select(k => k.ID));

            var changed = new System.Collections.Generic.List<string>();
            // Subscribed after the insert, so only the removal's notifications are collected.
            top.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            Assert.True(top.RemoveChild(figure));
            Assert.Contains("Children", changed);
        }
    }

    // Document > L
    public class ListElementTests : TestDocument
    {
        public ListElementTests() : base(Head + "<RoleMap id='15'/>" + Page + "<Tags id='18'>" + Tag(24, "Document", "", Tag(25, "L", "", "")) + "</Tags>" +
            "<NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") +
            Info("Tag", 25, 24, "L") + "</modelElementInfos><tagIDsToDirectChildren><TagID24><Tag id='25' elementType='L'/></TagID24></tagIDsToDirectChildren>" + Tail) { }

        [Fact]
        public void TheNumberingChosenFromTheListIsStoredByItsName()
        {
            // Document holds only the L tag 25, so both Single calls pick it.
            var list = (ListElement)((StructureElement)document.Structure.Children.Single()).Children.Single();

            list.ListNumbering = list.ListNumberings.Single(n => n == Enums.ListNumbering_UpperRoman); // "Upper Roman"

            var tag = (ITag)doc.GetModel().GetModelElementById(25);
            // The display choice is stored in the tag's list attributes as the name UpperRoman,
            // without the space.
            Assert.Equal("UpperRoman", ((IListTagExtendedAttributes)tag.GetExtendedAttributes()).GetListNumbering());
        }
    }
}
