// Replaces the SandDock docking controls used by the shells, as plain WPF containers:
// DockSite (a DockPanel whose last child fills), SplitContainer (stacks its groups), WindowGroup
// (a TabControl) and DockableWindow (a tab; Close hides it, Open shows and selects it, Pinned
// false means auto-hide). Nothing floats. The layout is the open/pinned state and size of each
// window by name, saved as a small XML string.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Divelements.SandDock
{
    public enum DockSituation
    {
        Floating,
        Docked,
        AutoHide
    }

    public enum WindowOpenMethod
    {
        OnActivate,
        OnScreenActivate
    }

    /// <summary>Base of the dockable panels: a tab whose content is its Child.</summary>
    public class Panel : TabItem
    {
        public UIElement Child { get => Content as UIElement; set => Content = value; }
    }

    public class DockableWindow : Panel
    {
        public static readonly DependencyProperty TabTextProperty = DependencyProperty.Register(
            nameof(TabText), typeof(string), typeof(DockableWindow), new PropertyMetadata(null, (d, e) => ((DockableWindow)d).Header = e.NewValue));

        private bool _pinned = true;

        public string TabText { get => (string)GetValue(TabTextProperty); set => SetValue(TabTextProperty, value); }

        /// <summary>False means auto-hide.</summary>
        public bool Pinned
        {
            get => _pinned;
            set { _pinned = value; Group?.UpdateVisibility(); }
        }

        public DockSituation DockSituation => Pinned ? DockSituation.Docked : DockSituation.AutoHide;

        /// <summary>Width (or height) the window asks for when docked.</summary>
        public double ContentSize { get; set; } = 250;

        /// <summary>The side of the DockSite its split container is docked on.</summary>
        public Dock LastDockSide
        {
            get
            {
                for (DependencyObject d = this; d != null; d = LogicalTreeHelper.GetParent(d))
                    if (d is SplitContainer split)
                        return DockSite.GetDock(split);
                return System.Windows.Controls.Dock.Left;
            }
        }

        internal WindowGroup Group => Parent as WindowGroup;

        public void Open(WindowOpenMethod method)
        {
            Visibility = Visibility.Visible;
            IsSelected = true;
            Group?.UpdateVisibility();
            if (method == WindowOpenMethod.OnActivate && IsLoaded)
                Focus();
        }

        public void Close()
        {
            Visibility = Visibility.Collapsed;
            Group?.UpdateVisibility();
        }

        public override string ToString() => TabText ?? Name;
    }

    /// <summary>A tab group of dockable windows; hidden while none of them is open.</summary>
    public class WindowGroup : TabControl
    {
        public DockableWindow SelectedWindow => SelectedItem as DockableWindow;

        public void Dock(WindowOpenMethod method)
        {
            foreach (var window in Items.OfType<DockableWindow>().Where(w => w.Visibility == Visibility.Visible))
                window.Pinned = true;
            UpdateVisibility();
            if (method == WindowOpenMethod.OnActivate && SelectedWindow != null && SelectedWindow.IsLoaded)
                SelectedWindow.Focus();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            foreach (var window in Items.OfType<DockableWindow>().Where(w => w.Header == null))
                window.Header = window.TabText ?? window.Name;
            UpdateVisibility();
        }

        internal void UpdateVisibility()
        {
            var open = Items.OfType<DockableWindow>().Where(w => w.Visibility == Visibility.Visible).ToList();
            if (SelectedWindow == null || SelectedWindow.Visibility != Visibility.Visible)
                SelectedItem = open.FirstOrDefault();
            Visibility = open.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            (Parent as UIElement)?.InvalidateMeasure();
        }
    }

    /// <summary>Stacks its window groups (top to bottom) and takes the width its windows ask for.</summary>
    public class SplitContainer : System.Windows.Controls.Panel
    {
        protected override Size MeasureOverride(Size availableSize)
        {
            var visible = InternalChildren.OfType<UIElement>().Where(c => c.Visibility != Visibility.Collapsed).ToList();
            if (visible.Count == 0)
                return new Size(0, 0);
            double width = visible.OfType<WindowGroup>().SelectMany(g => g.Items.OfType<DockableWindow>()).Select(w => w.ContentSize).DefaultIfEmpty(250).Max();
            width = Math.Min(width, availableSize.Width);
            double height = double.IsInfinity(availableSize.Height) ? double.PositiveInfinity : availableSize.Height / visible.Count;
            foreach (var child in visible)
                child.Measure(new Size(width, height));
            return new Size(width, double.IsInfinity(height) ? visible.Sum(c => c.DesiredSize.Height) : availableSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var visible = InternalChildren.OfType<UIElement>().Where(c => c.Visibility != Visibility.Collapsed).ToList();
            double y = 0, height = visible.Count == 0 ? 0 : finalSize.Height / visible.Count;
            foreach (var child in visible)
            {
                child.Arrange(new Rect(0, y, finalSize.Width, height));
                y += height;
            }
            return finalSize;
        }
    }

    /// <summary>Docks split containers on its sides (DockSite.Dock, Left by default); the last child fills the rest.</summary>
    public class DockSite : DockPanel
    {
        public static readonly DependencyProperty DockProperty = DependencyProperty.RegisterAttached(
            "Dock", typeof(Dock), typeof(DockSite), new PropertyMetadata(System.Windows.Controls.Dock.Left, (d, e) => DockPanel.SetDock((UIElement)d, (Dock)e.NewValue)));

        private DockableWindow _lastActiveWindow;

        public DockSite()
        {
            LastChildFill = true;
            AddHandler(Keyboard.GotKeyboardFocusEvent, new KeyboardFocusChangedEventHandler(OnFocusWithin), true);
        }

        public event EventHandler LastActiveWindowChanged;

        public static Dock GetDock(UIElement element) => (Dock)element.GetValue(DockProperty);

        public static void SetDock(UIElement element, Dock value) => element.SetValue(DockProperty, value);

        public DockableWindow LastActiveWindow => _lastActiveWindow;

        public DockableWindow[] GetAllWindows()
        {
            var windows = new List<DockableWindow>();
            void Collect(object node)
            {
                if (node is DockableWindow window)
                    windows.Add(window);
                else if (node is DependencyObject d)
                    foreach (var child in LogicalTreeHelper.GetChildren(d))
                        Collect(child);
            }
            Collect(this);
            return windows.ToArray();
        }

        /// <summary>The open, pinned and size state of every window, as XML.</summary>
        public string GetLayout(bool includeDocuments)
        {
            var root = new System.Xml.Linq.XElement("SandDockLayout", new System.Xml.Linq.XAttribute("IncludeDocuments", includeDocuments),
                GetAllWindows().Where(w => !string.IsNullOrEmpty(w.Name)).Select(w => new System.Xml.Linq.XElement("Window",
                    new System.Xml.Linq.XAttribute("Name", w.Name),
                    new System.Xml.Linq.XAttribute("Open", w.Visibility == Visibility.Visible),
                    new System.Xml.Linq.XAttribute("Pinned", w.Pinned),
                    new System.Xml.Linq.XAttribute("ContentSize", w.ContentSize))));
            return root.ToString(System.Xml.Linq.SaveOptions.DisableFormatting);
        }

        /// <summary>Applies a layout from GetLayout; windows it does not name keep their state. A window it
        /// opens is not selected, so each group goes on showing the window it shows.</summary>
        public void SetLayout(string layout)
        {
            System.Xml.Linq.XElement root;
            try
            {
                root = System.Xml.Linq.XElement.Parse(layout);
            }
            catch (System.Xml.XmlException)
            {
                return;
            }
            var windows = GetAllWindows().Where(w => !string.IsNullOrEmpty(w.Name)).ToDictionary(w => w.Name);
            foreach (var element in root.Elements("Window"))
            {
                if (!windows.TryGetValue((string)element.Attribute("Name") ?? string.Empty, out var window))
                    continue;
                if (double.TryParse((string)element.Attribute("ContentSize"), System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out double size))
                    window.ContentSize = size;
                if (bool.TryParse((string)element.Attribute("Pinned"), out bool pinned))
                    window.Pinned = pinned;
                if (bool.TryParse((string)element.Attribute("Open"), out bool open))
                {
                    if (open) { window.Visibility = Visibility.Visible; window.Group?.UpdateVisibility(); }
                    else window.Close();
                }
            }
        }

        private void OnFocusWithin(object sender, KeyboardFocusChangedEventArgs e)
        {
            for (var d = e.NewFocus as DependencyObject; d != null && d != this; d = LogicalTreeHelper.GetParent(d) ?? (d is Visual ? VisualTreeHelper.GetParent(d) : null))
            {
                var window = d as DockableWindow ?? (d as WindowGroup)?.SelectedWindow;
                if (window != null)
                {
                    if (window != _lastActiveWindow)
                    {
                        _lastActiveWindow = window;
                        LastActiveWindowChanged?.Invoke(this, EventArgs.Empty);
                    }
                    return;
                }
            }
        }
    }
}
