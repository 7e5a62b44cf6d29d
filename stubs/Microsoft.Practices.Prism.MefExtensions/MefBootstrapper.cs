// Replaces Prism 4's MefBootstrapper (Microsoft.Practices.Prism.MefExtensions): Run() gathers the catalogs the
// subclass adds, builds the MEF container with the shared event aggregator and region manager exported,
// sets up the default region behaviours and creates the shell.
using System;
using System.ComponentModel.Composition;
using System.ComponentModel.Composition.Hosting;
using System.Windows;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Modularity;
using Microsoft.Practices.Prism.Regions;

namespace Microsoft.Practices.Prism.MefExtensions
{
    public abstract class MefBootstrapper
    {
        protected AggregateCatalog AggregateCatalog { get; set; }

        protected CompositionContainer Container { get; set; }

        protected IModuleCatalog ModuleCatalog { get; set; }

        public DependencyObject Shell { get; protected set; }

        public void Run()
        {
            AggregateCatalog = new AggregateCatalog();
            ConfigureAggregateCatalog();
            ModuleCatalog = new ModuleCatalog();
            Container = new CompositionContainer(AggregateCatalog);
            ConfigureContainer();
            RegionManager.DefaultRegionBehaviors = ConfigureDefaultRegionBehaviors();
            Shell = CreateShell();
            if (Shell != null) RegionManager.SetRegionManager(Shell, Container.GetExportedValue<IRegionManager>());
        }

        protected virtual void ConfigureAggregateCatalog() { }

        /// <summary>Exports the services the parts import: one event aggregator and one region manager.</summary>
        protected virtual void ConfigureContainer()
        {
            Container.ComposeExportedValue<IEventAggregator>(new EventAggregator());
            Container.ComposeExportedValue<IRegionManager>(new RegionManager());
        }

        /// <summary>An empty behaviour factory whose behaviours get their imports from the container.</summary>
        protected virtual IRegionBehaviorFactory ConfigureDefaultRegionBehaviors()
        {
            return new RegionBehaviorFactory(type =>
            {
                object behavior = Activator.CreateInstance(type);
                Container.SatisfyImportsOnce(behavior);
                return behavior;
            });
        }

        protected abstract DependencyObject CreateShell();
    }
}
