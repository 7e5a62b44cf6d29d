/*
 * View model contract exposing an observable collection of RoleMap entries, and it must be
 * disposable.
 */
using System;
using System.Collections.ObjectModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Interfaces {
    public interface IRoleMapViewModel: IDisposable{
        ObservableCollection<RoleMap> GetRoleMaps { get; }
    }
}
