using Microsoft.Practices.Prism.Regions;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces {

    /// <summary>
    /// Interface that represents an object that is Region Manager aware.
    /// </summary>
    public interface IRegionManagerAware {
        /// <summary>
        /// The property is settable, so a region manager can be assigned after construction.
        /// </summary>
        IRegionManager RegionManager { get; set; }
    }
}
