/*
 * Configures a Prism MEF bootstrapper that the base class's run sequence calls in turn: it fills
 * the aggregate catalog with the application's module assemblies, lets the base build the
 * container from that catalog, registers an extra default region behavior, and resolves the shell
 * from the container. Each step is bracketed by Begin/Finish log entries. Dispose tears the
 * container down before the catalog and nulls every reference. Because of this, a second Dispose
 * call finds only nulls and does nothing.
 */
using System;
using Microsoft.Practices.Prism.MefExtensions;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using Microsoft.Practices.Prism.Regions;
using GarsaNex.LanteTro.PDF.Infrastructure;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.UI
{
   public class CLBootstrapper : MefBootstrapper, IDisposable
    {
        protected override void ConfigureAggregateCatalog()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "CLBootstrapper", "ConfigureAggregateCatalog", "Begin");
            // Each catalog is built from the assembly that holds the named type, so the type only
            // marks which assembly to scan for exports.
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(CLBootstrapper).Assembly));
            
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(RegionNames).Assembly));
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(GarsaNex.LanteTro.PDF.Structure.StructureViewModel).Assembly));
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(GarsaNex.LanteTro.PDF.NamedDestination.NamedDestinationViewModel).Assembly));
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(GarsaNex.LanteTro.PDF.Untagged.UntaggedViewModel).Assembly));
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(GarsaNex.LanteTro.PDF.RoleMap.RoleMapViewModel).Assembly));

            // Adding the same assembly twice would expose its exports twice, and single-value
            // imports of those parts would then fail.
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(GarsaNex.LanteTro.PDF.Bookmarks.BookmarksViewModel).Assembly));
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(GarsaNex.LanteTro.PDF.PropertiesModel.PropertiesViewModel).Assembly));
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(GarsaNex.LanteTro.PDF.Result.ResultViewModel).Assembly));
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(GarsaNex.LanteTro.PDF.CheckpointConfiguration.CheckpointConfigurationViewModel).Assembly));
            this.AggregateCatalog.Catalogs.Add(new AssemblyCatalog(typeof(GarsaNex.LanteTro.PDF.Help.HelpViewModel).Assembly));

            ActionLogger.GetInstance.Log("LanteTro Editor", "CLBootstrapper", "ConfigureAggregateCatalog", "Finish");

        }

        protected override void ConfigureContainer()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "CLBootstrapper", "ConfigureContainer", "Begin");
            // The base builds the container from the aggregate catalog, so the catalog must be
            // complete before this runs.
            base.ConfigureContainer();
            ActionLogger.GetInstance.Log("LanteTro Editor", "CLBootstrapper", "ConfigureContainer", "Finish");
        }

        protected override IRegionBehaviorFactory ConfigureDefaultRegionBehaviors()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "CLBootstrapper", "ConfigureDefaultRegionBehaviors", "Begin");
            IRegionBehaviorFactory regionBehaviorFactory = base.ConfigureDefaultRegionBehaviors();
            // AddIfMissing keeps any behavior already registered under this key rather than
            // replacing it.
            regionBehaviorFactory.AddIfMissing("AutoPopulateExportedViewsBehavior", typeof(AutoPopulateExportedViewsBehavior));
            ActionLogger.GetInstance.Log("LanteTro Editor", "CLBootstrapper", "ConfigureDefaultRegionBehaviors", "Finish");
            return regionBehaviorFactory;

        }

        protected override DependencyObject CreateShell()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "CLBootstrapper", "CreateShell", "Begin");
            // MEF throws here if the catalog holds no export of Shell2 or more than one.
            Shell2 shell1 = Container.GetExportedValue<Shell2>();
            ActionLogger.GetInstance.Log("LanteTro Editor", "CLBootstrapper", "CreateShell", "Finish");
            return shell1;
            
        }
        public void Dispose()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "CLBootstrapper", "Dispose", "Begin");
            // The container is disposed first because it draws its parts from the catalog disposed
            // below.
            if (this.Container != null)
                this.Container.Dispose();
            this.Container = null;
            if (this.AggregateCatalog != null)
            {
                // The catalog's child catalogs are emptied before it is disposed.
                this.AggregateCatalog.Catalogs.Clear();
                this.AggregateCatalog.Dispose();
            }
            this.AggregateCatalog = null;
            // After these are cleared the bootstrapper holds no references to the shell or
            // catalogs, so it cannot be run again.
            this.ModuleCatalog = null;
            this.Shell = null;
            ActionLogger.GetInstance.Log("LanteTro Editor", "CLBootstrapper", "Dispose", "Finish");
        }

        public CLBootstrapper()
        {
        }
    }
}
