using System.ComponentModel.Composition;

namespace GarsaNex.LanteTro.PDF.Infrastructure {

    /// <summary>
    /// Provides an interface that identifies a view region registration object.
    /// </summary>
    public interface IViewRegionRegistration {
        /// <summary>
        /// Read-only, so the region name is fixed by the implementer.
        /// </summary>
        string RegionName { get; }
    }
}
