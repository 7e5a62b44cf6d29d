using System.Reflection;
using System.Resources;
using System.Text;
using Xunit;

namespace Tests.Structure
{
    // Table Tools' view model loads its cells' styles from /GarsaNex.LanteTro.PDF.Structure;component/Themes/Generic.xaml.
    // The view model holds WPF grids and the dictionary is a WPF type, so neither is built here (Mono
    // has no WPF); the test looks the resource up where WPF finds that address, in the Structure
    // assembly's compiled resources, and reads in it the style keys the cells ask for.
    public class TableToolsStylesTests
    {
        [Fact]
        public void TheCellStylesTableToolsLoadAreInTheStructureAssembly()
        {
            var assembly = Assembly.Load("GarsaNex.LanteTro.PDF.Structure");
            byte[] baml;
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("GarsaNex.LanteTro.PDF.Structure.g.resources")))
                reader.GetResourceData("themes/generic.baml", out _, out baml);

            var text = Encoding.UTF8.GetString(baml);
            Assert.All(new[] { "HeaderDock", "DataDock", "HeaderDockSelected", "DataDockSelected", "HeaderText", "DataText" }, key => Assert.Contains(key, text));
        }
    }
}
