// Replaces the tree list control (namespace WpfTreeControl.Tree): a ListView that flattens a tree
// into rows, indented by depth, each with an expander. The roots come from ItemsSource, or from
// Model.GetChildren(null) when a Model is set. Children of a node come from GetChildren(node) on the
// Model (else on the node itself), or from the node's Children property. A node's IsExpanded and
// IsSelected properties, when it has them, drive its expansion and its row's selection; a row the
// user clicks or reaches by key gets IsUserSelected set first. A node raising IsElementExpanded or
// IsElementCollapsed is expanded or collapsed with every node under it; one raising
// IsElementExpandedTag is expanded with the nodes under it, but no text node (TextViewModel) is
// opened. Rows drag the selected nodes (their IsDraggable ones) as an IList<IDragSource>; the node
// dropped on takes them through CanDrop (each node) and Drop, into it or before or after it, copied
// with Ctrl, under the names its tree's view models give those places (Untagged: Node/Before/After,
// Bookmarks: Add/InsertBefore/InsertAfter, Structure: Inside/Before/After).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using PropertyTools;

namespace WpfTreeControl.Tree
{
    /// <summary>One model item shown in the tree.</summary>
    public class TreeNode : INotifyPropertyChanged
    {
        private readonly TreeList _tree;
        private bool _isExpanded;

        internal TreeNode(TreeList tree, object tag)
        {
            _tree = tree;
            Tag = tag;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public object Tag { get; }

        public int Level { get; internal set; }

        /// <summary>The row showing this node, while it has one.</summary>
        public TreeListItem TreeListItem { get; internal set; }

        public bool HasChildren => _tree.ChildrenOf(Tag)?.Cast<object>().Any() == true;

        public bool IsExpanded
        {
            get => Tag?.GetType().GetProperty("IsExpanded") is PropertyInfo p && p.PropertyType == typeof(bool) ? (bool)p.GetValue(Tag) : _isExpanded;
            set
            {
                if (IsExpanded == value)
                    return;
                var p = Tag?.GetType().GetProperty("IsExpanded");
                if (p != null && p.PropertyType == typeof(bool) && p.CanWrite)
                    p.SetValue(Tag, value);
                else
                    _isExpanded = value;
                if (!_tree._expandingAll)
                    _tree.Refresh();
            }
        }

        internal void Notify() => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(null));
    }

    /// <summary>The row container of a node.</summary>
    public class TreeListItem : ListViewItem
    {
        public TreeNode Node { get; internal set; }

        protected override void OnGotKeyboardFocus(KeyboardFocusChangedEventArgs e)
        {
            (ItemsControl.ItemsControlFromItemContainer(this) as TreeList)?.OnRowFocused(this);
            base.OnGotKeyboardFocus(e);
        }
    }

    public class TreeList : ListView
    {
        public static readonly DependencyProperty ModelProperty = DependencyProperty.Register(
            nameof(Model), typeof(object), typeof(TreeList), new PropertyMetadata(null, (d, e) => ((TreeList)d).Refresh()));

        private readonly ObservableCollection<object> _rows = new ObservableCollection<object>();
        private readonly Dictionary<object, TreeNode> _nodes = new Dictionary<object, TreeNode>(ReferenceComparer.Instance);
        private readonly List<INotifyCollectionChanged> _watchedCollections = new List<INotifyCollectionChanged>();
        private readonly List<INotifyPropertyChanged> _watchedItems = new List<INotifyPropertyChanged>();
        private IEnumerable _roots;
        private bool _refreshPending;
        private bool _keyInput;
        internal bool _expandingAll;
        private Point _dragStart;
        private TreeListItem _dragRow;
        private TreeListItem _pendingClick;

        static TreeList()
        {
            ItemsSourceProperty.OverrideMetadata(typeof(TreeList), new FrameworkPropertyMetadata(null, null, CoerceItemsSource));
        }

        public TreeList()
        {
            SelectionMode = SelectionMode.Extended;
            ItemsSource = _rows;
            AllowDrop = true;
        }

        /// <summary>The tree source: an object with GetChildren(object parent); GetChildren(null) gives the roots.</summary>
        public object Model { get => GetValue(ModelProperty); set => SetValue(ModelProperty, value); }

        public TreeNode SelectedNode => SelectedItem == null ? null : NodeOf(SelectedItem);

        public IList<TreeNode> SelectedNodes => SelectedItems.Cast<object>().Select(NodeOf).ToList();

        public TreeNode NodeOf(object item)
        {
            if (!_nodes.TryGetValue(item, out var node))
                _nodes[item] = node = new TreeNode(this, item);
            return node;
        }

        internal IEnumerable ChildrenOf(object item)
        {
            var provider = Model ?? item;
            if (provider == null)
                return null;
            var getChildren = provider.GetType().GetMethod("GetChildren", new[] { typeof(object) });
            if (getChildren != null)
                return getChildren.Invoke(provider, new[] { item }) as IEnumerable;
            return item?.GetType().GetProperty("Children")?.GetValue(item) as IEnumerable;
        }

        /// <summary>Rebuilds the rows from the tree, keeping rows (and their selection) that stay.</summary>
        public void Refresh()
        {
            _refreshPending = false;
            foreach (var collection in _watchedCollections) collection.CollectionChanged -= OnTreeCollectionChanged;
            foreach (var item in _watchedItems) item.PropertyChanged -= OnItemPropertyChanged;
            _watchedCollections.Clear();
            _watchedItems.Clear();

            var rows = new List<object>();
            var seen = new HashSet<object>(ReferenceComparer.Instance);
            Walk(Model != null ? ChildrenOf(null) : _roots, 0, rows, seen);

            for (int i = _rows.Count - 1; i >= 0; i--)
                if (!seen.Contains(_rows[i]))
                    _rows.RemoveAt(i);
            for (int i = 0; i < rows.Count; i++)
            {
                if (i < _rows.Count && ReferenceEquals(_rows[i], rows[i]))
                    continue;
                int j = i + 1;
                while (j < _rows.Count && !ReferenceEquals(_rows[j], rows[i])) j++;
                if (j < _rows.Count) _rows.Move(j, i); else _rows.Insert(i, rows[i]);
            }
            foreach (var item in rows)
                NodeOf(item).Notify();
            foreach (var stale in _nodes.Keys.Where(k => !seen.Contains(k)).ToList())
                _nodes.Remove(stale);
        }

        private void Walk(IEnumerable items, int level, List<object> rows, HashSet<object> seen)
        {
            if (items == null)
                return;
            if (items is INotifyCollectionChanged observable)
            {
                observable.CollectionChanged += OnTreeCollectionChanged;
                _watchedCollections.Add(observable);
            }
            foreach (var item in items.Cast<object>().ToList())
            {
                if (item == null || !seen.Add(item))
                    continue;
                rows.Add(item);
                var node = NodeOf(item);
                node.Level = level;
                if (item is INotifyPropertyChanged notifying)
                {
                    notifying.PropertyChanged += OnItemPropertyChanged;
                    _watchedItems.Add(notifying);
                }
                if (node.IsExpanded)
                    Walk(ChildrenOf(item), level + 1, rows, seen);
            }
        }

        private void RefreshLater()
        {
            if (_refreshPending)
                return;
            _refreshPending = true;
            Dispatcher.BeginInvoke(DispatcherPriority.DataBind, new Action(() => { if (_refreshPending) Refresh(); }));
        }

        private void OnTreeCollectionChanged(object sender, NotifyCollectionChangedEventArgs e) => RefreshLater();

        private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "IsExpanded" || e.PropertyName == "Children")
                RefreshLater();
            else if (e.PropertyName == "BringIntoView")
                ScrollIntoView(sender);
            else if (e.PropertyName == "IsElementExpanded" || e.PropertyName == "IsElementCollapsed" || e.PropertyName == "IsElementExpandedTag")
            {
                // the rows are made again once for the whole subtree, not once for each node
                _expandingAll = true;
                ExpandAll(sender, e.PropertyName != "IsElementCollapsed", e.PropertyName == "IsElementExpandedTag");
                _expandingAll = false;
                Refresh();
            }
        }

        private void ExpandAll(object item, bool expand, bool tagsOnly)
        {
            if (tagsOnly && item.GetType().Name == "TextViewModel")
                return;
            NodeOf(item).IsExpanded = expand;
            foreach (var child in ChildrenOf(item)?.Cast<object>().ToList() ?? Enumerable.Empty<object>())
                ExpandAll(child, expand, tagsOnly);
        }

        private static object CoerceItemsSource(DependencyObject d, object value)
        {
            var tree = (TreeList)d;
            if (ReferenceEquals(value, tree._rows))
                return value;
            tree._roots = value as IEnumerable;
            tree.Refresh();
            return tree._rows;
        }

        protected override bool IsItemItsOwnContainerOverride(object item) => item is TreeListItem;

        protected override DependencyObject GetContainerForItemOverride() => new TreeListItem();

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            var container = (TreeListItem)element;
            var node = NodeOf(item);
            container.Node = node;
            node.TreeListItem = container;
            container.ContentTemplate = RowTemplate(ItemTemplate);
            var isSelected = item.GetType().GetProperty("IsSelected");
            if (isSelected != null && isSelected.PropertyType == typeof(bool) && isSelected.CanWrite)
                container.SetBinding(ListBoxItem.IsSelectedProperty, new Binding("IsSelected") { Source = item, Mode = BindingMode.TwoWay });
        }

        protected override void ClearContainerForItemOverride(DependencyObject element, object item)
        {
            var container = (TreeListItem)element;
            if (container.Node != null && container.Node.TreeListItem == container)
                container.Node.TreeListItem = null;
            BindingOperations.ClearBinding(container, ListBoxItem.IsSelectedProperty);
            container.Node = null;
            base.ClearContainerForItemOverride(element, item);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            var node = (e.OriginalSource as TreeListItem)?.Node ?? SelectedNode;
            if (node != null && (e.Key == Key.Right || e.Key == Key.Left) && node.HasChildren && node.IsExpanded != (e.Key == Key.Right))
            {
                node.IsExpanded = e.Key == Key.Right;
                e.Handled = true;
                return;
            }
            _keyInput = true;
            try { base.OnKeyDown(e); } finally { _keyInput = false; }
        }

        internal void OnRowFocused(TreeListItem row)
        {
            if (_keyInput)
                MarkUserSelected(row.Node?.Tag);
        }

        private static void MarkUserSelected(object item)
        {
            var p = item?.GetType().GetProperty("IsUserSelected");
            if (p != null && p.PropertyType == typeof(bool) && p.CanWrite)
                p.SetValue(item, true);
        }

        private static T Ancestor<T>(object source) where T : DependencyObject
        {
            for (var d = source as DependencyObject; d != null; d = d is Visual ? VisualTreeHelper.GetParent(d) : LogicalTreeHelper.GetParent(d))
                if (d is T found)
                    return found;
            return null;
        }

        protected override void OnPreviewMouseDown(MouseButtonEventArgs e)
        {
            var row = Ancestor<ToggleButton>(e.OriginalSource) == null ? Ancestor<TreeListItem>(e.OriginalSource) : null;
            _dragRow = e.ChangedButton == MouseButton.Left ? row : null;
            _dragStart = e.GetPosition(this);
            MarkUserSelected(row?.Node?.Tag);
            // A plain press on one of several selected rows keeps them selected for a drag; without
            // a drag, the release selects the row alone, as the click would have.
            _pendingClick = _dragRow != null && row.IsSelected && SelectedItems.Count > 1 && Keyboard.Modifiers == ModifierKeys.None ? row : null;
            e.Handled = _pendingClick != null;
            base.OnPreviewMouseDown(e);
        }

        protected override void OnPreviewMouseUp(MouseButtonEventArgs e)
        {
            if (_pendingClick?.Node != null)
                SelectedItem = _pendingClick.Node.Tag;
            _pendingClick = null;
            base.OnPreviewMouseUp(e);
        }

        protected override void OnPreviewMouseMove(MouseEventArgs e)
        {
            base.OnPreviewMouseMove(e);
            var moved = e.GetPosition(this) - _dragStart;
            if (_dragRow == null || e.LeftButton != MouseButtonState.Pressed
                || (Math.Abs(moved.X) < SystemParameters.MinimumHorizontalDragDistance && Math.Abs(moved.Y) < SystemParameters.MinimumVerticalDragDistance))
                return;
            var row = _dragRow;
            _dragRow = _pendingClick = null;
            var items = row.IsSelected ? SelectedItems.Cast<object>() : new[] { row.Node?.Tag };
            var nodes = items.OfType<IDragSource>().Where(n => n.IsDraggable).ToList();
            if (nodes.Count > 0)
                DragDrop.DoDragDrop(this, new DataObject(typeof(IDragSource).FullName, nodes), DragDropEffects.Move | DragDropEffects.Copy);
        }

        // The drop's target node and the place under that target's names, or null when it refuses.
        private IDropTarget DropTarget(DragEventArgs e, out List<IDragSource> nodes, out DropPosition mode, out bool copy)
        {
            nodes = e.Data.GetData(typeof(IDragSource).FullName) as List<IDragSource>;
            copy = (e.KeyStates & DragDropKeyStates.ControlKey) != 0;
            mode = DropPosition.Undefined;
            var row = Ancestor<TreeListItem>(e.OriginalSource);
            var target = row?.Node?.Tag as IDropTarget;
            if (target == null || nodes == null)
                return null;
            var kinds = target.GetType().GetInterfaces().Select(i => i.Name).ToList();
            var places = kinds.Contains("IUntaggedViewModel") ? new[] { DropPosition.Node, DropPosition.Before, DropPosition.After }
                : kinds.Contains("IBookmarkViewModel") ? new[] { DropPosition.Add, DropPosition.InsertBefore, DropPosition.InsertAfter }
                : new[] { DropPosition.Inside, DropPosition.Before, DropPosition.After };
            double y = e.GetPosition(row).Y, h = row.ActualHeight;
            mode = places[y < h / 4 ? 1 : y > h * 3 / 4 ? 2 : 0];
            var m = mode;
            var c = copy;
            return nodes.All(n => target.CanDrop(n, m, c)) ? target : null;
        }

        protected override void OnDragOver(DragEventArgs e)
        {
            var target = DropTarget(e, out _, out _, out bool copy);
            e.Effects = target == null ? DragDropEffects.None : copy ? DragDropEffects.Copy : DragDropEffects.Move;
            e.Handled = true;
        }

        protected override void OnDrop(DragEventArgs e)
        {
            var target = DropTarget(e, out var nodes, out var mode, out bool copy);
            target?.Drop(nodes, mode, copy);
            e.Handled = true;
        }

        /// <summary>Indent + expander + the item's own template.</summary>
        private static DataTemplate RowTemplate(DataTemplate itemTemplate)
        {
            var ancestor = new RelativeSource(RelativeSourceMode.FindAncestor, typeof(TreeListItem), 1);
            var panel = new FrameworkElementFactory(typeof(DockPanel));
            var expander = new FrameworkElementFactory(typeof(ToggleButton));
            expander.SetValue(DockPanel.DockProperty, Dock.Left);
            expander.SetValue(FrameworkElement.WidthProperty, 16.0);
            expander.SetValue(UIElement.FocusableProperty, false);
            expander.SetBinding(ToggleButton.IsCheckedProperty, new Binding("Node.IsExpanded") { RelativeSource = ancestor, Mode = BindingMode.TwoWay });
            expander.SetBinding(UIElement.VisibilityProperty, new Binding("Node.HasChildren") { RelativeSource = ancestor, Converter = HiddenUnlessTrue.Instance });
            expander.SetBinding(FrameworkElement.MarginProperty, new Binding("Node.Level") { RelativeSource = ancestor, Converter = Indent.Instance });
            expander.SetBinding(ContentControl.ContentProperty, new Binding("Node.IsExpanded") { RelativeSource = ancestor, Converter = Glyph.Instance });
            panel.AppendChild(expander);
            var content = new FrameworkElementFactory(typeof(ContentPresenter));
            content.SetBinding(ContentPresenter.ContentProperty, new Binding());
            content.SetValue(ContentPresenter.ContentTemplateProperty, itemTemplate);
            panel.AppendChild(content);
            return new DataTemplate { VisualTree = panel };
        }

        private sealed class HiddenUnlessTrue : IValueConverter
        {
            public static readonly HiddenUnlessTrue Instance = new HiddenUnlessTrue();
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is true ? Visibility.Visible : Visibility.Hidden;
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
        }

        private sealed class Indent : IValueConverter
        {
            public static readonly Indent Instance = new Indent();
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => new Thickness(16 * (value is int level ? level : 0), 0, 2, 0);
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
        }

        private sealed class Glyph : IValueConverter
        {
            public static readonly Glyph Instance = new Glyph();
            public object Convert(object value, Type targetType, object parameter, CultureInfo culture) => value is true ? "\u25BE" : "\u25B8";
            public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => throw new NotSupportedException();
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public static readonly ReferenceComparer Instance = new ReferenceComparer();
            public new bool Equals(object x, object y) => ReferenceEquals(x, y);
            public int GetHashCode(object obj) => RuntimeHelpers.GetHashCode(obj);
        }
    }
}
