/*
 * A WPF results panel that MEF exports into the "ResultRegion" region, with an imported
 * ResultViewModel as its data context. Keyboard focus, row selection and shortcut keys on the
 * DGridResult grid are handled here, and selection and status changes are passed to the view
 * model's commands. FocusOnControl and SelectRowByResultNo find a row's first cell with GetCell,
 * which searches the row's visual tree with FindVisualChild. GetInstance gives static access to
 * the view.
 */
namespace GarsaNex.LanteTro.PDF.Result {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using System.Windows.Input;
    using System.Windows.Media;
    using GarsaNex.LanteTro.PDF.Infrastructure;

    /// <summary>
    /// Interaction logic for ResultView.xaml
    /// </summary>
    [ViewExport(RegionName = "ResultRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ResultView : UserControl, IDisposable {
        /// <summary>
        /// GetInstance is overwritten by every construction, so it refers to the newest view.
        /// </summary>
        public ResultView () {
            this.InitializeComponent();
            ResultView.GetInstance = this;
        }

        /// <summary>
        /// MEF sets this import, and the setter only assigns DataContext, so bindings in the XAML
        /// resolve against the view model.
        /// </summary>
        [Import]
        ResultViewModel ViewModel {
            set {
                this.DataContext = value;
            }
        }

        /// <summary>
        /// With the NonShared policy each import builds a new view, and this property keeps only
        /// the newest one.
        /// </summary>
        public static ResultView GetInstance {
            get;
            private set;
        }

        /// <summary>
        /// Focuses the first cell of the last item in SelectedItems, and falls back to MC when
        /// nothing is selected. Nothing gets focus if that item has no row container, for example
        /// when it is virtualized off screen.
        /// </summary>
        public void FocusOnControl () {
            if (this.DGridResult != null && DGridResult.SelectedItems != null && DGridResult.SelectedItems.Count > 0) {
                IList items = this.DGridResult.SelectedItems;
                DataGridRow row = (DataGridRow)this.DGridResult.ItemContainerGenerator.ContainerFromItem(items[items.Count - 1]);
                if (row != null) {
                    DataGridCell cell = ResultView.GetCell(this.DGridResult, row, 0);
                    if (cell != null) {
                        cell.Focus();
                    }
                }
            } else {
                this.MC.Focus();
            }
        }

        /// <summary>
        /// Depth-first, pre-order search that returns the first descendant of type T, or null when
        /// the subtree has none.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++) {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);

                if (child != null && child is T) {
                    return (T)child;
                }

                T childItem = FindVisualChild<T>(child);
                if (childItem != null) return childItem;
            }
            return null;
        }

        /// <summary>
        /// Returns null when rowContainer is null or no cells presenter can be found even after the
        /// template is applied.
        /// </summary>
        public static DataGridCell GetCell (DataGrid dataGrid, DataGridRow rowContainer, int column) {
            if (rowContainer != null) {
                DataGridCellsPresenter presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);

                if (presenter == null) {
                    // A row whose template has not been applied yet has no presenter, and
                    // ApplyTemplate builds it so the second search can find one.
                    rowContainer.ApplyTemplate();
                    presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);
                }

                if (presenter != null) {
                    // Column is a zero-based index into the row's generated cells.
                    DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
                    if (cell == null) {
                        //now try to bring into view and retrieve the cell
                        dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[column]);
                        cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
                    }
                    return cell;
                }
            }
            return null;
        }

        private void UserControl_Loaded (object sender, RoutedEventArgs e) {
            this.MC.Focus();
        }

        public void Dispose () {
            this.DataContext = null;
        }

        /// <summary>
        /// Each time the grid gains focus with a non-empty selection, the view model's
        /// SelectionChangedCommand receives the whole SelectedItems list.
        /// </summary>
        private void DGridResult_GotFocus (object sender, RoutedEventArgs e) {
            ResultViewModel vm = this.DataContext as ResultViewModel;
            if (vm != null && this.DGridResult != null && this.DGridResult.SelectedItems.Count > 0 && vm.SelectionChangedCommand != null) {
                vm.SelectionChangedCommand.Execute(this.DGridResult.SelectedItems);
            }
        }

        /// <summary>
        /// The clicked menu item's header text is the argument to ChangeStatusCmd.
        /// </summary>
        private void ChangeStatus_Click (object sender, RoutedEventArgs e) {
            MenuItem mitem = e.OriginalSource as MenuItem;
            ResultViewModel vm = this.DataContext as ResultViewModel;
            if (vm != null && this.DGridResult != null && this.DGridResult.SelectedItems.Count > 0 && vm.SelectionChangedCommand != null) {
                vm.ChangeStatusCmd.Execute(mitem.Header.ToString());
            }
        }

        void DGridResult_PreviewKeyDown (object sender, KeyEventArgs e)
        {
            // Only Ctrl+A and Ctrl+Tab are handled, and every other key passes through untouched.
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (e.Key == Key.A)
                {
                    DGridResult.SelectAll();
                }
                else if (e.Key == Key.Tab)
                    {
                        //This is a hack which allows the Control-TAB navigation to "pass through" the datagrid.
                        //Start by finding the parent ResultView for this datagrid
                        DependencyObject ob = DGridResult;
                        // Walks up visual parents, at most 1000 steps, until it reaches a
                        // ResultView.
                        for (int i = 0; i < 1000 && !(ob is ResultView); i++)
                        {
                            ob = VisualTreeHelper.GetParent (ob);
                        }

                        ResultView view = ob as ResultView;
                        if (view != null)
                        {
                            PresentationSource source = PresentationSource.FromVisual (view);
                            // The new KeyDown event has the same key and is raised on the view
                            // itself, so the view's handlers get Ctrl+Tab instead of the grid.
                            KeyEventArgs argsForPreview = new KeyEventArgs (Keyboard.PrimaryDevice, source, 0, e.Key)
                            {
                                RoutedEvent = Keyboard.KeyDownEvent
                            };
                            view.RaiseEvent (argsForPreview);
                        }
                        e.Handled = true; //Normally, this would break its event bubbling, but we're re-raising the event.
                    }
            }
        }

        /// <summary>
        /// Select a row by its ResultNo. Raises an exception if SelectionUnit is not DataGridSelectionUnit.FullRow.
        /// </summary>
        /// <param name="resultNo">Result number to be selected</param>
        public void SelectRowByResultNo (int resultNo)
        {
            // Selection works on whole items, so other selection units are rejected.
            if (!this.DGridResult.SelectionUnit.Equals (DataGridSelectionUnit.FullRow)) {
                throw new ArgumentException ("The SelectionUnit of the DataGrid must be set to FullRow.");
            }

            //Nothing to do if empty
            if (this.DGridResult.Items.Count == 0) {
                return;
            }

            int index = -1;
            // Finds the first ResultObject whose ResultNo is at least resultNo, and skips items of
            // other types. With ResultNo values 3, 7, 12, a request for 5 stops at index 1 (7).
            for (index = 0; index < this.DGridResult.Items.Count; index++)
            {
                ResultObject resObj = this.DGridResult.Items [index] as ResultObject;
                if (resObj != null && resObj.ResultNo >= resultNo)
                {
                    break;
                }
            }

            // No match leaves index equal to Count, so it falls back to the last row. A request
            // for 20 with the values above selects index 2 (12).
            if (index == this.DGridResult.Items.Count)
            {
                index--;
            }

            // Clearing first makes the chosen item the only selection.
            DGridResult.SelectedItems.Clear();
            object item = DGridResult.Items [index];
            DGridResult.SelectedItem = item;

            DataGridRow row = this.DGridResult.ItemContainerGenerator.ContainerFromIndex (index) as DataGridRow;
            //Ensure the cell is actually being shown.
            if (row == null) {
                // Focus moves to the first cell only on this path, where the row had no container
                // until it was scrolled into view.
                this.DGridResult.ScrollIntoView (item);
                row = this.DGridResult.ItemContainerGenerator.ContainerFromIndex (index) as DataGridRow;
                if (row != null) {
                    DataGridCell cell = ResultView.GetCell (this.DGridResult, row, 0);
                    if (cell != null) {
                        cell.Focus ();
                    }
                }
            }
        }
    }
}
