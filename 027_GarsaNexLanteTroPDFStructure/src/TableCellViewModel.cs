/*
 * Builds the right-click menu and the static commands for a table cell node in a structure tree of
 * table tags, and carries out the cell-level table edits. The edits are insert cells, insert rows,
 * split a row by text lines, and convert between data and header cells. The commands are static
 * and shared by every cell. Each one works on the current selection of
 * TagsRootViewModel.CurrentTagRoot rather than on the instance it was invoked from. Each edit runs
 * inside an UndoBatch, clears the selection before changing the tree, and then raises selection
 * changed so the tree refreshes. SplitRow relies on CreateTD to group each cell's content by text
 * line into the new rows.
 */
using CyviDor;
using CyviDor.Model;
using LoggerLibrary;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Validation;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// View model for one table cell node; instance members only build and cache menus, while all
    /// editing goes through the static commands below.
    /// </summary>
    public class TableCellViewModel : StructureElementViewModel, IStructureViewModel
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TableCellViewModel"/> class.
        /// </summary>
        /// <param name="modelElement">The model element.</param>
        /// <param name="parent">The parent.</param>
        public TableCellViewModel(IStructureElement modelElement, IStructureViewModel parent)
            : base(modelElement, parent)
        {
            // The constructor adds nothing beyond the base constructor; the two log calls only
            // bracket it.
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "TableCellViewModel", "Begin");

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "TableCellViewModel", "Finish");
        }       
        /// <summary>
        /// The type initializer runs once, so every TableCellViewModel shares the same command
        /// objects and the same InsertCellsActionRequest.
        /// </summary>
        static TableCellViewModel()
        {
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "TableCellViewModel", "Begin");

            // The insert dialog request is shared with StructureElementAbstractViewModel, so
            // whatever view handles that request also serves InsertCell.
            InsertCellsActionRequest = StructureElementAbstractViewModel.InsertCellsActionRequest;
            InsertCellCommand = new DelegateCommand(() => InsertCell(), CanInsert);
            // Its action is empty: in MenuOptions the operation built on this command only holds
            // the Insert Row Before and After children, and it is enabled under the same rule as
            // they are.
            InsertRowCommand = new DelegateCommand(() => { }, CanInsertRow);
            InsertRowAfterCommand = new DelegateCommand(() => InsertRow(DropPosition.InsertAfter), CanInsertRow);
            InsertRowBeforeCommand = new DelegateCommand(() => InsertRow(DropPosition.InsertBefore), CanInsertRow);
            InsertCellAfterCommand = new DelegateCommand(() => InsertCell(DropPosition.InsertAfter), CanInsert);
            InsertCellBeforeCommand = new DelegateCommand(() => InsertCell(DropPosition.InsertBefore), CanInsert);
            SplitRowCommand = new DelegateCommand(() => SplitRow(), CanSplitRow);
            // The three convert commands pass a fixed string to Convert and CanConvert: "TD"
            // selects a data cell, "THRow" a header with Row scope and "THColumn" a header with
            // Column scope.
            ConvertTDCommand = new DelegateCommand(() => Convert("TD"), () => CanConvert("TD"));
            ConvertTHRowCommand = new DelegateCommand(() => Convert("THRow"), () => CanConvert("THRow"));
            ConvertTHColumnCommand = new DelegateCommand(() => Convert("THColumn"), () => CanConvert("THColumn"));

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "TableCellViewModel", "Finish");
        }

        /// <summary>
        /// Builds the cell's operation list on the first read and returns the same list on later
        /// reads. It starts from the base operations and removes Copy and Tag Similar. It then
        /// appends the cell, row, split and convert entries with their access keys 1 to 9 and
        /// shortcuts, and finally moves Show Table Editor to the end.
        /// </summary>
        public override List<Infrastructure.Operation> MenuOptions
        {
            get
            {
                // _operations doubles as the cache flag; ButtonMenu filters this same list, so a
                // change here changes both menus.
                if (_operations == null)
                {
                    // The base list is taken as is and edited in place, so the entries removed
                    // below leave the list the base getter returned.
                    base._operations = base.MenuOptions;
                    // Matching is by display text, so an entry is found only if its Text equals
                    // the resource string exactly; a missing entry is simply skipped.
                    var item = this._operations.Where(oo => oo.Text == SataLiteResources.Operations.Copy).FirstOrDefault();
                    if (item != null)
                    {
                        this._operations.Remove(item);
                    }

                    item = this._operations.Where(oo => oo.Text == SataLiteResources.Operations.TagSimilar).FirstOrDefault();
                    if (item != null)
                    {
                        this._operations.Remove(item);
                    }

                    // InsertCellCommand opens the dialog path of InsertCell, so the user picks the
                    // count and side; the two entries that follow insert a single cell with no
                    // dialog.
                    var insertCell = new Infrastructure.Operation(SataLiteResources.Operations.InsertCells)
                    {
                        AccessKey = "1",
                        Command = InsertCellCommand,
                        Image = new BitmapImage(new Uri("Images/InsertColumn.png", UriKind.RelativeOrAbsolute)),
                        ToolTip = SataLiteResources.Operations.InsertCell
                    };

                    base._operations.Add(insertCell);

                    var insertCellAfter = new Infrastructure.Operation(SataLiteResources.Operations.InsertCellAfter)
                    {
                        AccessKey = "2",
                        Command = InsertCellAfterCommand,
                        Image = new BitmapImage(new Uri("Images/InsertColumnRight.png", UriKind.RelativeOrAbsolute)),
                        ToolTip = SataLiteResources.RibbonButtons.InsertCellAfterToolTip,
                        Modifiers = ModifierKeys.Control | ModifierKeys.Shift,
                        Key = Key.F4,
                        Shortcut = "(Ctrl+Shift+F4)"
                    };

                    base._operations.Add(insertCellAfter);

                    var insertCellBefore = new Infrastructure.Operation(SataLiteResources.Operations.InsertCellBefore)
                    {
                        AccessKey = "3",
                        Image = new BitmapImage(new Uri("Images/InsertColumn.png", UriKind.RelativeOrAbsolute)),
                        Command = InsertCellBeforeCommand,
                        ToolTip = SataLiteResources.RibbonButtons.InsertCellBeforeToolTip,
                        Modifiers = ModifierKeys.Control,
                        Key = Key.F4,
                        Shortcut = "(Ctrl+F4)"
                    };

                    base._operations.Add(insertCellBefore);

                    // Insert Row carries no image or shortcut of its own; its Before and After
                    // children hold the Ctrl+F10 and Ctrl+F11 bindings.
                    var insertRow = new Infrastructure.Operation(SataLiteResources.Operations.InsertRow)
                    {
                        AccessKey = "4",
                        Command = InsertRowCommand,
                        ToolTip = SataLiteResources.RibbonButtons.InsertRowToolTip
                    };
                    var insertRowAfter = new Infrastructure.Operation(SataLiteResources.Operations.InsertRowAfter)
                    {
                        Image = new BitmapImage(new Uri("Images/InsertRowBelow.png", UriKind.RelativeOrAbsolute)),
                        AccessKey = "5",
                        Command = InsertRowAfterCommand,
                        ToolTip = SataLiteResources.RibbonButtons.InsertRowAfterToolTip,
                        Modifiers = ModifierKeys.Control,
                        Key = Key.F11,
                        Shortcut = "(Ctrl+F11)"
                    };
                    var insertRowBefore = new Infrastructure.Operation(SataLiteResources.Operations.InsertRowBefore)
                    {
                        AccessKey = "6",
                        Image = new BitmapImage(new Uri("Images/InsertRowAbove.png", UriKind.RelativeOrAbsolute)),
                        Command = InsertRowBeforeCommand,
                        ToolTip = SataLiteResources.RibbonButtons.InsertRowBeforeToolTip,
                        Modifiers = ModifierKeys.Control,
                        Key = Key.F10,
                        Shortcut = "(Ctrl+F10)"
                    };

                    // Before is added ahead of After, which fixes their order in the submenu.
                    insertRow.Children.Add(insertRowBefore);
                    insertRow.Children.Add(insertRowAfter);

                    base._operations.Add(insertRow);

                    var splitRow = new Infrastructure.Operation(SataLiteResources.Operations.SplitRow)
                    {
                        Image = new BitmapImage(new Uri("Images/splittorows.png", UriKind.RelativeOrAbsolute)),
                        AccessKey = "7",
                        Command = SplitRowCommand,
                        ToolTip = SataLiteResources.RibbonButtons.SplitRowToolTip
                    };

                    base._operations.Add(splitRow);

                    // The two convert-to-header entries are added; the TD conversion command is
                    // not given a menu entry here.
                    var convertTHRow = new Infrastructure.Operation(SataLiteResources.Operations.ConvertToTHRow)
                    {
                        AccessKey = "8",
                        Image = new BitmapImage(new Uri($"Images/ConvertToTH_Scope-Row_32x32.png", UriKind.RelativeOrAbsolute)),
                        Command = TableCellViewModel.ConvertTHRowCommand,
                        ToolTip = SataLiteResources.RibbonButtons.ConvertTHRowToolTip,
                        Modifiers = ModifierKeys.Control,
                        Key = Key.R,
                        Shortcut = "(Ctrl+R)"
                    };

                    base._operations.Add(convertTHRow);

                    var convertTHCol = new Infrastructure.Operation(SataLiteResources.Operations.ConvertToTHCol)
                    {
                        AccessKey = "9",
                        Image = new BitmapImage(new Uri($"Images/ConvertToTH_Scope-Column32x32.png", UriKind.RelativeOrAbsolute)),
                        Command = TableCellViewModel.ConvertTHColumnCommand,
                        ToolTip = SataLiteResources.RibbonButtons.ConvertTHColToolTip,
                        Modifiers = ModifierKeys.Control,
                        Key = Key.C,
                        Shortcut = "(Ctrl+C)"
                    };

                    base._operations.Add(convertTHCol);

                    // Removing and re-adding the Show Table Editor entry moves it to the last
                    // position after all the appended cell operations.
                    var showEditor = this._operations.Where(oo => oo.Text == SataLiteResources.Operations.ShowTableEditor).FirstOrDefault();
                    if (showEditor!=null)
                    {
                        this._operations.Remove(showEditor);
                        this._operations.Add(showEditor);
                    }
                }

                return _operations;
            }
        }

        /// <summary>
        /// Gets or sets the convert TD command.
        /// </summary>
        /// <value>
        /// The convert TD command.
        /// </value>
        public static DelegateCommand ConvertTDCommand { get; private set; }
        /// <summary>
        /// Gets or sets the convert TH row command.
        /// </summary>
        /// <value>
        /// The convert TH row command.
        /// </value>
        public static DelegateCommand ConvertTHRowCommand { get; private set; }
        /// <summary>
        /// Gets or sets the convert TH column command.
        /// </summary>
        /// <value>
        /// The convert TH column command.
        /// </value>
        public static DelegateCommand ConvertTHColumnCommand { get; private set; }

        /// <summary>
        /// Converts the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        private static void Convert(string obj)
        {
            // Converts every selected item to the type named by obj. The first selected item must
            // be a StructureElementAbstractViewModel and obj must not be blank, or nothing
            // changes.
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "Convert", "Begin");

            // These defaults mean any obj other than "THRow" or "THColumn", for example "TD",
            // gives a data cell with no scope.
            ElementType type = ElementType.TD;
            TableHeaderScope scope = TableHeaderScope.None;

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mls = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (mls != null && mls.SelectedItems != null && mls.SelectedItems.Count > 0)
                {
                    // The first selected item is used only as the owner of the undo batch and as
                    // the source of the final selection change event.
                    var model = mls.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (model != null && !string.IsNullOrWhiteSpace(obj))
                    {
                        // The comparisons are exact and case-sensitive: "throw" would fall through
                        // to the TD defaults.
                        if (obj == "THRow")
                        {
                            type = ElementType.TH;
                            scope = TableHeaderScope.Row;
                        }
                        else if (obj == "THColumn")
                        {
                            type = ElementType.TH;
                            scope = TableHeaderScope.Column;
                        }

                        // All caption and scope changes inside this block are recorded as one undo
                        // step named Convert.
                        using (UndoBatch undo = new UndoBatch(model, SataLiteResources.TableTools.Convert, false))
                        {
                            List<IStructureViewModel> children = new List<IStructureViewModel>();
                            // The selection is copied before Clear, so the loop still sees every
                            // item that was selected.
                            var list = mls.SelectedItems.ToList();
                            mls.Clear();
                            list.ForEach((v) =>
                            {
                                // The new type is applied by writing its name ("TD" or "TH") into
                                // each item's Caption.
                                v.Caption = type.ToString();
                                if (type == ElementType.TH)
                                {
                                    // The scope is written after the caption change, through the
                                    // object that the model element's GetObject returns rather
                                    // than through v itself. The cast to TableHeaderElement
                                    // assumes that object now holds a header element.
                                    var th = v.StructureElement.ModelElement.GetObject() as IStructureViewModel;
                                    if (th != null)
                                    {
                                        ((TableHeaderElement)th.StructureElement).Scope = scope.ToString();
                                    }
                                }
                            });
                        }

                        // Runs after the undo batch is disposed, so listeners see the finished
                        // conversion.
                        model.RaiseSelectionChanged();
                    }

                }
            }

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "Convert", "Finish");
        }        
        /// <summary>
        /// Determines whether this instance can convert the specified object.
        /// </summary>
        /// <param name="obj">The object.</param>
        /// <returns></returns>
        private static bool CanConvert(string obj)
        {
            // Enables a convert command only when every selected item is a table cell and at least
            // one of them would change.
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CanConvert", "Begin");

            // The same string rules as in Convert pick the target type and scope, so the
            // enablement and the action stay in step.
            bool isCanConvert = false;
            ElementType type = ElementType.TD;
            TableHeaderScope scope = TableHeaderScope.None;

            if (!string.IsNullOrWhiteSpace(obj))
            {
                if (obj == "THRow")
                {
                    type = ElementType.TH;
                    scope = TableHeaderScope.Row;
                }
                else if (obj == "THColumn")
                {
                    type = ElementType.TH;
                    scope = TableHeaderScope.Column;
                }
            }

            // TrueForAll is true for an empty selection; in that case the Any checks below return
            // false, so nothing is convertible with no selection.
            isCanConvert = TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.TrueForAll(l => l is TableCellViewModel);
            if (isCanConvert)
            {
                // Scope None means the target is TD: the command is enabled if any selected cell's
                // Type string is not "TD".
                if (scope == TableHeaderScope.None)
                {
                    // The cast to TableCellElement relies on the TrueForAll check above; for
                    // example, with two TD cells selected this yields false for "TD" and stays
                    // true for "THRow".
                    isCanConvert &= TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Any(v => ((TableCellElement)v.StructureElement).Type != type.ToString());
                }
                else
                {
                    // For a header target, a cell qualifies if it is not a header at all or its
                    // Scope string differs, for example a Row-scoped header when converting to
                    // Column.
                    isCanConvert &= TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Any(v => !(v.StructureElement is TableHeaderElement) || ((TableHeaderElement)v.StructureElement).Scope != scope.ToString());
                }
            }

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CanConvert", "Finish");

            return isCanConvert;
        }

        /// <summary>
        /// Gets or sets the insert cells action request.
        /// </summary>
        /// <value>
        /// The insert cells action request.
        /// </value>
        public static InteractionRequest<InsertCellsAction> InsertCellsActionRequest { get; set; }

        /// <summary>
        /// Gets or sets the insert cell command.
        /// </summary>
        /// <value>
        /// The insert cell command.
        /// </value>
        public static DelegateCommand InsertCellCommand { get; set; }
        /// <summary>
        /// Gets or sets the insert cell after command.
        /// </summary>
        /// <value>
        /// The insert cell after command.
        /// </value>
        public static DelegateCommand InsertCellAfterCommand { get; set; }
        /// <summary>
        /// Gets or sets the insert cell before command.
        /// </summary>
        /// <value>
        /// The insert cell before command.
        /// </value>
        public static DelegateCommand InsertCellBeforeCommand { get; set; }

        /// <summary>
        /// Inserts the cell.
        /// </summary>
        private static void InsertCell()
        {
            // Dialog path for inserting cells. It raises InsertCellsActionRequest with defaults of
            // one cell and Before. If the user confirms, it adds the chosen number of TD cells
            // next to each selected cell, all in one undo step.
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "InsertCell", "Begin");

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mls = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;

                if (mls != null && mls.SelectedItems != null && mls.SelectedItems.Count > 0)
                {
                    var model = mls.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (model != null)
                    {
                        // These locals are the dialog defaults; the callback below overwrites them
                        // with the user's answers.
                        int numCells = 1;
                        bool isAfter = false;
                        bool isBefore = true;
                        bool isConfirmed = false;

                        // The callback copies the dialog result back into the locals.
                        InsertCellsActionRequest.Raise(new InsertCellsAction() { NumCells = numCells, InsertCellBefore = isBefore, InsertCellAfter = isAfter },
                            (cb) =>
                            {
                                numCells = cb.NumCells;
                                isBefore = cb.InsertCellBefore;
                                isAfter = cb.InsertCellAfter;
                                isConfirmed = cb.Confirmed;


                            });
                        // isConfirmed is read right after Raise returns, so only a callback that
                        // has already run by then can let the insert go ahead.
                        if (isConfirmed)
                        {
                            using (UndoBatch undo = new UndoBatch(model, SataLiteResources.Operations.InsertCell, false))
                            {
                                var viewModels = new List<IStructureViewModel>();
                                // Sorting by TreePath processes cells in tree order, so cells
                                // inserted for earlier cells are placed before those for later
                                // ones.
                                var selectedList = mls.SelectedItems.ToList().OrderBy(l => l.TreePath).ToList();

                                // Grouping by parent row walks row by row; the inner loop then
                                // picks, from the sorted list, only the cells whose Parent is that
                                // row.
                                var parents = selectedList.GroupBy(l => l.Parent).ToList();
                                mls.Clear();
                                foreach (var parent in parents)
                                {
                                    foreach (var selected in selectedList)
                                    {                                        
                                        if (selected.Parent == parent.Key)
                                        {
                                            if (selectedList.Where(c => c.Parent == parent.Key).ToList().Count > 0)
                                            {
                                                // The parent row is deselected, since the selection
                                                // was cleared and the new cells belong under it.
                                                parent.Key.IsSelected = false;
                                                for (int i = 0; i < numCells; i++)
                                                {
                                                    // Each new cell is a TD structure element parented
                                                    // to the selected cell's row element, and its view
                                                    // model is parented to the same row.
                                                    var cell = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.TD), selected.Parent.StructureElement), selected.Parent);
                                                    // The dialog can set Before or After; with Before,
                                                    // for example, numCells = 2 puts two new TDs ahead
                                                    // of the selected cell. If neither flag is set, the
                                                    // cells are created but DropModeSwitch is not
                                                    // called.
                                                    if (isBefore)
                                                    {
                                                        ((StructureElementAbstractViewModel)selected).DropModeSwitch(cell, DropPosition.InsertBefore);
                                                    }
                                                    else if (isAfter)
                                                    {
                                                        ((StructureElementAbstractViewModel)selected).DropModeSwitch(cell, DropPosition.InsertAfter);
                                                    }

                                                    viewModels.Add(cell);
                                                }
                                            }
                                        }
                                    }
                                }
                            }

                            model.RaiseSelectionChanged();
                        }
                    }

                }
            }

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "InsertCell", "Finish");
        }
        /// <summary>
        /// Inserts the cell.
        /// </summary>
        /// <param name="position">The position.</param>
        private static void InsertCell(DropPosition position)
        {
            // No-dialog path: inserts exactly one TD next to each selected cell at the given
            // position, all as one undo step named Insert Cell.
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "InsertCell", "Begin");

            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var mls = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;

                if (mls != null && mls.SelectedItems != null && mls.SelectedItems.Count > 0)
                {
                    var model = mls.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (model != null)
                    {
                        using (UndoBatch undo = new UndoBatch(model, SataLiteResources.Operations.InsertCell, false))
                        {
                            var viewModels = new List<IStructureViewModel>();
                            // The same tree-order sort and grouping by row as the dialog path, so
                            // multiple selected cells each get their own new neighbour.
                            var selectedList = mls.SelectedItems.ToList().OrderBy(l => l.TreePath).ToList();
                            var parents = selectedList.GroupBy(l => l.Parent).ToList();
                            mls.Clear();
                            foreach (var parent in parents)
                            {
                                foreach (var selected in selectedList)
                                {
                                    if (selected.Parent == parent.Key)
                                    {
                                        if (selectedList.Where(c => c.Parent == parent.Key).ToList().Count > 0)
                                        {
                                            // Deselects the row that holds the cell before the new
                                            // cell is placed with DropModeSwitch.
                                            parent.Key.IsSelected = false;
                                            var cell = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.TD), selected.Parent.StructureElement), selected.Parent);
                                            ((StructureElementAbstractViewModel)selected).DropModeSwitch(cell, position);

                                            viewModels.Add(cell);
                                        }
                                    }
                                }
                            }
                        }

                        model.RaiseSelectionChanged();
                    }

                }
            }

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "InsertCell", "Finish");
        }

        /// <summary>
        /// Gets or sets the insert row command.
        /// </summary>
        /// <value>
        /// The insert row command.
        /// </value>
        private static DelegateCommand InsertRowCommand { get; set; }

        /// <summary>
        /// Gets or sets the insert row after command.
        /// </summary>
        /// <value>
        /// The insert row after command.
        /// </value>
        public static DelegateCommand InsertRowAfterCommand { get; set; }
        /// <summary>
        /// Gets or sets the insert row before command.
        /// </summary>
        /// <value>
        /// The insert row before command.
        /// </value>
        public static DelegateCommand InsertRowBeforeCommand { get; set; }
        /// <summary>
        /// Inserts the row.
        /// </summary>
        /// <param name="position">The position.</param>
        private static void InsertRow(DropPosition position)
        {
            // Adds one new TR before or after each distinct row that holds selected cells, and
            // fills each new row with as many cells as the table has columns. Any exception is
            // logged and swallowed.
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "InsertRow", "Begin");

            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    var mls = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;

                    if (mls != null && mls.SelectedItems != null && mls.SelectedItems.Count > 0)
                    {
                        var model = mls.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;

                        if(model!=null)
                        {                            
                            using (UndoBatch undo = new UndoBatch(model, SataLiteResources.Operations.InsertRow, false))
                            {
                                int numCells = 0;
                                // Grouping by Parent gives one group per row, so three cells
                                // selected in the same row still add only one row. Ordering by the
                                // row's TreePath processes rows in tree order.
                                var parents = mls.SelectedItems.GroupBy(l => l.Parent).OrderBy(l=>l.Key.TreePath).ToList();

                                var viewModels = new List<IStructureViewModel>();
                                foreach (var parent in parents)
                                {
                                    var selected = parent.FirstOrDefault();
                                    if (selected != null && selected.Parent != null)
                                    {

                                        // The column count is computed once, from the first group
                                        // whose parent is a TableRowViewModel, and reused for
                                        // every later row.
                                        if (selected.Parent != null && selected.Parent is TableRowViewModel && numCells == 0)
                                        {
                                            var current = selected.Parent;
                                            while (current != null && !(current is TableViewModel))
                                            {
                                                current = current.Parent;
                                            }
                                            if (current != null && current.StructureElement != null && current.StructureElement.ModelElement is ITag)
                                            {
                                                // The count comes from TableUtilities over the
                                                // enclosing table's tag. If no TableViewModel
                                                // ancestor or ITag is found, numCells stays 0 and
                                                // the new rows get no cells.
                                                numCells = new TableUtilities(current.StructureElement.ModelElement as ITag).GetNumCols();
                                            }
                                        }

                                        // The new TR's structure element is parented to the row's
                                        // parent element (the table or its section), while
                                        // DropModeSwitch on the row view model places it relative
                                        // to that row.
                                        var row = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.TR), selected.Parent.Parent.StructureElement), selected.Parent);
                                        ((StructureElementAbstractViewModel)selected.Parent).DropModeSwitch(row, position);

                                        // For example, in a 4-column table, selecting cells in two
                                        // rows adds two new rows of 4 cells each.
                                        for (int i = 0; i < numCells; i++)
                                        {
                                            TableRowViewModel.CreateCell((TableRowViewModel)row);
                                        }

                                        viewModels.Add(row);
                                    }
                                }

                                // The selection is replaced with the new rows; IsUserSelected is
                                // set false before IsSelected is set true.
                                mls.Clear();
                                viewModels.ForEach(r => { r.IsUserSelected = false; r.IsSelected = true; });
                            }

                            model.RaiseSelectionChanged(true);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and not rethrown, and the using block has already
                // disposed the undo batch.
                LogManager.WriteMessage(ex, true);
            }

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "InsertRow", "Finish");
        }

        /// <summary>
        /// Insert Row is enabled under the CanInsert rule, and additionally only when no selected
        /// cell sits directly under the tree root.
        /// </summary>
        private static bool CanInsertRow()
        {
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CanInsertRow", "Begin");

            bool result = CanInsert();
            if (result)
            {
                // Only evaluated when CanInsert succeeded, which already guarantees CurrentTagRoot
                // is not null.
                result = !TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Any(l => l.Parent is TagsRootViewModel);
            }

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CanInsertRow", "Finish");

            return result;
        }

        /// <summary>
        /// Determines whether cells can be inserted for the current selection.
        /// </summary>
        /// <returns></returns>
        private static bool CanInsert()
        {
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CanInsert", "Begin");

            // True when every selected item is a table cell; it is also true for an empty
            // selection, which the insert methods then skip through their Count > 0 checks.
            bool result = TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.TrueForAll(l => l is TableCellViewModel);

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CanInsert", "Finish");

            return result;
        }

        /// <summary>
        /// Gets or sets the split row command.
        /// </summary>
        /// <value>
        /// The split row command.
        /// </value>
        public static DelegateCommand SplitRowCommand { get; set; }

        /// <summary>
        /// Splits the row.
        /// </summary>
        private static void SplitRow()
        {
            // Splits the row of the selected cell into several rows, one per text line found in
            // that cell. CreateTD distributes the content of every cell in the row over those new
            // rows. The new rows are inserted before the original row, the original is deleted and
            // untagged, and the table is selected.
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "SplitRow", "Begin");

            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    var mls = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;

                    if (mls != null && mls.SelectedItems != null && mls.SelectedItems.Count > 0)
                    {
                        // The first selected item must be a TableCellViewModel; CanSplitRow also
                        // requires it to be the only selected item.
                        var model = mls.SelectedItems.FirstOrDefault() as TableCellViewModel;

                        if (model != null)
                        {
                            IStructureViewModel table = null;
                            using (UndoBatch undo = new UndoBatch(model, SataLiteResources.Operations.SplitRow, false))
                            {
                                var selected = mls.SelectedItems.FirstOrDefault() as TableCellViewModel;
                                selected = selected == null ? model : selected;

                                // Walks up the ancestors to the nearest TableRowViewModel, since
                                // the cell may sit under intermediate nodes.
                                var tr = selected.Parent;
                                while (tr != null && !(tr is TableRowViewModel))
                                {
                                    tr = tr.Parent;
                                }

                                // With no enclosing row there is nothing to split; this early
                                // return logs Finish itself because it skips the final log call.
                                if (tr == null)
                                {
                                    ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "SplitRow", "Finish");
                                    return;
                                }

                                // The enclosing table is looked up before the row is deleted, so
                                // it can be selected afterwards.
                                table = tr.Parent;
                                while (table != null && !(table is TableViewModel))
                                {
                                    table = table.Parent;
                                }
                                             
                                List<BasicElement> elements;
                                // Maps each text line key to an array with one TD slot per child
                                // of the original row; a slot stays null where a cell has no
                                // content on that line.
                                Dictionary<Tuple<int, int, int>, TD[]> rows = new Dictionary<Tuple<int, int, int>, TD[]>();
                                int index;
                                int columnspan;
                                var isFirst = true;

                                // The selected cell is processed first with isFirst true, so only
                                // its lines create the dictionary entries that define the new
                                // rows.
                                CreateTD(tr, out elements, rows, out index, out columnspan, selected, isFirst);

                                isFirst = false;

                                // The other cells of the row are then fitted into those rows; the
                                // selected cell is skipped because it was already placed.
                                foreach (var col in tr.Children)
                                {
                                    if (col != selected)
                                    {
                                        CreateTD(tr, out elements, rows, out index, out columnspan, col, isFirst);
                                    }
                                }

                                List<IDragSource> dropList = new List<IDragSource>();

                                // Keys are visited in descending order and each new row is
                                // inserted directly before the original row, so the new rows end
                                // up in descending key order above it.
                                foreach (var cell in rows.OrderByDescending(rr => rr.Key))
                                {
                                    mls.Clear();
                                    
                                    // Clearing the selection before each CreateRow call keeps the
                                    // row creation from acting on a previous selection.
                                    var nrow = (TableRowViewModel)TableRowViewModel.CreateRow((TableRowViewModel)tr, DropPosition.InsertBefore, false);
                                                                        
                                    foreach (var cl in cell.Value)
                                    {
                                        TableCellViewModel ncell = null;
                                        // A null slot still gets an empty cell so columns stay
                                        // aligned; a TD with null Content marks a slot covered by
                                        // a row span from above and gets no cell.
                                        if (cl == null || cl.Content != null)
                                        {
                                            ncell = TableRowViewModel.CreateCell(nrow);
                                        }

                                        // The slot's basic elements are moved into the new cell by
                                        // dropping their view models, and the spans computed by
                                        // CreateTD are copied onto the cell element.
                                        if (cl != null && cl.Content != null)
                                        {
                                            dropList.Clear();
                                            cl.Content.ForEach((c) =>
                                            { 
                                                dropList.Add(c.ViewModel as IDragSource);
                                            });
                                            ncell.Drop(dropList, DropPosition.Add, false);
                                            ((TableCellElement)ncell.StructureElement).ColumnSpan = cl.ColumnSpan;
                                            ((TableCellElement)ncell.StructureElement).RowSpan = cl.RowSpan;
                                            ncell.IsExpanded = false;
                                        }
                                    }

                                    nrow.IsExpanded = false;
                                }
                                                                                                
                                // Runs inside the undo batch, so undo restores the original row
                                // along with removing the new rows.
                                tr.DeleteAndUntagMe();
                            }

                            // The table is selected and raises selection changed after the undo
                            // batch has closed.
                            if (table != null)
                            {
                                table.IsSelected = true;
                                table.RaiseSelectionChanged(true);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "SplitRow", "Finish");
        }

        /// <summary>
        /// Splits one cell's basic elements into groups by text line and places each group in the
        /// rows dictionary at the cell's column index. For the first cell each line creates a new
        /// row; later cells join a row by line position, may get a RowSpan across several rows, or
        /// fall back to the last row. The out parameters return the cell's column span, its index
        /// and its basic elements.
        /// </summary>
        private static void CreateTD(IStructureViewModel row, out List<BasicElement> basics, Dictionary<Tuple<int, int, int>, TD[]> rows, out int index, out int columnspan, IStructureViewModel col, bool isFirst)
        {
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CreateTD", "Begin");

            // Column span defaults to 1 and is read from the cell element only for table cells.
            columnspan = 1;
            if (col != null && col is TableCellViewModel)
            {
                columnspan = ((TableCellElement)col.StructureElement).ColumnSpan;
            }

            // The slot index is the cell's position among the row's children, which matches the
            // array length set when a row is created.
            index = row.Children.IndexOf(col);
            // The -1 is passed through unchanged to GetBasicElementsOfStructureElement.
            basics = StructureViewModel.GetBasicElementsOfStructureElement(col, -1);

            foreach (var cols in StructureViewModel.ElementsHasSameLine(basics, true))
            {
                // Integer average of the line key's second and third values; for example, a line
                // keyed (1, 495, 485) gives mid 490.
                var mid = (cols.Key.Item2 + cols.Key.Item3) / 2;
                // A row matches when its key has the same first value and mid lies strictly
                // between its second and third values; with mid 490, key (1, 500, 480) matches
                // because 500 > 490 > 480.
                var key = rows.Keys.Where(k => k.Item1 == cols.Key.Item1 && k.Item2 > mid && mid > k.Item3).FirstOrDefault();
                if (key != null)
                {
                    // The last dictionary entry is the one the previous line may have been written
                    // to; its slot at this index decides whether content is carried over.
                    var oldRow = rows.LastOrDefault();
                    if (oldRow.Value == null)
                    {
                        rows[key][index] = new TD() { Content = cols.Value, ColumnSpan = columnspan, RowSpan = 1 };
                    }
                    else
                    {
                        // If the last row already holds content for this column, that content plus
                        // the current line is moved into the matched row, and the old slot's list
                        // is emptied.
                        var old = oldRow.Value[index];
                        if (old == null)
                        {
                            rows[key][index] = new TD() { Content = cols.Value, ColumnSpan = columnspan, RowSpan = 1 };
                        }
                        else
                        {
                            // The combined list is copied into a new TD before Clear, so clearing
                            // the old list does not empty the new cell.
                            old.Content.AddRange(cols.Value);
                            rows[key][index] = new TD() { Content = new List<BasicElement>(old.Content), ColumnSpan = columnspan, RowSpan = 1 };
                            old.Content.Clear();
                        }
                    }
                }
                else if (isFirst)
                {
                    // For the selected cell, every line becomes a new row keyed by the line
                    // itself, with one slot per child of the original row.
                    key = cols.Key;
                    rows[key] = new TD[row.Children.Count];
                    rows[key][index] = new TD() { Content = cols.Value, ColumnSpan = columnspan, RowSpan = 1 };
                }
                else
                {
                    // No row contains this line's midpoint, so the line is treated as spanning
                    // rows: from is the last key, up to the first stop, whose second value is at
                    // most the line's second value plus 65536. to is the first key whose third
                    // value is at least the line's third value minus 65536.
                    int row1 = 0;
                    var from = rows.Count;
                    var to = rows.Count;
                    foreach (var k in rows.Keys)
                    {
                        // Both tests also require the same first key value as the line.
                        if (k.Item1 == cols.Key.Item1 && k.Item2 <= cols.Key.Item2 + 65536)
                        {
                            from = row1;
                        }

                        // The loop stops at the first row that satisfies the lower test, so from
                        // is never later than to in the same scan.
                        if (k.Item1 == cols.Key.Item1 && k.Item3 >= cols.Key.Item3 - 65536)
                        {
                            to = row1;
                            break;
                        }

                        row1++;
                    }

                    // Each index still equals rows.Count when no key met its test; the span case
                    // applies only when both were found.
                    if (to < rows.Count && from < rows.Count)
                    {
                        var fromRow = rows.Values.ElementAt(from);
                        var fromIndex = row.Children.IndexOf(col);
                        if (fromRow[fromIndex] == null)
                        {
                            // The span covers rows from..to inclusive; for example, from 0 and to
                            // 2 give RowSpan 3.
                            fromRow[fromIndex] = new TD() { Content = cols.Value, ColumnSpan = columnspan, RowSpan = to - from + 1 };
                        }
                        else if(fromRow[fromIndex].Content == null)
                        {
                            fromRow[fromIndex].Content = cols.Value;
                            fromRow[fromIndex].ColumnSpan = columnspan;
                            fromRow[fromIndex].RowSpan = to - from + 1;
                        }
                        else
                        {
                            fromRow[fromIndex].Content.AddRange(cols.Value);
                        }

                        // The rows below the spanning cell get a TD with null Content, which
                        // SplitRow treats as covered and creates no cell for.
                        for (int i = from + 1; i <= to; i++)
                        {
                            if (rows.Values.ElementAt(i) != null)
                            {
                                fromRow = rows.Values.ElementAt(i);
                            }

                            // Overwrites that row's slot at the cell's index with a placeholder,
                            // even if the slot held content before.
                            fromRow[fromIndex] = new TD() { Content = null };
                        }
                    }
                    else
                    {
                        // Fallback when no row range is found: the line is added to the last row
                        // in the dictionary.
                        var lastRow = rows.Values.LastOrDefault();
                        if (lastRow[row.Children.IndexOf(col)] == null)
                        {
                            lastRow[row.Children.IndexOf(col)] = new TD() { Content = cols.Value, ColumnSpan = columnspan, RowSpan = 1 };
                        }
                        else if(lastRow[row.Children.IndexOf(col)] != null && lastRow[row.Children.IndexOf(col)].Content == null)
                        {
                            // The last row's slot is a span placeholder, so rows are scanned from
                            // the bottom up for the cell with content and RowSpan above 1 that
                            // covers it, and the line is appended there.
                            for (int i = rows.Values.Count - 1; i >= 0; i--)
                            {
                                //row from bottom to top find the cell that spans rows
                                if (rows.Values.ElementAt(i) != null)
                                {
                                    lastRow = rows.Values.ElementAt(i);
                                    var lastTd = lastRow[row.Children.IndexOf(col)];
                                    if (lastTd.Content != null && lastTd.RowSpan > 1)
                                    {
                                        lastTd.Content.AddRange(cols.Value);
                                        break;
                                    }
                                }
                            }                            
                        }
                        else
                        {
                            // The slot already has content, so the line joins it in the same cell.
                            var lastTd = lastRow[row.Children.IndexOf(col)];
                            if (lastTd.Content != null)
                            {
                                lastTd.Content.AddRange(cols.Value);
                            }
                        }
                    }
                }
            }

            isFirst = false;

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CreateTD", "Finish");
        }

        /// <summary>
        /// Determines whether this instance can split row.
        /// </summary>
        /// <returns></returns>
        private static bool CanSplitRow()
        {
            // Split Row is enabled only for exactly one selected table cell whose content falls on
            // more than one text line.
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CanSplitRow", "Begin");

            // Unlike the other checks, this reads CurrentTagRoot without a null test.
            var result = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1;
            if (result)
            {
                var cell = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault() as TableCellViewModel;
                result = cell != null;
                if (result)
                {
                    var basics = StructureViewModel.GetBasicElementsOfStructureElement(cell, -1);
                    // ElementsHasSameLine groups the cell's basic elements by line; a single group
                    // would give a split with only one row.
                    result = StructureViewModel.ElementsHasSameLine(basics, true).Count > 1;
                }
            }

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CanSplitRow", "Finish");

            return result;
        }

        /// <summary>
        /// Determines whether this instance can merge.
        /// </summary>
        /// <returns></returns>
        protected static bool CanMerge()
        {
            // Allows a merge only when the base merge check passes and every selected item is a
            // table cell; with an empty selection the base result is returned unchanged.
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CanMerge", "Begin");

            bool isCanMerge = StructureElementAbstractViewModel.CanMerge();
            if (isCanMerge)
            {
                if (TagsRootViewModel.CurrentTagRoot != null)
                    {
                    var mls = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                    if (mls != null && mls.SelectedItems != null && mls.SelectedItems.Count > 0)
                        {
                        // Replaces the base result, which at this point is already true.
                        isCanMerge = mls.SelectedItems.TrueForAll(c => c is TableCellViewModel);
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "CanMerge", "Finish");

            return isCanMerge;
        }
 
        /// <summary>
        /// Gets the button menu.
        /// </summary>
        /// <value>
        /// The button menu.
        /// </value>
        public ContextMenu ButtonMenu
        {
            get
            {
                // The menu is built on the first read and then reused. The field is static, so all
                // cells share one menu until OnMultipleSelectionServicePropertyChanged sets it
                // back to null.
                if (_buttonMenu == null)
                    {
                    _buttonMenu = new ContextMenu();

                    // The button menu is MenuOptions minus the tree navigation, tagging and table
                    // editor entries, matched by display text.
                    foreach (var operation in MenuOptions.Where(m => m.Text != SataLiteResources.Operations.Expand &&
                                                                   m.Text != SataLiteResources.Operations.ExpandTags &&
                                                                   m.Text != SataLiteResources.Operations.Collapse &&
                                                                   m.Text != SataLiteResources.Operations.CreateTag &&
                                                                   m.Text != SataLiteResources.Operations.LevelUp &&
                                                                   m.Text != SataLiteResources.Operations.LevelUpChildren &&
                                                                   m.Text != SataLiteResources.Operations.RepresentContent &&
                                                                   m.Text != SataLiteResources.Operations.ShowTableEditor))
                        {
                        // GetMenuItem returns a pair whose Key is the menu item and whose Value is
                        // its key binding.
                        var item = GetMenuItem(operation);

                        _buttonMenu.Items.Add(item.Key);

                        // Only operations with a real key get an input binding on the menu, so the
                        // shortcuts such as Ctrl+R work while it is open.
                        if (operation.Key != Key.None)
                            {
                            _buttonMenu.InputBindings.Add(item.Value);
                        }

                    }
                }
                return _buttonMenu;
            }
        }
        /// <summary>
        /// Shared by every TableCellViewModel, so reading ButtonMenu on any cell returns the menu
        /// built from whichever cell's MenuOptions built it first.
        /// </summary>
        private static ContextMenu _buttonMenu = null;
        /// <summary>
        /// Holds the Type of the last cell that handled a selection change, so the handler can tell
        /// when the cached menu belongs to another type.
        /// </summary>
        private static string _type = null;
        /// <summary>
        /// Reacts to selection changes while the Table Tools window is active: it drops the shared
        /// button menu when the cell type changed, or refreshes the merge and split commands'
        /// enabled state. It then notifies ButtonMenu and passes the event on to the base handler.
        /// </summary>
        public override void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");

            // Every other property change is ignored, and the base handler is not called for it
            // either.
            if (e.PropertyName == "SelectedItems")
            {
                // Nothing in this handler runs, including the base call, once _menu is set.
                if (_menu == null)
                {
                    if (DocumentFactory.ActiveWindow == "TableTools")
                    {
                        // A different Type from the last handled cell invalidates the shared menu,
                        // so the next ButtonMenu read rebuilds it from this cell's operations.
                        if (_type != this.Type)
                        {
                            _buttonMenu = null;
                        }
                        else if (this.IsSelected)
                        {
                            // With the same type, only a selected cell re-queries whether Merge
                            // Cells By Row and Split Row can run for the new selection.
                            StructureElementViewModel.MergeCellsByRowCommand.RaiseCanExecuteChanged();
                            TableCellViewModel.SplitRowCommand.RaiseCanExecuteChanged();
                        }

                        // Recorded after the comparison, so the next selection change compares
                        // against this cell's type.
                        _type = this.Type;
                        RaisePropertyChanged(() => ButtonMenu);
                    }

                    // Called only inside the SelectedItems and _menu == null checks, so the base
                    // sees just the events this handler accepted.
                    base.OnMultipleSelectionServicePropertyChanged(sender, e);
                }
            }

            ActionLogger.GetInstance.Log("Structure", "TableCellViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
        }
    }
}
