using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using Validation;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using Microsoft.Practices.Prism.Commands;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// Models a StructureElement whose type is a table row.
    /// </summary>
    public class TableRowViewModel : StructureElementViewModel
    {
        /// <summary>
        /// Static constructor to initialize delegate commands.
        /// </summary>
        static TableRowViewModel()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "TableRowViewModel", "Begin");
            // Commands are static and shared by every row view model, so CanExecute reads the
            // current tag root's selection rather than any one instance.
            InsertCellCommand = new DelegateCommand(() => InsertCell(), CanInsertCell);
            // The parent "Insert Row" command does nothing when executed; it exists so the submenu
            // entry is enabled under the same rule as its Before and After children.
            InsertRowCommand = new DelegateCommand(() => { }, CanInsert);
            InsertRowAfterCommand = new DelegateCommand(() => InsertRow(PropertyTools.DropPosition.After), CanInsert);
            InsertRowBeforeCommand = new DelegateCommand(() => InsertRow(PropertyTools.DropPosition.Before), CanInsert);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "TableRowViewModel", "Finish");
        }

        /// <summary>
        /// Constructs the view model for a table row model element.
        /// </summary>
        /// <param name="modelElement">Table row model element with which to associate this view model.</param>
        /// <param name="parent">Structure view model that is the parent of the object..</param>
        public TableRowViewModel(IStructureElement modelElement, IStructureViewModel parent)
            : base(modelElement, parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "TableRowViewModel", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "TableRowViewModel", "Finish");
        }

        /// <summary>
        /// Gets the context menu operations for this element.
        /// </summary>
        public override List<Operation> MenuOptions
        {
            get
            {
                if (_operations == null)
                {
                    _operations = base.MenuOptions;
                    // Copy and Tag Similar are removed from the inherited list for rows; a missing
                    // entry is simply skipped.
                    Operation match = _operations.Where(oo => oo.Text == Operations.Copy).FirstOrDefault();
                    if (match != null)
                        _operations.Remove(match);

                    match = _operations.Where(oo => oo.Text == Operations.TagSimilar).FirstOrDefault();
                    if (match != null)
                        _operations.Remove(match);

                    Operation insertOperation = new Operation(Operations.InsertRow);
                    insertOperation.AccessKey = "1";
                    insertOperation.Command = InsertRowCommand;
                    insertOperation.ToolTip = RibbonButtons.InsertRowToolTip;

                    Operation insertRowAfter = new Operation(Operations.InsertRowAfter);
                    insertRowAfter.AccessKey = "2";
                    insertRowAfter.Command = InsertRowAfterCommand;
                    insertRowAfter.Image = new BitmapImage(new Uri("Images/InsertRowBelow.png", UriKind.RelativeOrAbsolute));
                    insertRowAfter.ToolTip = RibbonButtons.InsertRowAfterToolTip;
                    insertRowAfter.Modifiers = ModifierKeys.Control;
                    insertRowAfter.Key = Key.F11;
                    insertRowAfter.Shortcut = "(Ctrl+F11)";

                    Operation insertRowBefore = new Operation(Operations.InsertRowBefore);
                    insertRowBefore.AccessKey = "3";
                    insertRowBefore.Image = new BitmapImage(new Uri("Images/InsertRowAbove.png", UriKind.RelativeOrAbsolute));
                    insertRowBefore.Command = InsertRowBeforeCommand;

                    insertRowBefore.ToolTip = RibbonButtons.InsertRowBeforeToolTip;
                    insertRowBefore.Modifiers = ModifierKeys.Control;
                    insertRowBefore.Key = Key.F10;
                    insertRowBefore.Shortcut = "(Ctrl+F10)";

                    // Before is added ahead of After so the submenu lists them in that order.
                    insertOperation.Children.Add(insertRowBefore);
                    insertOperation.Children.Add(insertRowAfter);
                    _operations.Add(insertOperation);

                    Operation cellOperation = new Operation(Operations.InsertCell);
                    cellOperation.AccessKey = "4";

                    cellOperation.Command = InsertCellCommand;
                    cellOperation.Image = new BitmapImage(new Uri("Images/InsertCell.png", UriKind.RelativeOrAbsolute));
                    cellOperation.ToolTip = RibbonButtons.InsertCellToolTip;
                    _operations.Add(cellOperation);
                    // Show Table Editor is moved to the end so it stays last after the row and
                    // cell entries are appended.
                    Operation menuOperation = _operations.Where(oo => oo.Text == Operations.ShowTableEditor).FirstOrDefault();
                    if (menuOperation != null)
                    {
                        _operations.Remove(menuOperation);
                        _operations.Add(menuOperation);
                    }
                }
                return _operations;
            }
        }

        #region InsertRow
        /// <summary>
        /// Gets or sets the insert row delegate command.
        /// </summary>
        private static DelegateCommand InsertRowCommand { get; set; }
        /// <summary>
        /// Gets or sets the insert row after delegate command.
        /// </summary>
        public static DelegateCommand InsertRowAfterCommand { get; set; }
        /// <summary>
        /// Gets or sets the insert row before delegate command.
        /// </summary>
        public static DelegateCommand InsertRowBeforeCommand { get; set; }

        /// <summary>
        /// Inserts a row into the tag tree from the list of selected items.
        /// </summary>
        /// <param name="position">Position to insert the new element.</param>
        public static void InsertRow(PropertyTools.DropPosition position)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "InsertRow", "Begin");
            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
                {
                    // All inserted elements, the row and its cells, are grouped into one undo
                    // step, so a single undo removes the row and every cell added with it.
                    using (new MonitoredUndo.UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.InsertRow, false))
                    {
                        // Ordering by TreePath puts the selection in document order, so Before
                        // targets the first selected row and After the last one, whatever order
                        // the rows were selected in.
                        List<IStructureViewModel> selectedItems = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.OrderBy(l => l.TreePath).ToList();

                        IStructureViewModel target = position == PropertyTools.DropPosition.Before ? selectedItems.FirstOrDefault() : selectedItems.LastOrDefault();
                        if (target != null)
                        {
                            // CanInsert only allows rows, but the cast can still yield null if the
                            // selection changed; CreateRow dereferences its row argument, so a
                            // null here throws and ends up in the catch below.
                            TableRowViewModel row = CreateRow(target as TableRowViewModel, position, false);
                            if (row != null)
                            {
                                IStructureViewModel parentElement = row.Parent;
                                // Walk up to the nearest enclosing table, skipping intermediate
                                // groups such as a body or header section, to learn the column
                                // count.
                                while (parentElement != null && !(parentElement is TableViewModel))
                                    parentElement = parentElement.Parent;

                                if (parentElement != null && parentElement.StructureElement != null && parentElement.StructureElement.ModelElement is ITag)
                                {
                                    TableUtilities utilities = new TableUtilities(parentElement.StructureElement.ModelElement as ITag);
                                    // The new row gets one TD per table column; for a 4-column
                                    // table, 4 empty cells are appended. Without an enclosing
                                    // tagged table, the row is left with no cells.
                                    for (var i = 0; i < utilities.GetNumCols(); i++)
                                    {
                                        CreateCell(row);
                                    }
                                }

                                row.IsSelected = true;
                            }
                        }
                    }

                    // Selection-changed is raised after the undo batch closes, so listeners see
                    // the finished insert.
                    TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, true);
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged, not rethrown, so a failed insert leaves the UI running;
                // partial changes made before the failure stay inside the undo batch.
                PDF.Infrastructure.LogManager.WriteMessage(ex, true);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "InsertRow", "Finish");
        }

        /// <summary>
        /// Creates a new table row instance with the tag type of TR, and sets the row
        /// position.
        /// </summary>
        /// <param name="row">Prospective parent for the new table row.</param>
        /// <param name="position">Drop position for the new table row.</param>
        /// <param name="isHighlighted">A value indicating whether the new row should be highlighted.</param>
        /// <returns>New table row.</returns>
        public static TableRowViewModel CreateRow(TableRowViewModel row, PropertyTools.DropPosition position, bool isHighlighted = true)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "CreateRow", "Begin");
            // The new TR is created under the given row's parent, making it a sibling;
            // DropModeSwitch then places it before or after that row.
            TableRowViewModel tableRow = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.TR), row.Parent.StructureElement), row.Parent) as TableRowViewModel;
            row.DropModeSwitch(tableRow, position);
            // Highlighting clears the existing selection first so only the new row ends up
            // selected.
            if (isHighlighted)
            {
                row.MultipleSelectionService.Clear();
                tableRow.IsSelected = tableRow.IsUserSelected = isHighlighted;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "CreateRow", "Finish");
            return tableRow;
        }
        #endregion

        /// <summary>
        /// Returns the true if the selected items contains only tables rows.
        /// </summary>
        /// <returns>True if the selected items contain only tables rows, false otherwise.</returns>
        private static bool CanInsert()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "CanInsert", "Begin");
            bool result = false;
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0)
            {
                // Any non-row in the selection disables all insert-row commands; an empty
                // selection also disables them.
                result = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.All(l => l is TableRowViewModel);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "CanInsert", "Finish");
            return result;
        }

        /// <summary>
        /// Returns if only one item is selected and it is a TableRowViewModel.
        /// </summary>
        /// <returns>True if only one item is selected and it is a TableRowViewModel.</returns>
        private static bool CanInsertCell()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "CanInsertCell", "Begin");
            bool result = false;
            if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
            {
                // Cell insertion needs exactly one selected row, since the cell is appended to
                // that single row.
                result = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault() is TableRowViewModel;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "CanInsertCell", "Finish");
            return result;
        }

        /// <summary>
        /// Gets or sets the insert cell delegate command.
        /// </summary>
        public static DelegateCommand InsertCellCommand
        {
            get;
            set;
        }

        /// <summary>
        /// Creates a new table cell instance with the tag type of TD.
        /// </summary>
        /// <param name="isHighlighted">A value indicating whether the new cell should be highlighted.</param>
        internal static void InsertCell(bool isHighlighted = true)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "InsertCell", "Begin");
            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService != null && TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count == 1)
                {
                    using (new MonitoredUndo.UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.InsertCell, false))
                    {
                        TableRowViewModel row = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.FirstOrDefault() as TableRowViewModel;
                        if (row != null)
                        {
                            TableCellViewModel cell = CreateCell(row);
                            // CreateCell can return null when the created view model is not a
                            // TableCellViewModel, in which case this line throws and the catch
                            // logs it.
                            cell.IsSelected = isHighlighted;
                        }
                    }

                    TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, true);
                }
            }
            catch (Exception ex)
            {
                PDF.Infrastructure.LogManager.WriteMessage(ex, true);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "InsertCell", "Finish");
        }

        /// <summary>
        /// Creates a new table cell instance with the tag type of TD,
        /// and appends to the end of the selected row.
        /// </summary>
        /// <param name="row">Row to which the new table cell is appended.</param>
        public static TableCellViewModel CreateCell(TableRowViewModel row)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "CreateCell", "Begin");
            TableCellViewModel vmCell = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.TD), row.StructureElement), row) as TableCellViewModel;
            if (vmCell != null)
            {
                // Over drops the cell inside the row, appending it as the last child.
                row.DropModeSwitch(vmCell, PropertyTools.DropPosition.Over);
                // The selection is cleared on every created cell, so callers set the selection
                // they want afterwards.
                row.MultipleSelectionService.Clear();
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "CreateCell", "Finish");
            return vmCell;
        }

        /// <summary>
        /// Handler for the multiple service property changed event.
        /// </summary>
        /// <param name="sender">Object that raised the event.</param>
        /// <param name="e">Property changed event arguments.</param>
        public override void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");
            // Refresh only happens for SelectedItems changes and while no menu is held in _menu;
            // other property changes, including those seen while _menu is set, are not passed to
            // the base handler either.
            if (e.PropertyName == "SelectedItems" && _menu == null)
            {
                // CanExecute of the static commands depends on the selection, so they must be
                // re-queried whenever it changes.
                InsertCellCommand.RaiseCanExecuteChanged();
                InsertRowCommand.RaiseCanExecuteChanged();
                InsertRowAfterCommand.RaiseCanExecuteChanged();
                InsertRowBeforeCommand.RaiseCanExecuteChanged();
                base.OnMultipleSelectionServicePropertyChanged(sender, e);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "TableRowViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
        }
    }
}
