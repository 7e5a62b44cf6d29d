/*
 * Code-behind for a list of named destinations whose DataContext is a NamedDestinationViewModel
 * supplied through a MEF import. The view passes user actions to the view model: a double-click
 * runs the go-to command, and selection changes copy the selected rows into it. Inline renames in
 * a row's txtRename TextBox are committed on Enter or when the box loses focus. If the view model
 * then reports an empty or duplicate destination, focus returns to that editor and the selection
 * is pulled back to the bad item. Column headers sort the list on their Tag property and mark the
 * sorted column with a SortAdorner arrow, tracked in two shared fields. Every method logs a Begin
 * and a Finish entry.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using System.Windows;
using System.Windows.Documents;

namespace GarsaNex.LanteTro.PDF.NamedDestination
{
    /// <summary>
    /// Interaction logic for NamedDestinationView.xaml
    /// </summary>
    [ViewExport(RegionName = "DestinationsRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class NamedDestinationView : UserControl
    {
        /// <summary>
        /// Header the list is currently sorted on, or null before the first sort. It is compared by
        /// reference with the clicked header to decide whether to flip the direction.
        /// </summary>
        private GridViewColumnHeader listViewSortCol;
        /// <summary>
        /// Arrow adorner shown on listViewSortCol. Its Direction is the only record of the current
        /// sort direction, so it is always replaced together with listViewSortCol.
        /// </summary>
        private SortAdorner listViewSortAdorner;

        public NamedDestinationView()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "NamedDestinationView", "Begin");

            InitializeComponent();
            // Each construction overwrites this static. Because the part is NonShared, several
            // views can exist, and GetInstance points to the newest one.
            GetInstance = this;

            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "NamedDestinationView", "Finish");
        }

        /// <summary>
        /// MEF sets this property during composition, and the setter only assigns DataContext. The
        /// handlers below cast DataContext, so they rely on this import having run.
        /// </summary>
        [Import]
        private NamedDestinationViewModel ViewModel { set { this.DataContext = value; } }

        public static NamedDestinationView GetInstance { get; private set; }

        public void FocusOnControl()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "FocusOnControl", "Begin");

            _dropButton.Focus();

            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "FocusOnControl", "Finish");
        }

        /// <summary>
        /// Runs the go-to command with no argument, so the target comes from the view model's own
        /// selection state.
        /// </summary>
        private void OnMouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "OnMouseDoubleClick", "Begin");

            (this.DataContext as NamedDestinationViewModel).GotoNamedDestinationCommand.Execute();

            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "OnMouseDoubleClick", "Finish");
        }

        /// <summary>
        /// Enter commits a rename through the same steps as txtRename_LostFocus.
        /// </summary>
        private void TextBox_KeyDown(object sender, KeyEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "TextBox_KeyDown", "Begin");

            // for rename one item
            if (e.Key == Key.Return)
            {
                // Any exception raised during the commit is caught and discarded, so the editor
                // stays as it is and no error is shown.
                try
                {
                    (this.DataContext as NamedDestinationViewModel).DuplicatedDestination = null;
                    // Pushes the typed text to the bound source now instead of waiting for the
                    // binding's own update trigger.
                    System.Windows.Data.BindingExpression bindingExpression = (sender as System.Windows.Controls.TextBox).GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
                    if (bindingExpression != null)
                    { bindingExpression.UpdateSource(); }

                    NamedDestinationViewModel objViewModel = this.DataContext as NamedDestinationViewModel;
                    // An empty or duplicate name sends focus back to the editor for correction.
                    // Only a valid name refreshes the selected item.
                    if (objViewModel.Emptydestination != null || objViewModel.DuplicatedDestination != null)
                    {
                        SetItemFocused();
                    }
                    else
                    {
                        objViewModel.RefreshSelectedItem();
                    }
                }
                catch { }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "TextBox_KeyDown", "Finish");
        }

        /// <summary>
        /// Runs the same commit as Enter when the rename box loses focus, but without the
        /// surrounding try/catch.
        /// </summary>
        private void txtRename_LostFocus(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "txtRename_LostFocus", "Begin");

            TextBox obj = sender as TextBox;
            NamedDestinationViewModel objViewModel = this.DataContext as NamedDestinationViewModel;
            objViewModel.DuplicatedDestination = null;

            System.Windows.Data.BindingExpression bindingExpression = obj.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
            if (bindingExpression != null)
            { bindingExpression.UpdateSource(); }

            if (objViewModel.Emptydestination != null || objViewModel.DuplicatedDestination != null)
            {
                SetItemFocused();
            }
            else
            {
                objViewModel.RefreshSelectedItem();
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "txtRename_LostFocus", "Finish");
        }

        /// <summary>
        /// Copies the ListView's full multi-selection into the view model before deciding whether
        /// to override the single SelectedItem below.
        /// </summary>
        private void listView_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "listView_SelectionChanged", "Begin");

            NamedDestinationViewModel objViewModel = this.DataContext as NamedDestinationViewModel;

            objViewModel.SelectedItems = this.lDestinations.SelectedItems.Cast<NamedDestinationElement>().ToList();

            // Scrolling and focusing are queued at Loaded priority so layout and item containers
            // exist before ContainerFromIndex is called.
            Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Loaded, new Action(() =>
            {
                ListView objListView = sender as ListView;
                objListView.ScrollIntoView(objListView.SelectedItem);

                if (objListView.SelectedItem != null)
                {
                    // Finds the rename TextBox inside the selected row's container so keyboard
                    // focus lands in the editor rather than on the row.
                    TextBox t = GetDescendantByType((ListViewItem)objListView.ItemContainerGenerator.ContainerFromIndex(objListView.SelectedIndex), typeof(TextBox), "txtRename") as TextBox;
                    if (t != null)
                    {
                        FocusHelper.Focus(t);
                    }
                }
            }));

            // While a duplicate or empty destination is outstanding, the selection is forced back
            // to that item, so the user cannot leave an invalid name by clicking another row. A
            // duplicate is also put back into editing mode.
            if (objViewModel.DuplicatedDestination != null)
            {
                objViewModel.SelectedItem = objViewModel.DuplicatedDestination;
                objViewModel.SelectedItem.IsEditingMode = true;
            }
            else if (objViewModel.Emptydestination != null)
            {
                objViewModel.SelectedItem = objViewModel.Emptydestination;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "listView_SelectionChanged", "Finish");
        }

        /// <summary>
        /// find the typed element with name
        /// </summary>
        /// <param name="element"></param>
        /// <param name="type"></param>
        /// <param name="name"></param>
        /// <returns></returns>
        public static Visual GetDescendantByType(Visual element, Type type, string name)
        {
            // Depth-first, pre-order search of the visual tree for an element whose runtime type
            // equals the given type exactly and whose Name matches. It returns the first hit, or
            // null for a null start element or when nothing matches.
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "GetDescendantByType", "Begin");
            if (element == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "GetDescendantByType", "Finish");
                return null;
            }

            // The test uses exact type equality, so a subclass of the requested type is not
            // matched, though its children are still searched.
            if (element.GetType() == type)
            {
                if ((element as FrameworkElement) != null && (element as FrameworkElement).Name == name)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "GetDescendantByType", "Finish");
                    return element as FrameworkElement;
                }
            }

            Visual foundElement = null;
            // ApplyTemplate builds the template children of an element that has not been templated
            // yet; otherwise GetChildrenCount could report none for it.
            if (element is FrameworkElement)
            {
                (element as FrameworkElement).ApplyTemplate();
            }

            // Children are visited in index order and the loop stops at the first match, so an
            // earlier sibling's subtree wins.
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(element); i++)
            {
                Visual visual = VisualTreeHelper.GetChild(element, i) as Visual;
                foundElement = GetDescendantByType(visual, type, name);
                if (foundElement != null)
                    break;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "GetDescendantByType", "Finish");
            return foundElement;
        }

        //ListView Column Sort Method
        private void lDestinationsColumnHeader_Click(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "lDestinationsColumnHeader_Click", "Begin");

            // The header's Tag must hold the property path used for sorting; a null Tag would
            // throw here.
            GridViewColumnHeader clickedHeader = sender as GridViewColumnHeader;
            // 取列头绑定的排序属性
            string sortBy = clickedHeader.Tag.ToString();

            // 清除上一个排序的箭头
            if (this.listViewSortCol != null)
            {
                // The old arrow is removed from the adorner layer of the header it was added to,
                // which may differ from the clicked one.
                AdornerLayer.GetAdornerLayer(listViewSortCol).Remove(listViewSortAdorner);
                // Clearing leaves only one active sort key, the one added at the end of this
                // method.
                lDestinations.Items.SortDescriptions.Clear();
            }

            // 表明排序方向
            ListSortDirection newDir = ListSortDirection.Ascending;
            // 如果当前点击的头就是上一次排序的头，且方向为升序，则改变排序方向为降序
            if (listViewSortCol == clickedHeader && listViewSortAdorner.Direction == newDir)
            {
                newDir = ListSortDirection.Descending;
            }

            // 设置排序列头为当前，用于下一次
            listViewSortCol = clickedHeader;
            // 创建当前排序箭头
            listViewSortAdorner = new SortAdorner(listViewSortCol, newDir);
            // 添加箭头显示
            AdornerLayer.GetAdornerLayer(listViewSortCol).Add(listViewSortAdorner);

            // 设置CollectionVIew按照此属性排序
            lDestinations.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "lDestinationsColumnHeader_Click", "Finish");
        }

        //ListView Column Sort Method
        private void SortNameColumn_Click(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "SortNameColumn_Click", "Begin");

            // Same steps as lDestinationsColumnHeader_Click, but always sorts on NameCol whatever
            // the sender is, so it can be wired to controls other than the header. The three sort
            // handlers share the same two fields and should be kept alike.
            GridViewColumnHeader clickedHeader = this.NameCol;
            // 取列头绑定的排序属性
            string sortBy = clickedHeader.Tag.ToString();

            // 清除上一个排序的箭头
            if (this.listViewSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(listViewSortCol).Remove(listViewSortAdorner);
                lDestinations.Items.SortDescriptions.Clear();
            }

            // 表明排序方向
            ListSortDirection newDir = ListSortDirection.Ascending;
            // 如果当前点击的头就是上一次排序的头，且方向为升序，则改变排序方向为降序
            if (listViewSortCol == clickedHeader && listViewSortAdorner.Direction == newDir)
            {
                newDir = ListSortDirection.Descending;
            }

            // 设置排序列头为当前，用于下一次
            listViewSortCol = clickedHeader;
            // 创建当前排序箭头
            listViewSortAdorner = new SortAdorner(listViewSortCol, newDir);
            // 添加箭头显示
            AdornerLayer.GetAdornerLayer(listViewSortCol).Add(listViewSortAdorner);

            // 设置CollectionVIew按照此属性排序
            lDestinations.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));

            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "SortNameColumn_Click", "Finish");
        }

        //ListView Column Sort Method
        private void SortPageColumn_Click(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "SortPageColumn_Click", "Begin");

            // Same steps as SortNameColumn_Click, but fixed to PageCol.
            GridViewColumnHeader clickedHeader = this.PageCol;
            // 取列头绑定的排序属性
            string sortBy = clickedHeader.Tag.ToString();

            // 清除上一个排序的箭头
            if (this.listViewSortCol != null)
            {
                AdornerLayer.GetAdornerLayer(listViewSortCol).Remove(listViewSortAdorner);
                lDestinations.Items.SortDescriptions.Clear();
            }

            // 表明排序方向
            ListSortDirection newDir = ListSortDirection.Ascending;
            // 如果当前点击的头就是上一次排序的头，且方向为升序，则改变排序方向为降序
            if (listViewSortCol == clickedHeader && listViewSortAdorner.Direction == newDir)
            {
                newDir = ListSortDirection.Descending;
            }

            // 设置排序列头为当前，用于下一次
            listViewSortCol = clickedHeader;
            // 创建当前排序箭头
            listViewSortAdorner = new SortAdorner(listViewSortCol, newDir);
            // 添加箭头显示
            AdornerLayer.GetAdornerLayer(listViewSortCol).Add(listViewSortAdorner);

            // 设置CollectionVIew按照此属性排序
            lDestinations.Items.SortDescriptions.Add(new SortDescription(sortBy, newDir));

            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "SortPageColumn_Click", "Finish");
        }

        private void ListViewItem_GotFocus(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "ListViewItem_GotFocus", "Begin");

            ListViewItem item = sender as ListViewItem;
            // Only a selected row gaining focus notifies the view model; focusing an unselected
            // row does nothing.
            if (item != null && item.IsSelected)
            {
                NamedDestinationViewModel objViewModel = this.DataContext as NamedDestinationViewModel;
                if (objViewModel != null)
                { objViewModel.UserSelected(); }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "ListViewItem_GotFocus", "Finish");
        }

        /// <summary>
        /// Returns focus to the selected row's rename box. With no selection or no generated
        /// container, nothing is focused, and any exception is discarded.
        /// </summary>
        private void SetItemFocused()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "SetItemFocused", "Begin");
            try
            {
                // A SelectedIndex of -1 means no selection, so the lookup is skipped.
                if (lDestinations.SelectedIndex >= 0)
                {
                    TextBox t = GetDescendantByType((ListViewItem)lDestinations.ItemContainerGenerator.ContainerFromIndex(lDestinations.SelectedIndex), typeof(TextBox), "txtRename") as TextBox;
                    if (t != null)
                    {
                        FocusHelper.Focus(t);
                    }
                }
            }
            catch
            { }
            LoggerLibrary.ActionLogger.GetInstance.Log("NamedDestination", "NamedDestinationView", "SetItemFocused", "Finish");
        }

        /// <summary>
        /// The finalizer only clears the two sort fields.
        /// </summary>
        ~NamedDestinationView()
        {
            listViewSortCol = null;
            listViewSortAdorner = null;
        }
    }
}
