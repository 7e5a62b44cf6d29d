using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Structure;
using Microsoft.Practices.Prism.Commands;
using Xunit;

namespace Tests.Structure
{
    // Table Tools' view sets its eight buttons' commands in its constructor, and WPF asks each one's
    // CanExecute at once: at start no document is open. Once one is, a click in the Structure panel's
    // tree changes the selection, and the buttons must be asked again.
    public class TableToolsCommandsTests : TestDocument
    {
        // Document > Table > TR > TD
        static readonly string ModelXml =
            Head + "<RoleMap id='15'/>" + Page + "<Tags id='18'>" + Tag(24, "Document", "", Tag(25, "Table", "", Tag(26, "TR", "", Tag(27, "TD", "", "")))) + "</Tags>" +
            "<NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") + Info("Tag", 25, 24, "Table") +
            Info("Tag", 26, 25, "TR") + Info("Tag", 27, 26, "TD") + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24><Tag id='25' elementType='Table'/></TagID24><TagID25><Tag id='26' elementType='TR'/></TagID25>" +
            "<TagID26><Tag id='27' elementType='TD'/></TagID26></tagIDsToDirectChildren>" +
            Tail;

        public TableToolsCommandsTests() : base(ModelXml) { }

        [Fact]
        public void TableToolsCommandsAnswerBeforeADocumentAndAreAskedAgainWhenTheTreeSelectionChanges()
        {
            Close(); // the shell shows Table Tools before the host opens a document
            TagsRootViewModel.CurrentTagRoot = null;
            DelegateCommand[] commands = { TableCellViewModel.InsertCellCommand, TableCellViewModel.InsertCellBeforeCommand, TableCellViewModel.InsertCellAfterCommand,
                TableCellViewModel.ConvertTHRowCommand, TableCellViewModel.ConvertTHColumnCommand, TableCellViewModel.ConvertTDCommand,
                TableViewModel.CreateOneLevelLinkedHeaderCommand, TableViewModel.CreateRecursiveLinkedHeaderCommand };
            Assert.All(commands, c => Assert.False(c.CanExecute()));

            Open(doc);
            IStructureViewModel cell = new StructureViewModel().TreeRoot.Children.Single().Children.Single().Children.Single().Children.Single();
            int asked = 0;
            TableCellViewModel.ConvertTHRowCommand.CanExecuteChanged += (s, e) => asked++;
            cell.IsUserSelected = true; // a click on the cell's row
            cell.IsSelected = true;

            Assert.IsType<TableCellViewModel>(cell);
            Assert.NotEqual(0, asked);
            Assert.True(TableCellViewModel.ConvertTHRowCommand.CanExecute());
        }
    }
}
