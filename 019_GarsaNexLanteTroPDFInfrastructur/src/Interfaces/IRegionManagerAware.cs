/*
 * Lets a Prism region manager be injected into, or read back from, an implementer.
 */
using Microsoft.Practices.Prism.Regions;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    public interface IRegionManagerAware
    {
        IRegionManager RegionManager { get; set; }
    }
}
