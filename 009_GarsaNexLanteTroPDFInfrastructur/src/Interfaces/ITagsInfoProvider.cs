using GarsaNex.LanteTro.PDF.Infrastructure.Models;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces {
    /// <summary>
    /// Provides an interface that identify an object that is able to provide information about tags.
    /// </summary>
    public interface ITagsInfoProvider {
        /// <summary>
        /// This returns the root of the tags as one StructureRoot.
        /// </summary>
        StructureRoot GetTags();
    }
}
