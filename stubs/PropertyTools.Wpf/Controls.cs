// Replaces the PropertyTools.Wpf controls used by the XAML and code: PropertyControl (editors built
// from the selected object's properties and their data annotations), TreeListBox and SpinControl.
using System;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using PropertyTools.DataAnnotations;

namespace PropertyTools.Wpf
{
    /// <summary>Shows one editor row per browsable public property of the selected object.</summary>
    public class PropertyControl : Control
    {
        public static readonly DependencyProperty SelectedObjectProperty = DependencyProperty.Register(
            nameof(SelectedObject), typeof(object), typeof(PropertyControl), new PropertyMetadata(null, (d, e) => ((PropertyControl)d).Rebuild()));

        public static readonly DependencyProperty SelectedObjectsProperty = DependencyProperty.Register(
            nameof(SelectedObjects), typeof(IEnumerable), typeof(PropertyControl), new PropertyMetadata(null, (d, e) => ((PropertyControl)d).Rebuild()));

        private readonly ScrollViewer _host = new ScrollViewer { VerticalScrollBarVisibility = ScrollBarVisibility.Auto, Focusable = false };

        public PropertyControl()
        {
            Focusable = true;
            AddVisualChild(_host);
        }

        public object SelectedObject { get => GetValue(SelectedObjectProperty); set => SetValue(SelectedObjectProperty, value); }

        /// <summary>The first of these is edited when SelectedObject is not set.</summary>
        public IEnumerable SelectedObjects { get => (IEnumerable)GetValue(SelectedObjectsProperty); set => SetValue(SelectedObjectsProperty, value); }

        protected override int VisualChildrenCount => 1;
        protected override Visual GetVisualChild(int index) => _host;
        protected override Size MeasureOverride(Size constraint) { _host.Measure(constraint); return _host.DesiredSize; }
        protected override Size ArrangeOverride(Size arrangeBounds) { _host.Arrange(new Rect(arrangeBounds)); return arrangeBounds; }

        private void Rebuild()
        {
            var source = SelectedObject ?? SelectedObjects?.Cast<object>().FirstOrDefault();
            var panel = new StackPanel { Margin = new Thickness(4) };
            _host.Content = panel;
            if (source == null)
                return;
            var properties = source.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.GetIndexParameters().Length == 0 && p.GetCustomAttribute<BrowsableAttribute>()?.Browsable != false)
                .Select((p, i) => new { p, i, sort = p.GetCustomAttribute<SortIndexAttribute>()?.SortIndex ?? int.MaxValue })
                .OrderBy(x => x.sort).ThenBy(x => x.i).Select(x => x.p);
            foreach (var group in properties.GroupBy(p => p.GetCustomAttribute<CategoryAttribute>()?.Category ?? string.Empty))
            {
                var rows = new StackPanel();
                foreach (var property in group)
                    rows.Children.Add(CreateRow(source, property));
                panel.Children.Add(group.Key.Length == 0 ? (UIElement)rows : new GroupBox { Header = group.Key, Content = rows });
            }
        }

        private static FrameworkElement CreateRow(object source, PropertyInfo property)
        {
            bool readOnly = !property.CanWrite || property.GetSetMethod() == null || property.GetCustomAttribute<ReadOnlyAttribute>()?.IsReadOnly == true;
            var binding = new Binding(property.Name) { Source = source, Mode = readOnly ? BindingMode.OneWay : BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged };
            FrameworkElement editor;
            var itemsSource = property.GetCustomAttribute<ItemsSourcePropertyAttribute>();
            var type = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
            if (itemsSource != null || type.IsEnum)
            {
                var combo = new ComboBox { IsEnabled = !readOnly };
                if (itemsSource != null)
                    combo.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(itemsSource.PropertyName) { Source = source });
                else
                    combo.ItemsSource = Enum.GetValues(type);
                combo.SetBinding(Selector.SelectedItemProperty, binding);
                editor = combo;
            }
            else if (type == typeof(bool))
            {
                editor = new CheckBox { IsEnabled = !readOnly };
                editor.SetBinding(ToggleButton.IsCheckedProperty, binding);
            }
            else
            {
                var box = new TextBox { IsReadOnly = readOnly };
                var height = property.GetCustomAttribute<HeightAttribute>();
                if (height != null)
                {
                    box.Height = height.Height;
                    if (!double.IsNaN(height.MinimumHeight)) box.MinHeight = height.MinimumHeight;
                    if (!double.IsNaN(height.MaximumHeight)) box.MaxHeight = height.MaximumHeight;
                    box.AcceptsReturn = true;
                    box.TextWrapping = TextWrapping.Wrap;
                }
                box.SetBinding(TextBox.TextProperty, binding);
                editor = box;
            }
            var enableBy = property.GetCustomAttribute<EnableByAttribute>();
            if (enableBy != null)
                editor.SetBinding(IsEnabledProperty, new Binding(enableBy.PropertyName) { Source = source });

            var placement = property.GetCustomAttribute<HeaderPlacementAttribute>()?.HeaderPlacement ?? HeaderPlacement.Left;
            string header = property.GetCustomAttribute<DisplayNameAttribute>()?.DisplayName ?? property.Name;
            var row = new DockPanel { Margin = new Thickness(0, 2, 0, 2) };
            if (placement != HeaderPlacement.Collapsed)
            {
                var label = new Label { Content = header, Target = editor, Width = placement == HeaderPlacement.Above ? double.NaN : 120 };
                DockPanel.SetDock(label, placement == HeaderPlacement.Above ? Dock.Top : Dock.Left);
                row.Children.Add(label);
            }
            System.Windows.Automation.AutomationProperties.SetName(editor, header);
            row.Children.Add(editor);
            var visibleBy = property.GetCustomAttribute<VisibleByAttribute>();
            if (visibleBy != null)
                row.SetBinding(VisibilityProperty, new Binding(visibleBy.PropertyName) { Source = source, Converter = new BooleanToVisibilityConverter() });
            return row;
        }
    }

    /// <summary>A list box (selection, SelectionChanged, focus) standing in for the tree list box:
    /// with ChildrenPath set, it lists each bound item followed by its children (read from the
    /// property ChildrenPath names), each indented by its depth.</summary>
    public class TreeListBox : ListBox
    {
        public static readonly DependencyProperty ChildrenPathProperty = DependencyProperty.Register(
            nameof(ChildrenPath), typeof(string), typeof(TreeListBox), new PropertyMetadata(null, (d, e) => d.CoerceValue(ItemsSourceProperty)));

        private readonly System.Collections.Generic.Dictionary<object, int> _depths = new System.Collections.Generic.Dictionary<object, int>();

        static TreeListBox()
        {
            ItemsSourceProperty.OverrideMetadata(typeof(TreeListBox), new FrameworkPropertyMetadata(null, null, (d, v) => ((TreeListBox)d).Flatten((IEnumerable)v)));
        }

        public string ChildrenPath { get => (string)GetValue(ChildrenPathProperty); set => SetValue(ChildrenPathProperty, value); }

        private IEnumerable Flatten(IEnumerable roots)
        {
            _depths.Clear();
            if (roots == null || string.IsNullOrEmpty(ChildrenPath))
                return roots;
            var items = new ArrayList();
            Add(roots, 0, items);
            return items;
        }

        private void Add(IEnumerable nodes, int depth, ArrayList items)
        {
            foreach (var node in nodes)
            {
                items.Add(node);
                _depths[node] = depth;
                if (node.GetType().GetProperty(ChildrenPath)?.GetValue(node) is IEnumerable children)
                    Add(children, depth + 1, items);
            }
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            if (_depths.TryGetValue(item, out int depth))
                ((Control)element).Padding = new Thickness(2 + 16 * depth, 0, 0, 0);
        }
    }

    /// <summary>Wraps its content (a text box) and steps Value between Minimum and Maximum with
    /// the up/down keys, the mouse wheel or its two buttons.</summary>
    public class SpinControl : ContentControl
    {
        public static readonly DependencyProperty ValueProperty = DependencyProperty.Register(
            nameof(Value), typeof(object), typeof(SpinControl), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

        public static readonly DependencyProperty MinimumProperty = DependencyProperty.Register(nameof(Minimum), typeof(object), typeof(SpinControl));
        public static readonly DependencyProperty MaximumProperty = DependencyProperty.Register(nameof(Maximum), typeof(object), typeof(SpinControl));

        public SpinControl()
        {
            var grid = new FrameworkElementFactory(typeof(DockPanel));
            var buttons = new FrameworkElementFactory(typeof(UniformGrid));
            buttons.SetValue(UniformGrid.ColumnsProperty, 1);
            buttons.SetValue(DockPanel.DockProperty, Dock.Right);
            foreach (var step in new[] { 1, -1 })
            {
                var button = new FrameworkElementFactory(typeof(RepeatButton));
                button.SetValue(ContentProperty, step > 0 ? "\u25B4" : "\u25BE");
                button.SetValue(FontSizeProperty, 7.0);
                button.SetValue(PaddingProperty, new Thickness(2, 0, 2, 0));
                button.SetValue(FocusableProperty, false);
                button.AddHandler(ButtonBase.ClickEvent, new RoutedEventHandler((s, e) => ((SpinControl)((FrameworkElement)s).TemplatedParent).Step(step)));
                buttons.AppendChild(button);
            }
            grid.AppendChild(buttons);
            grid.AppendChild(new FrameworkElementFactory(typeof(ContentPresenter)));
            Template = new ControlTemplate(typeof(SpinControl)) { VisualTree = grid };
        }

        public object Value { get => GetValue(ValueProperty); set => SetValue(ValueProperty, value); }
        public object Minimum { get => GetValue(MinimumProperty); set => SetValue(MinimumProperty, value); }
        public object Maximum { get => GetValue(MaximumProperty); set => SetValue(MaximumProperty, value); }

        protected override void OnPreviewKeyDown(KeyEventArgs e)
        {
            base.OnPreviewKeyDown(e);
            if (e.Key == Key.Up || e.Key == Key.Down)
            {
                Step(e.Key == Key.Up ? 1 : -1);
                e.Handled = true;
            }
        }

        protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
        {
            base.OnPreviewMouseWheel(e);
            if (IsKeyboardFocusWithin)
            {
                Step(Math.Sign(e.Delta));
                e.Handled = true;
            }
        }

        private void Step(int delta)
        {
            double current;
            if (!TryNumber(Value, out current))
                current = 0;
            double next = current + delta;
            if (TryNumber(Maximum, out double max) && next > max) next = max;
            if (TryNumber(Minimum, out double min) && next < min) next = min;
            SetCurrentValue(ValueProperty, Value == null || Value is string ? (object)(int)next : Convert.ChangeType(next, Value.GetType()));
            BindingOperations.GetBindingExpression(this, ValueProperty)?.UpdateSource();
        }

        private static bool TryNumber(object value, out double number)
        {
            number = 0;
            if (value == null)
                return false;
            try
            {
                number = Convert.ToDouble(value, System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            catch (Exception ex) when (ex is FormatException || ex is InvalidCastException || ex is OverflowException)
            {
                return false;
            }
        }
    }
}
