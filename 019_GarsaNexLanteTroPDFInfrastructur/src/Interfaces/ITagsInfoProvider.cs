using GarsaNex.LanteTro.PDF.Infrastructure.Models;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    /// <summary>
    /// Indicates provider for tags
    /// </summary>
    public interface ITagsInfoProvider
    {
        /// <summary>
        /// Retrive tags
        /// </summary>
        StructureRoot GetTags();
    }
}
