/*
 * Mirrors a selected table from the structure tree as two WPF grids of TableCell controls, a data
 * grid and a header grid, and keeps highlighting in those grids in step with selection in the
 * structure views. Selection events from the event aggregator reach OnSelected. OnSelected either
 * rebuilds both grids through ReloadTable, CreateGrid and CreateTable, or only syncs highlights.
 * Mouse and key handlers on the cells push selection back into the views and raise selection
 * changes. Highlighted cells are tracked in LinkedCell for the data grid and LinkedHeader for the
 * header grid, and highlighting a cell in one grid disables its counterpart in the other. The
 * shown table is held in _tableView, and two commands step through the document's tables with
 * wrap-around.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure.TableTools
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using CyviDor.Model;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.ViewModel;
    using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
    using GarsaNex.LanteTro.PDF.Infrastructure.Models;

    /// <summary>
    /// Responsible for the handling of table editing.
    /// </summary>
    [Export(typeof(TableToolsViewModel))]
    public class TableToolsViewModel : NotificationObject, IFocused
    {
        /// <summary>
        /// Grid names. HighlightCellAndDisableCorresponding and ShiftKeyPress test a cell's parent
        /// grid name with StartsWith against these to tell the data grid from the header grid.
        /// </summary>
        private const string TH = "TableHeader";
        private const string TD = "TableData";
        /// <summary>
        /// Static, so every instance shares it. It is set while a cell's context menu is open;
        /// while it is set, ReloadTable republishes the region name after rebuilding and then
        /// resets it.
        /// </summary>
        private static bool reload;
        /// <summary>
        /// Theme resources loaded in the constructor and handed to every TableCell that CreateTable
        /// builds.
        /// </summary>
        private ResourceDictionary _resource;
        /// <summary>
        /// Data-grid cells that are currently highlighted; HighlightCellAndDisableCorresponding
        /// adds and removes them.
        /// </summary>
        private ObservableCollection<TableCell> LinkedCell;
        private IEventAggregator _eventAggregator;
        /// <summary>
        /// Anchor for a Shift range selection. It is set on Shift key down in either grid and
        /// cleared on Shift, Ctrl or Apps key up; when it is null, ShiftKeyPress picks an anchor
        /// from the linked cells.
        /// </summary>
        private TableCell firstCellShift;
        /// <summary>
        /// The table view whose rows the grids show; null when the tools are closed.
        /// </summary>
        private IStructureViewModel _tableView;
        private bool _undoredospan;
        private Grid _headerTable;
        private Grid _dataTable;
        /// <summary>
        /// Whether Ctrl alone was held at the last data key down. OnDataKeyUp reads it for Ctrl+A
        /// and resets it after each non-modifier key up.
        /// </summary>
        private bool isCtrlClick;
        private bool _isFocused;
        /// <summary>
        /// Holds the display text built by the NumberOfSelectedCells setter, not the raw count.
        /// </summary>
        private string _numberOfSelectedCells;

        /// <summary>
        /// Initializes a new instance of the <see cref="TableToolsViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">The event aggregator (DocumentFactory.TheEventAggregator when not given).</param>
        public TableToolsViewModel() : this(DocumentFactory.TheEventAggregator)
        {
        }

        /// <summary>
        /// MEF composes the export through this constructor, passing the shared event aggregator.
        /// </summary>
        [ImportingConstructor]
        public TableToolsViewModel(IEventAggregator eventAggregator)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            _eventAggregator = eventAggregator;

            // Both lists are created before the subscriptions below, because the handlers read and
            // clear them.
            LinkedHeader = new ObservableCollection<TableCell>();
            LinkedCell = new ObservableCollection<TableCell>();

            // Subscribe to selection events
            _eventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>().Subscribe(OnSelected);
            // Reload decides whether to rebuild or close the grids when a reload event arrives.
            _eventAggregator.GetEvent<ReloadTableCompositePresentationEvent>().Subscribe(Reload);
            // Component pack URI into the structure assembly; this dictionary is passed to each
            // TableCell constructor.
            _resource = new ResourceDictionary() { Source = new Uri("/GarsaNex.LanteTro.PDF.Structure;component/Themes/Generic.xaml", UriKind.RelativeOrAbsolute) };

            NextTableCommand = new DelegateCommand(GetNextTable);
            PreviousTableCommand = new DelegateCommand(GetPreviousTable);

            DocumentFactory.GetDocument();
        }

        /// <summary>
        /// Rebuilds the grids only while _undoredospan is set; RefreshTable clears that flag
        /// afterwards.
        /// </summary>
        private void OnTableToolsViewModelStackChanged(object sender, EventArgs e)
        {
            if (_undoredospan)
            {
                RefreshTable();
            }
        }

        /// <summary>
        /// Gets a value indicating whether [has tr].
        /// </summary>
        public bool HasTr
        {
            get
            {
                // Counts every child of the data grid, which holds both cells and their borders,
                // so any single cell makes this true.
                return SelectedDataTable != null && SelectedDataTable.Children.Count > 0;
            }
        }

        /// <summary>
        /// Gets a value indicating whether [visability].
        /// </summary>
        public bool Visability
        {
            get
            {
                // True while either grid exists; ClearTable and ReloadTable raise its change after
                // swapping grids.
                return SelectedDataTable != null || SelectedHeaderTable != null;
            }
        }

        /// <summary>
        /// Gets the _selected grid.
        /// </summary>
        public Grid SelectedHeaderTable
        {
            get
            {
                return _headerTable;
            }

            private set
            {
                // Raises the change only when a different grid is assigned, so reassigning the
                // same grid stays silent.
                if (_headerTable != value)
                {
                    _headerTable = value;
                    RaisePropertyChanged(() => SelectedHeaderTable);
                }
            }
        }

        /// <summary>
        /// Gets the _selected grid.
        /// </summary>
        public Grid SelectedDataTable
        {
            get
            {
                return _dataTable;
            }

            private set
            {
                if (_dataTable != value)
                {
                    _dataTable = value;
                    RaisePropertyChanged(() => SelectedDataTable);
                }
            }
        }

        /// <summary>
        /// Gets the headers.
        /// </summary>
        public ObservableCollection<TableCell> LinkedHeader { get; private set; }

        /// <summary>
        /// Clears the grid.
        /// </summary>
        /// <param name="grid">The grid.</param>
        private void ClearGrid(ref Grid grid)
        {
            if (grid != null)
            {
                // Detaches the six handlers that CreateGrid attaches to data cells; ToList takes a
                // copy of the children before the loop.
                grid.Children.OfType<TableCell>().ToList().ForEach(c =>
                {
                    c.MouseLeftButtonDown -= new MouseButtonEventHandler(OnDataMouseLeftButtonDown);
                    c.MouseRightButtonDown -= new MouseButtonEventHandler(OnDataMouseRightButtonDown);
                    c.KeyUp -= new KeyEventHandler(OnDataKeyUp);
                    c.KeyDown -= new KeyEventHandler(OnDataKeyDown);
                    c.ContextMenuOpening -= new ContextMenuEventHandler(cell_ContextMenuOpening);
                    c.ContextMenuClosing -= new ContextMenuEventHandler(cell_ContextMenuClosing);
                });
            }

            // Only the field passed by ref is set to null here. The callers raise the property
            // change or set the property to a new grid.
            grid = null;
        }

        /// <summary>
        /// Clears the table.
        /// </summary>
        /// <param name="closed">if set to <c>true</c> [closed].</param>
        private void ClearTable(bool closed = true)
        {
            // Each ClearGrid call is followed by its own change notification, because ClearGrid
            // writes the backing field directly and bypasses the setter.
            ClearGrid(ref _headerTable);

            RaisePropertyChanged(() => SelectedHeaderTable);
            ClearGrid(ref _dataTable);
            RaisePropertyChanged(() => SelectedDataTable);
            // With closed true the region is hidden and the table and all highlights are dropped.
            // With false only the grids go and HasTr is raised, keeping the region and _tableView
            // for a rebuild such as RefreshTable.
            if (closed)
            {
                RaisePropertyChanged(() => Visability);
                // Asks for TableToolsRegion to be hidden; the tuple carries the region name, the
                // visibility and a false flag.
                _eventAggregator.GetEvent<CompositePresentationEvent<object>>().Publish(new Tuple<string, Visibility, bool>("TableToolsRegion", Visibility.Hidden, false));
                _tableView = null;
                if (LinkedHeader != null)
                {
                    LinkedHeader.Clear();
                }

                if (LinkedCell != null)
                {
                    // Unhighlights each linked cell before the list is emptied; ToList takes a
                    // copy because the highlight call can remove entries.
                    LinkedCell.ToList().ForEach(c =>
                    {
                        HighlightCellAndDisableCorresponding(c, false);
                    });
                    LinkedCell.Clear();
                }
            }
            else
            {
                // When the tools stay open, only HasTr is refreshed here.
                RaisePropertyChanged(() => HasTr);
            }
        }

        private void Reload(bool isReload)
        {
            // A reload rebuilds only when a table is shown and isReload is true; otherwise the
            // tools close.
            if (_tableView != null && isReload)
            {
                var selection = _tableView.MultipleSelectionService.SelectedItems.FirstOrDefault();
                // && binds tighter than ||. The grids close when nothing is selected, or when the
                // first selected item is not a table view but has the same ID as the shown table;
                // any other first selection rebuilds the shown table.
                if (selection == null || !(selection is ITableViewModel) && selection.StructureElement.ID == _tableView.StructureElement.ID)
                {
                    ClearTable(true);
                }
                else
                {
                    ReloadTable(_tableView);
                }
            }
            else
            {
                ClearTable(true);
            }
        }

        /// <summary>
        /// Reloads the table.
        /// </summary>
        /// <param name="view">The view that contains the table.</param>
        public void ReloadTable(IStructureViewModel view)
        {
            // Only table views are shown; any other view, or null, closes the tools.
            if (view != null && view is ITableViewModel)
            {
                // Stored first, so Reload and OnSelected compare later selections against this
                // table.
                _tableView = view;

                // The old grids are detached before CreateGrid assigns new ones through the
                // properties.
                ClearGrid(ref _headerTable);
                ClearGrid(ref _dataTable);

                CreateGrid(view);

                RaisePropertyChanged(() => Visability);
                RaisePropertyChanged(() => HasTr);
                // The region name is published again only when a cell context menu has opened
                // since the last reload.
                if (reload)
                {
                    _eventAggregator.GetEvent<CompositePresentationEvent<string>>().Publish("TableToolsRegion".ToString());
                }
            }
            else
            {
                ClearTable(true);
            }

            RaisePropertyChanged(() => HasTr);
            // Reset after every call, whether the table was rebuilt or closed, so one opened
            // context menu triggers at most one publish.
            reload = false;
        }

        /// <summary>
        /// Creates the grid.
        /// </summary>
        /// <param name="table">The table.</param>
        private void CreateGrid(IStructureViewModel table)
        {
            int colunmns;
            int rows;
            // CreateTable computes each cell's row, column and spans and the overall size. Both
            // grids get the same size, so a cell and its copy sit in the same slot.
            var tableStructure = CreateTable(table, out colunmns, out rows);
            // The data grid can take focus; the header grid is disabled as a whole and cannot be
            // focused.
            Grid grid = new Grid() { Focusable = true };
            Grid header = new Grid() { Focusable = false, IsEnabled = false };
            grid.SetValue(FrameworkElement.NameProperty, TD);
            header.SetValue(FrameworkElement.NameProperty, TH);
            for (var x = 0; x < colunmns; x++)
            {
                grid.ColumnDefinitions.Add(new ColumnDefinition());
                header.ColumnDefinitions.Add(new ColumnDefinition());
            }

            for (var y = 0; y < rows; y++)
            {
                grid.RowDefinitions.Add(new RowDefinition());
                header.RowDefinitions.Add(new RowDefinition());
            }

            // Assigned before any cells are added, because HighlightCellAndDisableCorresponding,
            // called below for preselected cells, finds the header grid through
            // SelectedHeaderTable.
            SelectedHeaderTable = header;
            SelectedDataTable = grid;
            foreach (var r in tableStructure.Values)
            {
                foreach (var c in r)
                {
                    // Each data cell gets a thin border over the same slot and span, added after
                    // the cell.
                    Border border = new Border() { BorderThickness = new Thickness(0.25), BorderBrush = Brushes.Black, Focusable = false };
                    c.MouseLeftButtonDown += new MouseButtonEventHandler(OnDataMouseLeftButtonDown);
                    c.MouseRightButtonDown += new MouseButtonEventHandler(OnDataMouseRightButtonDown);
                    c.KeyUp += new KeyEventHandler(OnDataKeyUp);
                    c.KeyDown += new KeyEventHandler(OnDataKeyDown);
                    c.ContextMenuOpening += new ContextMenuEventHandler(cell_ContextMenuOpening);
                    c.ContextMenuClosing += new ContextMenuEventHandler(cell_ContextMenuClosing);
                    // Copies the cell's row, column and spans into the Grid attached properties of
                    // both the cell and its border.
                    LocationOfUIElementInGrid(c, c);
                    LocationOfUIElementInGrid(border, c);
                    grid.Children.Add(c);
                    grid.Children.Add(border);
                    // Every data cell gets a copy in the header grid so that both grids share one
                    // layout; only copies that are headers stay live.
                    var headerCell = c.Copy();
                    LocationOfUIElementInGrid(headerCell, c);

                    if (headerCell.IsHeader)
                    {
                        border = new Border() { BorderThickness = new Thickness(0.25), BorderBrush = Brushes.Black, Focusable = false };
                        LocationOfUIElementInGrid(border, c);
                        header.Children.Add(border);
                        headerCell.MouseLeftButtonDown += new MouseButtonEventHandler(OnHeaderMouseLeftButtonDown);
                        headerCell.KeyUp += new KeyEventHandler(OnHeaderKeyUp);
                        headerCell.KeyDown += new KeyEventHandler(OnHeaderKeyDown);
                    }
                    else
                    {
                        // Non-header copies keep their slot but lose their data context;
                        // ShiftKeyPress skips cells whose DataContext is null.
                        headerCell.DataContext = null;
                    }

                    // The copy is added before the highlight below, so the lookup for the
                    // corresponding header cell can find it.
                    header.Children.Add(headerCell);
                    // Cells already selected in the structure view start highlighted, which also
                    // disables their header copy and adds them to LinkedCell.
                    if (c.TD != null && c.TD.IsSelected)
                    {
                        HighlightCellAndDisableCorresponding(c, c.TD.IsSelected);
                    }
                }
            }

            // Forces a layout pass on both new grids right away.
            SelectedDataTable.UpdateLayout();
            SelectedHeaderTable.UpdateLayout();
        }

        private void cell_ContextMenuClosing(object sender, ContextMenuEventArgs e)
        {
            // Closing the menu clears the static flag, so a later reload does not republish the
            // region.
            reload = false;
        }

        private void cell_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Opening a cell's context menu sets the static flag that ReloadTable reads.
            reload = true;
        }

        /// <summary>
        /// Called when [data key down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void OnDataKeyDown(object sender, KeyEventArgs e)
        {
            var cell = sender as TableCell;
            if (cell != null)
            {
                // Keyboard.Modifiers is compared for equality, so this is true only for Ctrl
                // alone; Ctrl+Shift does not count.
                isCtrlClick = ModifierKeys.Control == Keyboard.Modifiers;

                if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                {
                    // Pressing Shift on a cell makes it the anchor for a following range
                    // selection.
                    firstCellShift = cell;
                }

                if (e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right)
                {
                    // For arrow keys, the neighbouring position is searched among the data cells
                    // in the order they were added, row by row. The cell found is not focused
                    // here.
                    int col = cell.Column;
                    int row = cell.Row;
                    switch (e.Key)
                    {
                        case Key.Up:
                            row--;
                            // Example: Up from row 0 gives row -1, no cell matches, and the key is
                            // marked handled, so it goes no further.
                            cell = SelectedDataTable.Children.OfType<TableCell>().Where(c => c.Row <= row && c.Column <= col).LastOrDefault();
                            break;
                        case Key.Down:
                            row++;
                            cell = SelectedDataTable.Children.OfType<TableCell>().Where(c => c.Row >= row && c.Column <= col).LastOrDefault();
                            break;
                        case Key.Left:
                            col--;
                            cell = SelectedDataTable.Children.OfType<TableCell>().Where(c => c.Row <= row && c.Column <= col).LastOrDefault();
                            break;
                        case Key.Right:
                            col++;
                            cell = SelectedDataTable.Children.OfType<TableCell>().Where(c => c.Row <= row && c.Column >= col).LastOrDefault();
                            break;
                    }

                    // Marks the key handled only when nothing lies in that direction, so arrows
                    // stop at the grid's edge and otherwise pass on.
                    e.Handled = cell == null;
                }
            }
        }

        /// <summary>
        /// Called when [Header key down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void OnHeaderKeyDown(object sender, KeyEventArgs e)
        {
            // Uses the same anchor and edge handling as OnDataKeyDown, searched in the header
            // grid; it does not record Ctrl.
            var cell = sender as TableCell;
            if (cell != null)
            {
                if (e.Key == Key.LeftShift || e.Key == Key.RightShift)
                {
                    firstCellShift = cell;
                }

                if (e.Key == Key.Up || e.Key == Key.Down || e.Key == Key.Left || e.Key == Key.Right)
                {
                    int col = cell.Column;
                    int row = cell.Row;
                    switch (e.Key)
                    {
                        case Key.Up:
                            row--;
                            cell = SelectedHeaderTable.Children.OfType<TableCell>().Where(c => c.Row <= row && c.Column <= col).LastOrDefault();
                            break;
                        case Key.Down:
                            row++;
                            cell = SelectedHeaderTable.Children.OfType<TableCell>().Where(c => c.Row >= row && c.Column <= col).LastOrDefault();
                            break;
                        case Key.Left:
                            col--;
                            cell = SelectedHeaderTable.Children.OfType<TableCell>().Where(c => c.Row <= row && c.Column <= col).LastOrDefault();
                            break;
                        case Key.Right:
                            col++;
                            cell = SelectedHeaderTable.Children.OfType<TableCell>().Where(c => c.Row <= row && c.Column >= col).LastOrDefault();
                            break;
                    }

                    e.Handled = cell == null;
                }
            }
        }

        /// <summary>
        /// Location of UIE lement in grid.
        /// </summary>
        /// <param name="ui">The ui.</param>
        /// <param name="cell">The cell.</param>
        private static void LocationOfUIElementInGrid(UIElement ui, TableCell cell)
        {
            // Applies the cell's position and spans to any element, so a cell, its border and its
            // header copy share one slot.
            Grid.SetRow(ui, cell.Row);
            Grid.SetColumn(ui, cell.Column);
            Grid.SetRowSpan(ui, cell.RowSpan);
            Grid.SetColumnSpan(ui, cell.ColumnSpan);
        }

        /// <summary>
        /// Refreshs the table.
        /// </summary>
        private void RefreshTable()
        {
            // Keeps the region open and _tableView set and rebuilds the grids for the same table.
            // It then ends the batch and raises a selection change on the table view before
            // clearing _undoredospan.
            ClearTable(false);
            ReloadTable(_tableView);

            _tableView.EndBatchAndClearSelectedNodes(false);
            _tableView.RaiseSelectionChanged(false, true, true);
            _undoredospan = false;
        }

        /// <summary>
        /// Creates the table.
        /// </summary>
        /// <param name="table">The table.</param>
        /// <param name="columns">The columns.</param>
        /// <param name="rows">The rows.</param>
        /// <returns>The cells of each row.</returns>
        private Dictionary<int, List<TableCell>> CreateTable(IStructureViewModel table, out int columns, out int rows)
        {
            // Keys are row indexes 0 to n-1, in the order GetDataRows returns the TR views.
            Dictionary<int, List<TableCell>> dictionary = new Dictionary<int, List<TableCell>>();
            List<IStructureViewModel> rowList = GetDataRows(table);
            int column;

            for (int i = 0; i < rowList.Count; i++)
            {
                dictionary[i] = new List<TableCell>();
                IStructureViewModel row = rowList[i];
                if (row.Children != null)
                {
                    // Columns are assigned left to right, each cell starting where the previous
                    // kept cell's span ended. Children that are not cells are built but neither
                    // kept nor used to advance the column.
                    column = 0;
                    for (int j = 0; j < row.Children.Count; j++)
                    {
                        var cell = new TableCell(row.Children[j], _resource) { Row = i, Column = column };
                        if (cell.IsCell)
                        {
                            dictionary[i].Add(cell);
                            column = cell.ColumnSpan + cell.Column;
                        }
                    }
                }
            }

            // Second pass: a cell spanning rows pushes cells in the rows it covers to the right by
            // its column span, starting at its own column. Example: row 0 holds A (column 0,
            // RowSpan 2) and B (column 1), and row 1 holds C at column 0; C moves to column 1,
            // under B. The last row is skipped because its spans reach no further row.
            for (int i = 0; i < dictionary.Count - 1; i++)
            {
                foreach (var cell in dictionary[i])
                {
                    if (cell.RowSpan > 1 && i + 1 < dictionary.Count)
                    {
                        for (int j = i + 1; j < i + cell.RowSpan; j++)
                        {
                            // A row span reaching past the last row stops at the table's end.
                            if (j >= dictionary.Count)
                            {
                                break;
                            }

                            dictionary[j].Where(cc => cc.Column >= cell.Column).ToList().ForEach(cc =>
                            {
                                cc.Column += cell.ColumnSpan;
                            });
                        }
                    }
                }
            }

            // The size comes from the last cell of each non-empty row: columns is the largest
            // column plus column span, rows the largest row plus row span. In the example above, B
            // gives 2 columns and C gives 2 rows. An empty table yields 0 and 0.
            columns = 0;
            rows = 0;
            foreach (var c in dictionary.Values)
            {
                if (c.Count > 0)
                {
                    var cell = c.LastOrDefault();
                    columns = columns > cell.Column + cell.ColumnSpan ? columns : cell.Column + cell.ColumnSpan;
                    rows = rows > cell.Row + cell.RowSpan ? rows : cell.Row + cell.RowSpan;
                }
            }

            return dictionary;
        }

        /// <summary>
        /// Get a list of StructureElements that are tr`s.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <returns>The row views.</returns>
        private List<IStructureViewModel> GetDataRows(IStructureViewModel view)
        {
            List<IStructureViewModel> rows = new List<IStructureViewModel>();
            // Depth-first in child order: a TR view is taken whole without looking inside it, and
            // other views are searched recursively. Views with no children and text elements add
            // nothing.
            if (view.Children != null && view.Children.Count > 0 && !(view.StructureElement is TextElement))
            {
                if (view.StructureElement.ModelElement.GetElementType() == ElementType.TR)
                {
                    rows.Add(view);
                }
                else
                {
                    view.Children.ToList().ForEach(c =>
                    {
                        rows.AddRange(GetDataRows(c));
                    });
                }
            }

            return rows;
        }

        /// <summary>
        /// Calls when a structure view is selected.
        /// </summary>
        /// <param name="selectionList">The selected views.</param>
        private void OnSelected(List<IStructureViewModel> selectionList)
        {
            // The last item of the selection decides what happens; an empty list goes to the
            // branch that drops all highlights.
            var view = selectionList.LastOrDefault();
            if (view != null)
            {
                // When table tools are switched off in DocumentFactory, a non-empty selection
                // changes nothing here.
                if (DocumentFactory.ShowTableTools)
                {
                    // If some item is a table but the last item is not, or a table is selected
                    // together with anything else, the grids are dropped but the region stays
                    // open.
                    if (selectionList.Any(v => v is ITableViewModel) && !(view is ITableViewModel) || (view is ITableViewModel && selectionList.Count > 1))
                    {
                        ClearTable(false);
                    }
                    else
                    {
                        ElementType eType = view.StructureElement.ModelElement.GetElementType();
                        switch (eType)
                        {
                            // Table and list structure types are all handled alike: either sync
                            // highlights in the shown table or switch to the table that holds the
                            // view.
                            case ElementType.Table:
                            case ElementType.TR:
                            case ElementType.TH:
                            case ElementType.TD:
                            case ElementType.LBody:
                            case ElementType.Lbl:
                            case ElementType.LI:
                                // The comma keeps the prefix exact: with a shown table at path
                                // "0,3", "0,3,1,2" matches but "0,31" does not. A Table view other
                                // than the shown one never syncs here.
                                if (_tableView != null && view.TreePath.StartsWith(_tableView.TreePath + ",") && SelectedDataTable != null && !(eType == ElementType.Table && view != _tableView))
                                {
                                    int selectedCells = 0;

                                    // When the last item is a selected row, the cells of every
                                    // selected row, and any selected item that is itself a cell,
                                    // are highlighted with their headers and counted.
                                    if (eType == ElementType.TR && view.IsSelected)
                                    {
                                        foreach (var tr in selectionList)
                                        {
                                            if (tr.StructureElement.ModelElement.GetElementType() == ElementType.TR)
                                            {
                                                tr.Children.ToList().ForEach(c =>
                                                {
                                                    var cell = SelectedDataTable.Children.OfType<TableCell>().Where(cc => cc.TD == c).FirstOrDefault();
                                                    if (cell != null)
                                                    {
                                                        // LinkedHeaderOfCell replaces the header highlights
                                                        // on each call, so only the headers of the last
                                                        // counted cell stay lit.
                                                        LinkedHeaderOfCell(cell, view.IsSelected);
                                                        selectedCells++;
                                                    }
                                                });
                                            }
                                            else
                                            {
                                                var cell = SelectedDataTable.Children.OfType<TableCell>().Where(cc => cc.TD == tr).FirstOrDefault();
                                                if (cell != null)
                                                {
                                                    LinkedHeaderOfCell(cell, view.IsSelected);
                                                    selectedCells++;
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // For any other selection, linked cells that are no longer
                                        // selected lose their highlight first; ToList takes a copy
                                        // because the list changes inside the loop.
                                        LinkedCell.ToList().ForEach(c =>
                                        {
                                            if (!selectionList.Contains(c.TD))
                                            {
                                                HighlightCellAndDisableCorresponding(c, false);
                                                LinkedCell.Remove(c);
                                            }
                                        });

                                        // Then each selected cell whose highlight differs from its
                                        // selection state is brought in line, together with its
                                        // headers.
                                        selectionList.ToList().ForEach(v =>
                                        {
                                            var cell = SelectedDataTable.Children.OfType<TableCell>().Where(c => c.TD == v).FirstOrDefault();
                                            if (cell != null && cell.IsHighLighted != cell.TD.IsSelected)
                                            {
                                                LinkedHeaderOfCell(cell, cell.TD.IsSelected);
                                            }
                                        });

                                        // Here the count is every selected item, including any
                                        // that are not cells of this grid.
                                        selectedCells = selectionList.Count;
                                    }

                                    // The setter turns the count into display text.
                                    NumberOfSelectedCells = selectedCells.ToString();
                                    return;
                                }
                                else
                                {
                                    // Outside the shown table, a Table view is used directly and
                                    // anything else is traced up to its nearest table ancestor.
                                    // The grids rebuild only for a different table or when no grid
                                    // exists.
                                    IStructureViewModel newView = eType == ElementType.Table ? view : GetTableView(view);
                                    if (newView != null && (newView != _tableView || SelectedDataTable == null))
                                    {
                                        ReloadTable(newView);
                                        return;
                                    }
                                }

                                break;
                            default:
                                break;
                        }
                    }
                }
            }
            else
            {
                // With an empty selection, all data highlights go, both lists are emptied and the
                // count text is cleared.
                if (LinkedCell != null)
                {
                    LinkedCell.ToList().ForEach(c =>
                    {
                        HighlightCellAndDisableCorresponding(c, false);
                    });
                    LinkedCell.Clear();
                    LinkedHeader.Clear();
                    NumberOfSelectedCells = string.Empty;
                }
            }
        }

        public static IStructureViewModel GetTableView(IStructureViewModel view)
        {
            IStructureViewModel tableView = null;
            // Walks up Parent links to the nearest ancestor that is a table view, never the view
            // itself; returns null when no ancestor is one.
            if (view.Parent != null)
            {
                if (view.Parent is ITableViewModel)
                {
                    tableView = view.Parent;
                }
                else
                {
                    tableView = GetTableView(view.Parent);
                }
            }

            return tableView;
        }

        /// <summary>
        /// Called when [data mouse right button down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnDataMouseRightButtonDown(object sender, MouseButtonEventArgs e)
        {
            var cell = sender as TableCell;
            if (cell != null)
            {
                // Right-clicking an unhighlighted cell makes it the only selection, both in the
                // view and in LinkedCell.
                if (!cell.IsHighLighted)
                {
                    cell.TD.EndBatchAndClearSelectedNodes(false);
                    cell.TD.MultipleSelectionService.Clear();
                    LinkedCell.ToList().ForEach(c =>
                    {
                        HighlightCellAndDisableCorresponding(c, false);
                    });
                    LinkedCell.Clear();

                    SetCellSelection(cell.TD, true);
                    cell.TD.RaiseSelectionChanged(true, true, true);
                }
                else if (cell.IsHighLighted && !cell.TD.IsSelected)
                {
                    // A highlighted cell whose view is not selected instead selects every child of
                    // its view's parent, with IsUserSelected cleared on each.
                    cell.TD.MultipleSelectionService.Clear();
                    cell.TD.Parent.Children.ToList().ForEach(v =>
                    {
                       v.IsUserSelected = false;
                       v.IsSelected = true;
                    });

                    cell.TD.RaiseSelectionChanged(true, true, true);
                }

                if (cell.TextControl != null)
                {
                    // Focus moves to the cell's text control, which OnDataKeyUp uses to find the
                    // current cell.
                    cell.TextControl.Focus();
                }
            }
        }

        /// <summary>
        /// Called when [data mouse left button down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnDataMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var cell = sender as TableCell;
            if (cell != null)
            {
                cell.TD.EndBatchAndClearSelectedNodes(false);
                // Modifiers are compared with ==. Shift alone extends a range and Ctrl alone
                // toggles one cell while keeping the rest. Any other mix, such as Ctrl+Shift, acts
                // like a plain click that replaces the selection.
                if (ModifierKeys.Shift == Keyboard.Modifiers)
                {
                    ShiftKeyPress(cell);
                    // After the range is highlighted, every linked cell, old and new, is selected
                    // in the structure view.
                    LinkedCell.ToList().ForEach(c =>
                    {
                        SetCellSelection(c.TD, true);
                    });
                }
                else
                {
                    // The view's selection is read before anything is cleared, so a plain click on
                    // an already selected cell deselects it.
                    bool eq = cell.TD.IsSelected;
                    if (ModifierKeys.Control != Keyboard.Modifiers)
                    {
                        cell.TD.MultipleSelectionService.Clear();
                        LinkedCell.ToList().ForEach(c =>
                        {
                            HighlightCellAndDisableCorresponding(c, false);
                        });
                        LinkedCell.Clear();
                    }

                    SetCellSelection(cell.TD, !eq);
                }

                // One selection change is raised after all updates.
                cell.TD.RaiseSelectionChanged(true, true, true);
                if (cell.TextControl != null)
                {
                    cell.TextControl.Focus();
                }
            }
        }

        /// <summary>
        /// Called when [Header mouse left button down].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="MouseButtonEventArgs"/> instance containing the event data.</param>
        private void OnHeaderMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            var cell = sender as TableCell;
            if (cell != null)
            {
                // Header clicks change only the highlighting in the header grid and LinkedHeader;
                // apart from ending the batch, view selection is left alone.
                cell.TD.EndBatchAndClearSelectedNodes(false);
                if (ModifierKeys.Shift == Keyboard.Modifiers)
                {
                    ShiftKeyPress(cell);
                }
                else
                {
                    // Toggles on the current highlight; without Ctrl, the other header highlights
                    // are dropped first.
                    var eq = cell.IsHighLighted;
                    if (ModifierKeys.Control != Keyboard.Modifiers)
                    {
                        LinkedHeader.ToList().ForEach(c =>
                        {
                            HighlightCellAndDisableCorresponding(c, false);
                        });
                        LinkedHeader.Clear();
                    }

                    HighlightCellAndDisableCorresponding(cell, !eq);
                }

                if (cell.TextControl != null)
                {
                    cell.TextControl.Focus();
                }
            }
        }

        /// <summary>
        /// Called when [data key up].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void OnDataKeyUp(object sender, KeyEventArgs e)
        {
            // Releasing Shift, Ctrl or the menu key drops the range anchor and returns before
            // isCtrlClick is reset.
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift || e.Key == Key.RightCtrl || e.Key == Key.LeftCtrl || e.Key == Key.Apps)
            {
                firstCellShift = null;
                return;
            }

            if (SelectedDataTable != null)
            {
                // The current cell is the one whose text control has keyboard focus, as set by the
                // click handlers.
                var cell = SelectedDataTable.Children.OfType<TableCell>().Where(c => c.TextControl != null && c.TextControl.IsFocused).FirstOrDefault();
                if (cell != null)
                {
                    cell.TD.EndBatchAndClearSelectedNodes(false);
                    // Ctrl+A highlights and selects every data cell.
                    if (isCtrlClick && e.Key == Key.A)
                    {
                        SelectedDataTable.Children.OfType<TableCell>().ToList().ForEach(c =>
                        {
                            HighlightCellAndDisableCorresponding(c, true);
                            SetCellSelection(c.TD, true);
                        });
                    }
                    else if (ModifierKeys.Shift == Keyboard.Modifiers && e.Key != Key.Tab)
                    {
                        // Shift with any key but Tab extends a range from the anchor and selects
                        // all linked cells.
                        ShiftKeyPress(cell);
                        LinkedCell.ToList().ForEach(c =>
                        {
                            SetCellSelection(c.TD, true);
                        });
                    }
                    else
                    {
                        if (ModifierKeys.Control != Keyboard.Modifiers)
                        {
                            cell.TD.MultipleSelectionService.Clear();
                            LinkedCell.ToList().ForEach(c =>
                            {
                                HighlightCellAndDisableCorresponding(c, false);
                            });
                            LinkedCell.Clear();
                        }

                        // The filter above finds only focused cells, so this selects the cell;
                        // without Ctrl it becomes the only one.
                        SetCellSelection(cell.TD, cell.TextControl != null && cell.TextControl.IsFocused);
                    }

                    cell.TD.RaiseSelectionChanged(true, true, true);
                }
            }

            // Reset so that Ctrl+A needs a fresh Ctrl key down.
            isCtrlClick = false;
        }

        /// <summary>
        /// Called when [Header key up].
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="KeyEventArgs"/> instance containing the event data.</param>
        private void OnHeaderKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.LeftShift || e.Key == Key.RightShift || e.Key == Key.RightCtrl || e.Key == Key.LeftCtrl || e.Key == Key.Apps)
            {
                firstCellShift = null;
                return;
            }

            if (SelectedHeaderTable != null)
            {
                // Header cells are found by the TableCell's own focus, not by a text control.
                TableCell cell = SelectedHeaderTable.Children.OfType<TableCell>().Where(h => h.IsFocused).FirstOrDefault();
                if (cell != null)
                {
                    if (ModifierKeys.Shift == Keyboard.Modifiers && e.Key != Key.Tab)
                    {
                        // Shift extends the header range and returns without touching other
                        // highlights.
                        ShiftKeyPress(cell);
                        return;
                    }

                    if (ModifierKeys.Control != Keyboard.Modifiers)
                    {
                        LinkedHeader.ToList().ForEach(c =>
                        {
                            HighlightCellAndDisableCorresponding(c, false);
                        });
                        LinkedHeader.Clear();
                    }

                    // The focused cell stays highlighted; without Ctrl it is the only header
                    // highlight left.
                    HighlightCellAndDisableCorresponding(cell, cell.IsFocused);
                }
            }
        }

        /// <summary>
        /// Linkeds the header of cell.
        /// </summary>
        /// <param name="cell">The cell.</param>
        /// <param name="isSelected">if set to <c>true</c> [is selected].</param>
        private void LinkedHeaderOfCell(TableCell cell, bool isSelected)
        {
            // Highlights the data cell, clears every linked header, then lights the headers listed
            // for this cell.
            HighlightCellAndDisableCorresponding(cell, isSelected);
            if (LinkedHeader != null)
            {
                LinkedHeader.ToList().ForEach(c =>
                {
                    HighlightCellAndDisableCorresponding(c, false);
                });

                LinkedHeader.Clear();
            }

            // Headers holds PDF IDs; each header-grid cell whose tag ID equals one of them gets
            // the same highlight state as the data cell.
            var headers = ((TableCellElement)cell.TD.StructureElement).Headers as List<string>;
            if (headers.Count() > 0)
            {
                foreach (var pdfId in headers)
                {
                    var head = SelectedHeaderTable.Children.OfType<TableCell>().Where(vv => ((ITag)vv.TD.StructureElement.ModelElement).GetPdfID().Equals(pdfId)).FirstOrDefault();
                    if (head != null)
                    {
                        HighlightCellAndDisableCorresponding(head, isSelected);
                    }
                }
            }
        }

        internal void HighlightCellAndDisableCorresponding(TableCell highlightCell, bool isHighlight)
        {
            if (highlightCell != null)
            {
                // Picks the other grid from the cell's own grid name. A data cell, in the grid
                // named TableData, looks in the header grid and is recorded in LinkedCell. A
                // header cell looks in the data grid and is recorded in LinkedHeader. Nothing
                // happens if that other grid is gone.
                var gridContainer = ((Grid)highlightCell.Parent).Name.StartsWith(TD) ? SelectedHeaderTable : SelectedDataTable;
                if (gridContainer != null)
                {
                    var cellContainer = gridContainer.Name.StartsWith(TD) ? LinkedHeader : LinkedCell;
                    // The counterpart is the cell in the other grid with the same TD view. It is
                    // disabled while this cell is highlighted, which also keeps ShiftKeyPress from
                    // picking it.
                    var disableCell = gridContainer.Children.OfType<TableCell>().Where(c => c.TD == highlightCell.TD).FirstOrDefault();
                    highlightCell.IsHighLighted = isHighlight;
                    highlightCell.Refresh();
                    if (disableCell != null)
                    {
                        disableCell.IsEnabled = !highlightCell.IsHighLighted;
                        disableCell.Refresh();
                    }

                    if (highlightCell.IsHighLighted)
                    {
                        // Duplicates are not added; removing a cell that is not listed has no
                        // effect.
                        if (!cellContainer.Contains(highlightCell))
                        {
                            cellContainer.Add(highlightCell);
                        }
                    }
                    else
                    {
                        cellContainer.Remove(highlightCell);
                    }
                }
            }
        }

        private void ShiftKeyPress(TableCell cell)
        {
            // The range is built in the cell's own grid and recorded in that grid's list.
            var grid = (Grid)cell.Parent;
            var cellContainer = grid.Name.StartsWith(TH) ? LinkedHeader : LinkedCell;
            // The anchor is the Shift key-down cell; failing that, the linked cell that comes
            // first in string order of TreePath; failing that, the clicked cell alone.
            var firstCell = firstCellShift == null ? cellContainer.OrderBy(l => l.TD.TreePath).FirstOrDefault() : firstCellShift;
            int colBegin;
            int colEnd;
            int rowBegin;
            int rowEnd;
            if (firstCell != null)
            {
                // The rectangle spans both cells. Example: an anchor at row 1, column 1 and a
                // click at row 3, column 0 give rows 1 to 3 and columns 0 to 1.
                colBegin = cell.Column > firstCell.Column ? firstCell.Column : cell.Column;
                colEnd = cell.Column > firstCell.Column ? cell.Column : firstCell.Column;
                rowBegin = cell.Row > firstCell.Row ? firstCell.Row : cell.Row;
                rowEnd = cell.Row > firstCell.Row ? cell.Row : firstCell.Row;
            }
            else
            {
                colEnd = colBegin = cell.Column;
                rowEnd = rowBegin = cell.Row;
            }

            for (int row = rowBegin; row <= rowEnd; row++)
            {
                for (int col = colBegin; col <= colEnd; col++)
                {
                    // Only a cell whose origin is exactly at the slot matches, so slots covered by
                    // a span find nothing. Cells with no data context, already listed or disabled
                    // are left alone, and highlights outside the rectangle are not removed.
                    TableCell selected = grid.Children.OfType<TableCell>().Where(c => c.Row == row && c.Column == col).FirstOrDefault();
                    if (selected != null && selected.DataContext != null && !cellContainer.Contains(selected) && selected.IsEnabled)
                    {
                        HighlightCellAndDisableCorresponding(selected, true);
                    }
                }
            }
        }

        private void SetCellSelection(IStructureViewModel view, bool isSelected)
        {
            if (isSelected)
            {
                // Selecting a cell first deselects its nearest selected ancestor, so a cell and a
                // row or table above it are not both selected.
                var parent = view.Parent;

                while (parent != null && !parent.IsSelected)
                {
                    parent = parent.Parent;
                }

                if (parent != null)
                {
                    parent.IsSelected = false;
                }

                view.IsSelected = true;
            }
            else
            {
                view.IsSelected = isSelected;
            }
        }

        public bool IsFocused
        {
            get
            {
                return _isFocused;
            }

            set
            {
                // The assigned value is ignored. Any assignment focuses the text control of the
                // last highlighted data cell and stores whether Focus succeeded; with no grid or
                // no highlight, the stored value stays.
                if (SelectedDataTable != null)
                {
                    var selection = SelectedDataTable.Children.OfType<TableCell>().Where(cc => cc.IsHighLighted).LastOrDefault();
                    if (selection != null && selection.TextControl != null)
                    {
                        _isFocused = selection.TextControl.Focus();
                    }
                }
            }
        }

        public string NumberOfSelectedCells
        {
            get
            {
                    return _numberOfSelectedCells;
            }

            set
            {
                if (value != _numberOfSelectedCells)
                {
                    // "0" or blank shows nothing, "1" shows the singular resource text, and any
                    // other value is formatted into the plural text.
                    if (value == "0" || string.IsNullOrWhiteSpace(value))
                    {
                        _numberOfSelectedCells = string.Empty;
                    }
                    else if (value == "1")
                    {
                        _numberOfSelectedCells = PDF.SataLiteResources.TableTools.SelectedCell;
                    }
                    else
                    {
                        _numberOfSelectedCells = string.Format(PDF.SataLiteResources.TableTools.SelectedCells, value);
                    }

                    RaisePropertyChanged(() => NumberOfSelectedCells);
                }
            }
        }

        public DelegateCommand NextTableCommand { get; set; }

        /// <summary>
        /// Gets the next table.
        /// </summary>
        private void GetNextTable()
        {
            // Tables are gathered from the whole model in the order GetElementsOfType returns
            // them.
            List<IModelElement> tables = global::Validation.ValidationUtilities.GetElementsOfType(((IModelElement)DocumentFactory.GetDocument().ModelDocument).GetModel(), ElementType.Table);
            if (tables != null && tables.Count > 0)
            {
                IModelElement table = null;
                if (_tableView != null)
                {
                    var index = 0;
                    // Steps forward with wrap-around: with 3 tables and the shown one at index 2,
                    // the next is index 0. A shown table missing from the list restarts at index
                    // 0, and with no table shown the first one is taken.
                    if (tables.Contains(_tableView.StructureElement.ModelElement))
                    {
                        index = tables.IndexOf(_tableView.StructureElement.ModelElement);
                        if (index >= tables.Count - 1)
                        {
                            index = 0;
                        }
                        else
                        {
                            index++;
                        }
                    }

                    table = tables[index];
                }
                else
                {
                    table = tables.FirstOrDefault();
                }

                // The table's object must be a structure view. It becomes the only selection, is
                // scrolled into view, and the grids are rebuilt for it.
                if (table != null && table.GetObject() is IStructureViewModel)
                {
                    _tableView = table.GetObject() as IStructureViewModel;
                    _tableView.MultipleSelectionService.Clear();
                    _tableView.IsUserSelected = true;
                    _tableView.IsSelected = true;
                    _tableView.BringIntoView();
                    ReloadTable(_tableView);
                }
            }
        }

        public DelegateCommand PreviousTableCommand { get; set; }

        private void GetPreviousTable()
        {
            List<IModelElement> tables = global::Validation.ValidationUtilities.GetElementsOfType(((IModelElement)DocumentFactory.GetDocument().ModelDocument).GetModel(), ElementType.Table);
            if (tables != null && tables.Count > 0)
            {
                IModelElement table = null;
                if (_tableView != null)
                {
                    var index = 0;
                    if (tables.Contains(_tableView.StructureElement.ModelElement))
                    {
                        // Steps back with wrap-around: from index 0 of 3 tables it goes to index
                        // 2.
                        index = tables.IndexOf(_tableView.StructureElement.ModelElement);
                        if (index <= 0)
                        {
                            index = tables.Count - 1;
                        }
                        else
                        {
                            index--;
                        }
                    }

                    table = tables[index];
                }
                else
                {
                    // With no table shown, Previous also starts at the first table.
                    table = tables.FirstOrDefault();
                }

                if (table != null && table.GetObject() is IStructureViewModel)
                {
                    _tableView = table.GetObject() as IStructureViewModel;
                    _tableView.MultipleSelectionService.Clear();
                    _tableView.IsUserSelected = true;
                    _tableView.IsSelected = true;
                    _tableView.BringIntoView();
                    ReloadTable(_tableView);
                }
            }
        }
    }
}
