using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Reflection;
using System.Resources;
using System.Text;
using GarsaNex.LanteTro.PDF.Infrastructure.TableTools;
using Microsoft.Practices.Prism.Events;
using Xunit;

namespace Tests.Structure
{
    // Table Tools' view model, made as the shell's MEF container makes it for TableToolsView's import
    // (its importing constructor, given an event aggregator), loads its cells' styles from
    // /GarsaNex.LanteTro.PDF.Structure;component/Themes/Generic.xaml. The inert WPF's dictionary
    // loads nothing, so the test looks the resource up where WPF finds that address, in the
    // Structure assembly's compiled resources, and reads in it the style keys the cells ask for.
    public class TableToolsStylesTests
    {
        [Fact]
        public void TableToolsViewModelIsBuiltAndTheCellStylesItLoadsAreInTheStructureAssembly()
        {
            var container = new CompositionContainer(new TypeCatalog(typeof(TableToolsViewModel)));
            container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
            container.GetExportedValue<TableToolsViewModel>();

            var assembly = Assembly.Load("GarsaNex.LanteTro.PDF.Structure");
            byte[] baml;
            using (var reader = new ResourceReader(assembly.GetManifestResourceStream("GarsaNex.LanteTro.PDF.Structure.g.resources")))
                reader.GetResourceData("themes/generic.baml", out _, out baml);

            var text = Encoding.UTF8.GetString(baml);
            Assert.All(new[] { "HeaderDock", "DataDock", "HeaderDockSelected", "DataDockSelected", "HeaderText", "DataText" }, key => Assert.Contains(key, text));
        }
    }
}
