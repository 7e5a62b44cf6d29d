using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure;
using Microsoft.Practices.Prism.Regions;
using Xunit;

namespace Tests.Infrastructure
{
    // The bootstrapper's region behaviour fills each region with the [ViewExport] views named for it. The
    // panels' views are made by WPF from their XAML, so plain exported classes stand for them here.
    public class ExportedViewsTests
    {
        [ViewExport(RegionName = "TagRegion")]
        public class TagView { }

        [ViewExport(RegionName = "UntaggedRegion")]
        public class UntaggedView { }

        [Fact]
        public void RegionGetsOnlyTheViewsExportedForIt()
        {
            var container = new CompositionContainer(new TypeCatalog(typeof(TagView), typeof(UntaggedView)));
            var behavior = new AutoPopulateExportedViewsBehavior();
            container.SatisfyImportsOnce(behavior);
            var region = new Region("TagRegion", null, null);
            behavior.Region = region;

            behavior.Attach();
            behavior.Attach();

            Assert.IsType<TagView>(region.Views.Single());
        }
    }
}
