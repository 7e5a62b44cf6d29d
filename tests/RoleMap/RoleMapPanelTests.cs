using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.RoleMap;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Structure;
using MonitoredUndo;
using Xunit;
using Entry = GarsaNex.LanteTro.PDF.Infrastructure.RoleMap;

namespace Tests.RoleMap
{
    // The role map panel over a model loaded from XML with no host; the document is handed to
    // DocumentFactory by reflection, as DisplayDoc would after the host opened it. The Structure
    // panel is made first: the role map panel finishes an added entry through its tag root.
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
            new StructureViewModel();
            panel = new RoleMapViewModel();
        }

        [Fact]
        public void AddedEntryHoldsItsMappingAndResolvesTheChainThroughIt()
        {
            RoleMapViewModel.AddRoleMapCommand.Execute();
            Entry row = document.RoleMaps.Last();
            Assert.Equal(2, document.RoleMaps.Count);
            Assert.False(RoleMapViewModel.AddRoleMapCommand.CanExecute()); // an unfinished row blocks the next one

            row.From = "Chapter";
            row.To = "Sect";

            Assert.Equal("Chapter", ((IEntry)row.ModelElement).GetCustomTag());
            Assert.Equal("Sect", ((IEntry)row.ModelElement).GetMappedTo());
            Assert.Same(row.ModelElement, doc.GetRoleMap().GetLastChildElement());
            Assert.True(RoleMapViewModel.AddRoleMapCommand.CanExecute());
            Assert.Equal("Sect", document.RoleMapedTypes["Section1"]); // Section1 -> Chapter -> Sect
            Assert.Contains("Chapter", RoleMapViewModel.GetElementsType());
        }

        [Fact]
        public void EntryMappedToItselfIsRefused()
        {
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
            Entry entry = document.RoleMaps.Single();
            Assert.False(RoleMapViewModel.DeleteCommand.CanExecute());
            panel.SelectedItems.Add(entry); // the grid's selection, as the view hands it on

            RoleMapViewModel.DeleteCommand.Execute();

            Assert.Empty(document.RoleMaps);
            Assert.Equal(0, doc.GetRoleMap().GetChildrenCount());

            UndoService.Current[document].Undo();

            Assert.Same(entry, document.RoleMaps.Single());
            Assert.Same(entry.ModelElement, doc.GetRoleMap().GetFirstChildElement());
        }

        // The fix wizard makes its own panel and lets it go; the shell's panel is made after it.
        [Fact]
        public void FinalizedWizardPanelLeavesTheLivePanelsCommands()
        {
            MakeWizardPanel();
            panel = new RoleMapViewModel();
            GC.Collect();
            GC.WaitForPendingFinalizers();

            Assert.NotNull(RoleMapViewModel.AddRoleMapCommand);
            Assert.NotNull(RoleMapViewModel.DeleteCommand);
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        static void MakeWizardPanel() => new RoleMapViewModel("fixWizard");
    }
}
