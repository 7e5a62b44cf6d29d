using System;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// Enum which describes type of artifact
    /// </summary>
    public enum ArtifactType
    {
        /// <summary>
        /// Order is the declared order; stored or compared numeric values change if members move.
        /// </summary>
        Pagination,
        Page,
        Layout,
        Background
    }
}
