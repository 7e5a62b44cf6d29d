using System.ComponentModel.Composition.Hosting;
using System.Windows;

namespace GarsaNex.LanteTro.Checker
{
    /// <summary>
    /// The editor's bootstrapper with this assembly added to the catalog and the checker's Shell2
    /// as the shell.
    /// </summary>
    public class CLBootstrapper : GarsaNex.LanteTro.PDF.UI.CLBootstrapper
    {
        protected override void ConfigureAggregateCatalog()
        {
            base.ConfigureAggregateCatalog();
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(CLBootstrapper).Assembly));
        }

        protected override DependencyObject CreateShell()
        {
            return Container.GetExportedValue<Shell2>();
        }
    }
}
