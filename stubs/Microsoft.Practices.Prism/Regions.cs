// Replaces Prism 4's regions (Microsoft.Practices.Prism.Regions): a region manager keeps named regions; the
// RegionName attached property makes a ContentControl/ItemsControl a region of the nearest region manager,
// and the behaviours registered in the factory are attached to each new region.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
        IDictionary<string, IRegion> Regions { get; }
    }

    public interface IRegion
    {
        string Name { get; }
        IRegionManager RegionManager { get; }
        IEnumerable<object> Views { get; }
        IEnumerable<object> ActiveViews { get; }
        void Add(object view);
        void Remove(object view);
        void Activate(object view);
    }

    public interface IRegionBehavior
    {
        IRegion Region { get; set; }
        void Attach();
    }

    public abstract class RegionBehavior : IRegionBehavior
    {
        public IRegion Region { get; set; }

        public void Attach() => OnAttach();

        protected abstract void OnAttach();
    }

    public interface IRegionBehaviorFactory : IEnumerable<string>
    {
        void AddIfMissing(string behaviorKey, Type behaviorType);
        IRegionBehavior CreateFromKey(string key);
    }

    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
        private readonly Dictionary<string, Type> behaviors = new Dictionary<string, Type>();
        private readonly Func<Type, object> create;

        /// <param name="create">Makes a behaviour of the given type (the bootstrapper composes it through MEF).</param>
        public RegionBehaviorFactory(Func<Type, object> create)
        {
            this.create = create ?? Activator.CreateInstance;
        }

        /// <summary>
        /// Any type is accepted here, whereas Prism throws ArgumentException when the type does not
        /// implement IRegionBehavior; here a wrong type shows up only as an InvalidCastException in
        /// CreateFromKey.
        /// </summary>
        public void AddIfMissing(string behaviorKey, Type behaviorType)
        {
            if (!behaviors.ContainsKey(behaviorKey)) behaviors.Add(behaviorKey, behaviorType);
        }

        public IRegionBehavior CreateFromKey(string key) => (IRegionBehavior)create(behaviors[key]);

        public IEnumerator<string> GetEnumerator() => behaviors.Keys.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    /// <summary>A region shown by its host control: a ContentControl shows the active view, an ItemsControl all views.</summary>
    public class Region : IRegion
    {
        private readonly ObservableCollection<object> views = new ObservableCollection<object>();
        private readonly List<object> activeViews = new List<object>();
        private readonly DependencyObject host;

        public Region(string name, IRegionManager regionManager, DependencyObject host)
        {
            Name = name;
            RegionManager = regionManager;
            this.host = host;
            if (host is ItemsControl items) items.ItemsSource = views;
        }

        public string Name { get; private set; }
        public IRegionManager RegionManager { get; private set; }
        public IEnumerable<object> Views => views;
        public IEnumerable<object> ActiveViews => activeViews;

        public void Add(object view)
        {
            // A view already in the region is silently ignored here, whereas Prism's Region.Add
            // throws InvalidOperationException for it.
            if (!views.Contains(view)) views.Add(view);
            if (host is ContentControl content && content.Content == null) Activate(view);
        }

        public void Remove(object view)
        {
            // Removing a view the region does not hold does nothing here; Prism throws
            // ArgumentException.
            views.Remove(view);
            activeViews.Remove(view);
            if (host is ContentControl content && content.Content == view) content.Content = null;
        }

        public void Activate(object view)
        {
            if (!views.Contains(view)) throw new ArgumentException("The view is not in region " + Name + ".", nameof(view));
            if (host is ContentControl content) { activeViews.Clear(); content.Content = view; }
            else if (host is Selector selector) selector.SelectedItem = view;
            if (!activeViews.Contains(view)) activeViews.Add(view);
        }
    }

    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager));

        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        /// <summary>Behaviours attached to every region made from RegionName; the bootstrapper sets them.</summary>
        public static IRegionBehaviorFactory DefaultRegionBehaviors { get; set; }

        public IDictionary<string, IRegion> Regions { get; } = new Dictionary<string, IRegion>();

        public static IRegionManager GetRegionManager(DependencyObject target) => (IRegionManager)target.GetValue(RegionManagerProperty);

        public static void SetRegionManager(DependencyObject target, IRegionManager value) => target.SetValue(RegionManagerProperty, value);

        public static string GetRegionName(DependencyObject regionTarget) => (string)regionTarget.GetValue(RegionNameProperty);

        public static void SetRegionName(DependencyObject regionTarget, string regionName) => regionTarget.SetValue(RegionNameProperty, regionName);

        // The region joins the nearest manager up the tree, so it is made once the host is loaded.
        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (d is FrameworkElement element && !element.IsLoaded)
            {
                RoutedEventHandler loaded = null;
                loaded = (s, a) => { element.Loaded -= loaded; CreateRegion(d); };
                element.Loaded += loaded;
            }
            else CreateRegion(d);
        }

        private static void CreateRegion(DependencyObject host)
        {
            string name = GetRegionName(host);
            IRegionManager manager = null;
            for (DependencyObject o = host; o != null && manager == null;
                 o = LogicalTreeHelper.GetParent(o) ?? (o is Visual ? VisualTreeHelper.GetParent(o) : null))
                manager = GetRegionManager(o);
            // A duplicate name is skipped silently here, where Prism's region collection throws. A
            // host with no manager above it once loaded never gets a region, whereas Prism keeps
            // the region and registers it when a manager appears.
            if (string.IsNullOrEmpty(name) || manager == null || manager.Regions.ContainsKey(name)) return;

            var region = new Region(name, manager, host);
            manager.Regions.Add(name, region);
            if (DefaultRegionBehaviors == null) return;
            foreach (string key in DefaultRegionBehaviors)
            {
                IRegionBehavior behavior = DefaultRegionBehaviors.CreateFromKey(key);
                behavior.Region = region;
                behavior.Attach();
            }
        }
    }
}
