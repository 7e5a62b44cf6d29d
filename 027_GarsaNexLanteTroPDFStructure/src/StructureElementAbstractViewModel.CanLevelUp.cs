using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;

using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using PropertyTools;
using MonitoredUndo;
using System.Windows.Controls;
using System.Windows.Threading;
using WpfTreeControl;
using System.Windows.Documents;
using LoggerLibrary;

#pragma warning disable CS0169
#pragma warning disable CS0067

namespace GarsaNex.LanteTro.PDF.Structure
{
    public abstract partial class StructureElementAbstractViewModel : NotificationObject, IStructureViewModel
    {
        #region Destructor
        /// <summary>
        /// Detaches the collection-changed handler before dropping the children list, so a
        /// finalized element leaves no handler on that list. The image is cleared as well before
        /// both references are set to null.
        /// </summary>
        ~StructureElementAbstractViewModel()
        {
            if (_children != null)
            {
                _children.CollectionChanged -= OnChildrenCollectionChanged;
            }

            if (_image != null)
            {
                _image.Clear();
            }
            _children = null;
            _image = null;
        }
        #endregion
        
        //ISSUE_NO - 737
        private static bool CanLevelUp()
        {
            // Stays false unless a tag root exists, it has a selection service, and at least one
            // item is selected. It also stays false if any selected item is a text run or the tag
            // root itself.
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanLevelUp", "Begin");
            bool CanLevelUp = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var selectionService = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (selectionService != null)
                {
                    if (selectionService.SelectedItems != null && selectionService.SelectedItems.Count > 0)
                    {
                        // Can't do anything to a TextRun
                        if (!selectionService.SelectedItems.Any(item => item is TextRunViewModel || item is TagsRootViewModel))
                        {
                            // Blocks the action when a selected basic element or text sits one or
                            // two levels under the tag root. For example, a text whose parent's
                            // parent is the root makes this false.
                            CanLevelUp = !selectionService.SelectedItems.Any(item => (item is BasicElementViewModel || item is TextViewModel) &&
                                ((item as IMultipleSelection<IStructureViewModel>).Parent == TagsRootViewModel.CurrentTagRoot ||
                                ((item as IMultipleSelection<IStructureViewModel>).Parent as IMultipleSelection<IStructureViewModel>).Parent == TagsRootViewModel.CurrentTagRoot));
                            // Also blocks the action when any selected item is a direct child of
                            // the root, whatever its type, so this test covers a wider case than
                            // the one above.
                            CanLevelUp &= !selectionService.SelectedItems.Any(item => (item as IMultipleSelection<IStructureViewModel>).Parent == TagsRootViewModel.CurrentTagRoot);
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanLevelUp", "Finish");
            return CanLevelUp;
        }

        private static bool CanLevelUpChildren()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanLevelUpChildren", "Begin");
            // Stays false unless a tag root exists, it has a selection service, and at least one
            // item is selected.
            bool CanLevelUpChildren = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                var selectionService = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (selectionService != null)
                {
                    if (selectionService.SelectedItems != null && selectionService.SelectedItems.Count > 0)
                    {
                        // Every selected item needs at least one child. One selected leaf, or one
                        // item with a null child list, makes the whole answer false.
                        CanLevelUpChildren = (!selectionService.SelectedItems.Any(item => item.Children == null || (item.Children != null && item.Children.Count == 0)));
                        if(CanLevelUpChildren)
                        {
                          
                            // When the selection holds a text run, the root or a basic element,
                            // this inner test is skipped and the true result from the children
                            // test stands.
                            if (!selectionService.SelectedItems.Any(item => item is TextRunViewModel || item is TagsRootViewModel || item is BasicElementViewModel))
                            {
                                //No element selection allowed which have children of type BasicElement and Text
                                CanLevelUpChildren = !selectionService.SelectedItems.Any(item => {
                                    if (item.Children != null)
                                    {
                                        if (item.Children.Any(c => ((c is BasicElementViewModel || c is TextViewModel))))
                                        {
                                            // For example, a selected element directly under the
                                            // root with a basic element child makes the result
                                            // false. The same element one level deeper does not.
                                            return item.Parent == TagsRootViewModel.CurrentTagRoot;
                                        }
                                    }
                                    return false;
                                }
                                    );
                            }
                        }

                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanLevelUpChildren", "Finish");
            return CanLevelUpChildren;
        }

        public bool GenerateFromTag(IStructureViewModel vm, ElementType type)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "GenerateFromTag", "Begin");
            bool isReGenerated = false;
            // Collects the basic elements under `vm` first. This happens for every type, including
            // types the switch below does not handle.
            List<BasicElement> children = StructureViewModel.GetBasicElementsOfStructureElement(vm, -1);
            // Only table, list (L) and TOC rebuild from the collected elements and return true.
            // Any other type does nothing and returns false.
            switch (type)
            {
                case ElementType.Table:
                    {
                        TableViewModel.CreateTableFormSelection(children, DocumentFactory.GetDocument().isLefttoRight, vm);
                        isReGenerated = true;
                        break;
                    }
                case ElementType.L:
                    {
                        ListViewModel.CreateListFormSelection(children, vm);
                        isReGenerated = true;
                        break;
                    }
                case ElementType.TOC:
                    {
                        TableOfContentViewModel.CreateTOCFormSelection(children, vm);
                        isReGenerated = true;
                        break;
                    }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "GenerateFromTag", "Finish");
            return isReGenerated;
        }

        public bool IsInBatch
        {
            get
            {
                // Looks up this element's undo root in the current undo service. A missing root
                // counts as not being in a batch.
                var root = UndoService.Current[GetUndoRoot()];
                return root != null && root.IsInBatch;
            }
        }

        public bool IsNotificationDisable
        {
            get { return _isNotificationDisable; }
            set
            {
                _isNotificationDisable = value;
            }
        }
        #region protected method

        public void MoveTagUporDown(bool isUp)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "MoveTagUporDown", "Begin");
            // Runs the up or down command only when its can-execute check passes. Otherwise the
            // call does nothing.
            if (isUp)
            {
                if (UpTagCommand.CanExecute())
                {
                    UpTagCommand.Execute();
                }
            }
            else
            {
                if (DownTagCommand.CanExecute())
                {
                    DownTagCommand.Execute();
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "MoveTagUporDown", "Finish"); 
        }

        private bool IsInsideTable(IStructureViewModel view)
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "IsInsideTable", "Begin");
            bool isInsideTable = false;          
            // Starts with `view` itself, then walks up the parent chain. The walk stops at the
            // first table, table row or table cell, or when the chain ends with a null parent,
            // which gives false.
            while (!isInsideTable && view != null)
            {
                isInsideTable = view is TableViewModel || view is TableCellViewModel || view is TableRowViewModel;
                view = view.Parent;
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "IsInsideTable", "Finish"); 
            return isInsideTable;
        }

        public void Reorder(bool isUp = false)
        {
            // Does the same as `MoveTagUporDown` without the begin and finish log entries. When no
            // argument is given, the tag moves down.
            if (isUp)
            {
                if (UpTagCommand.CanExecute())
                {
                    UpTagCommand.Execute();
                }
            }
            else
            {
                if (DownTagCommand.CanExecute())
                {
                    DownTagCommand.Execute();
                }
            }
        }
        #endregion
    }
    /// <summary>
    /// These are static, so one value is shared by every caller in the assembly rather than held
    /// per element.
    /// </summary>
    static class AutoGenerated
    {
        internal static bool IsText { set; get; }
        internal static TextViewModel AutoText { set; get; }
    }
}
