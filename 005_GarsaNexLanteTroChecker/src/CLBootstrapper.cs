using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using GarsaNex.LanteTro.PDF.SataLiteResources;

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

        protected override void ConfigureContainer()
        {
            base.ConfigureContainer();
            // The Help panel shows the checker's help page, not the editor's.
            Container.ComposeExportedValue("HelpUrl", CheckerAppConfig.GetUserSettings("HelpUrl"));
        }

        protected override DependencyObject CreateShell()
        {
            return Container.GetExportedValue<Shell2>();
        }
    }
}
