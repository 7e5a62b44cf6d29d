using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Xml.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Structure;
using GarsaNex.LanteTro.PDF.UI;
using Xunit;

namespace Tests.Shell
{
    // The Insert and Convert tabs' Standard Tags menus, as the shell's XAML binds them to its view model:
    // WPF makes one item per name of the bound list and runs the item's command with its name.
    public class StandardTagsMenuTests : TestDocument
    {
        public StandardTagsMenuTests() : base(Head + "<RoleMap id='15'/>" + Page + "<Tags id='18'>" + Tag(24, "Document", "", Tag(25, "P", "", "")) +
            "</Tags><NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" + Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") +
            Info("Tag", 25, 24, "P") + "</modelElementInfos><tagIDsToDirectChildren><TagID24><Tag id='25' elementType='P'/></TagID24></tagIDsToDirectChildren>" + Tail) { }

        [Fact]
        public void InsertAndConvertTabsListTheToggleTabsStandardTagsAndConvertRunsWithTheChosenName()
        {
            var xaml = XDocument.Load(RepoFile("028_GarsaNexLanteTroPDFUI/src/shell2.xaml"));
            XElement Menu(string name) => xaml.Descendants().Single(e => (string)e.Attribute(XName.Get("Name", "http://schemas.microsoft.com/winfx/2006/xaml")) == name);
            string Bound(XElement menu, string attribute) => Regex.Match((string)menu.Attribute(attribute) ?? "", @"\{Binding (?:DataContext\.)?(\w+)").Groups[1].Value;
            string Command(XElement menu) => Bound(menu.Descendants().First(s => (string)s.Attribute("Property") == "Command"), "Value");
            XElement insert = Menu("MenuStandardTags"), convert = Menu("MenuConvertStandardTags");

            var shell = new ShellViewModel(DocumentFactory.TheEventAggregator);
            var names = (IEnumerable<string>)typeof(ShellViewModel).GetProperty(Bound(insert, "ItemsSource"))?.GetValue(shell);
            Assert.Equal(Bound(insert, "ItemsSource"), Bound(convert, "ItemsSource"));
            Assert.Equal(Menu("ToggleStanderTags").Elements().Select(e => (string)e.Attribute("Header")), names);
            Assert.Equal(new[] { "InsertComand", "ConvertComand" }, new[] { Command(insert), Command(convert) });

            IStructureViewModel p = new StructureViewModel().TreeRoot.Children.Single().Children.Single();
            p.IsUserSelected = true; // a click on P's row
            p.IsSelected = true;
            shell.ConvertComand.Execute("Sect"); // Sect picked in the Convert tab's menu

            Assert.Equal("Sect", ((ITag)doc.GetModel().GetModelElementById(p.StructureElement.ID)).GetTagTypeName());
        }
    }
}
