/*
 * Fills a combo box with one item for each public static property of Colors, and keeps the
 * selected item and the SelectedColor dependency property in step in both directions. Choosing an
 * item writes SelectedColor. The property's change callback then selects the first item with that
 * colour and raises the bubbling SelectedColorChanged event.
 */
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace GarsaNex.LanteTro.PDF.UI
{
    /// <summary>
    /// Drop-down of the named colours (one ColorViewModel each) for the highlight colour.
    /// SelectedColor follows the chosen item, and setting it selects the matching item; every
    /// change raises SelectedColorChanged.
    /// </summary>
    public class ComboColorPicker : ComboBox
    {
        public static readonly DependencyProperty SelectedColorProperty = DependencyProperty.Register(
            nameof(SelectedColor), typeof(Color), typeof(ComboColorPicker),
            new FrameworkPropertyMetadata(Colors.Transparent, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedColorChanged));

        public static readonly RoutedEvent SelectedColorChangedEvent = EventManager.RegisterRoutedEvent(
            nameof(SelectedColorChanged), RoutingStrategy.Bubble, typeof(RoutedPropertyChangedEventHandler<Color>), typeof(ComboColorPicker));

        public ComboColorPicker()
        {
            DisplayMemberPath = nameof(ColorViewModel.Name);
            // Some colours have more than one name with the same value, such as Aqua and Cyan. The
            // callback selects whichever of them comes first in this list.
            ItemsSource = typeof(Colors).GetProperties(BindingFlags.Public | BindingFlags.Static)
                .Select(p => new ColorViewModel { Name = p.Name, Color = (Color)p.GetValue(null) }).ToList();
        }

        public Color SelectedColor
        {
            get { return (Color)GetValue(SelectedColorProperty); }
            set { SetValue(SelectedColorProperty, value); }
        }

        public event RoutedPropertyChangedEventHandler<Color> SelectedColorChanged
        {
            add { AddHandler(SelectedColorChangedEvent, value); }
            remove { RemoveHandler(SelectedColorChangedEvent, value); }
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            // Setting SelectedColor here runs OnSelectedColorChanged, which sets SelectedItem
            // again. A dependency property calls back only when its value changes, so this round
            // trip ends after one pass.
            if (SelectedItem is ColorViewModel item) SelectedColor = item.Color;
        }

        private static void OnSelectedColorChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var picker = (ComboColorPicker)d;
            var color = (Color)e.NewValue;
            // A colour with no named match sets SelectedItem to null, but the event is still
            // raised with the old and new colours.
            picker.SelectedItem = picker.Items.OfType<ColorViewModel>().FirstOrDefault(c => c.Color == color);
            picker.RaiseEvent(new RoutedPropertyChangedEventArgs<Color>((Color)e.OldValue, color, SelectedColorChangedEvent));
        }
    }
}
