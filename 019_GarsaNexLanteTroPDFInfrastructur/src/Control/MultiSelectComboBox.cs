using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Control
{
    /// <summary>
    /// The combo box of the filter rows (results filter, find/replace and tag search font
    /// filters). Its entries are the key and value pairs of a dictionary, each shown as a check
    /// box; SelectedItems holds the ticked ones, a new dictionary at each tick.
    /// </summary>
    public class MultiSelectComboBox : ComboBox
    {
        public static readonly DependencyProperty SelectedItemsProperty = DependencyProperty.Register("SelectedItems", typeof(Dictionary<string, object>),
            typeof(MultiSelectComboBox), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, (d, e) => ((MultiSelectComboBox)d).ShowSelected()));

        public Dictionary<string, object> SelectedItems
        {
            get => (Dictionary<string, object>)GetValue(SelectedItemsProperty);
            set => SetValue(SelectedItemsProperty, value);
        }

        protected override DependencyObject GetContainerForItemOverride() => new CheckBox();

        protected override bool IsItemItsOwnContainerOverride(object item) => item is CheckBox;

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            CheckBox box = (CheckBox)element;
            box.IsChecked = IsSelected(item);
            box.Click -= OnClick;
            box.Click += OnClick;
        }

        bool IsSelected(object item) => SelectedItems != null && SelectedItems.ContainsKey(((KeyValuePair<string, object>)item).Key);

        // The entries of the list ticked before, with the clicked one as it now is; keys no entry of
        // the list has are left out.
        void OnClick(object sender, RoutedEventArgs e)
        {
            object clicked = ItemContainerGenerator.ItemFromContainer((CheckBox)sender);
            SelectedItems = Items.Cast<KeyValuePair<string, object>>().Where(i => Equals(i, clicked) ? ((CheckBox)sender).IsChecked == true : IsSelected(i))
                .ToDictionary(i => i.Key, i => i.Value);
        }

        void ShowSelected()
        {
            foreach (object item in Items)
            {
                if (ItemContainerGenerator.ContainerFromItem(item) is CheckBox box)
                    box.IsChecked = IsSelected(item);
            }
        }
    }
}
