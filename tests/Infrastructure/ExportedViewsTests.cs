using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure;
using Microsoft.Practices.Prism.Regions;
using Xunit;

namespace Tests.Infrastructure
{
    // The bootstrapper's region behaviour fills each region with the [ViewExport] views named for it.
    public class ExportedViewsTests
    {
        [ViewExport(RegionName = "TagRegion")]
        public class TagView { }

        [ViewExport(RegionName = "UntaggedRegion")]
        public class UntaggedView { }

        // A region without a WPF host (Mono has no WPF).
        class ListRegion : IRegion
        {
            readonly List<object> views = new List<object>();
            public string Name => "TagRegion";
            public IRegionManager RegionManager => null;
            public IEnumerable<object> Views => views;
            public IEnumerable<object> ActiveViews => views;
            public void Add(object view) => views.Add(view);
            public void Remove(object view) => views.Remove(view);
            public void Activate(object view) { }
        }

        [Fact]
        public void RegionGetsOnlyTheViewsExportedForIt()
        {
            var container = new CompositionContainer(new TypeCatalog(typeof(TagView), typeof(UntaggedView)));
            var behavior = new AutoPopulateExportedViewsBehavior();
            container.SatisfyImportsOnce(behavior);
            var region = new ListRegion();
            behavior.Region = region;

            behavior.Attach();
            behavior.Attach();

            Assert.IsType<TagView>(region.Views.Single());
        }
    }
}
