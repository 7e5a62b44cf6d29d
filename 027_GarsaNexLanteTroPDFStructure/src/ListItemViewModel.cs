/*
 * Backs a list-item node in a structure tree by trimming its inherited context menu and adding
 * three insert operations, for a nested list, an LBody and an Lbl. The three commands are static,
 * shared by every instance, built once in the static constructor and gated by CanInsert. Each
 * insert handler reads the current tag root's selection and wraps its tree changes in an undo
 * batch. It builds the child through CreateLBody or CreateLbl, then raises a selection change
 * after the batch closes. Selection-change events re-query the commands so their enabled state
 * follows the selection.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Windows.Input;
using Microsoft.Practices.Prism.Commands;
using System.Windows.Controls;
using System.Windows;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using PropertyTools;
using PropertyTools.Wpf;
using MonitoredUndo;
using CyviDor.Model;
using CyviDor;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public class ListItemViewModel : StructureElementViewModel
    {
        /// <summary>
        /// Built lazily once per instance and cached in _operations, so later reads return the same
        /// list object with the same removals and additions.
        /// </summary>
        public override List<Operation> MenuOptions
        {
            get
            {
                if (_operations == null)
                {
                    // The inherited list is edited in place: each matching entry found by the
                    // lookups below is removed, and the three insert entries are appended after
                    // whatever remains.
                    _operations = base.MenuOptions;

                    // Only the first entry whose text matches is removed; "Merge" and "Copy" are
                    // matched by literal text, while the similar-tag entry is matched by its
                    // resource string.
                    Operation merge = _operations.Where(oo => oo.Text == "Merge").FirstOrDefault();
                    if (merge != null)
                        _operations.Remove(merge);

                    Operation tagsimilar = _operations.Where(oo => oo.Text == SataLiteResources.Operations.TagSimilar).FirstOrDefault();
                    if (tagsimilar != null)
                        _operations.Remove(tagsimilar);

                    Operation tagcopy = _operations.Where(oo => oo.Text == "Copy").FirstOrDefault();
                    if (tagcopy != null)
                        _operations.Remove(tagcopy);

                    // The access keys "1", "2" and "3" follow the order in which the three entries
                    // are appended; only the LBody and Lbl entries also get keyboard shortcuts,
                    // Ctrl+B and Ctrl+L.
                    Operation newList = new Operation(SataLiteResources.Operations.InsertList);
                    newList.Command = InsertListCommand;
                    newList.Image = new BitmapImage(new Uri(@"Images/list.png", UriKind.RelativeOrAbsolute));
                    newList.AccessKey = "1";
                    newList.ToolTip = SataLiteResources.RibbonButtons.InsertLToolTip;
                    _operations.Add(newList);

                    Operation newLBody = new Operation(SataLiteResources.Operations.InsertLBody);
                    newLBody.Command = InsertLBodyCommand;
                    newLBody.AccessKey = "2";
                    newLBody.Shortcut = "(Ctrl+B)";
                    newLBody.Key = Key.B;
                    newLBody.Modifiers = ModifierKeys.Control;
                    newLBody.ToolTip = SataLiteResources.RibbonButtons.InsertLBodyToolTip;
                    newLBody.Image = new BitmapImage(new Uri(@"Images/LIBody.png", UriKind.RelativeOrAbsolute));
                    _operations.Add(newLBody);

                    Operation newLbl = new Operation(SataLiteResources.Operations.InsertLbl);
                    newLbl.Command = InsertLblCommand;
                    newLbl.AccessKey = "3";
                    newLbl.Shortcut = "(Ctrl+L)";
                    newLbl.Key = Key.L;
                    newLbl.Modifiers = ModifierKeys.Control;
                    newLbl.Image = new BitmapImage(new Uri(@"Images/Insert-Lbl.png", UriKind.RelativeOrAbsolute));
                    newLbl.ToolTip = SataLiteResources.RibbonButtons.InsertLblToolTip;
                    _operations.Add(newLbl);   
                }

                return _operations;
            }
        }

        /// <summary>
        /// Static, so every list item's menu binds to the same three command objects; their
        /// CanExecute is not tied to any one instance but to the global selection.
        /// </summary>
        public static DelegateCommand InsertListCommand { set; get; }
        public static DelegateCommand InsertLBodyCommand { set; get; }
        public static DelegateCommand InsertLblCommand { set; get; }

        /// <summary>
        /// Runs before the first instance is built, so the commands already exist when any
        /// MenuOptions getter assigns them to operations.
        /// </summary>
        static ListItemViewModel()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "ListItemViewModel", "Begin");
            InsertListCommand = new DelegateCommand(InsertList, CanInsert);
            InsertLBodyCommand = new DelegateCommand(InsertLBody, CanInsert);
            InsertLblCommand = new DelegateCommand(InsertLbl, CanInsert);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "ListItemViewModel", "Finish");
        }

        /// <summary>
        /// Acts on the first selected item only when it is a list item. It reuses the item's last
        /// LBody child or creates one, then adds a new list under that LBody and selects it.
        /// </summary>
        private static void InsertList()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "InsertList", "Begin");
            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    // Select some child; otherwise, wont be able to paste
                    MultipleSelection<IStructureViewModel> multipleSelection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                    if (multipleSelection != null && multipleSelection.SelectedItems != null && multipleSelection.SelectedItems.Count > 0)
                    {
                        var li = multipleSelection.SelectedItems.FirstOrDefault() as ListItemViewModel;
                        if (li != null)
                        {
                            // Everything inside this batch, including a possible LBody creation,
                            // forms one undo step, so a single undo removes both the list and any
                            // LBody made for it.
                            using (new UndoBatch(li, SataLiteResources.Operations.InsertList, false))
                            {
                                if (li != null)
                                {
                                    //If no Lbody exist to append the list to 
                                    IStructureViewModel lBody = li.Children
                                        .Where(l => l.StructureElement.ModelElement.GetElementType() == ElementType.LBody)
                                        .LastOrDefault();
                                    // When CreateLBody runs here it also selects the new LBody,
                                    // but that selection is cleared a few lines below in favour of
                                    // the new list.
                                    if (lBody == null)
                                        lBody = CreateLBody(li);

                                    // The new list's model element is parented to the LBody's
                                    // structure element, and its view model has the LBody as
                                    // parent.
                                    IStructureViewModel list = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.L), lBody.StructureElement), lBody);
                                    ((StructureElementAbstractViewModel)lBody).DropModeSwitch(list, DropPosition.Child);
                                    // Clearing first leaves the new list as the only selected
                                    // node.
                                    multipleSelection.Clear();
                                    list.IsSelected = true;
                                }
                            }
                            // Raised after the using block, so the notification fires once the
                            // undo batch is closed.
                            li.RaiseSelectionChanged(true, true, true);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                // Any exception is logged and swallowed; the command returns normally and the
                // Finish log line is still written.
                LogManager.WriteMessage(ex, true);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "InsertList", "Finish");
        }

        /// <summary>
        /// Unlike InsertList, this always appends a fresh LBody, even when the list item already
        /// has one.
        /// </summary>
        private static void InsertLBody()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "InsertLBody", "Begin");
            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    // Select some child; otherwise, wont be able to paste
                    MultipleSelection<IStructureViewModel> multipleSelection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                    if (multipleSelection != null && multipleSelection.SelectedItems != null && multipleSelection.SelectedItems.Count > 0)
                    {
                        var li = multipleSelection.SelectedItems.FirstOrDefault() as ListItemViewModel;
                        if (li != null)
                        {
                            using (new UndoBatch(li, SataLiteResources.Operations.InsertLBody, false))
                            {
                                CreateLBody(li);

                            }
                            li.RaiseSelectionChanged(true, true, true);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "InsertLBody", "Finish");
        }

        /// <summary>
        /// Same flow as InsertLBody, but it builds an Lbl, which CreateLbl attaches with
        /// DropPosition.Inside rather than DropPosition.Child.
        /// </summary>
        private static void InsertLbl()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "InsertLbl", "Begin");
            try
            {
                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    // Select some child; otherwise, wont be able to paste
                    MultipleSelection<IStructureViewModel> multipleSelection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                    if (multipleSelection != null && multipleSelection.SelectedItems != null && multipleSelection.SelectedItems.Count > 0)
                    {
                        var li = multipleSelection.SelectedItems.FirstOrDefault() as ListItemViewModel;
                        if (li != null)
                        {
                            using (new UndoBatch(li, SataLiteResources.Operations.InsertLbl, false))
                            {
                                CreateLbl(li);
                            }
                            li.RaiseSelectionChanged(true, true, true);
                        }
                    }
                }
            }
            catch (System.Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "InsertLbl", "Finish");
        }

        /// <summary>
        /// Enabled only when exactly one item is selected and it is a list item. For example, a
        /// selection of a list item plus a second node yields false, although the handlers
        /// themselves would accept more than zero and use the first.
        /// </summary>
        private static bool CanInsert()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "CanInsert", "Begin");
            bool canInsert = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                // Select some child; otherwise, wont be able to paste
                MultipleSelection<IStructureViewModel> multipleSelection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (multipleSelection != null && multipleSelection.SelectedItems != null && multipleSelection.SelectedItems.Count == 1)
                {
                    canInsert = multipleSelection.SelectedItems.FirstOrDefault() is ListItemViewModel;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "CanInsert", "Finish");
            return canInsert;
        }

        /// <summary>
        /// Builds an LBody model element under the list item's structure element, wraps it in a
        /// view model parented to the list item and attaches it as a child. It returns null without
        /// attaching anything when no view model is produced.
        /// </summary>
        internal static IStructureViewModel CreateLBody(ListItemViewModel listItem, bool isHighlighted = true)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "CreateLBody", "Begin");
            IStructureViewModel newChild = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.LBody), listItem.StructureElement), listItem);
            if (newChild != null)
            {
                listItem.DropModeSwitch(newChild, DropPosition.Child);
                // Passing false lets internal callers add the LBody without touching the shared
                // selection; the default true replaces the whole selection with the new node.
                if (isHighlighted)
                {
                    newChild.MultipleSelectionService.Clear();
                    // The chained assignment sets both flags to the same value, which is always
                    // true inside this branch.
                    newChild.IsSelected = newChild.IsUserSelected = isHighlighted;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "CreateLBody", "Finish");
            return newChild;
        }

        /// <summary>
        /// Mirrors CreateLBody for an Lbl element, differing in the element type and in dropping
        /// the new node with DropPosition.Inside.
        /// </summary>
        internal static IStructureViewModel CreateLbl(ListItemViewModel listItem, bool isHighlighted = true)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "CreateLbl", "Begin");
            IStructureViewModel newChild = TagsRootViewModel.CreateViewModel(Infrastructure.StructureElement.CreateStructureElement(RoleMappedElement.Create(ElementType.Lbl), listItem.StructureElement), listItem);
            if (newChild != null)
            {
                listItem.DropModeSwitch(newChild, DropPosition.Inside);
                if (isHighlighted)
                {
                    newChild.MultipleSelectionService.Clear();
                    newChild.IsSelected = newChild.IsUserSelected = isHighlighted;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "CreateLbl", "Finish");
            return newChild;
        }

        /// <summary>
        /// Only a change to SelectedItems while _menu is null is handled. Because the commands are
        /// static, any list item's handler refreshes the enabled state for all menus. The base
        /// handler also runs only in this case.
        /// </summary>
        public override void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");
            if (e.PropertyName == "SelectedItems" && _menu == null)
            {
                InsertListCommand.RaiseCanExecuteChanged();
                InsertLBodyCommand.RaiseCanExecuteChanged();
                InsertLblCommand.RaiseCanExecuteChanged();
                base.OnMultipleSelectionServicePropertyChanged(sender, e);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
        }

        /// <summary>
        /// Construction is left to the base class; this constructor only writes its Begin and
        /// Finish log entries.
        /// </summary>
        public ListItemViewModel(IStructureElement modelElement, IStructureViewModel parent)
            : base(modelElement, parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "ListItemViewModel", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "ListItemViewModel", "ListItemViewModel", "Finish");
        }
    }
}
