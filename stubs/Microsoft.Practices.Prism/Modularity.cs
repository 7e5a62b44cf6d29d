// Replaces Prism 4's module catalog type (Microsoft.Practices.Prism.Modularity) that the bootstrapper holds;
// the program declares no modules (its parts are composed through MEF catalogs), so it stays empty.
namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModuleCatalog { }

    public class ModuleCatalog : IModuleCatalog { }
}
