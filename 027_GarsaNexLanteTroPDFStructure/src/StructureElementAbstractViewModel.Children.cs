/*
 * Backs the structure tree's table editing, tree queries and drag-and-drop checks, and keeps each
 * node's model element in step with its Children collection. SplitRow reads the shared static
 * cols, whose keys act as cells and whose values are the items to move. It inserts a row next to
 * the cells' common row, drops each cell's items into the cell at the same index in the new row,
 * and then runs one clean-up on the old row. CanSplitRow and CanCleanTable gate the two commands
 * using the ancestor walks in InsideTableCell and InsideTable. OnChildrenCollectionChanged copies
 * each add or remove into StructureElement and records it for undo.
 */
using LoggerLibrary;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public abstract partial class StructureElementAbstractViewModel : NotificationObject, IStructureViewModel, IDragSource, IDropTarget, IMultipleSelection<IStructureViewModel>, ISupportsUndo, ITreeModel
    {
        /// <summary>
        /// Only the first key of cols decides which row is split, since its Parent is taken as the
        /// row. Every entry of cols is still moved, and cols is emptied at the end.
        /// </summary>
        private static void SplitRow()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "SplitRow", "Begin");
            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    // Opening the undo batch here makes the row insert, every drop and the row
                    // clean-up undo as one step.
                    using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.SplitTwoRow, false))
                    {
                        IStructureViewModel column = cols.Keys.FirstOrDefault();
                        TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.Clear();
                        if (column != null)
                        {
                            // The new row is inserted next to this row, so the first key must hold
                            // a cell whose Parent is the row. CanSplitRow only checks that all
                            // keys share one parent when there is more than one key.
                            IStructureViewModel row = column.Parent;

                            bool insertBefore = true;
                            row.IsSelected = true;
                            // Only the first item stored for the first cell decides whether the
                            // new row goes before or after.
                            IStructureViewModel col = cols[column].FirstOrDefault();

                            if (col != null)
                            {
                                // Walks up from the item to the row and keeps insertBefore only
                                // while each step is the first child of its parent. For example,
                                // an item at index 0 in a cell at index 0 inserts before, but the
                                // same item in a cell at index 2 inserts after.
                                while (col != row && col != null)
                                {
                                    insertBefore &= col.Parent.Children.IndexOf(col) == 0;
                                    col = col.Parent;
                                }
                            }
                            if (insertBefore)
                            {
                                TableRowViewModel.InsertRowBeforeCommand.Execute();
                            }
                            else
                            {
                                TableRowViewModel.InsertRowAfterCommand.Execute();
                            }

                            // The new row is found by reading back the selection after the insert
                            // command has run. The selection was cleared and only the row was
                            // selected before the insert.
                            TableRowViewModel newRowView = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.OfType<TableRowViewModel>().FirstOrDefault();

                            foreach (var oldCell in cols)
                            {
                                // The cell's index in its old row is used to pick the cell at the
                                // same index in the new row.
                                int originalCellPosition = oldCell.Key.Parent.Children.IndexOf(oldCell.Key);

                                // A cell is skipped if it is not found in its parent (-1) or if
                                // the new row has fewer cells. For example, old index 3 is skipped
                                // when the new row has 3 cells.
                                if (originalCellPosition > -1 && newRowView.Children.Count > originalCellPosition)
                                {
                                    col = newRowView.Children[originalCellPosition];
                                                                        
                                    col.Drop(oldCell.Value.ToList<IDragSource>(), DropPosition.Inside, false);

                                    // Each moved item is collapsed. For a BasicElementViewModel
                                    // its parent is collapsed instead.
                                    oldCell.Value.ToList().ForEach(c =>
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

                                    oldCell.Key.Children.ToList().ForEach(c => { c.IsExpanded = false; });
                                }
                            }
                            
                            // Runs once, after every cell's items have been dropped into the new
                            // row.
                            CleanUpChildElement(row, true, true);

                            newRowView.IsSelected = true;
                        }
                        // Cleared whether or not a column was found, so the stored cells never
                        // carry over to the next split.
                        cols.Clear();
                    }
                    // Raised after the using block ends, so listeners see the state after the undo
                    // batch has closed.
                    TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, true);
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "SplitRow", "Finish");
        }

        /// <summary>
        /// Returns false when nothing is selected or cols is null. Otherwise every selected item
        /// must have a TableCellViewModel ancestor, and when cols has two or more keys, all of them
        /// must share one parent. With zero or one key, that parent check is skipped.
        /// </summary>
        private static bool CanSplitRow()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanSplitRow", "Begin");
            bool valid = false;
            var cells = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.OfType<IStructureViewModel>();
            if (cells.Count() > 0 && cols != null)
            {
                // InsideTableCell looks only at ancestors, so a selected cell counts only if it is
                // nested inside another cell.
                valid = cells.ToList().TrueForAll(txt => { return InsideTableCell(txt); });
                if (valid && cols.Keys.Count > 1)
                {
                    valid = false;
                    var column = cols.Keys.FirstOrDefault();
                    if (column != null)
                    {
                        valid = cols.Keys.ToList().TrueForAll(c => { return c.Parent == column.Parent; });
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanSplitRow", "Finish");
            return valid;
        }


        public static DelegateCommand CleanTableCommand { get; private set; }

        /// <summary>
        /// Cleans every table that TablesFromSelection returns, inside one undo batch. Nothing
        /// happens, and no selection event is raised, when the list is empty.
        /// </summary>
        private static void CleanTable()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CleanTable", "Begin");
            try
            {
                var listTables = TablesFromSelection();
                if (listTables.Count > 0)
                {

                    using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.CleanTable, false))
                    {
                        foreach (var tableView in listTables)
                        {
                            CleanUpChildElement(tableView, false, true);                            
                        }
                    }
                    // The selection-changed event is raised only on the last table, and only after
                    // the batch has closed.
                    var tableViewLast = listTables.Last() as ITreeModel;
                    tableViewLast.RaiseSelectionChanged(false, true, true);
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CleanTable", "Finish");
        }

        /// <summary>
        /// List.TrueForAll returns true for an empty list, so this check passes when no
        /// IStructureViewModel is selected.
        /// </summary>
        private static bool CanCleanTable()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCleanTable", "Begin");
            bool valid = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.OfType<IStructureViewModel>().ToList().TrueForAll(txt =>
            {
                return InsideTable(txt);
            });
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCleanTable", "Finish");
            return valid;
        }

        /// <summary>
        /// Returns true if the view itself or any ancestor is a TableViewModel. A null view gives
        /// false, because the is-test on null is false.
        /// </summary>
        private static bool InsideTable(IStructureViewModel view)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "InsideTable", "Begin");
            bool insideTable = view is TableViewModel;
            if (view != null)
            {
                IStructureViewModel parent = view.Parent;
                // The loop stops at the first TableViewModel ancestor or at the root, whose Parent
                // is null.
                while (parent != null && !insideTable)
                {
                    insideTable = parent is TableViewModel;
                    parent = parent.Parent;
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "InsideTable", "Finish");
            return insideTable;
        }

        /// <summary>
        /// Unlike InsideTable, the view itself is never tested, so a TableCellViewModel counts only
        /// if it has a cell ancestor. A null view gives false.
        /// </summary>
        private static bool InsideTableCell(IStructureViewModel view)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "InsideTableCell", "Begin");
            bool insideTableCell = false;
            if (view != null)
            {
                IStructureViewModel parent = view.Parent;
                while (parent != null && !insideTableCell)
                {
                    insideTableCell = parent is TableCellViewModel;
                    parent = parent.Parent;
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "InsideTableCell", "Finish");
            return insideTableCell;
        }



        public InteractionRequest<Confirmation> ConfirmationRequest
        {
            get;
            private set;
        }

        /// <summary>
        /// The result is the user's answer only if the callback runs before Raise returns.
        /// Otherwise the method returns false.
        /// </summary>
        private bool OnConfirmation(string content, string title)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "OnConfirmation", "Begin");
            bool result = false;
            this.ConfirmationRequest.Raise(
                new Confirmation { Content = content, Title = title },
                cb =>
                {
                    result = cb.Confirmed;
                });
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "OnConfirmation", "Finish");
            return result;
        }

        /// <summary>
        /// A null parent means the level holding this node: its parent's Children, or its own
        /// Children when it has no parent. Any other parent is cast to IStructureViewModel to read
        /// its Children.
        /// </summary>
        public IEnumerable GetChildren(object parent)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "GetChildren", "Begin");
            if (parent == null)
            {
                if (this.Parent != null)
                {
                    parent = this.Parent;
                }
                else
                {
                    parent = this;
                }
            }
         
            ObservableCollection<IStructureViewModel> temp = ((parent as IStructureViewModel).Children);
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "GetChildren", "Finish");
            return temp;
        }

        /// <summary>
        /// Returns false both when Children is null and when it is empty.
        /// </summary>
        public bool HasChildren(object parent)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "HasChildren", "Begin");
            var current = (parent as IStructureViewModel);
            bool hasChildren = (current.Children != null && current.Children.Count > 0);
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "HasChildren", "Finish");
            return hasChildren;
        }

        public IList GetSelectedNodes()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "GetSelectedNodes", "Begin");
            List<IStructureViewModel> SelectedItems = MultipleSelectionService.SelectedItems;
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "GetSelectedNodes", "Finish");
            return SelectedItems;
        }

        /// <summary>
        /// Ends an undo change-set batch that is still open on this node's undo root, so changes
        /// made after it form separate undo steps. The selection is cleared only when
        /// clearSelection is true.
        /// </summary>
        public void EndBatchAndClearSelectedNodes(bool clearSelection)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "EndBatchAndClearSelectedNodes", "Begin");
            UndoRoot undoRoot = UndoService.Current[this.GetUndoRoot()];
            if (undoRoot != null && undoRoot.IsInBatch)
            {
                undoRoot.EndChangeSetBatch();
            }
            if (clearSelection)
                MultipleSelectionService.Clear();
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "EndBatchAndClearSelectedNodes", "Finish");
        }
        
        public bool IsUserSelected { get; set; }

        /// <summary>
        /// Mirrors the view-model collection change into the model tree and records it for undo.
        /// The whole method is skipped while isInitialization is above zero, so building nodes
        /// creates no undo entries.
        /// </summary>
        private void OnChildrenCollectionChanged(object obj, NotifyCollectionChangedEventArgs args)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "OnChildrenCollectionChanged", "Begin");
            if (isInitialization> 0)
            {
                ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "OnChildrenCollectionChanged", "Finish");
                return;
            }
            // Every action, including ones not handled by the switch below, is recorded for undo
            // under the name "Tag".
            DefaultChangeFactory.Current.OnCollectionChanged(this, "Tag", obj, args);
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (IStructureViewModel addedChild in args.NewItems)
                    {
                        // Children without a StructureElement, or an add with no index
                        // (NewStartingIndex -1), are left out of the model tree and keep their
                        // Parent and selection as they were.
                        if (addedChild.StructureElement != null && args.NewStartingIndex > -1)
                        {
                            // Each added item is inserted into the model at args.NewStartingIndex.
                            this.StructureElement.InsertChildAt(args.NewStartingIndex, addedChild.StructureElement);
                            UiServices.SetElementViewModel(addedChild.StructureElement.ModelElement, addedChild);
                            addedChild.Parent = this;
                            // IsUserSelected is cleared before IsSelected is set, so the selection
                            // that follows an add or remove is marked as not made by the user.
                            addedChild.IsUserSelected = false;
                            addedChild.IsSelected = true;
                            addedChild.IsExpanded = false;
                        }
                    }
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (IStructureViewModel removedChild in args.OldItems)
                    {
                       if (removedChild.StructureElement != null)
                            this.StructureElement.RemoveChild(removedChild.StructureElement);
                        removedChild.IsUserSelected = false;
                        removedChild.IsSelected = false;
                    }                    
                    break;
            }
            // Once _reloadTable is set it stays true here, because later changes are OR-ed into
            // it.
            _reloadTable = _reloadTable || IsInsideTable(this);
          
            // While a batch is running, property-changed notifications for Children and Caption
            // are held back.
            if (!this.IsInBatch)
            {
                RaisePropertyChanged(() => this.Children);
                RaisePropertyChanged(() => this.Caption);
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "OnChildrenCollectionChanged", "Finish");
        }

        

        /// <summary>
        /// The notification is raised only when a different collection reference is assigned.
        /// Replacing items inside the collection does not raise it here.
        /// </summary>
        public virtual ObservableCollection<IStructureViewModel> Children
        {
            get { return this._children; }
            set
            {
                if (this._children != value)
                {
                    this._children = value;
                    RaisePropertyChanged(() => this.Children);
                }
            }
        }

        public virtual IStructureViewModel Parent
        {
            get { return this._parent; }
            set
            {
                if (this._parent != value)
                {
                    this._parent = value;
                    RaisePropertyChanged(() => this.Parent);
                }
            }
        }

        /// <summary>
        /// Returns the result of Collection.Remove, which is false when the item is not a child.
        /// </summary>
        public virtual bool RemoveChild(IStructureViewModel structureElementViewModel)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "RemoveChild", "Begin");
            var temp = Children.Remove(structureElementViewModel);
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "RemoveChild", "Finish");
            return temp;
        }

        /// <summary>
        /// Every node held in CutList loses its IsCut mark, and the list is emptied, before this
        /// node is taken out of its parent. Each entry must be a StructureElementAbstractViewModel.
        /// </summary>
        public virtual void Detach()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Detach", "Begin");
            if (CutList!= null && CutList.Count > 0)
            {
                CutList.ToList().ForEach(v => { (v as StructureElementAbstractViewModel).IsCut = false; });
                CutList.Clear();
            }
            if (this.Parent != null && this.Parent.RemoveChild(this))
            {
                // A parent left with no children is set to expanded.
                if (this.Parent.Children.Count == 0)
                {
                    this.Parent.IsExpanded = true;
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Detach", "Finish");
        }

        public virtual bool IsDraggable
        {
            get
            {
                // Every node except the tag root can be dragged.
                return !(this is TagsRootViewModel);
            }
        }

        public virtual bool CanDrop(object node, DropPosition mode, bool copy)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanDrop", "Begin");
            bool valid = false;
            // The other names of the drop places (see CanonicalDropPosition) are checked as Inside, Before or After.
            var place = CanonicalDropPosition(mode, false);
            // For example, AfterParent is checked as After, and BeforeParent is checked as Inside.
            mode = place == DropPosition.Body || place == DropPosition.BeforeParent ? DropPosition.Inside : place == DropPosition.BeforeElement ? DropPosition.Before : place == DropPosition.AfterParent ? DropPosition.After : mode;
            if (node is IStructureViewModel)
            {
                // A copy drop is refused as soon as CanCopy fails, before any position rules are
                // checked.
                if (copy && !CanCopy())
                {
                    ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanDrop", "Finish");
                    return false;
                }
                if (CheckInsertParentInChildern(node as IStructureViewModel))
                {
                    ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanDrop", "Finish");
                    return false;
                }
                // Modes other than Inside, Before and After leave valid false.
                switch (mode)
                {
                    case DropPosition.Inside:
                        valid = this.StructureElement.CanBeMyChild((node as IStructureViewModel).StructureElement);
                        break;
                    case DropPosition.Before:
                    case DropPosition.After:
                        // Before and After are refused only when the node is not a
                        // StructureElementViewModel and the target is the root or a direct child
                        // of the root. In every other case they are allowed.
                        if (!(node is StructureElementViewModel) && (this is TagsRootViewModel || this.Parent is TagsRootViewModel))
                        {
                            valid = false;
                        }
                        else
                        {
                            valid = true;
                        }
                        break;
                }
            }
            else if (node is IUntaggedViewModel)
            {
                // An untagged node whose PDFElement is an IStructureElement follows the same rules
                // as a tagged node, with no copy or parent checks.
                IStructureElement structureElement = (node as IUntaggedViewModel).PDFElement as IStructureElement;
                if (structureElement != null)
                {
                    switch (mode)
                    {
                        case DropPosition.Inside:
                            valid = this.StructureElement.CanBeMyChild(structureElement);
                            break;
                        case DropPosition.Before:
                        case DropPosition.After:
                            if (!(node is StructureElementViewModel) && (this is TagsRootViewModel || this.Parent is TagsRootViewModel))
                            {
                                valid = false;
                            }
                            else
                            {
                                valid = true;
                            }
                            break;
                    }
                }
                else if ((mode == DropPosition.Inside && this is StructureElementViewModel && !(this is TagsRootViewModel))
                    || (mode != DropPosition.Inside && this is StructureElementViewModel && (!(this is TagsRootViewModel) && (this.Parent == null || !(this.Parent is TagsRootViewModel)))))
                {
                    valid = true;
                }
            }
            // A node that is neither an IStructureViewModel nor an IUntaggedViewModel, including
            // null, gives false.
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanDrop", "Finish");
            return valid;
        }




    }
}
