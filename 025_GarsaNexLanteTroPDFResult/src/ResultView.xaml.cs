/*
 * Shows results in a DataGrid inside a user control marked for the region named "ResultRegion",
 * with a new instance for each import. The imported ResultViewModel becomes the DataContext and
 * supplies the grid's columns, which are copied in again whenever it reports that ColumnCollection
 * changed. Grid selection changes are passed to the view model's SelectionChangedCommand. The most
 * recently built instance is kept in the static GetInstance so outside code can call
 * FocusOnControl and SelectRowByResultNo. These use GetCell and FindVisualChild to reach row and
 * cell containers through the visual tree.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using System.ComponentModel.Composition;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows;

using System.Windows.Automation.Peers;
using System.Windows.Automation.Provider;
using System.Windows.Media;
using System;


namespace GarsaNex.LanteTro.PDF.Result
{
    /// <summary>
    /// Interaction logic for ResultView.xaml
    /// </summary>
    [ViewExport(RegionName = "ResultRegion")]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public partial class ResultView : UserControl
    {

        public ResultView()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "ResultView", "Begin");

            this.InitializeComponent();
            // Each new instance replaces the static reference, so GetInstance always points at the
            // most recently constructed view.
            GetInstance = this;
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "ResultView", "Finish");
        }

        /// <summary>
        /// Write-only property filled by MEF import after construction; setting it wires the view
        /// model to this view.
        /// </summary>
        [Import]
        private ResultViewModel ViewModel
        {
            set
            {
                this.DataContext = value;
                // DataGrid.Columns cannot be bound, so the view model's columns are copied in
                // whenever it replaces them.
                ShowColumns(value);
                // Only a "ColumnCollection" notification rebuilds the columns; other property
                // changes are ignored.
                value.PropertyChanged += (s, e) => { if (e.PropertyName == "ColumnCollection") ShowColumns(value); };
            }
        }

        private void ShowColumns(ResultViewModel viewModel)
        {
            // Clearing first keeps a rebuild from stacking the new columns after the old ones.
            this.DGridResult.Columns.Clear();
            foreach (DataGridColumn column in viewModel.ColumnCollection)
                this.DGridResult.Columns.Add(column);
        }

        /// <summary>
        /// Passes the grid's own SelectedItems list to the command, not a snapshot; the cast throws
        /// if the DataContext is not a ResultViewModel.
        /// </summary>
        private void DGridResult_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ((ResultViewModel)this.DataContext).SelectionChangedCommand.Execute(this.DGridResult.SelectedItems);
        }

        /// <summary>
        /// Null until the first ResultView has been constructed.
        /// </summary>
        public static ResultView GetInstance { get; private set; }
        
        /// <summary>
        /// Focus on Control
        /// </summary>
        public void FocusOnControl()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "FocusOnControl", "Begin");
            // Three outcomes: a selected row with a generated container gets its first cell
            // focused; a selected row without one, such as a virtualized off-screen row, leaves
            // focus on the grid itself; with no selection, focus goes to MC.
            if(this.DGridResult != null && this.DGridResult.SelectedItems != null && this.DGridResult.SelectedItems.Count > 0)
            {
                // Takes the last entry of SelectedItems; ContainerFromItem returns null when that
                // row has not been generated.
                var row = (DataGridRow)this.DGridResult.ItemContainerGenerator.ContainerFromItem(this.DGridResult.SelectedItems[this.DGridResult.SelectedItems.Count - 1]);
                if (row != null)
                {
                    var cell = GetCell(this.DGridResult, row, 0);
                    if(cell != null)
                        cell.Focus();
                }
                else
                {
                    this.DGridResult.Focus();
                }
            }
            else
            {
                this.MC.Focus();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "FocusOnControl", "Finish");
        }
        /// <summary>
        /// Select Row by Result Number
        /// </summary>
        /// <param name="resultNo">Result Number</param>
        public void SelectRowByResultNo(int resultNo)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "SelectRowByResultNo", "Begin");
            // Throws ArgumentException unless the grid selects whole rows.
            if (!this.DGridResult.SelectionUnit.Equals(DataGridSelectionUnit.FullRow))
                throw new ArgumentException("The SelectionUnit of the DataGrid must be set to FullRow.");
            if(this.DGridResult.Items.Count == 0)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "SelectRowByResultNo", "Finish");
                return;
            }
            // Scans for the first item whose ResultNo is at least resultNo, skipping items that
            // are not ResultObject. For ResultNo values 1, 3, 5 and a request for 4 it stops at
            // index 2; a request for 9 runs off the end.
            int resultIndex = -1;
            for (resultIndex = 0; resultIndex < this.DGridResult.Items.Count; resultIndex++)
            {
                ResultObject item = this.DGridResult.Items[resultIndex] as ResultObject;
                if(item != null && item.ResultNo >= resultNo)
                {
                    break;
                }
            }
            // When no item matched, the index equals Count and is stepped back to the last item.
            // For the request of 9 above, 3 becomes 2.
            if (resultIndex == this.DGridResult.Items.Count)
                resultIndex--;
            this.DGridResult.SelectedItems.Clear();
            var model = this.DGridResult.Items[resultIndex];
            this.DGridResult.SelectedItem = model;
            // If the row container already exists, only the selection changes and focus stays
            // where it was.
            var row = this.DGridResult.ItemContainerGenerator.ContainerFromIndex(resultIndex) as DataGridRow;
            if(row == null)
            {
                // Scrolling gives the off-screen row a chance to be generated; if the container is
                // still null afterwards, nothing is focused.
                this.DGridResult.ScrollIntoView(model);
                row = this.DGridResult.ItemContainerGenerator.ContainerFromIndex(resultIndex) as DataGridRow;
                if (row != null)
                {
                    var cell = GetCell(this.DGridResult, row, 0);
                    if (cell != null)
                        cell.Focus();
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "SelectRowByResultNo", "Finish");
        }

        /// <summary>
        /// Depth-first search that tests each child before descending into it, so it returns the
        /// first match in that order. The starting object itself is never tested, and the result is
        /// null when no descendant matches.
        /// </summary>
        public static T FindVisualChild<T>(DependencyObject obj) where T : DependencyObject
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "FindVisualChild<T>", "Begin");
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(obj); i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(obj, i);
                if (child != null && child is T)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "FindVisualChild<T>", "Finish");
                    return (T)child;
                }
                T childOfChild = FindVisualChild<T>(child);
                if (childOfChild != null)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "FindVisualChild<T>", "Finish");
                    return childOfChild;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "FindVisualChild<T>", "Finish");
            return null;
        }

        /// <summary>
        /// Returns the cell at the given column index of a row container. It returns null for a
        /// null row or when no cells presenter can be found.
        /// </summary>
        public static DataGridCell GetCell(DataGrid dataGrid, DataGridRow rowContainer, int column)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "GetCell", "Begin");
            if (rowContainer != null)
            {
                DataGridCellsPresenter presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);
                if (presenter == null)
                {
                    // The presenter is missing when the row's template has not been applied yet,
                    // so it is applied and the search repeated.
                    rowContainer.ApplyTemplate();
                    presenter = FindVisualChild<DataGridCellsPresenter>(rowContainer);
                }

                if (presenter != null)
                {
                    DataGridCell cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
                    if (cell == null)
                    {
                        // A null cell usually means the column is not generated; scrolling row and
                        // column into view lets the second lookup find it. The column index must
                        // be valid for Columns here.
                        dataGrid.ScrollIntoView(rowContainer, dataGrid.Columns[column]);
                        cell = presenter.ItemContainerGenerator.ContainerFromIndex(column) as DataGridCell;
                    }
                    LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "GetCell", "Finish");
                    return cell;
                }

            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "GetCell", "Finish");
            return null;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "UserControl_Loaded", "Begin");
            // Gives MC initial keyboard focus once the control is loaded.
            this.MC.Focus();
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "UserControl_Loaded", "Finish");
        }

        private void ChangeStatus_Click(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "ChangeStatus_Click", "Begin");
            MenuItem menuItem = e.OriginalSource as MenuItem;
            ResultViewModel dataContext = DataContext as ResultViewModel;
            // Sends the clicked menu item's header text as the status argument, and only when rows
            // are selected.
            if (dataContext != null && this.DGridResult != null && this.DGridResult.SelectedItems.Count > 0 && dataContext.SelectionChangedCommand != null)
                dataContext.ChangeStatusCmd.Execute(menuItem.Header.ToString());
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "ChangeStatus_Click", "Finish");
        }

        /// <summary>
        /// Handles the tunneling preview event, so these keys are seen before the DataGrid's own
        /// keyboard handling.
        /// </summary>
        private void DGridResult_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "DGridResult_PreviewKeyDown", "Begin");
            if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control)
            {
                if (e.Key == Key.A)
                {
                    // e.Handled is not set for Ctrl+A, so the key continues to the grid after
                    // SelectAll.
                    DGridResult.SelectAll();
                }
                else if (e.Key == Key.Tab)   // 从面板跳出
                {
                    DependencyObject parent = this.DGridResult;
                    int maxStep = 1000;     // 只查找1000次，不在面板中陷得太深
                    while (!(parent is ResultView) && maxStep > 0)
                    {
                        parent = VisualTreeHelper.GetParent(parent);
                        maxStep--;
                    }
                    // Null if the walk hit the step limit before reaching a ResultView.
                    ResultView ss = parent as ResultView;
                    if (ss != null)   // 寻找发送焦点
                    {
                        (ss as ResultView).RaiseEvent(new KeyEventArgs(Keyboard.PrimaryDevice, PresentationSource.FromVisual(ss as Visual), 0, e.Key) { RoutedEvent = Keyboard.KeyDownEvent });
                    }
                    // Handling the original key stops the DataGrid from using Ctrl+Tab for its own
                    // navigation, so the re-raised KeyDown on the control decides where focus
                    // moves.
                    e.Handled = true;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Result", "ResultView", "DGridResult_PreviewKeyDown", "Finish");
        }
        ~ResultView()
        {
            // The finalizer only clears the MC reference; nothing else is released.
            this.MC = null;
        }

    }
}
