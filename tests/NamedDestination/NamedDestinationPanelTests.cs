/*
 * The tests drive the named destinations panel's create, rename and delete commands over a model
 * with two destinations, Intro then Summary. They check the names the model itself holds, in
 * order, and the row the panel keeps selected. Each change is then undone through the document's
 * undo root, which must restore the model's names.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.NamedDestination;
using MonitoredUndo;
using Xunit;

namespace Tests.NamedDestination
{
    // The named destinations panel over a model loaded from XML with no host; the document is handed
    // to DocumentFactory by reflection, as DisplayDoc would after the host opened it.
    // The rename box's binding sets Name, as the tests do; the panel's warning boxes (inert WPF) show nothing.
    public class NamedDestinationPanelTests : TestDocument
    {
        /// <summary>
        /// Each test makes its own panel, and xUnit runs the base constructor for each test, so
        /// every test starts from the two destinations in ModelXml.
        /// </summary>
        NamedDestinationViewModel panel;

        /// <summary>
        /// One FitV destination on page 0 with the given id and name.
        /// </summary>
        static string Dest(int id, string name) =>
            $"<NamedDestination id='{id}' FitType='FitV' PageType='' PageNo='0' Left='' Right='' Top='' Bottom='' Zoom='' Name='{name}' NameType='String'/>";

        static readonly string ModelXml =
            Head + "<RoleMap id='15'/>" +
            "<UntaggedContent id='17'><Pages id='16'/></UntaggedContent><Tags id='18'/>" +
            "<NamedDestinations id='19'>" + Dest(50, "Intro") + Dest(51, "Summary") + "</NamedDestinations>" +
            "<ModelElementCollections><modelElementInfos/><rootTagDirectChildren/><rootBookmarkDirectChildren/></ModelElementCollections></Doc>";

        public NamedDestinationPanelTests() : base(ModelXml) { }

        /// <summary>
        /// Names come back in model order, so the assertions check order as well as membership.
        /// </summary>
        static string[] Names(IDoc d) => d.GetNamedDestinations().Cast<INamedDestination>().Select(n => n.GetName()).ToArray();

        [Fact]
        public void CreatedDestinationNamedInItsRowEntersTheModelAndUndoTakesItOut()
        {
            panel = new NamedDestinationViewModel();

            panel.CreateNamedDestinationCommand.Execute();
            Assert.False(panel.CreateNamedDestinationCommand.CanExecute()); // until the new row is named
            // Naming the new row commits it to the model, where it is added after the existing
            // two.
            panel.SelectedItem.Name = "Appendix";

            Assert.Equal(new[] { "Intro", "Summary", "Appendix" }, Names(doc));
            // The panel's selected row is the same object as the document's third entry.
            Assert.Same(document.NamedDestination[2], panel.SelectedItem);
            Assert.True(panel.CreateNamedDestinationCommand.CanExecute());

            // One undo removes the created destination entirely.
            UndoService.Current[document].Undo();

            Assert.Equal(new[] { "Intro", "Summary" }, Names(doc));
        }

        [Fact]
        public void RenamedDestinationKeepsItsNewNameUnlessTakenAndUndoPutsTheOldBack()
        {
            panel = new NamedDestinationViewModel();
            panel.SelectedItem = panel.GetNamedDestinations[0];
            panel.RenameNamedDestinationCommand.Execute();

            // Summary is already a destination's name, so this rename is refused and the model
            // keeps Intro.
            panel.SelectedItem.Name = "Summary";
            Assert.Equal(new[] { "Intro", "Summary" }, Names(doc));
            panel.SelectedItem.Name = "Preface";

            Assert.Equal(new[] { "Preface", "Summary" }, Names(doc));
            // An accepted name ends the row's edit mode.
            Assert.False(panel.SelectedItem.IsEditingMode);
            UndoService.Current[document].Undo();
            Assert.Equal(new[] { "Intro", "Summary" }, Names(doc));
        }

        [Fact]
        public void DeletedDestinationLeavesTheModelAndUndoPutsItBack()
        {
            panel = new NamedDestinationViewModel();
            NamedDestinationElement intro = panel.GetNamedDestinations[0];
            panel.SelectedItem = intro;
            // SelectedItems holds the rows the delete removes, and SelectedItem is set the way a
            // click would set it.
            panel.SelectedItems = new List<NamedDestinationElement> { intro };

            panel.DeleteNamedDestinationCommand.Execute();

            Assert.Equal(new[] { "Summary" }, Names(doc));
            Assert.Equal("Summary", panel.SelectedItem.Name); // the one after the deleted one

            UndoService.Current[document].Undo();

            // Undo puts back the same element object, at index 0.
            Assert.Same(intro, document.NamedDestination[0]);
            Assert.Equal(new[] { "Intro", "Summary" }, Names(doc)); // back in its place
        }

        [Fact]
        public void DeletingRowsSelectedLaterRowFirstSelectsTheRowAfterThem()
        {
            panel = new NamedDestinationViewModel();
            // Creating and naming Appendix first gives three rows, so one row remains after the
            // selected pair is deleted.
            panel.CreateNamedDestinationCommand.Execute();
            panel.SelectedItem.Name = "Appendix";
            NamedDestinationElement intro = panel.GetNamedDestinations[0], summary = panel.GetNamedDestinations[1];
            panel.SelectedItem = summary;
            panel.SelectedItems = new List<NamedDestinationElement> { summary, intro }; // Summary clicked, then Intro

            panel.DeleteNamedDestinationCommand.Execute();

            Assert.Equal(new[] { "Appendix" }, Names(doc));
            // The selection lands on Appendix, the row after both deleted ones and the only row
            // left.
            Assert.Same(panel.GetNamedDestinations.Single(), panel.SelectedItem);
        }
    }
}
