/*
 * Provides the structure-tree view model for a table tag, together with static commands that act
 * on the tables in the current multiple selection. The commands step to the next or previous
 * table, linearize tables horizontally or vertically, merge tables by row or by column, insert
 * rows and captions, link data cells to header cells, and build a new table from loose page
 * elements. Every command reads TagsRootViewModel.CurrentTagRoot and its selection service, so it
 * acts on the selection and not on the instance it is reached through. Edits run inside UndoBatch
 * scopes so each command undoes as one step, and afterwards the code publishes events and raises
 * selection changed to refresh the views. The MenuOptions getter wires these commands into the
 * context menu and swaps in a merge submenu while several tables are selected.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using MonitoredUndo;
using PropertyTools;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using LoggerLibrary;
using Validation;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// Wraps one table structure element. Instance members expose this table's rows and menu, while
    /// the static commands operate on whatever tables are selected in the current tag root.
    /// </summary>
    public class TableViewModel : StructureElementViewModel, ITableViewModel
    {
        /// <summary>
        /// Builds each command once for the type, so all table view models share one command object
        /// per action. A CanExecute change raised anywhere therefore reaches every bound menu
        /// entry. The three commands with empty actions back parent menu entries whose submenus
        /// carry the real actions; only their CanExecute matters.
        /// </summary>
        static TableViewModel()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "TableViewModel", "Begin");
            InsertRowCommand = new DelegateCommand(InsertRow, CanInsertRow);
            InsertCaptionCommand = new DelegateCommand(InsertCaption, CanInsertCaption);
            HorizontallyCommand = new DelegateCommand(_LinearizeHorizontally, CanLinearize);
            VerticallyCommand = new DelegateCommand(_LinearizeVertically, CanLineraizeVertical);
            LinearizeCommand = new DelegateCommand(() => { }, CanLinearize);
            CreateLinkedHeaderCommand = new DelegateCommand(() => { }, CanCreateLinkedHeader);
            CreateOneLevelLinkedHeaderCommand = new DelegateCommand(_CreateOneLevelLinkedHeader, CanCreateLinkedHeader);
            CreateRecursiveLinkedHeaderCommand = new DelegateCommand(_CreateRecursiveLinkedHeader, CanCreateLinkedHeader);
            MergeTableCommand = new DelegateCommand(() => { }, CanMergeTables);
            MergeTablesByColumnCommand = new DelegateCommand(MergeTablesByColumn, CanMergeTablesByColumn);
            MergeTablesByRowCommand = new DelegateCommand(MergeTablesByRow, CanMergeTables);
            AutoSummaryCommand = new DelegateCommand(AutoSummary, CanAutoSummary);
            NextTableCommand = new DelegateCommand(GetNextTable, CanGetNextTable);
            PreviousTableCommand = new DelegateCommand(GetPreviousTable, CanGetPreviousTable);
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "TableViewModel", "Finish");
        }

        /// <summary>
        /// Only logs; the element and parent are handled by the base constructor.
        /// </summary>
        public TableViewModel(IStructureElement modelElement, IStructureViewModel parent) : base(modelElement, parent)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "base", "Begin");
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "base", "Finish");
        }

        /// <summary>
        /// Returns the same rows as GetRows, cast to IDragSource so they can be passed straight to
        /// Drop. Each row view model must implement that interface, or the cast throws.
        /// </summary>
        public List<IDragSource> GetRowsAsDragSource()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetRowsAsDragSource", "Begin");
            List<IDragSource> rows = new List<IDragSource>();
            GetRows().ForEach(r => rows.Add((IDragSource)r));
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetRowsAsDragSource", "Finish");
            return rows;
        }

        /// <summary>
        /// Collects the caption children of every given table. Each child is cast to
        /// RoleMappedElement for the check, so a child with another element type raises an
        /// exception. That exception is logged, and the list returned holds the captions collected
        /// before it. Null or empty input yields an empty list.
        /// </summary>
        public static List<IStructureViewModel> GetCaptionList(List<IStructureViewModel> selectedTables)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetCaptionList", "Begin");
            List<IStructureViewModel> models = new List<IStructureViewModel>();
            try
            {
                if (selectedTables != null && selectedTables.Count > 0)
                {
                    foreach (IStructureViewModel table in selectedTables)
                    {
                        if (table.Children != null)
                        {
                            // The Any check only admits tables that hold a caption that is a tag
                            // view. The Where below then returns every child mapped to Caption,
                            // whether it is a tag view or not.
                            if (table.Children.Any(c => c is ITagViewModel && ((RoleMappedElement)c.StructureElement).RoleMappedToType == ElementType.Caption.ToString()))
                            {
                                models.AddRange(table.Children.Where(c => ((RoleMappedElement)c.StructureElement).RoleMappedToType == ElementType.Caption.ToString()));
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetCaptionList", "Finish");
            return models;
        }

        /// <summary>
        /// Finds this table's rows at most two levels down. It takes the direct row children when
        /// at least one exists; otherwise it takes the row children of each direct child, such as
        /// rows grouped under a header or body element. Deeper rows are not found. A table with no
        /// children returns an empty list, never null.
        /// </summary>
        public List<IStructureViewModel> GetRows()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetRows", "Begin");
            List<IStructureViewModel> rows = new List<IStructureViewModel>();
            if (Children != null)
            {
                // Rows directly under the table take precedence; when any exist, rows nested in
                // groups beside them are ignored.
                if (Children.Any(c => (c as TableRowViewModel) != null))
                {
                    rows.AddRange(Children.Where(c => (c as TableRowViewModel) != null));
                }
                else
                {
                    Children.ToList().ForEach(e =>
                    {
                        if (e.Children != null)
                        {
                            if (e.Children.Any(c => (c as TableRowViewModel) != null))
                            {
                                rows.AddRange(e.Children.Where(c => (c as TableRowViewModel) != null));
                            }
                        }
                    });
                }
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetRows", "Finish");
            return rows;
        }

        /// <summary>
        /// Builds the table context menu on the first read and caches it. Each later read only
        /// adjusts the merge entry to fit the current selection.
        /// </summary>
        public override List<Operation> MenuOptions
        {
            get
            {
                if (_operations == null)
                {
                    // Starts from the base menu and removes the Copy and Tag Similar entries so
                    // they are not offered for a table.
                    _operations = base.MenuOptions;
                    Operation oldCopy = _operations.Where(oo => oo.Text == SataLiteResources.Operations.Copy).FirstOrDefault();
                    if (oldCopy != null)
                        _operations.Remove(oldCopy);
                    oldCopy = _operations.Where(oo => oo.Text == SataLiteResources.Operations.TagSimilar).FirstOrDefault();
                    if (oldCopy != null)
                        _operations.Remove(oldCopy);

                    // Linearize Table is a parent entry whose command has an empty action. Its two
                    // children do the work and carry the Ctrl+Shift+H and Ctrl+Shift+U shortcuts.
                    Operation linearizeTable = new Operation(SataLiteResources.Operations.LinearizeTable);
                    linearizeTable.AccessKey = "1";
                    linearizeTable.Command = LinearizeCommand;

                    Operation linearizHorizontally = new Operation(SataLiteResources.Operations.LinearizeHorizontally);
                    linearizHorizontally.AccessKey = "2";
                    linearizHorizontally.Command = HorizontallyCommand;
                    linearizHorizontally.Key = Key.H;
                    linearizHorizontally.Shortcut = "(Ctrl+Shift+H)";
                    linearizHorizontally.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    linearizHorizontally.ToolTip = SataLiteResources.RibbonButtons.HorizontallyToolTip;
                    linearizHorizontally.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/Horizontally.png", UriKind.RelativeOrAbsolute));

                    Operation linearizVertically = new Operation(SataLiteResources.Operations.LinearizeVertically);
                    linearizVertically.AccessKey = "3";
                    linearizVertically.Key = Key.U;
                    linearizVertically.Shortcut = "(Ctrl+Shift+U)";
                    linearizVertically.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    linearizVertically.Command = VerticallyCommand;
                    linearizVertically.ToolTip = SataLiteResources.RibbonButtons.VerticallyToolTip;
                    linearizVertically.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/Vertically.png", UriKind.RelativeOrAbsolute));

                    linearizeTable.Children.Add(linearizHorizontally);
                    linearizeTable.Children.Add(linearizVertically);
                    _operations.Add(linearizeTable);

                    Operation insertRow = new Operation(SataLiteResources.Operations.InsertRow);
                    insertRow.AccessKey = "4";
                    insertRow.Command = InsertRowCommand;
                    insertRow.ToolTip = SataLiteResources.RibbonButtons.InsertRowToolTip;
                    insertRow.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/InsertRow.png", UriKind.RelativeOrAbsolute));
                    _operations.Add(insertRow);

                    Operation insertCaption = new Operation(SataLiteResources.Operations.InsertCaption);
                    insertCaption.AccessKey = "5";
                    insertCaption.Command = InsertCaptionCommand;
                    insertCaption.ToolTip = SataLiteResources.RibbonButtons.InsertCaptionToolTip;
                    insertCaption.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/InsertCaption.png", UriKind.RelativeOrAbsolute));
                    _operations.Add(insertCaption);

                    // Linked headers submenu: the one-level entry is on Ctrl+Shift+F10 and the
                    // recursive entry is on Ctrl+Shift+F11. Both reach _CreateLinkedHeader, each
                    // with a different flag.
                    Operation createLinkedHeaders = new Operation(SataLiteResources.Operations.CreateLinkedHeaders);
                    createLinkedHeaders.AccessKey = "6";
                    createLinkedHeaders.Command = CreateLinkedHeaderCommand;

                    Operation oneLevelLink = new Operation(SataLiteResources.Operations.OneLevelLinkedHeader);
                    oneLevelLink.AccessKey = "7";
                    oneLevelLink.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    oneLevelLink.Key = Key.F10;
                    oneLevelLink.Shortcut = "(Ctrl+Shift+F10)";
                    oneLevelLink.Command = CreateOneLevelLinkedHeaderCommand;
                    oneLevelLink.ToolTip = SataLiteResources.RibbonButtons.OneLevelLinkedHeader;
                    oneLevelLink.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/LinkTableHeaders.png", UriKind.RelativeOrAbsolute));

                    Operation recursiveLink = new Operation(SataLiteResources.Operations.RecursiveLinkedHeader);
                    recursiveLink.AccessKey = "8";
                    recursiveLink.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    recursiveLink.Key = Key.F11;
                    recursiveLink.Shortcut = "(Ctrl+Shift+F11)";
                    recursiveLink.Command = CreateRecursiveLinkedHeaderCommand;
                    recursiveLink.ToolTip = SataLiteResources.RibbonButtons.RecursiveLinkedHeader;
                    recursiveLink.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/LinkTableHeaders.png", UriKind.RelativeOrAbsolute));

                    createLinkedHeaders.Children.Add(oneLevelLink);
                    createLinkedHeaders.Children.Add(recursiveLink);
                    _operations.Add(createLinkedHeaders);

                    Operation previousTable = new Operation(SataLiteResources.TableTools.PreviousTable);
                    previousTable.AccessKey = "04";
                    previousTable.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/PreviousTable_32x32.png", UriKind.RelativeOrAbsolute));
                    previousTable.Command = PreviousTableCommand;
                    previousTable.ToolTip = SataLiteResources.TableTools.PreviousTable;
                    _operations.Add(previousTable);

                    Operation nextTable = new Operation(SataLiteResources.TableTools.NextTable);
                    nextTable.AccessKey = "05";
                    nextTable.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/NextTable_32x32.png", UriKind.RelativeOrAbsolute));
                    nextTable.Command = NextTableCommand;
                    nextTable.ToolTip = SataLiteResources.TableTools.NextTable;
                    _operations.Add(nextTable);

                    // Moves the Show Table Editor entry, when the base menu has one, to the end so
                    // it follows all the table entries added above.
                    Operation showtableEditor = _operations.Where(oo => oo.Text == SataLiteResources.Operations.ShowTableEditor).FirstOrDefault();
                    if (showtableEditor != null)
                    {
                        _operations.Remove(showtableEditor);
                        _operations.Add(showtableEditor);
                    }
                }
                // Runs on every read. When several tables are selected and the menu still holds a
                // plain Merge Tag entry, that entry is replaced at the same index by a Merge
                // Tables submenu with by-column and by-row children. Once replaced, the Merge Tag
                // test no longer matches, so the submenu stays until the cache is rebuilt.
                if (_operations.Any(oo => oo.Text == SataLiteResources.Operations.MergeTag) && CanMergeTables())
                {
                    int index = -1;
                    Operation mergeTag = _operations.Where(oo => oo.Text == SataLiteResources.Operations.MergeTag).FirstOrDefault();
                    if (mergeTag != null)
                    {
                        index = _operations.IndexOf(mergeTag);
                        _operations.Remove(mergeTag);
                    }
                    Operation mergeTable = new Operation(SataLiteResources.Operations.MergeTables);
                    mergeTable.AccessKey = "01";
                    mergeTable.Command = MergeTableCommand;

                    Operation mergeTablesByColumn = new Operation(SataLiteResources.Operations.MergeTablesByColumn);
                    mergeTablesByColumn.AccessKey = "02";
                    mergeTablesByColumn.Command = MergeTablesByColumnCommand;
                    mergeTablesByColumn.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/Add columns.png", UriKind.RelativeOrAbsolute));
                    mergeTablesByColumn.ToolTip = SataLiteResources.RibbonButtons.MergeByColToolTip;

                    Operation mergeTablesByRow = new Operation(SataLiteResources.Operations.MergeTablesByRow);
                    mergeTablesByRow.AccessKey = "03";
                    mergeTablesByRow.Command = MergeTablesByRowCommand;
                    mergeTablesByRow.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/add rows (2).png", UriKind.RelativeOrAbsolute));
                    mergeTablesByRow.ToolTip = SataLiteResources.RibbonButtons.MergeByRowToolTip;

                    mergeTable.Children.Add(mergeTablesByColumn);
                    mergeTable.Children.Add(mergeTablesByRow);
                    if (index > -1)
                    {
                        _operations.Insert(index, mergeTable);
                    }
                    else
                    {
                        _operations.Add(mergeTable);
                    }
                }
                else if (!CanMergeTables())
                {
                    // When merging is no longer possible and the Merge Tag entry is gone, the
                    // cached list is dropped and this getter is re-entered with a null cache, so
                    // the menu is built again from the base menu.
                    if (!_operations.Any(oo => oo.Text == SataLiteResources.Operations.MergeTag))
                    {
                        _operations = null;
                        _operations = this.MenuOptions;
                    }
                }
                return _operations;
            }
        }

        public static DelegateCommand NextTableCommand { get; set; }

        /// <summary>
        /// Selects the table after the last selected table. Tables are taken in the order
        /// ValidationUtilities.GetElementsOfType returns them for the whole document model. It
        /// wraps to the first table after the last one, and falls back to the first table when no
        /// table is selected or the selected table is not in the list. Something must be selected,
        /// or nothing happens.
        /// </summary>
        static void GetNextTable()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsViewModel", "GetNextTable", "Begin");
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
            {
                // LastOrDefault picks the table added last to the selection. Non-table items are
                // skipped, and the result is null when no table is selected.
                IStructureViewModel structureViewModel = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList().LastOrDefault(v => v is TableViewModel);
                List<IModelElement> elements = ValidationUtilities.GetElementsOfType(DocumentFactory.GetDocument().ModelDocument.GetModel(), ElementType.Table);
                if (elements != null && elements.Count > 0)
                {
                    IModelElement nextElement = null;
                    if (structureViewModel != null)
                    {
                        int index = 0;
                        if (elements.Contains(structureViewModel.StructureElement.ModelElement))
                        {
                            index = elements.IndexOf(structureViewModel.StructureElement.ModelElement);
                            // Example with three tables: index 0 moves to 1, and index 2 wraps to
                            // 0.
                            if (index >= elements.Count - 1)
                            {
                                index = 0;
                            }
                            else
                            {
                                index++;
                            }
                        }
                        nextElement = elements[index];
                    }
                    else
                    {
                        nextElement = elements.FirstOrDefault();
                    }
                    // The element's GetObject must return an IStructureViewModel. The selection is
                    // cleared first so that only the new table ends up selected; the table is then
                    // marked as user-selected and selected, and scrolled into view.
                    if (nextElement != null && nextElement.GetObject() is IStructureViewModel)
                    {
                        structureViewModel = nextElement.GetObject() as IStructureViewModel;
                        TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                        structureViewModel.IsUserSelected = true;
                        structureViewModel.IsSelected = true;
                        structureViewModel.BringIntoView();
                    }
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsViewModel", "GetNextTable", "Finish");
        }

        /// <summary>
        /// Returns true only when the last selected table is found in the document's table list and
        /// is not its last entry. With tables A, B and C, selecting C returns false, and selecting
        /// nothing but non-table items also returns false.
        /// </summary>
        static bool CanGetNextTable()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanGetNextTable", "Begin");
            bool canDo = false;
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
            {
                IStructureViewModel structureViewModel = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList().LastOrDefault(v => v is TableViewModel);
                List<IModelElement> elements = ValidationUtilities.GetElementsOfType(DocumentFactory.GetDocument().ModelDocument.GetModel(), ElementType.Table);
                if (elements != null && elements.Count > 0 && structureViewModel != null)
                {
                    if (elements.Contains(structureViewModel.StructureElement.ModelElement) && elements.IndexOf(structureViewModel.StructureElement.ModelElement) < elements.Count - 1)
                        canDo = true;
                }
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanGetNextTable", "Finish");
            return canDo;
        }

        public static DelegateCommand PreviousTableCommand { get; set; }

        /// <summary>
        /// Mirror of GetNextTable: it steps one table back and wraps from the first table to the
        /// last. With no selected table, it still falls back to the first table, not the last.
        /// </summary>
        static void GetPreviousTable()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsViewModel", "GetPreviousTable", "Begin");
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
            {
                IStructureViewModel structureViewModel = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList().LastOrDefault(v => v is TableViewModel);
                List<IModelElement> elements = ValidationUtilities.GetElementsOfType(DocumentFactory.GetDocument().ModelDocument.GetModel(), ElementType.Table);
                if (elements != null && elements.Count > 0)
                {
                    IModelElement nextElement = null;
                    if (structureViewModel != null)
                    {
                        int index = 0;
                        if (elements.Contains(structureViewModel.StructureElement.ModelElement))
                        {
                            index = elements.IndexOf(structureViewModel.StructureElement.ModelElement);
                            // index <= 0 covers the first table. With three tables, index 0
                            // becomes 2 and index 2 becomes 1.
                            if (index <= 0)
                            {
                                index = elements.Count - 1;
                            }
                            else
                            {
                                index--;
                            }
                        }
                        nextElement = elements[index];
                    }
                    else
                    {
                        nextElement = elements.FirstOrDefault();
                    }
                    if (nextElement != null && nextElement.GetObject() is IStructureViewModel)
                    {
                        structureViewModel = nextElement.GetObject() as IStructureViewModel;
                        TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                        structureViewModel.IsUserSelected = true;
                        structureViewModel.IsSelected = true;
                        structureViewModel.BringIntoView();
                    }
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "TableToolsViewModel", "GetPreviousTable", "Finish");
        }

        /// <summary>
        /// Returns true only when the last selected table appears in the document's table list
        /// after the first entry.
        /// </summary>
        static bool CanGetPreviousTable()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanGetNextTable", "Begin");
            bool canDo = false;
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
            {
                IStructureViewModel structureViewModel = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList().LastOrDefault(v => v is TableViewModel);
                List<IModelElement> elements = ValidationUtilities.GetElementsOfType(DocumentFactory.GetDocument().ModelDocument.GetModel(), ElementType.Table);
                if (elements != null && elements.Count > 0 && structureViewModel != null)
                {
                    if (elements.Contains(structureViewModel.StructureElement.ModelElement) && elements.IndexOf(structureViewModel.StructureElement.ModelElement) > 0)
                        canDo = true;
                }
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanGetNextTable", "Finish");
            return canDo;
        }

        /// <summary>
        /// LinearizeCommand is bound to the parent menu entry and does nothing when executed.
        /// HorizontallyCommand has a private setter, so only this class can replace it.
        /// </summary>
        public static DelegateCommand LinearizeCommand { get; set; }
        public static DelegateCommand HorizontallyCommand { get; private set; }

        /// <summary>
        /// Replaces each selected table's grid with its content, read row by row. Every cell is
        /// detached and its children are moved out to sit before the table, leaving the table
        /// element in place. The whole pass is one undo step, and errors are logged, not thrown.
        /// When reached through the command, CanLinearize has ensured that every selected item is a
        /// table.
        /// </summary>
        static void _LinearizeHorizontally()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "_LinearizeHorizontally", "Begin");
            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
                {
                    using (UndoBatch undo = new UndoBatch(TagsRootViewModel.CurrentTagRoot, SataLiteResources.Operations.LinearizeHorizontally, false))
                    {
                        List<IStructureViewModel> selectedViews = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList();
                        foreach (IStructureViewModel table in selectedViews)
                        {
                            // Content moved out of the table goes under the table's parent, so any
                            // new Div wrapper is created under that parent.
                            IStructureViewModel parentView = table.Parent;
                            foreach (IStructureViewModel headerGroup in table.Children.ToList())
                            {
                                // A top-level child may be a row or a group holding rows. The
                                // recursive GetRows returns null when the child holds no row, and
                                // such a child is then processed as if it were a row itself.
                                List<IStructureViewModel> childrenRows = GetRows(headerGroup);
                                if (childrenRows != null)
                                {
                                    childrenRows.ForEach(r =>
                                    {
                                        if (r is TableRowViewModel)
                                        {
                                            GetViewChildren(table, parentView, r);
                                        }
                                    });
                                }
                                else
                                {
                                    GetViewChildren(table, parentView, headerGroup);
                                }
                            }
                        }
                        // Publishes the affected views and a reload-table event with false so
                        // other views refresh. Both events fire while the undo batch is still
                        // open.
                        DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<IList<IStructureViewModel>>>().Publish(selectedViews);
                        DocumentFactory.TheEventAggregator.GetEvent<ReloadTableCompositePresentationEvent>().Publish(false);
                    }
                    // Raised after the batch is disposed, so listeners see the finished state.
                    TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, true);
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "_LinearizeHorizontally", "Finish");
        }

        /// <summary>
        /// Recursively collects TableRowViewModel nodes under a view. A row returns a one-item
        /// list, and any other StructureElementViewModel returns the rows found under its children.
        /// Anything else, or a subtree with no row, returns null, so callers must handle null. A
        /// row's own children are not searched.
        /// </summary>
        static List<IStructureViewModel> GetRows(IStructureViewModel row)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetRows", "Begin");
            List<IStructureViewModel> rows = null;
            if (row is StructureElementViewModel)
            {
                if (row is TableRowViewModel)
                {
                    if (rows == null)
                    {
                        rows = new List<IStructureViewModel>();
                    }
                    rows.Add(row);
                }
                else
                {
                    row.Children.ToList().ForEach(r =>
                    {
                        if (rows == null)
                        {
                            // The first child's result may be null, and a later child may then
                            // start the list. A later null adds nothing.
                            rows = GetRows(r);
                        }
                        else
                        {
                            rows.AddRange(GetRows(r) ?? new List<IStructureViewModel>());
                        }
                    });
                }
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetRows", "Finish");
            return rows;
        }

        /// <summary>
        /// Moves one row's content before the table. For a cell, the cell is detached and its
        /// children are moved: a tag child is dropped before the table as is, and each run of
        /// consecutive non-tag children is gathered into one new collapsed Div. A non-cell child of
        /// the row that is not a tag gets its own Div, and a tag child is moved as is. Example: a
        /// cell holding content, content, tag, content yields Div(content, content), then the tag,
        /// then Div(content).
        /// </summary>
        static void GetViewChildren(IStructureViewModel table, IStructureViewModel view, IStructureViewModel row)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetViewChildren", "Begin");
            if (row.Children != null && row != null)
            {
                row.Children.ToList().ForEach(col =>
                {
                    if (col is TableCellViewModel)
                    {
                        ((IDragSource)col).Detach();
                        if (col.Children != null && col.Children.Count > 0)
                        {
                            IStructureViewModel head = null;
                            foreach (IStructureViewModel tagOrFormOrLink in col.Children.ToList())
                            {
                                if (!(tagOrFormOrLink is ITagViewModel))
                                {
                                    if (head == null)
                                    {
                                        // The Div's structure element is created under view, the
                                        // table's parent. The Div is dropped before the table
                                        // before anything is moved into it, so it lands after the
                                        // items already moved out.
                                        head = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Div), view.StructureElement), view);
                                        ((IDropTarget)table).Drop(new List<IDragSource> { head as IDragSource }, DropPosition.Before, false);
                                    }
                                    ((IDropTarget)head).Drop(new List<IDragSource> { tagOrFormOrLink as IDragSource }, DropPosition.Inside, false);
                                    head.IsExpanded = false;
                                }
                                else
                                {
                                    // A tag breaks the run, so the next non-tag child starts a new
                                    // Div.
                                    head = null;
                                    ((IDropTarget)table).Drop(new List<IDragSource> { tagOrFormOrLink as IDragSource }, DropPosition.Before, false);
                                }
                            }
                        }
                    }
                    else
                    {
                        if (!(col is ITagViewModel))
                        {
                            IStructureViewModel head = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Div), view.StructureElement), view);
                            ((IDropTarget)table).Drop(new List<IDragSource> { head as IDragSource }, DropPosition.Before, false);
                            ((IDropTarget)head).Drop(new List<IDragSource> { col as IDragSource }, DropPosition.Inside, false);
                            head.IsExpanded = false;
                        }
                        else
                        {
                            ((IDropTarget)table).Drop(new List<IDragSource> { col as IDragSource }, DropPosition.Before, false);
                        }
                    }
                });
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetViewChildren", "Finish");
        }

        public static DelegateCommand VerticallyCommand { get; private set; }

        /// <summary>
        /// Column-by-column counterpart of horizontal linearization, available only in advanced
        /// mode; otherwise an informational message is written and nothing changes. For each
        /// selected table, every row's cells are detached and grouped by starting column through
        /// GetColumns. The groups are then emptied before the table in ascending column order, top
        /// row first within a column. Unlike the horizontal pass, every non-tag item gets its own
        /// collapsed Div.
        /// </summary>
        static void _LinearizeVertically()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "_LinearizeVertically", "Begin");
            if (DocumentFactory.IsAdvanced)
            {
                try
                {
                    if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
                    {
                        using (UndoBatch undo = new UndoBatch(TagsRootViewModel.CurrentTagRoot, SataLiteResources.Operations.LinearizeVertically, false))
                        {
                            List<IStructureViewModel> selectedViews = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList();

                            foreach (IStructureViewModel table in selectedViews)
                            {
                                // Built fresh for each table. It maps a starting column number to
                                // the content collected from that column across all rows.
                                Dictionary<int, List<IStructureViewModel>> columns = new Dictionary<int, List<IStructureViewModel>>();
                                IStructureViewModel parentView = table.Parent;
                                foreach (IStructureViewModel headerGroup in table.Children.ToList())
                                {
                                    List<IStructureViewModel> childrenRows = GetRows(headerGroup);
                                    if (childrenRows != null)
                                    {
                                        childrenRows.ForEach(r =>
                                        {
                                            GetColumns(columns, r);
                                        });
                                    }
                                    else
                                    {
                                        GetColumns(columns, headerGroup);
                                    }
                                }
                                // Sorting by key restores left-to-right order, because GetColumns
                                // fills the dictionary from the rightmost cell of each row
                                // backwards.
                                foreach (List<IStructureViewModel> cells in columns.OrderBy(k => k.Key).Select(v => v.Value).ToList())
                                {
                                    cells.ForEach(col =>
                                    {
                                        // An entry is a cell only when that cell had no children,
                                        // so an empty cell contributes nothing here.
                                        if (col is TableCellViewModel)
                                        {
                                            if (col.Children != null && col.Children.Count > 0)
                                            {
                                                foreach (IStructureViewModel tagOrForm in col.Children.ToList())
                                                {
                                                    if (!(tagOrForm is ITagViewModel))
                                                    {
                                                        IStructureViewModel head = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Div), parentView.StructureElement), parentView);
                                                        ((IDropTarget)table).Drop(new List<IDragSource> { head as IDragSource }, DropPosition.Before, false);
                                                        ((IDropTarget)head).Drop(new List<IDragSource> { tagOrForm as IDragSource }, DropPosition.Inside, false);
                                                        head.IsExpanded = false;
                                                    }
                                                    else
                                                    {
                                                        ((IDropTarget)table).Drop(new List<IDragSource> { tagOrForm as IDragSource }, DropPosition.Before, false);
                                                    }
                                                }
                                            }
                                        }
                                        else
                                        {
                                            if (!(col is ITagViewModel))
                                            {
                                                IStructureViewModel head = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Div), parentView.StructureElement), parentView);
                                                ((IDropTarget)table).Drop(new List<IDragSource> { head as IDragSource }, DropPosition.Before, false);
                                                ((IDropTarget)head).Drop(new List<IDragSource> { col as IDragSource }, DropPosition.Inside, false);
                                                head.IsExpanded = false;
                                            }
                                            else
                                            {
                                                ((IDropTarget)table).Drop(new List<IDragSource> { col as IDragSource }, DropPosition.Before, false);
                                            }
                                        }
                                    });
                                }
                            }
                            // Same refresh as in the horizontal pass: the affected views, then a
                            // reload-table event with false, both inside the undo batch.
                            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<IList<IStructureViewModel>>>().Publish(selectedViews);
                            DocumentFactory.TheEventAggregator.GetEvent<ReloadTableCompositePresentationEvent>().Publish(false);
                        }
                        TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, true);
                    }
                }
                catch (Exception ex)
                {
                    LogManager.WriteMessage(ex, true);
                }
            }
            else
            {
                LogManager.WriteMessage(SataLiteResources.Messages.ONLY_ADVANCED, EventLogEntryType.Information, true, false);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "_LinearizeVertically", "Finish");
        }

        /// <summary>
        /// Gives every child of one row a 1-based starting column and detaches it. The child's own
        /// children are added to that column's list, or the child itself when it has none. Spans
        /// come from TableCellElement.ColumnSpan; any other child counts as one column. Children
        /// are visited from right to left, so each starting column is found by subtracting spans
        /// from one past the last column.
        /// </summary>
        static void GetColumns(Dictionary<int, List<IStructureViewModel>> columns, IStructureViewModel view)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetColumns", "Begin");
            int colNum = 1;
            if (view.Children != null && view.Children.Count > 0 && view != null)
            {
                view.Children.ToList().ForEach(col =>
                {
                    // Example: cells with spans 1, 2 and 1 give colNum = 1 + 4 = 5. Walking back,
                    // the last cell gets 4, the middle cell 2 and the first cell 1. No key 3 is
                    // made, because the spanning cell covers it.
                    colNum += col.StructureElement is TableCellElement ? ((TableCellElement)col.StructureElement).ColumnSpan : 1;
                });
                foreach (IStructureViewModel col in view.Children.Reverse())
                {
                    ((IDragSource)col).Detach();
                    colNum -= col.StructureElement is TableCellElement ? ((TableCellElement)col.StructureElement).ColumnSpan : 1;
                    // A later row whose cell starts at a column already in the dictionary appends
                    // to that list, so content stays in row order within a column.
                    if (!columns.Keys.Contains(colNum))
                    {
                        if (col.Children != null && col.Children.Count > 0 && col != null)
                        {
                            columns[colNum] = col.Children.ToList();
                        }
                        else
                        {
                            columns[colNum] = new List<IStructureViewModel> { col };
                        }
                    }
                    else if (col.Children != null && col.Children.Count > 0 && col != null)
                    {
                        columns[colNum].AddRange(col.Children);
                    }
                    else
                    {
                        columns[colNum].Add(col);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetColumns", "Finish");
        }

        /// <summary>
        /// Applies the same rule as horizontal linearization. Advanced mode is checked only when
        /// the command runs.
        /// </summary>
        static bool CanLineraizeVertical()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanLineraizeVertical", "Begin");
            bool canDo = CanLinearize();
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanLineraizeVertical", "Finish");
            return canDo;
        }

        /// <summary>
        /// Returns true only for a non-empty selection made up entirely of tables; a mixed
        /// selection disables both linearize commands and the parent entry.
        /// </summary>
        static bool CanLinearize()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanLinearize", "Begin");
            bool canDo = false;
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
            {
                canDo = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList().TrueForAll(v => v is TableViewModel);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanLinearize", "Finish");
            return canDo;
        }

        /// <summary>
        /// Parent entry of the merge submenu; its action is empty.
        /// </summary>
        public static DelegateCommand MergeTableCommand { get; set; }

        /// <summary>
        /// Applies the same rule as CanMergeTables. Advanced mode is checked inside
        /// MergeTablesByColumn, not here.
        /// </summary>
        static bool CanMergeTablesByColumn()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanMergeTablesByColumn", "Begin");
            bool canDo = CanMergeTables();
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanMergeTablesByColumn", "Finish");
            return canDo;
        }

        /// <summary>
        /// Requires at least two selected items, all of them tables. MenuOptions also calls this to
        /// decide whether to show the merge submenu.
        /// </summary>
        static bool CanMergeTables()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanMergeTables", "Begin");
            bool canDo = false;
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 1)
            {
                canDo = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList().TrueForAll(v => v is TableViewModel);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanMergeTables", "Finish");
            return canDo;
        }

        public static DelegateCommand MergeTablesByColumnCommand { get; set; }

        /// <summary>
        /// Merge tables(it will merge all selected tables), it is not about the text
        /// for the table - the rows will be merged between tables
        /// </summary>
        static void MergeTablesByColumn()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "MergeTablesByColumn", "Begin");
            // Advanced mode only; otherwise an informational message is written. The table with
            // the most non-empty rows keeps its rows. Every other table's cells are added to the
            // row at the same position: before the existing cells for tables selected earlier, and
            // after them for tables selected later. The surviving table is then moved to where the
            // first selected table was, and the others are deleted.
            if (DocumentFactory.IsAdvanced)
            {
                try
                {
                    if (CanMergeTables())
                    {
                        // EscapeFiltering is set on the document's selection filter helper while
                        // the merge runs and cleared when it completes; with no helper, both steps
                        // are skipped.
                        FilterHelper oldFilter = DocumentFactory.GetDocument().SelectionFilterHelper;
                        if (oldFilter != null)
                            oldFilter.EscapeFiltering = true;
                        List<IStructureViewModel> selectedTables = null;
                        if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 1)
                        {
                            selectedTables = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList();
                            // Keyed by selection order, so a key tells whether a table was
                            // selected before or after the widest one. Only rows with at least one
                            // child are kept, so empty rows do not shift row positions.
                            SortedDictionary<int, List<IDragSource>> rows = new SortedDictionary<int, List<IDragSource>>();
                            int i = 0;
                            selectedTables.ForEach(v =>
                            {
                                List<IDragSource> tableRows = (v as TableViewModel).GetRowsAsDragSource();
                                rows.Add(i++, tableRows.Where(r => ((IMultipleSelection<IStructureViewModel>)r as IStructureViewModel).Children.Count > 0).ToList());
                            });
                            // On the sorted keys, FirstOrDefault picks the earliest selected table
                            // among those with the most rows. With A(2 rows), B(3) and C(3)
                            // selected in that order, B is chosen.
                            int max = rows.Max(b => b.Value.Count);
                            KeyValuePair<int, List<IDragSource>> maxRows = rows.FirstOrDefault(a => a.Value.Count == max);

                            using (UndoBatch undo = new UndoBatch(TagsRootViewModel.CurrentTagRoot, SataLiteResources.Operations.MergeTablesByColumn, false))
                            {
                                // Captions of all selected tables are collected. The first caption
                                // keeps its place and receives the children of the others, which
                                // are then detached, so the merged table ends with one caption.
                                // When no table has a caption, firstCaption is null, the list is
                                // empty and nothing is dropped.
                                List<IStructureViewModel> captionsList = GetCaptionList(selectedTables);
                                IStructureViewModel firstCaption = captionsList.FirstOrDefault();
                                captionsList.Remove(firstCaption);
                                captionsList.ForEach(v =>
                                {
                                    ((IDropTarget)firstCaption).Drop(((IMultipleSelection<IStructureViewModel>)v).Children.Cast<IDragSource>().ToList(), DropPosition.Inside, false);
                                    ((IDragSource)v).Detach();
                                });

                                if (maxRows.Value != null && maxRows.Value.Count > 0)
                                {
                                    // Snapshot of the widest table's cells for each row position,
                                    // taken before any cells are added. It supplies the insertion
                                    // point for tables selected earlier.
                                    Dictionary<int, List<IStructureViewModel>> firstTableColumns = new Dictionary<int, List<IStructureViewModel>>();
                                    int fI = 0;
                                    maxRows.Value.ForEach(r =>
                                    {
                                        if (r is IStructureViewModel)
                                        {
                                            firstTableColumns.Add(fI++, (r as IStructureViewModel).Children.ToList());
                                        }
                                    });
                                    // The widest table is taken out so that only the tables to
                                    // merge into it remain in the loop.
                                    rows.Remove(maxRows.Key);
                                    foreach (KeyValuePair<int, List<IDragSource>> row in rows)
                                    {
                                        int pos = 0;
                                        foreach (IDragSource cell in row.Value)
                                        {
                                            List<IDragSource> cells = ((IMultipleSelection<IStructureViewModel>)(IStructureViewModel)cell).Children.Cast<IDragSource>().ToList();
                                            if (cells != null && cells.Count > 0)
                                            {
                                                // pos counts the other table's non-empty rows, which
                                                // never exceed the widest table's count, so this key
                                                // always exists.
                                                List<IStructureViewModel> firstCells = firstTableColumns[pos];
                                                DropPosition position = DropPosition.Inside;
                                                IDropTarget newTarget = null;
                                                if (firstCells != null)
                                                {
                                                    // Tables selected later append after the row's
                                                    // current last cell, read again here so cells added
                                                    // by earlier passes are included. Tables selected
                                                    // earlier go before the snapshot's first cell.
                                                    // Example: with A, B and C selected and B widest,
                                                    // each merged row reads A's cells, then B's, then
                                                    // C's.
                                                    if (row.Key > maxRows.Key)
                                                    {
                                                        if (firstCells.Count == 0)
                                                        {
                                                            List<IStructureViewModel> curSelTabls = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList();
                                                            if (curSelTabls != null && curSelTabls.Count > 0)
                                                            {
                                                                firstCells = ((IMultipleSelection<IStructureViewModel>)curSelTabls.FirstOrDefault()).Children.ToList();
                                                            }
                                                        }
                                                        else
                                                        {
                                                            firstCells = ((IMultipleSelection<IStructureViewModel>)maxRows.Value[pos] as IStructureViewModel).Children.ToList();
                                                        }
                                                        newTarget = firstCells.LastOrDefault();
                                                        position = DropPosition.After;
                                                    }
                                                    else
                                                    {
                                                        newTarget = firstCells.FirstOrDefault();
                                                        position = DropPosition.Before;
                                                    }
                                                }
                                                if (newTarget != null)
                                                {
                                                    newTarget.Drop(cells, position, false);
                                                }
                                            }
                                            pos++;
                                        }
                                    }
                                    // Moves the kept caption to the front of the surviving table
                                    // unless it is already that table's child.
                                    IStructureViewModel lastChildTable = selectedTables[maxRows.Key];
                                    if (firstCaption != null && lastChildTable != ((IMultipleSelection<IStructureViewModel>)firstCaption).Parent)
                                    {
                                        ((IDropTarget)((IMultipleSelection<IStructureViewModel>)lastChildTable).Children.FirstOrDefault()).Drop(new List<IDragSource> { (IDragSource)firstCaption }, DropPosition.Before, false);
                                    }
                                }

                                // The surviving table is moved before the first selected table, so
                                // the merged result takes the first table's place. When no table
                                // had a non-empty row, the maximum is 0, maxRows is the first
                                // entry, and this is the first table itself.
                                IStructureViewModel firstChild = selectedTables[maxRows.Key];
                                IStructureViewModel parentChild = selectedTables.FirstOrDefault();
                                if (firstChild != null && parentChild != null && parentChild != firstChild)
                                {
                                    ((IDropTarget)parentChild).Drop(firstChild, DropPosition.Before, false);
                                }
                                // Every other selected table is deleted and untagged, and a search
                                // event is published with each deleted view.
                                selectedTables.Remove(firstChild);
                                selectedTables.ForEach(v =>
                                {
                                    v.DeleteAndUntagMe();
                                    DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish(v);
                                });
                                // The selection ends on the merged table alone, then selection
                                // changed is raised after the batch has closed.
                                TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                                ((IMultipleSelection<IStructureViewModel>)firstChild).IsSelected = true;
                            }
                        }
                        if (oldFilter != null)
                            oldFilter.EscapeFiltering = false;
                        TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, true);
                    }
                }
                catch (Exception ex)
                {
                    LogManager.WriteMessage(ex, true);
                }
            }
            else
            {
                LogManager.WriteMessage(SataLiteResources.Messages.ONLY_ADVANCED, EventLogEntryType.Information, true, false);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "MergeTablesByColumn", "Finish");
        }

        public static DelegateCommand MergeTablesByRowCommand { get; set; }

        /// <summary>
        /// Merge tables(it will merge all selected tables), it is not about the text
        /// for the table - the rows will be merged between tables
        /// </summary>
        static void MergeTablesByRow()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "MergeTablesByRow", "Begin");
            // Runs without the advanced-mode check used by the by-column merge. The first selected
            // table survives. Every row of each other table, empty rows included, is moved into
            // the first table's row container, and the other table is then deleted.
            try
            {
                if (CanMergeTables())
                {
                    FilterHelper oldFilter = DocumentFactory.GetDocument().SelectionFilterHelper;
                    if (oldFilter != null)
                        oldFilter.EscapeFiltering = true;
                    List<IStructureViewModel> selectedTables = null;
                    if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 1)
                    {
                        // FirstOrDefault on the selection decides which table survives. It is
                        // removed from the list so that only the tables to absorb remain.
                        IStructureViewModel parentChild = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();
                        selectedTables = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList();
                        List<IStructureViewModel> captionsList = GetCaptionList(selectedTables);
                        selectedTables.Remove(parentChild);
                        List<IDragSource> tableRows = (parentChild as TableViewModel).GetRowsAsDragSource();

                        // Rows are dropped into the parent of the first table's first row, such as
                        // a body group, so that added rows join the same container. A table with
                        // no rows receives them directly.
                        IDropTarget newTarget = parentChild;
                        if (tableRows != null && tableRows.Count > 0)
                        {
                            IDragSource firstRow = tableRows.FirstOrDefault();
                            if (firstRow != null && firstRow is IStructureViewModel && ((firstRow as IStructureViewModel) as IMultipleSelection<IStructureViewModel>).Parent != null && ((firstRow as IStructureViewModel) as IMultipleSelection<IStructureViewModel>).Parent != null)
                            {
                                newTarget = ((firstRow as IStructureViewModel) as IMultipleSelection<IStructureViewModel>).Parent;
                            }
                        }
                        using (UndoBatch undo = new UndoBatch(TagsRootViewModel.CurrentTagRoot, SataLiteResources.Operations.MergeTablesByRow, false))
                        {
                            IStructureViewModel firstCaption = captionsList.FirstOrDefault();
                            captionsList.Remove(firstCaption);
                            captionsList.ForEach(v =>
                            {
                                ((IDropTarget)firstCaption).Drop(((IMultipleSelection<IStructureViewModel>)v).Children.Cast<IDragSource>().ToList(), DropPosition.Inside, false);
                                ((IDragSource)v).Detach();
                            });
                            // Keeps one caption, as the by-column merge does, and moves it in
                            // front of the first table's first child when it came from another
                            // table.
                            if (firstCaption != null && ((IMultipleSelection<IStructureViewModel>)firstCaption).Parent != parentChild)
                            {
                                ((IDropTarget)((IMultipleSelection<IStructureViewModel>)parentChild).Children.FirstOrDefault()).Drop(new List<IDragSource> { (IDragSource)firstCaption }, DropPosition.Before, false);
                            }
                            // Each remaining table's rows are moved inside the target in selection
                            // order. The emptied table is then deleted, and a search event is
                            // published with it.
                            selectedTables.ForEach(v =>
                            {
                                List<IDragSource> lsd = new List<IDragSource>();
                                lsd.AddRange((v as TableViewModel).GetRowsAsDragSource());
                                newTarget.Drop(lsd, DropPosition.Inside, false);
                                v.DeleteAndUntagMe();
                                DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish(v);
                            });
                        }
                        // The selection is reset to the surviving table after the undo batch has
                        // closed.
                        TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                        ((IMultipleSelection<IStructureViewModel>)parentChild).IsSelected = true;
                    }
                    if (oldFilter != null)
                        oldFilter.EscapeFiltering = false;
                    TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, true);
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "MergeTablesByRow", "Finish");
        }

        public static DelegateCommand InsertRowCommand { get; set; }

        /// <summary>
        /// Appends a new row to every selected table and selects the new rows. Each row gets one
        /// cell per column, counted by TableUtilities.GetNumCols on the table's tag. The selection
        /// is cleared first, so the new rows become the selection. The foreach cast expects every
        /// selected item to be a table, which CanInsertRow checks.
        /// </summary>
        static void InsertRow()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "InsertRow", "Begin");
            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
                {
                    using (UndoBatch undo = new UndoBatch(TagsRootViewModel.CurrentTagRoot, SataLiteResources.Operations.InsertRow, false))
                    {
                        List<IStructureViewModel> selectedTables = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList();
                        TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                        foreach (TableViewModel table in selectedTables)
                        {
                            TableRowViewModel newRow = CreateRow(table);
                            if (newRow != null)
                            {
                                TableUtilities tu = new TableUtilities(table.StructureElement.ModelElement as ITag);
                                for (int i = 0; i < tu.GetNumCols(); i++)
                                {
                                    TableRowViewModel.CreateCell(newRow);
                                }
                                newRow.IsSelected = true;
                            }
                        }
                    }
                    TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, true);
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "InsertRow", "Finish");
        }

        /// <summary>
        /// Creates a TR element under the table's structure element, wraps it in a view model and
        /// inserts it inside the table through DropModeSwitch. Returns null when any step throws,
        /// with the exception logged, or when the view model is not a TableRowViewModel, so callers
        /// check for null.
        /// </summary>
        static TableRowViewModel CreateRow(TableViewModel table)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CreateRow", "Begin");
            TableRowViewModel newRow = null;
            try
            {
                IStructureViewModel newElem = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.TR), table.StructureElement), table);
                table.DropModeSwitch(newElem, DropPosition.Inside);
                newRow = newElem as TableRowViewModel;
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CreateRow", "Finish");
            return newRow;
        }

        /// <summary>
        /// Applies the same rule as CanLinearize: a non-empty selection made only of tables.
        /// </summary>
        static bool CanInsertRow()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanInsertRow", "Begin");
            bool canDo = false;
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
            {
                canDo = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList().TrueForAll(v => v is TableViewModel);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanInsertRow", "Finish");
            return canDo;
        }

        public static DelegateCommand InsertCaptionCommand { get; set; }

        /// <summary>
        /// Adds a Caption as the first child of the single selected table, or inside it when the
        /// table has no children. It then expands the table and selects the caption. CanExecute is
        /// raised again so that CanInsertCaption, which now sees the caption, returns false.
        /// </summary>
        static void InsertCaption()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "InsertCaption", "Begin");
            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
                {
                    using (UndoBatch undo = new UndoBatch(TagsRootViewModel.CurrentTagRoot, SataLiteResources.Operations.InsertCaption, false))
                    {
                        TableViewModel selectedRow = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault() as TableViewModel;
                        TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                        IStructureViewModel newElem = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Caption), selectedRow.StructureElement), selectedRow);

                        IStructureViewModel upperView = selectedRow.Children.FirstOrDefault();
                        ((IMultipleSelection<IStructureViewModel>)newElem).IsUserSelected = true;
                        if (upperView != null)
                        {
                            ((StructureElementAbstractViewModel)upperView).DropModeSwitch(newElem, DropPosition.Before);
                        }
                        else
                        {
                            selectedRow.DropModeSwitch(newElem, DropPosition.Inside);
                        }
                        selectedRow.IsExpanded = true;
                        ((IMultipleSelection<IStructureViewModel>)newElem).IsSelected = true;
                        // Re-evaluates CanInsertCaption now that the table holds a caption.
                        InsertCaptionCommand.RaiseCanExecuteChanged();
                    }
                    TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, true);
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "InsertCaption", "Finish");
        }

        /// <summary>
        /// Returns true only when exactly one item is selected, it is a table, and no child's model
        /// element type is Caption. An empty table qualifies.
        /// </summary>
        static bool CanInsertCaption()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanInsertCaption", "Begin");
            bool canDo = false;
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
            {
                canDo = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault() is TableViewModel;
                if (canDo)
                {
                    TableViewModel selectedTable = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault() as TableViewModel;
                    if (selectedTable.Children.Count > 0)
                    {
                        canDo = selectedTable.Children.All(v => v.StructureElement.ModelElement.GetElementType() != ElementType.Caption);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanInsertCaption", "Finish");
            return canDo;
        }

        public static DelegateCommand AutoSummaryCommand { get; set; }

        /// <summary>
        /// Only logs; running the command changes nothing.
        /// </summary>
        static void AutoSummary()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "AutoSummary", "Begin");
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "AutoSummary", "Finish");
        }

        /// <summary>
        /// All returns true on an empty selection, so this is true whenever a tag root with a
        /// selection service exists and no non-table item is selected.
        /// </summary>
        static bool CanAutoSummary()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanAutoSummary", "Begin");
            bool canDo = false;
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null)
            {
                canDo = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.All(t => t is TableViewModel);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanAutoSummary", "Finish");
            return canDo;
        }

        /// <summary>
        /// Backs the parent menu entry for linked headers; its action is empty.
        /// </summary>
        public static DelegateCommand CreateLinkedHeaderCommand { get; set; }
        public static DelegateCommand CreateOneLevelLinkedHeaderCommand { get; set; }

        /// <summary>
        /// One-level variant: in each direction, a cell links only to its nearest qualifying
        /// headers.
        /// </summary>
        static void _CreateOneLevelLinkedHeader()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "_CreateOneLevelLinkedHeader", "Begin");
            _CreateLinkedHeader(true);
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "_CreateOneLevelLinkedHeader", "Finish");
        }

        public static DelegateCommand CreateRecursiveLinkedHeaderCommand { get; set; }

        /// <summary>
        /// Recursive variant: a cell links to every qualifying header on its left in its rows and
        /// above it in its columns.
        /// </summary>
        static void _CreateRecursiveLinkedHeader()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "_CreateRecursiveLinkedHeader", "Begin");
            _CreateLinkedHeader(false);
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "_CreateRecursiveLinkedHeader", "Finish");
        }

        /// <summary>
        /// Fills the Headers list of every cell in the selected tables with the PDF IDs of the
        /// header cells that govern it. The first pass maps each cell to the grid rows and columns
        /// it covers, honouring row and column spans. When no header declares a scope, the second
        /// pass gives headers a virtual scope based on their position. The third pass picks, for
        /// each cell, the row headers on its left and the column headers above it. The whole run is
        /// one undo step, and exceptions are logged.
        /// </summary>
        static void _CreateLinkedHeader(bool isOneLevel)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "_CreateLinkedHeader", "Begin");
            try
            {
                TagsRootViewModel tagsRoot = TagsRootViewModel.CurrentTagRoot;
                if (tagsRoot != null)
                {
                    using (UndoBatch undo = new UndoBatch(tagsRoot, SataLiteResources.Operations.CreateLinkedHeaders, false))
                    {
                        // Non-table items in the selection are ignored.
                        List<IStructureViewModel> tables = tagsRoot.MultipleSelectionService.SelectedItems.Where(v => v is TableViewModel).ToList();
                        if (tables != null && tables.Count > 0)
                        {
                            foreach (TableViewModel table in tables)
                            {
                                Dictionary<TableCellViewModel, Tuple<List<int>, List<int>>> cells = new Dictionary<TableCellViewModel, Tuple<List<int>, List<int>>>();
                                int rowNumber = 0;
                                List<IStructureViewModel> tableRows = table.GetRows();
                                // True when every header cell in every row has scope None, which
                                // includes a table with no header cells at all. It makes the later
                                // passes use positional virtual scopes instead of declared scopes.
                                bool firstRowAllColumnsHeader = tableRows.All(r => r.Children.OfType<TableHeaderCellViewModel>().All(h => h.StructureElement is TableHeaderElement && ((TableHeaderElement)h.StructureElement).Scope == SataLiteResources.Enums.TableHeaderScope_None));
                                foreach (IStructureViewModel row in tableRows)
                                {
                                    if (row is TableRowViewModel)
                                    {
                                        int columnNumber = 0;
                                        foreach (IStructureViewModel cell in row.Children)
                                        {
                                            if (cell is TableCellViewModel)
                                            {
                                                TableCellViewModel tableCell = cell as TableCellViewModel;
                                                ((TableCellElement)tableCell.StructureElement).Headers = new List<string>();
                                                // A cell from an earlier row that spans downward may
                                                // already occupy this position, so
                                                // GetNextColumnNumber moves right past occupied
                                                // slots. Example: a cell at row 0, column 0 with
                                                // RowSpan 2 also covers (1, 0), so the first cell of
                                                // row 1 is placed at column 1.
                                                if (cells.Values.Any(a => a.Item1.Contains(rowNumber) && a.Item2.Contains(columnNumber)))
                                                {
                                                    columnNumber = GetNextColumnNumber(cells, rowNumber, columnNumber);
                                                }
                                                List<int> rows = new List<int>();
                                                rows.Add(rowNumber);
                                                List<int> columns = new List<int>();
                                                columns.Add(columnNumber);
                                                if (tableCell.StructureElement != null && tableCell.StructureElement is TableCellElement)
                                                {
                                                    TableCellElement cellElem = tableCell.StructureElement as TableCellElement;
                                                    if (cellElem.RowSpan > 1)
                                                    {
                                                        // Example: a cell at row 1 with RowSpan 3 also
                                                        // records rows 2 and 3.
                                                        int end = rowNumber + cellElem.RowSpan;
                                                        for (int rn = rowNumber + 1; rn < end; rn++)
                                                        {
                                                            rows.Add(rn);
                                                        }
                                                    }
                                                    if (cellElem.ColumnSpan > 1)
                                                    {
                                                        // columnNumber itself advances through the span, and
                                                        // the increment after Add moves it past the span.
                                                        // Example: a cell at column 2 with ColumnSpan 3
                                                        // records columns 2, 3 and 4, and the next cell
                                                        // starts at 5.
                                                        int end = columnNumber + cellElem.ColumnSpan;
                                                        for (int cn = columnNumber + 1; cn < end; cn++)
                                                        {
                                                            columns.Add(++columnNumber);
                                                        }
                                                    }
                                                }
                                                cells.Add(tableCell, new Tuple<List<int>, List<int>>(rows, columns));
                                                columnNumber++;
                                            }
                                        }
                                        // Rows are numbered from 0 in the order GetRows returns
                                        // them.
                                        rowNumber++;
                                    }
                                }
                                // Positional scopes: a header covering row 0 and column 0 is Both,
                                // and one covering row 0 elsewhere is Column. Any other header,
                                // such as one in a lower row, is Both. This block assigns no
                                // header Row, so in the pass below only Both admits row headers.
                                if (firstRowAllColumnsHeader)
                                {
                                    foreach (TableHeaderCellViewModel header in tableRows.SelectMany(r => r.Children.OfType<TableHeaderCellViewModel>()))
                                    {
                                        if (cells.ContainsKey(header))
                                        {
                                            List<int> rwos = cells[header].Item1;
                                            List<int> columns = cells[header].Item2;
                                            if (rwos.Contains(0) && columns.Contains(0))
                                            {
                                                header.VirtualScope = TableHeaderScope.Both;
                                            }
                                            else if (rwos.Contains(0))
                                            {
                                                header.VirtualScope = TableHeaderScope.Column;
                                            }
                                            else
                                            {
                                                header.VirtualScope = TableHeaderScope.Both;
                                            }
                                        }
                                    }
                                }
                                foreach (IStructureViewModel row in tableRows)
                                {
                                    if (row is TableRowViewModel)
                                    {
                                        foreach (IStructureViewModel cell in row.Children)
                                        {
                                            if (cell is TableCellViewModel)
                                            {
                                                TableCellViewModel tableCell = cell as TableCellViewModel;
                                                if (cells.ContainsKey(tableCell))
                                                {
                                                    List<int> rw = cells[tableCell].Item1;
                                                    List<int> columns = cells[tableCell].Item2;
                                                    IEnumerable<KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>>> headerCells, columnCells;
                                                    if (firstRowAllColumnsHeader)
                                                    {
                                                        // Row headers for this cell are header cells that
                                                        // share at least one of its rows, lie wholly to its
                                                        // left, and have Row or Both virtual scope. Wholly
                                                        // to its left means their highest column number is
                                                        // lower than its lowest. Column headers are found
                                                        // the same way with rows and columns swapped: they
                                                        // share a column and lie wholly above.
                                                        headerCells = cells.Where(a => a.Value.Item1.Any(r => rw.Contains(r)) && a.Value.Item2.Max() < columns.Min() && a.Key is TableHeaderCellViewModel && (((TableHeaderCellViewModel)a.Key).VirtualScope == TableHeaderScope.Row || ((TableHeaderCellViewModel)a.Key).VirtualScope == TableHeaderScope.Both));
                                                        columnCells = cells.Where(a => a.Value.Item2.Any(c => columns.Contains(c)) && a.Value.Item1.Max() < rw.Min() && a.Key is TableHeaderCellViewModel && (((TableHeaderCellViewModel)a.Key).VirtualScope == TableHeaderScope.Column || ((TableHeaderCellViewModel)a.Key).VirtualScope == TableHeaderScope.Both));
                                                    }
                                                    else
                                                    {
                                                        // Same selection as above, but using the declared
                                                        // Scope strings of the header elements instead of
                                                        // the virtual scope.
                                                        headerCells = cells.Where(a => a.Value.Item1.Any(r => rw.Contains(r)) && a.Value.Item2.Max() < columns.Min() && a.Key is TableHeaderCellViewModel && ((TableHeaderCellViewModel)a.Key).StructureElement != null && ((TableHeaderCellViewModel)a.Key).StructureElement is TableHeaderElement && (((TableHeaderElement)((TableHeaderCellViewModel)a.Key).StructureElement).Scope == SataLiteResources.Enums.TableHeaderScope_Row || ((TableHeaderElement)((TableHeaderCellViewModel)a.Key).StructureElement).Scope == SataLiteResources.Enums.TableHeaderScope_Both));
                                                        columnCells = cells.Where(a => a.Value.Item2.Any(c => columns.Contains(c)) && a.Value.Item1.Max() < rw.Min() && a.Key is TableHeaderCellViewModel && ((TableHeaderCellViewModel)a.Key).StructureElement != null && ((TableHeaderCellViewModel)a.Key).StructureElement is TableHeaderElement && (((TableHeaderElement)((TableHeaderCellViewModel)a.Key).StructureElement).Scope == SataLiteResources.Enums.TableHeaderScope_Column || ((TableHeaderElement)((TableHeaderCellViewModel)a.Key).StructureElement).Scope == SataLiteResources.Enums.TableHeaderScope_Both));
                                                    }

                                                    // A cell with no qualifying header in either
                                                    // direction keeps the empty Headers list set in the
                                                    // first pass.
                                                    if ((headerCells != null && headerCells.Count() > 0) || (columnCells != null && columnCells.Count() > 0))
                                                    {
                                                        List<KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>>> hcells = new List<KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>>>();
                                                        // Both branches order row headers by their rightmost
                                                        // column, nearest first; the one-level filter is
                                                        // applied below.
                                                        if (isOneLevel)
                                                        {
                                                            hcells = headerCells.OrderByDescending(r => r.Value.Item2.Max()).ToList();
                                                        }
                                                        else
                                                        {
                                                            foreach (KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>> hc in headerCells.OrderByDescending(c => c.Value.Item2.Max()))
                                                            {
                                                                hcells.Add(hc);
                                                            }
                                                        }

                                                        Dictionary<TableCellViewModel, Tuple<List<int>, List<int>>> cellsFinalRows = new Dictionary<TableCellViewModel, Tuple<List<int>, List<int>>>();
                                                        // A header cell with row scope links to the headers
                                                        // just left of its own span. Example: a header on
                                                        // columns 3 and 4 with ColumnSpan 2 gives
                                                        // previousColumn 4 - 2 = 2. One-level keeps only
                                                        // headers covering column 2; recursive keeps all of
                                                        // hcells.
                                                        if ((tableCell is TableHeaderCellViewModel && tableCell.StructureElement != null && tableCell.StructureElement is TableHeaderElement && (tableCell.StructureElement as TableHeaderElement).Scope == SataLiteResources.Enums.TableHeaderScope_Row))
                                                        {
                                                            int previousColumn = columns.Max() - ((TableHeaderElement)tableCell.StructureElement).ColumnSpan;
                                                            IEnumerable<KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>>> pColumns = isOneLevel ? hcells.Where(a => a.Value.Item2.Contains(previousColumn)) : hcells;
                                                            foreach (KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>> r in pColumns)
                                                            {
                                                                if (!r.Equals(null) && r.Key != null)
                                                                {
                                                                    cellsFinalRows.Add(r.Key, r.Value);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // For other cells, one-level keeps the headers that
                                                            // touch the largest column among the candidates,
                                                            // which are the ones nearest the cell, while
                                                            // recursive keeps every candidate. Example: row
                                                            // headers at columns 0 and 1 for a cell at column 3
                                                            // give maxColumn 1, so one-level links only the
                                                            // column 1 header.
                                                            if (hcells.Count > 0)
                                                            {
                                                                int maxColumn = hcells.Select(a => a.Value.Item2.Max()).Max();
                                                                IEnumerable<KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>>> pColumns = isOneLevel ? hcells.Where(a => a.Value.Item2.Contains(maxColumn)) : hcells;
                                                                foreach (KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>> r in pColumns)
                                                                {
                                                                    if (!r.Equals(null) && r.Key != null)
                                                                    {
                                                                        cellsFinalRows.Add(r.Key, r.Value);
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        List<KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>>> vcells = new List<KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>>>();
                                                        if (isOneLevel)
                                                        {
                                                            vcells = columnCells.OrderByDescending(c => c.Value.Item1.Max()).ToList();
                                                        }
                                                        else
                                                        {
                                                            foreach (KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>> vc in columnCells.OrderByDescending(c => c.Value.Item1.Max()))
                                                            {
                                                                vcells.Add(vc);
                                                            }
                                                        }
                                                        Dictionary<TableCellViewModel, Tuple<List<int>, List<int>>> cellsFinalColumns = new Dictionary<TableCellViewModel, Tuple<List<int>, List<int>>>();
                                                        // Header cells with column scope mirror the row
                                                        // case: previousRow is the span's last row minus
                                                        // RowSpan. Example: a header on rows 2 and 3 with
                                                        // RowSpan 2 gives previousRow 1.
                                                        if ((tableCell is TableHeaderCellViewModel && tableCell.StructureElement != null && tableCell.StructureElement is TableHeaderElement && (tableCell.StructureElement as TableHeaderElement).Scope == SataLiteResources.Enums.TableHeaderScope_Column))
                                                        {
                                                            int previousRow = rw.Max() - ((TableHeaderElement)tableCell.StructureElement).RowSpan;
                                                            IEnumerable<KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>>> pRows = isOneLevel ? vcells.Where(a => a.Value.Item1.Contains(previousRow)) : vcells;
                                                            foreach (KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>> r in pRows)
                                                            {
                                                                if (!r.Equals(null) && r.Key != null)
                                                                {
                                                                    cellsFinalColumns.Add(r.Key, r.Value);
                                                                }
                                                            }
                                                        }
                                                        else
                                                        {
                                                            // For other cells, one-level keeps the column
                                                            // headers on the highest row number among the
                                                            // candidates, the nearest above the cell; recursive
                                                            // keeps them all.
                                                            if (vcells.Count > 0)
                                                            {
                                                                int maxRow = vcells.Select(a => a.Value.Item1.Max()).Max();
                                                                IEnumerable<KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>>> pRows = isOneLevel ? vcells.Where(a => a.Value.Item1.Contains(maxRow)) : vcells;
                                                                foreach (KeyValuePair<TableCellViewModel, Tuple<List<int>, List<int>>> r in pRows)
                                                                {
                                                                    if (!r.Equals(null) && r.Key != null)
                                                                    {
                                                                        cellsFinalColumns.Add(r.Key, r.Value);
                                                                    }
                                                                }
                                                            }
                                                        }

                                                        // IDs are stored with row headers first and column
                                                        // headers after, each in its dictionary's
                                                        // enumeration order. A copy of the list is assigned
                                                        // to the cell.
                                                        List<string> headerList = new List<string>();
                                                        cellsFinalRows.ToList().ForEach((h) =>
                                                        {
                                                            headerList.Add(((ITag)h.Key.StructureElement.ModelElement).GetPdfID());
                                                        });
                                                        cellsFinalColumns.ToList().ForEach((h) =>
                                                        {
                                                            headerList.Add(((ITag)h.Key.StructureElement.ModelElement).GetPdfID());
                                                        });
                                                        ((TableCellElement)tableCell.StructureElement).Headers = headerList.ToList();
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "_CreateLinkedHeader", "Finish");
        }

        /// <summary>
        /// Returns the first column at or after columnNumber in this row that no recorded cell
        /// covers, recursing one column at a time. Example: if columns 1 and 2 of the row are
        /// covered by a spanning cell, a start of 1 returns 3. Recursion depth equals the number of
        /// covered columns skipped.
        /// </summary>
        static int GetNextColumnNumber(Dictionary<TableCellViewModel, Tuple<List<int>, List<int>>> cells, int rowNumber, int columnNumber)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetNextColumnNumber", "Begin");
            if (cells.Values.Any(a => a.Item1.Contains(rowNumber) && a.Item2.Contains(columnNumber)))
            {
                columnNumber = GetNextColumnNumber(cells, rowNumber, columnNumber + 1);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetNextColumnNumber", "Finish");
            return columnNumber;
        }

        /// <summary>
        /// Returns true as soon as one selected item's tag contains a TH element, as reported by
        /// ValidationUtilities.GetElementsOfType with its third argument true. The selection may
        /// include non-tables; _CreateLinkedHeader skips them.
        /// </summary>
        static bool CanCreateLinkedHeader()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanCreateLinkedHeader", "Begin");
            bool canDo = false;
            TagsRootViewModel tagsRoot = TagsRootViewModel.CurrentTagRoot;
            if (tagsRoot != null)
            {
                foreach (IStructureViewModel view in tagsRoot.MultipleSelectionService.SelectedItems)
                {
                    if (ValidationUtilities.GetElementsOfType(view.StructureElement.ModelElement as ITag, ElementType.TH, true).Count > 0)
                    {
                        canDo = true;
                        break;
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CanCreateLinkedHeader", "Finish");
            return canDo;
        }

        /// <summary>
        /// Refreshes only the row, caption and linearize commands. It passes the event to the base
        /// class only for SelectedItems, so other property names are not passed on. The merge,
        /// navigation and linked-header commands are not refreshed by this override.
        /// </summary>
        public override void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");
            if (e.PropertyName == "SelectedItems")
            {
                InsertRowCommand.RaiseCanExecuteChanged();
                InsertCaptionCommand.RaiseCanExecuteChanged();
                LinearizeCommand.RaiseCanExecuteChanged();
                HorizontallyCommand.RaiseCanExecuteChanged();
                VerticallyCommand.RaiseCanExecuteChanged();
                base.OnMultipleSelectionServicePropertyChanged(sender, e);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
        }

        /// <summary>
        /// Advanced mode only. Builds a new table from loose page elements. Text-like elements are
        /// grouped into lines by StructureViewModel.ElementsHasSameLine, and each line is split
        /// into cells wherever a horizontal gap is large. Cells that overlap horizontally across
        /// lines are gathered into columns, and missing cells are padded. A table with one row per
        /// line is then created after the anchor tag. isLeft true orders cells and their content
        /// left to right; false orders them right to left.
        /// </summary>
        public static void CreateTableFormSelection(List<BasicElement> basics, bool isLeft, IStructureViewModel lastSelectedTag, List<IStructureViewModel> lstTags = null)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CreateTableFormSelection", "Begin");
            if (DocumentFactory.IsAdvanced)
            {
                // This static flag is set for the whole operation and reset in finally, so it is
                // cleared even when an exception is logged.
                StructureElementAbstractViewModel.IsFigureAParentOfXobject = true;
                try
                {
                    List<BasicElement> text = new List<BasicElement>();
                    List<BasicElement> graphics = new List<BasicElement>();
                    foreach (BasicElement b in basics)
                    {
                        // Text runs and annotations are always kept. Other elements are measured:
                        // those at least 131072 units high and wide are kept only when they are
                        // paths or images, and any other element that large is dropped. Smaller
                        // elements go to the separate graphics list.
                        if (b is TextRunElement || b is AnnotationElement)
                        {
                            text.Add(b);
                        }
                        else
                        {
                            decimal height = (decimal)Math.Abs(b.LocationInformation.Bottom - b.LocationInformation.Top);
                            decimal width = (decimal)Math.Abs(b.LocationInformation.Right - b.LocationInformation.Left);
                            if (height >= 131072 && width >= 131072)
                            {
                                if (b.Type == BasicElementType.Path || b.Type == BasicElementType.Image)
                                {
                                    text.Add(b);
                                }
                            }
                            else
                            {
                                graphics.Add(b);
                            }
                        }
                    }
                    // Lines are keyed by a triple and grouped by its first item. The second and
                    // third items serve below as a line's top and bottom.
                    List<IGrouping<int, KeyValuePair<Tuple<int, int, int>, List<BasicElement>>>> mergedLines = StructureViewModel.ElementsHasSameLine(text, true).GroupBy(p => p.Key.Item1).ToList();
                    if (mergedLines.Count() > 0)
                    {
                        Dictionary<int, List<Dictionary<BoundingBox, List<BasicElement>>>> groupedRows = new Dictionary<int, List<Dictionary<BoundingBox, List<BasicElement>>>>();
                        List<BoundingBox> elementsUsedAsColumn = new List<BoundingBox>();
                        foreach (IGrouping<int, KeyValuePair<Tuple<int, int, int>, List<BasicElement>>> group in mergedLines)
                        {
                            List<Dictionary<BoundingBox, List<BasicElement>>> x = new List<Dictionary<BoundingBox, List<BasicElement>>>();
                            if (group.Count() > 0)
                            {
                                // The lines of a group are taken in descending order of their top
                                // value.
                                foreach (KeyValuePair<Tuple<int, int, int>, List<BasicElement>> b in group.OrderByDescending(a => a.Key.Item2).ToList())
                                {
                                    Dictionary<BoundingBox, List<BasicElement>> cellGroups = new Dictionary<BoundingBox, List<BasicElement>>();
                                    Dictionary<BoundingBox, List<BasicElement>> elementGroups = new Dictionary<BoundingBox, List<BasicElement>>();
                                    List<BasicElement> els = b.Value.OrderBy(a => a.LocationInformation.Left).ToList();
                                    BasicElement firstEl = els.FirstOrDefault();
                                    if (firstEl != null)
                                    {
                                        BoundingBox bounding = new BoundingBox();
                                        List<BasicElement> elements = new List<BasicElement>();
                                        // left tracks the rightmost edge seen so far in the
                                        // current cell, and previousLeft holds that cell's
                                        // starting edge.
                                        int left = firstEl.LocationInformation.Left;
                                        int previousLeft = left;
                                        foreach (BasicElement child in els)
                                        {
                                            // A gap of more than 327680 units between the next
                                            // element and the current cell's right edge closes the
                                            // cell. Example with Left/Right pairs (0, 100000),
                                            // (150000, 300000), (800000, 900000): the second gap
                                            // is 50000, so it joins. The third gap is 500000, so a
                                            // cell from 0 to 300000 closes and a new one starts at
                                            // 800000. The first element is compared with its own
                                            // left edge, a gap of 0, so it never opens an empty
                                            // cell.
                                            if (child.LocationInformation.Left - left > 327680)
                                            {
                                                bounding.Left = previousLeft;
                                                bounding.Right = left;
                                                bounding.Top = b.Key.Item2;
                                                bounding.Bottom = b.Key.Item3;
                                                elementGroups.Add(bounding, elements);
                                                elementsUsedAsColumn.Add(bounding);
                                                bounding = new BoundingBox();
                                                elements = new List<BasicElement>();
                                                elements.Add(child);
                                                previousLeft = child.LocationInformation.Left;
                                                left = child.LocationInformation.Right > left ? child.LocationInformation.Right : left;
                                            }
                                            else
                                            {
                                                elements.Add(child);
                                                left = child.LocationInformation.Right > left ? child.LocationInformation.Right : left;
                                            }
                                        }
                                        // The open cell is added after the loop, so every
                                        // non-empty line yields at least one cell box.
                                        bounding.Left = previousLeft;
                                        bounding.Right = left;
                                        elementGroups.Add(bounding, elements);
                                        elementsUsedAsColumn.Add(bounding);
                                    }
                                    // Rebuilds the same grouping keyed by cell box, taking
                                    // elements in the line's original order instead of left-edge
                                    // order. An element goes to the first box that holds it.
                                    if (elementGroups.Count > 0)
                                    {
                                        foreach (BasicElement be in b.Value)
                                        {
                                            var bounds = elementGroups.Where(a => a.Value.Contains(be));
                                            if (bounds != null && bounds.Count() > 0)
                                            {
                                                KeyValuePair<BoundingBox, List<BasicElement>> bound = bounds.FirstOrDefault();
                                                if (!cellGroups.ContainsKey(bound.Key))
                                                {
                                                    cellGroups.Add(bound.Key, new List<BasicElement>());
                                                }
                                                cellGroups[bound.Key].Add(be);
                                            }
                                        }
                                        x.Add(cellGroups);
                                    }
                                }
                            }
                            // One entry per line group, holding one cell dictionary per line.
                            groupedRows.Add(group.Key, x);
                        }
                        // Column detection: each round seeds a new column with the leftmost box
                        // that is not yet in any column. Every box from every line whose
                        // horizontal overlap with the seed exceeds 10 percent of that box's own
                        // width joins the column. A box can join several columns, and the number
                        // of columns it belongs to later becomes its ColumnSpan.
                        Dictionary<int, List<BoundingBox>> columns = new Dictionary<int, List<BoundingBox>>();
                        // A deferred query over columns, so it always reflects the boxes added so
                        // far.
                        IEnumerable<BoundingBox> handled = columns.Values.SelectMany(a => a);
                        int i = 0;
                        while (handled.Distinct().Count() < elementsUsedAsColumn.Count)
                        {
                            // Boxes of zero width are never chosen as seeds, so once only they
                            // remain unhandled, the null result ends the loop.
                            BoundingBox bbox = elementsUsedAsColumn.Where(b => !handled.Contains(b) && (b.Right - b.Left) > 0).OrderBy(a => a.Left).FirstOrDefault();
                            if (bbox == null)
                            {
                                break;
                            }
                            foreach (KeyValuePair<int, List<Dictionary<BoundingBox, List<BasicElement>>>> row in groupedRows)
                            {
                                foreach (Dictionary<BoundingBox, List<BasicElement>> currentRow in row.Value)
                                {
                                    currentRow.ToList().ForEach(a =>
                                    {
                                        // Example: a box from 0 to 100 against a seed from 50 to
                                        // 300 overlaps by 50, which is 0.5 of the box's width, so
                                        // it joins column i. The seed itself matches at 1.0.
                                        if (GetHorizontalIntersectionPercent(a.Key.Left, a.Key.Right, bbox.Left, bbox.Right) > 0.1f)
                                        {
                                            if (columns.Keys.Contains(i))
                                            {
                                                columns[i].Add(a.Key);
                                            }
                                            else
                                            {
                                                List<BoundingBox> boundings = new List<BoundingBox>();
                                                boundings.Add(a.Key);
                                                columns.Add(i, boundings);
                                            }
                                        }
                                    });
                                }
                            }
                            i++;
                            handled = columns.Values.SelectMany(a => a);
                        }
                        // Padding: a line gets an empty box for this column when it has none of
                        // the column's boxes and no box overlapping any of them by more than 10
                        // percent of the column box's width. The new box takes the column's first
                        // left and right edges and the line's average top and bottom, giving the
                        // line an empty cell in that column.
                        foreach (KeyValuePair<int, List<BoundingBox>> column in columns)
                        {
                            foreach (KeyValuePair<int, List<Dictionary<BoundingBox, List<BasicElement>>>> group in groupedRows)
                            {
                                foreach (Dictionary<BoundingBox, List<BasicElement>> currentRow in group.Value)
                                {
                                    if (!column.Value.Any(td => currentRow.ContainsKey(td)))
                                    {
                                        bool f = false;
                                        foreach (BoundingBox bc in column.Value)
                                        {
                                            foreach (BoundingBox cr in currentRow.Keys)
                                            {
                                                float percent = GetHorizontalIntersectionPercent(bc.Left, bc.Right, cr.Left, cr.Right);
                                                f |= percent > 0.1f;
                                            }
                                        }
                                        if (!f)
                                        {
                                            BoundingBox cc = column.Value.FirstOrDefault();
                                            if (cc != null)
                                            {
                                                currentRow.Add(new BoundingBox { Left = cc.Left, Right = cc.Right, Top = (int)currentRow.Keys.Average(a => a.Top), Bottom = (int)currentRow.Keys.Average(a => a.Bottom) }, new List<BasicElement>());
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        // Built inside one undo batch. The selection-state changes of lstTags are
                        // recorded first through DefaultChangeFactory, so undo covers them too.
                        if (groupedRows.Count > 0)
                        {
                            ITreeModel table = null;
                            using (UndoBatch batch = new UndoBatch(TagsRootViewModel.CurrentTagRoot, SataLiteResources.Operations.CreateTable, false))
                            {
                                if (lstTags != null)
                                {
                                    lstTags.ForEach(t =>
                                    {
                                        DefaultChangeFactory.Current.OnChanging(t, "IsExpanded", t.IsExpanded, false);
                                        DefaultChangeFactory.Current.OnChanging(t, "IsSelected", t.IsSelected, true);
                                    });
                                }
                                // The anchor is the first selected item, or lastSelectedTag when
                                // nothing is selected. With neither, no table is created and only
                                // the outer batch runs.
                                IStructureViewModel vm = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault();
                                if (vm == null && lastSelectedTag != null)
                                {
                                    vm = lastSelectedTag;
                                }
                                if (vm != null)
                                {
                                    List<IDragSource> lSource = new List<IDragSource>();
                                    ITag newElement = RoleMappedElement.Create(ElementType.Table);
                                    // The table goes under the anchor's parent, or under the
                                    // anchor itself when it has no parent, and is dropped directly
                                    // after the anchor.
                                    IStructureViewModel parent = vm.Parent == null ? vm : vm.Parent;
                                    TableViewModel newTable = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(newElement, parent.StructureElement), parent) as TableViewModel;
                                    table = newTable;
                                    lSource.Clear();
                                    lSource.Add(newTable);
                                    ((IDropTarget)vm).Drop(lSource, DropPosition.After, false);
                                    // A nested batch groups the row and cell creation inside the
                                    // outer create-table batch.
                                    using (UndoBatch undo = new UndoBatch(TagsRootViewModel.CurrentTagRoot, SataLiteResources.Operations.CreateTable, false))
                                    {
                                        foreach (KeyValuePair<int, List<Dictionary<BoundingBox, List<BasicElement>>>> group in groupedRows)
                                        {
                                            foreach (Dictionary<BoundingBox, List<BasicElement>> currentRow in group.Value)
                                            {
                                                // One row per line, following the order of
                                                // groupedRows and of each group's lines.
                                                TableRowViewModel newRow = CreateRow(newTable);
                                                if (newRow != null)
                                                {
                                                    foreach (KeyValuePair<BoundingBox, List<BasicElement>> cell in isLeft ? currentRow.OrderBy(a => a.Key.Left) : currentRow.OrderByDescending(a => a.Key.Left))
                                                    {
                                                        // Column span is the number of detected columns that
                                                        // hold this box. Padded boxes belong to none, so
                                                        // they give 0, and values of 1 or less leave the
                                                        // cell's default span.
                                                        int columnSpan = columns.Count(a => a.Value.Contains(cell.Key));
                                                        TableCellViewModel newCell = TableRowViewModel.CreateCell(newRow);
                                                        if (newCell != null)
                                                        {
                                                            lSource.Clear();
                                                            // Elements are sorted with PositionComparer, and
                                                            // reversed for right-to-left order, before
                                                            // HandelCreationOfLinkOrForm fills the cell with
                                                            // them.
                                                            cell.Value.Sort(new PositionComparer());
                                                            if (!isLeft)
                                                            {
                                                                ReverseList(cell.Value);
                                                            }
                                                            StructureViewModel.HandelCreationOfLinkOrForm(newCell, cell.Value.ToList());
                                                            if (columnSpan > 1 && newCell.StructureElement != null && newCell.StructureElement is TableCellElement)
                                                            {
                                                                (newCell.StructureElement as TableCellElement).ColumnSpan = columnSpan;
                                                            }
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            // After the batches close, clears the untagged-content view, selects
                            // only the new table, collapses the tree through CollapseCommand, and
                            // raises selection changed from the table.
                            if (table != null)
                            {
                                PDFDocument doc = DocumentFactory.GetDocument();
                                if (doc != null && doc.UntaggedRoot != null && doc.UntaggedRoot.ViewModel != null)
                                {
                                    doc.UntaggedRoot.ViewModel.ClearAll();
                                }
                                ((IStructureViewModel)table).MultipleSelectionService.Clear();
                                table.IsSelected = true;
                                StructureElementAbstractViewModel.CollapseCommand.Execute();
                                table.RaiseSelectionChanged(true, true, true);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogManager.WriteMessage(ex, true);
                }
                finally
                {
                    StructureElementAbstractViewModel.IsFigureAParentOfXobject = false;
                }
            }
            else
            {
                LogManager.WriteMessage(SataLiteResources.Messages.ONLY_ADVANCED, EventLogEntryType.Information, true, false);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CreateTableFormSelection", "Finish");
        }

        /// <summary>
        /// Returns the horizontal overlap of two spans as a fraction of the first span's width,
        /// from 0 to 1 for ordinary boxes. Example: first span 0 to 100, second 50 to 300 gives
        /// min(100, 300) - max(0, 50) = 50, so 0.5. A zero-width first span or no overlap gives 0.
        /// The result is not symmetric, so argument order matters at each call.
        /// </summary>
        static float GetHorizontalIntersectionPercent(int firstLeft, int firstRight, int secoundLeft, int secoundRight)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetHorizontalIntersectionPercent", "Begin");
            float percent = 0;
            if (firstRight - firstLeft != 0)
            {
                int max = System.Math.Min(firstRight, secoundRight);
                int min = System.Math.Max(firstLeft, secoundLeft);
                if (max > min)
                {
                    percent = ((float)(max - min) / (firstRight - firstLeft));
                }
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "GetHorizontalIntersectionPercent", "Finish");
            return percent;
        }

        /// <summary>
        /// Removes one header's PDF ID from the Headers list of every cell in this table's rows, as
        /// found by GetRows. Cells that do not list it are left as they are. Errors are logged, not
        /// thrown.
        /// </summary>
        internal void DetachLinkedHeaders(String headerPdfId)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "DetachLinkedHeaders", "Begin");
            try
            {
                List<IStructureViewModel> rows = this.GetRows();
                if (rows != null)
                {
                    rows.ForEach(r =>
                    {
                        r.Children.OfType<TableCellViewModel>().ToList().ForEach(h =>
                        {
                            if (h.StructureElement is TableCellElement)
                            {
                                TableCellElement tce = h.StructureElement as TableCellElement;
                                if (tce.Headers.Contains(headerPdfId))
                                {
                                    tce.Headers.Remove(headerPdfId);
                                }
                            }
                        });
                    });
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "DetachLinkedHeaders", "Finish");
        }

        /// <summary>
        /// These public entry points run the static commands on the current selection, not only on
        /// this instance.
        /// </summary>
        public void LinearizeHorizontally()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "LinearizeHorizontally", "Begin");
            _LinearizeHorizontally();
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "LinearizeHorizontally", "Finish");
        }

        public void LinearizeVertically()
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "LinearizeVertically", "Begin");
            _LinearizeVertically();
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "LinearizeVertically", "Finish");
        }

        /// <summary>
        /// isOneLevel true links each cell to its nearest headers only; false links all qualifying
        /// headers.
        /// </summary>
        public void CreateLinkedHeader(bool isOneLevel)
        {
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CreateLinkedHeader", "Begin");
            _CreateLinkedHeader(isOneLevel);
            ActionLogger.GetInstance.Log("Structure", "TableViewModel", "CreateLinkedHeader", "Finish");
        }
    }
}
