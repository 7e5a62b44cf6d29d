/*
 * Splits a table column in the structure tree by moving items selected inside table cells into
 * newly inserted neighbouring cells, then removing what is left empty. SplitColumn reads the
 * static cols map, whose keys are cells and whose values are the items selected in them. Inside
 * one undo batch it widens the matching cell in other rows, inserts new cells through
 * TableCellViewModel commands, and drops each cell's items into its new cell. It then runs
 * CleanUpChildElement on the source cells. CanSplitColumn checks the selection and cols, while
 * TDsFromSelection and TablesFromSelection group selected items by their enclosing cell or table.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public abstract partial class StructureElementAbstractViewModel : NotificationObject, IStructureViewModel, IDragSource, IDropTarget, IMultipleSelection<IStructureViewModel>, ISupportsUndo, ITreeModel, INotifyPropertyChanged
    {
        #region Common Methods

        /// <summary>
        /// Removes empty elements bottom-up from this element. Children are recursed first, so a
        /// parent whose children were all removed is removed on the way back up.
        /// skipEmptyTableCells keeps TableCellViewModel elements even when they are empty.
        /// considerElementsContainingOnlySpacesToBeEmpty treats an element whose children are all
        /// whitespace-only text runs as empty.
        /// </summary>
        private static void CleanUpChildElement(IStructureViewModel element, bool skipEmptyTableCells = false, bool considerElementsContainingOnlySpacesToBeEmpty = false)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CleanUpChildElement", "Begin");

            if( element.Children != null && element.Children.Count != 0 )
            {
                if( considerElementsContainingOnlySpacesToBeEmpty )
                {
                    // The whole element goes through DeleteAndUntagMe and the method returns at
                    // once, so its whitespace runs are never visited one by one.
                    if( element.Children.All( a => a is TextRunViewModel && string.IsNullOrWhiteSpace( ( a as TextRunViewModel ).Caption ) ) )
                    {
                        if( !skipEmptyTableCells || !(element is TableCellViewModel) )
                        {
                            if( element is StructureElementAbstractViewModel )
                            {
                                ( element as StructureElementAbstractViewModel ).DeleteAndUntagMe();
                            }
                        }

                        // Logged here as well, so the early return still pairs with the Begin
                        // entry.
                        ActionLogger.GetInstance.Log( "Structure", "StructureElementAbstractViewModel", "CleanUpChildElement", "Finish" );
                        return;
                    }
                }

                // Iterates over a snapshot because the recursive calls may detach children from
                // this collection.
                foreach( IStructureViewModel child in element.Children.ToList() )
                {
                    CleanUpChildElement(child, skipEmptyTableCells, considerElementsContainingOnlySpacesToBeEmpty);
                }
            }

            // Checked again after the loop, so an element emptied by the recursive calls is
            // handled here too.
            if( element.Children == null || element.Children.Count == 0 )
            {
                // Moves the selection off the element before it is detached. Text runs are left
                // out of this step.
                if( element.IsSelected && element.Parent != null && !(element is TextRunViewModel) )
                {
                    if( element.Parent.Children.Count - 1 <= 0 ) // only child
                    {
                        element.Parent.IsSelected = true;
                    }
                    else
                    {
                        // With three siblings and the element at index 2, the check 2 < 2 fails,
                        // so the sibling at index 1 is selected. At index 0, index 1 is selected.
                        int index = element.Parent.Children.IndexOf(element);
                        if( index < element.Parent.Children.Count - 1 )
                        {
                            element.Parent.Children[index + 1].IsSelected = true;
                        }
                        else
                        {
                            element.Parent.Children[index - 1].IsSelected = true;
                        }
                    }
                }

                if( element is StructureElementViewModel )
                {
                    if (!skipEmptyTableCells || !(element is TableCellViewModel))
                    {
                        ( element as StructureElementViewModel ).Detach();
                        // Each detached element is published on SearchCompositePresentationEvent.
                        DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish(element);
                    }
                }
                else if( element is TextViewModel )
                {
                    ( element as TextViewModel ).Detach();
                    DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish( element );
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CleanUpChildElement", "Finish");
        }
        #endregion
        #region Commands
        public static DelegateCommand SplitColumnCommand { get; private set; }

        private static void SplitColumn()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "SplitColumn", "Begin");
            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    // Groups every change below into one undo step recorded as SplitTwoColumn.
                    using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.SplitTwoColumn, false))
                    {
                        // Only the first cell in cols decides the insert direction and the column
                        // index. An empty map yields a default pair with a null Key.
                        KeyValuePair<IStructureViewModel, List<IStructureViewModel>> kv = cols.FirstOrDefault();
                        if (kv.Key != null)
                        {
                            // Walks up from the first selected item to its cell. nodeAtFirst stays
                            // true only if every step is at index 0, meaning the selection starts
                            // the cell.
                            bool nodeAtFirst = true;
                            // check if selection is at first node of column
                            for (IStructureViewModel tagViewModel =
                                kv.Value.ToList().FirstOrDefault(); tagViewModel != kv.Key && tagViewModel != null;
                                tagViewModel = tagViewModel.Parent)
                            {
                                nodeAtFirst &= tagViewModel.Parent.Children.IndexOf(tagViewModel) == 0;
                            }

                            // The cell's parent is its row, and the row's parent is the table.
                            IStructureViewModel table = kv.Key.Parent.Parent;
                            // cals holds the rows that contain a cell from cols.
                            IStructureViewModel[] cals = (from c in cols.Keys select c.Parent).ToArray();
                            int index = kv.Key.Parent.Children.IndexOf(kv.Key);
                            // In every non-empty row without a split cell, one cell gets
                            // ColumnSpan + 1 so the row stays aligned with the extra cell.
                            foreach (TableRowViewModel row in table.Children.OfType<TableRowViewModel>()
                                .Where(r => r.Children != null && r.Children.Count > 0))
                            {
                                if (!cals.Contains(row))
                                {
                                    // With index 1, a row of three cells widens its cell at index
                                    // 1. A row of one cell widens its last cell instead.
                                    if (index < row.Children.Count)
                                    {
                                        ((TableCellElement) row.Children[index].StructureElement).ColumnSpan += 1;
                                    }
                                    else
                                    {
                                        ((TableCellElement) row.Children.Last().StructureElement).ColumnSpan += 1;
                                    }
                                }
                            }

                            // The selection is replaced by exactly the source cells, because the
                            // insert commands act on the selection.
                            TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                            cols.Keys.ToList().ForEach(col => { col.IsSelected = true; });
                            // If the selection begins the cell, the new cell goes before it so the
                            // moved items keep their order; otherwise it goes after.
                            if (nodeAtFirst)
                            {
                                TableCellViewModel.InsertCellBeforeCommand.Execute();
                            }
                            else
                            {
                                TableCellViewModel.InsertCellAfterCommand.Execute();
                            }

                            // The new cells are read back from the selection, so this relies on
                            // the insert command leaving them selected.
                            TableCellViewModel[] cells =
                                TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.OfType
                                    <TableCellViewModel>().ToArray();
                            index = 0;
                            foreach (KeyValuePair<IStructureViewModel, List<IStructureViewModel>> col in cols)
                            {
                                // The n-th new cell receives the items of the n-th entry of cols.
                                // This pairing depends on both being in the same order.
                                IStructureViewModel drop = cells[index++];
                                drop.Drop(col.Value.ToList<IDragSource>(), DropPosition.Add, false);
                                // Moved items are collapsed. For a BasicElementViewModel, its
                                // parent is collapsed instead.
                                col.Value.ToList().ForEach(c =>
                                {
                                    if (c is BasicElementViewModel)
                                    {
                                        c.Parent.IsExpanded = false;
                                    }
                                    else
                                    {
                                        c.IsExpanded = false;
                                    }
                                });
                                // The source cell is kept even if it is empty, but descendants
                                // left empty or holding only whitespace runs are removed.
                                CleanUpChildElement(col.Key, true, true);
                                col.Key.Children.ToList().ForEach(c => { c.IsExpanded = false; });
                            }
                        }
                        // Emptied on every pass through the batch, including when no cell was
                        // found.
                        cols.Clear();
                    }
                    // Raised after the undo batch has closed.
                    TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, true);
                }
            }
            catch (Exception ex)
            {
                // Any failure is logged through LogManager and not rethrown.
                LogManager.WriteMessage(ex, true);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "SplitColumn", "Finish");
        }

        /// <summary>
        /// Fills cols by grouping each selected item under its nearest TableCellViewModel ancestor.
        /// Lists keep the selection order.
        /// </summary>
        private static void TDsFromSelection(Dictionary<IStructureViewModel, List<IStructureViewModel>> cols)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "TDsFromSelection", "Begin");

            foreach (IStructureViewModel view in TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.OfType<IStructureViewModel>())
            {
                // The search starts at the parent, so a selected cell is filed under an enclosing
                // cell, not under itself.
                IStructureViewModel cell = view.Parent;
                for (; cell != null; cell = cell.Parent)
                {
                    if (cell is TableCellViewModel)
                    {
                        break;
                    }
                }
                // Items with no enclosing cell are skipped.
                if (cell != null)
                {
                    if (!cols.Keys.Contains(cell))
                    {
                        cols[cell] = new List<IStructureViewModel>();
                    }
                    cols[cell].Add(view);
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "TDsFromSelection", "Finish");
        }

        /// <summary>
        /// Returns each distinct table enclosing a selected item, in order of first appearance. The
        /// list is empty when there is no current root.
        /// </summary>
        private static List<IStructureViewModel> TablesFromSelection()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "TablesFromSelection", "Begin");

            List<IStructureViewModel> retVal = new List<IStructureViewModel>();
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                foreach (IStructureViewModel view in TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.OfType<IStructureViewModel>())
                {
                    // The search starts at the item itself, so a selected table counts as its own
                    // table.
                    IStructureViewModel table = view;
                    for (; table != null; table = table.Parent)
                    {
                        if (table is TableViewModel)
                        {
                            break;
                        }
                    }
                    if (table != null && !retVal.Contains(table))
                    {
                        retVal.Add(table);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "TablesFromSelection", "Finish");
            return retVal;
        }

        /// <summary>
        /// Returns false when nothing is selected or cols is null.
        /// </summary>
        private static bool CanSplitColumn()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanSplitColumn", "Begin");
            bool retVal = false;
            List<IStructureViewModel> selection = TagsRootViewModel.CurrentTagRoot != null
                ? TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.OfType<IStructureViewModel>().ToList()
                : new List<IStructureViewModel>();
            if (selection.Count > 0 && cols != null)
            {
                // Every selected item must be inside a table cell, as decided by InsideTableCell.
                retVal = selection.TrueForAll(
                    view => InsideTableCell(view));
                // With more than one source cell, at least one must sit in a different row from
                // the first. Two cells in the same row give false, while cells in two rows give
                // true. A single cell keeps the result of the check above.
                if (retVal && cols.Keys.Count > 1)
                {
                    retVal = false;
                    IStructureViewModel col = cols.Keys.FirstOrDefault();
                    if (col != null)
                    {
                        retVal = (from c in cols.Keys.ToList() where c.Parent != col.Parent select c).Any();
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanSplitColumn", "Finish");
            return retVal;
        }

        public static DelegateCommand SplitRowCommand { get; private set; }
        #endregion
    }
}
