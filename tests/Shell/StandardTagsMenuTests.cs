using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Structure;
using GarsaNex.LanteTro.PDF.UI;
using Xunit;

namespace Tests.Shell
{
    // The Insert and Convert tabs' Standard Tags menus: WPF makes one item per name of the view model's list
    // and runs the tab's command with the item's name.
    public class StandardTagsMenuTests : TestDocument
    {
        public StandardTagsMenuTests() : base(Head + "<RoleMap id='15'/>" + Page + "<Tags id='18'>" + Tag(24, "Document", "", Tag(25, "P", "", "")) +
            "</Tags><NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") +
            Info("Tag", 25, 24, "P") + "</modelElementInfos><tagIDsToDirectChildren><TagID24><Tag id='25' elementType='P'/></TagID24></tagIDsToDirectChildren>" + Tail) { }

        [Fact]
        public void ConvertTabsStandardTagsMenuConvertsToTheChosenName()
        {
            var shell = new ShellViewModel(DocumentFactory.TheEventAggregator);
            Assert.Contains("Sect", shell.StandardTagList); // the list both tabs' Standard Tags menus show

            IStructureViewModel p = new StructureViewModel().TreeRoot.Children.Single().Children.Single();
            p.IsUserSelected = true; // a click on P's row
            p.IsSelected = true;
            shell.ConvertComand.Execute("Sect"); // Sect picked in the Convert tab's menu

            Assert.Equal("Sect", ((ITag)doc.GetModel().GetModelElementById(p.StructureElement.ID)).GetTagTypeName());
        }
    }
}
