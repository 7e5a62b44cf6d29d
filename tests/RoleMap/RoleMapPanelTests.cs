using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.RoleMap;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using MonitoredUndo;
using Xunit;
using Entry = GarsaNex.LanteTro.PDF.Infrastructure.RoleMap;

namespace Tests.RoleMap
{
    // The role map panel over a model loaded from XML with no host; the document is handed to
    // DocumentFactory by reflection, as DisplayDoc would after the host opened it.
    // The panel's own constructor finishes an added entry through the Structure panel's tag root,
    // whose interface carries WPF types, so adding runs here through the fix-wizard constructor.
    public class RoleMapPanelTests : TestDocument
    {
        RoleMapViewModel panel;

        // Role map: Section1 -> Chapter.
        static readonly string ModelXml =
            Head + "<RoleMap id='15'><Entry id='50'><CustomTag id='51'>Section1</CustomTag><MappedTo id='52'>Chapter</MappedTo></Entry></RoleMap>" +
            "<UntaggedContent id='17'><Pages id='16'/></UntaggedContent><Tags id='18'/><NamedDestinations id='19'/>" +
            "<ModelElementCollections><modelElementInfos/><rootTagDirectChildren/><rootBookmarkDirectChildren/></ModelElementCollections></Doc>";

        public RoleMapPanelTests() : base(ModelXml)
        {
            // A panel left by an earlier test clears the shared static commands when finalized.
            GC.Collect();
            GC.WaitForPendingFinalizers();
            DocumentFactory.tagsList = new List<string>(); // DisplayDoc fills it with the document's custom types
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
        public void EntryAddedWithTheAddButtonIsDeletedWithTheDeleteButtonOnceSelected()
        {
            panel = new RoleMapViewModel();
            RoleMapViewModel.AddRoleMapCommand.Execute();
            Entry row = document.RoleMaps.Last();
            Assert.False(RoleMapViewModel.DeleteCommand.CanExecute());

            panel.SelectedItems.Add(row); // the grid's selection, as the view hands it on
            Assert.True(RoleMapViewModel.DeleteCommand.CanExecute());
            RoleMapViewModel.DeleteCommand.Execute();

            Assert.Equal("Section1", document.RoleMaps.Single().From);
            Assert.Equal(1, doc.GetRoleMap().GetChildrenCount());
            Assert.True(RoleMapViewModel.AddRoleMapCommand.CanExecute());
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
