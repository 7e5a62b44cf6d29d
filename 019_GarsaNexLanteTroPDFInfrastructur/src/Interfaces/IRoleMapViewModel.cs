/*
 * Exposes an observable collection of RoleMap items through GetRoleMaps, so the view can bind to
 * it.
 */
using System.Collections.ObjectModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces
{
    public interface IRoleMapViewModel

        
    {
        ObservableCollection<RoleMap> GetRoleMaps { get; }
    }
}
