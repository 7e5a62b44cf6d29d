/*
 * Contract that exposes a read-only region name string for its implementer.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public interface IViewRegionRegistration
    {
        string RegionName
        {
            get;
        }
    }

}
