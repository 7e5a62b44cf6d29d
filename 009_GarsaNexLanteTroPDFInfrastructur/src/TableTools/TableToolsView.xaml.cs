/*
 * Code-behind for a table tools view that is exported into a region and gets its view model
 * through an import. The import setter makes the model the DataContext and listens to its
 * linked-header collection. A check box shows or hides the header panels. Keyboard shortcuts
 * reorder or delete linked headers. After each change, UpdateCellLinkedHeader writes the PDF IDs
 * of the listed headers, in list order, into the selected data cell.
 */
using CyviDor.Model;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Collections.Specialized;

namespace GarsaNex.LanteTro.PDF.Infrastructure.TableTools
{
    [ViewExport(RegionName = "TableToolsRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class TableToolsView : IDisposable
    {
        /// <summary>
        /// Set when a Remove arrives with no Remove before it, so the next Add can be recognised as
        /// the second half of a pair.
        /// </summary>
        private bool _addRemove = false;

        public TableToolsView()
        {
            InitializeComponent();
        }

        [Import]
        private TableToolsViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
                if (value != null)
                {
                    // Only the model assigned here is watched; setting null clears the DataContext
                    // without subscribing.
                    value.LinkedHeader.CollectionChanged += LinkedHeader_CollectionChanged;
                }
            }
        }

        /// <summary>
        /// A Remove followed by an Add triggers one header update. An Add on its own, a second
        /// Remove in a row, or any other action, including Move, only clears the flag.
        /// </summary>
        private void LinkedHeader_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove && !_addRemove)
            {
                _addRemove = true;
            }
            else if (e.Action == NotifyCollectionChangedAction.Add && _addRemove)
            {
                UpdateCellLinkedHeader();
                _addRemove = false;
            }
            else
            {
                _addRemove = false;
            }
        }

        /// <summary>
        /// Handles both states: when the box is not checked, the else branch collapses the panels.
        /// Checked, the star widths split 15% linked headers and 85% data, and the header row gets
        /// 0.4 star.
        /// </summary>
        private void CheckBox_Checked(object sender, RoutedEventArgs e)
        {
            CheckBox chk = sender as CheckBox;
            if (chk != null && chk.IsChecked.Value)
            {
                LinkedHeaders.Visibility = Visibility.Visible;
                Header.Visibility = Visibility.Visible;
                VSpliter.Visibility = Visibility.Visible;
                HSpliter.Visibility = Visibility.Visible;
                HeaderText.Visibility = Visibility.Visible;
                ColLinkedHeader.Width = new GridLength(0.15, GridUnitType.Star);
                ColData.Width = new GridLength(0.85, GridUnitType.Star);
                RowHeader.Height = new GridLength(0.4, GridUnitType.Star);
            }
            else
            {
                LinkedHeaders.Visibility = Visibility.Collapsed;
                Header.Visibility = Visibility.Collapsed;
                VSpliter.Visibility = Visibility.Collapsed;
                HSpliter.Visibility = Visibility.Collapsed;
                HeaderText.Visibility = Visibility.Collapsed;
                // A default GridLength is Auto, so the collapsed column and row shrink to no size;
                // ColData keeps its star width.
                ColLinkedHeader.Width = new GridLength();
                RowHeader.Height = new GridLength();
            }
        }

        private void ListBox_KeyDown(object sender, KeyEventArgs e)
        {
            TableToolsViewModel vm = this.DataContext as TableToolsViewModel;
            if (vm == null)
                return;
            TableCell lbItem = lstLinkedHeader.SelectedItem as TableCell;
            // Ctrl+Shift+Up or Down moves the selected header one step. At either end no move
            // happens, but the update still runs and the key is handled.
            if (Keyboard.IsKeyDown(Key.LeftShift) || Keyboard.IsKeyDown(Key.RightShift))
            {
                if (Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl))
                {
                    if (e.Key == Key.Up || e.Key == Key.Down)
                    {
                        var lbItemCollection = lstLinkedHeader.ItemContainerGenerator.ContainerFromItem(lstLinkedHeader.SelectedItem);
                        int index = lstLinkedHeader.SelectedIndex;
                        if (e.Key == Key.Up && index - 1 >= 0)
                        {
                            // The first argument is read before the decrement, so index 2 gives
                            // Move(2, 1).
                            vm.LinkedHeader.Move(index, --index);
                        }
                        else if (e.Key == Key.Down && index + 1 < vm.LinkedHeader.Count)
                        {
                            vm.LinkedHeader.Move(index, ++index);
                        }
                        // Move raises a Move action, which the collection handler ignores, so the
                        // cell is updated here.
                        UpdateCellLinkedHeader();
                        e.Handled = true;
                        return;
                    }
                }
            }
            if (e.Key == Key.Delete)
            {
                vm.LinkedHeader.Remove(lbItem);
                UpdateCellLinkedHeader();
                vm.HighlightCellAndDisableCorresponding(lbItem, false);
                e.Handled = true;
                return;
            }
        }

        /// <summary>
        /// Header order in the cell follows the list order. The cell's Headers are replaced only
        /// when the first selected cell of the selected table is a TableCellElement whose Headers
        /// is already non-null.
        /// </summary>
        private void UpdateCellLinkedHeader()
        {
            TableToolsViewModel vm = this.DataContext as TableToolsViewModel;
            if (vm == null)
                return;
            List<string> headers = new List<string>();
            foreach (TableCell lbItem in lstLinkedHeader.Items)
            {
                headers.Add(((ITag)(object)lbItem.TD.StructureElement.ModelElement).GetPdfID());
            }
            TableCell selectedCell = vm.SelectedDataTable.Children.OfType<TableCell>().Where(h => h.TD.IsSelected).FirstOrDefault();
            if (selectedCell != null && selectedCell.TD != null && selectedCell.TD.StructureElement != null && selectedCell.TD.StructureElement is TableCellElement)
            {
                TableCellElement cell = selectedCell.TD.StructureElement as TableCellElement;
                if (cell.Headers != null)
                {
                    cell.Headers = headers;
                }
            }
        }
        public void Dispose()
        {
            this.DataContext = null;
        }
    }
}
