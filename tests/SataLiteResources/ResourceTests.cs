/*
 * Finds by reflection every class in the resources assembly that has a ResourceManager property,
 * checks that each loads its invariant set, and checks that two format strings fill their
 * placeholders.
 */
using System.Globalization;
using System.Linq;
using System.Resources;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using Xunit;

namespace Tests.SataLiteResources
{
    public class ResourceTests
    {
        // Every strongly typed class finds its embedded .resx under the base name it asks for.
        [Fact]
        public void EveryResourceClassFindsItsResources()
        {
            var classes = typeof(Enums).Assembly.GetTypes()
                .Where(t => t.GetProperty("ResourceManager") != null).ToList();
            // A resource class added or removed changes this count.
            Assert.Equal(14, classes.Count);
            foreach (var t in classes)
            {
                var rm = (ResourceManager)t.GetProperty("ResourceManager").GetValue(null);
                // tryParents is false, so a null set means the base name misses.
                Assert.NotNull(rm.GetResourceSet(CultureInfo.InvariantCulture, true, false));
            }
            Assert.Equal("Bottom", Enums.ArtifactAttached_Bottom);
        }

        [Fact]
        public void FormattedResourcesTakeTheirArguments()
        {
            Assert.Equal("Page Format Test 3", string.Format(UI.PAGEFORMAT, 3));
            Assert.Equal("2 of 5 completed", string.Format(GarsaNex.LanteTro.PDF.SataLiteResources.ProgressBar.WorkCompleted, 2, 5));
        }
    }
}
