/*
 * Holds the static command handlers and their can-execute checks for the tag tree: reordering,
 * showing properties, deleting and untagging, merging, expanding and collapsing, and cutting. Each
 * one reads the selection from TagsRootViewModel.CurrentTagRoot's MultipleSelectionService, so
 * they all share that static state and do nothing, or return false, when no tag root is current.
 * Handlers that change the tree wrap their work in a MonitoredUndo.UndoBatch anchored on the first
 * selected item, so a whole delete or merge undoes as one step. Deletion itself is not done here;
 * the selected items are published through DocumentFactory.TheEventAggregator for a subscriber to
 * remove. Each method logs Begin and Finish through ActionLogger.
 */
namespace GarsaNex.LanteTro.PDF.Structure
{
    using LoggerLibrary;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.ViewModel;
    using GarsaNex.LanteTro.PDF.Infrastructure;
    using GarsaNex.LanteTro.PDF.Infrastructure.Models;
    using PropertyTools;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Linq;
    using Infrastructure.Interfaces;
    using LogManager = Infrastructure.LogManager;
    using SataLiteResources;
    using System.Diagnostics;
    using System.Collections.ObjectModel;
    using System.Windows;

    /// <summary>
    /// The Abstract class of Structure that implements the INotifyPropertyChanged interface.
    /// </summary>    
    public abstract partial class StructureElementAbstractViewModel : NotificationObject, IStructureViewModel
    {
        #region Reordering tags
        /// <summary>
        /// Determine whether item can up/down
        /// </summary>
        /// <param name="isUp">true: up; false: down</param>
        /// <returns></returns>
        private static bool CanUpDownTag(bool isUp)
        {
            // The result is true only when something is selected, each selected item has a parent,
            // and in each sibling group the selected child nearest the move direction is not
            // already at the edge. Example: a parent has children [A, B, C] and B and C are
            // selected. Moving down checks C, which is at index 2, equal to Count - 1, so the
            // result is false. Moving up checks B at index 1, so it is allowed.
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanUpDownTag", "Begin");
            bool result = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                MultipleSelection<IStructureViewModel> ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                result = ms.SelectedItems.Count > 0;
                if (result)
                {
                    // Grouping by Parent makes each sibling collection get checked once, however
                    // many of its children are selected.
                    foreach (var g in ms.SelectedItems.GroupBy(a => a.Parent))
                    {
                        // An item with no parent is a top-level node with no siblings to move
                        // among, so one such item disables the move for the whole selection.
                        if (g.Key == null)
                        {
                            result = false;
                            break;
                        }
                        //Get parent contains isSelected items to up/down
                        IStructureViewModel obj = isUp ? g.Key.Children.Where(a => a.IsSelected).FirstOrDefault() : g.Key.Children.Where(a => a.IsSelected).LastOrDefault();
                        // When no child of the group has IsSelected set, obj is null and the group
                        // places no limit on the move.
                        if (obj != null)
                        {
                            //Get index of current item in its parent Children(ObservableCollection)
                            var index = obj.Parent.Children.IndexOf(obj);
                            //If selected items is at 1st and current action is up OR
                            //selected items is at last and current action is down 
                            //then down button or up button is dedicated to false.
                            if ((index == 0 && isUp) || (index == obj.Parent.Children.Count - 1 && !isUp))
                            {
                                result = false;
                                break;
                            }
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanUpDownTag", "Finish");
            return result;
        }
        #endregion

        #region Show tag prop
        private static void ShowTagProperties()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "ShowTagProperties", "Begin");
            iEditorOperation.ShowTagPropertyRegion();
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "ShowTagProperties", "Finish");
        }
        private static bool canShowTagProperties()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "canShowTagProperties", "Begin");
            bool result = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                // Properties are offered only when no selected item is a TextViewModel or the
                // TagsRootViewModel. TrueForAll on an empty list returns true, so an empty
                // selection also passes.
                result = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.ToList().TrueForAll(v => !(v is TextViewModel || v is TagsRootViewModel));
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "canShowTagProperties", "Finish");
            return result;
        }
        #endregion

        #region DeleteAndUntag
        public static DelegateCommand DeleteCommand { get; protected set; }

        /// <summary>
        /// Call DeleteTagCommand to execute the Delete & Untag operation.
        /// </summary>
        public static void DeleteAndUntag()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "DeleteAndUntag", "Begin");
            UiServices.SetBusyState();
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                MultipleSelection<IStructureViewModel> ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (ms != null && ms.SelectedItems != null && ms.SelectedItems.Count > 0)
                {
                    // The first selected item anchors the undo batch. If it is not a
                    // StructureElementAbstractViewModel, nothing is deleted.
                    StructureElementAbstractViewModel currentView = ms.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (currentView != null)
                    {
                        // Everything the event subscribers change while handling the publish is
                        // recorded as one Untag undo step.
                        using (new MonitoredUndo.UndoBatch(currentView, SataLiteResources.Operations.Untag))
                        {
                            if (DocumentFactory.TheEventAggregator != null)
                            {
                                var document = DocumentFactory.GetDocument();
                                if (document != null)
                                {
                                    try
                                    {
                                        // CanClosed is held true only while the event is handled.
                                        // The finally block sets it back to false even if a
                                        // subscriber throws.
                                        document.CanClosed = true;
                                        // The whole selection list is published in one event, so
                                        // subscribers receive every selected item together.
                                        DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<IList<IStructureViewModel>>>().Publish(ms.SelectedItems);
                                    }
                                    finally
                                    {
                                        document.CanClosed = false;
                                    }
                                }
                            }
                        }
                        // This runs after the subscribers have handled the event, so it uses
                        // whatever is left in the selection. If the selection is now empty, the
                        // selection change is raised on the first item that was originally
                        // selected.
                        IStructureViewModel lastItem = ms.SelectedItems.LastOrDefault();
                        if (lastItem != null)
                            (lastItem as ITreeModel).RaiseSelectionChanged();
                        else
                            currentView.RaiseSelectionChanged();
                    }

                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "DeleteAndUntag", "Finish");
        }

        protected static bool CanDeleteAndUntag()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanDeleteAndUntag", "Begin");
            bool result = false;
            // Deleting is disabled while the isInitialization counter is above zero, even when
            // items are selected.
            if (isInitialization <= 0 && TagsRootViewModel.CurrentTagRoot != null)
            {
                result = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems.Count > 0;
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanDeleteAndUntag", "Finish");
            return result;
        }

        /// <summary>
        /// Called when Deletes & Untag operation is executed from command.
        /// </summary>
        public void DeleteAndUntagMe()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "DeleteAndUntagMe", "Begin");
            // Unlike DeleteAndUntag, this publishes only this instance, whatever is selected. It
            // does not check TheEventAggregator for null and does not touch the document's
            // CanClosed flag.
            using (new MonitoredUndo.UndoBatch(this, SataLiteResources.Operations.Untag))
            {
                List<IStructureViewModel> lst = new List<IStructureViewModel>();
                lst.Add(this);
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<IList<IStructureViewModel>>>().Publish(lst);
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "DeleteAndUntagMe", "Finish");
        }
        #endregion

        #region Merge
        public static DelegateCommand MergeCommand { get; protected set; }

        /// <summary>
        /// Merging runs only in advanced mode and needs at least two selected items. The first
        /// selected item becomes the target: the children of every other selected item are moved
        /// into it, and those items are then detached. Exceptions are caught and written to the
        /// log.
        /// </summary>
        public static void _Merge()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "_Merge", "Begin");
            if (DocumentFactory.IsAdvanced)
            {
                try
                {
                    if (TagsRootViewModel.CurrentTagRoot != null)
                    {
                        MultipleSelection<IStructureViewModel> ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                        if (ms != null && ms.SelectedItems != null && ms.SelectedItems.Count > 1)
                        {
                            StructureElementAbstractViewModel currentView = ms.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                            if (currentView != null)
                            {
                                //Escape check filter
                                FilterHelper fh = DocumentFactory.GetDocument().SelectionFilterHelper;
                                if (fh != null)
                                {
                                    fh.EscapeFiltering = true;
                                }

                                using (new MonitoredUndo.UndoBatch(currentView, SataLiteResources.Operations.Merge))
                                {
                                    // The selection is copied before Clear because clearing would
                                    // empty the list being read. The target is then removed so it
                                    // is not merged into itself.
                                    List<IStructureViewModel> st = ms.SelectedItems.ToList();
                                    ms.Clear();
                                    st.Remove(currentView);
                                    st.ForEach(v =>
                                    {
                                        // Example: with [A, B, C] selected and A as the target,
                                        // B's children and then C's children are added to A in
                                        // that order. Each Children collection is copied with
                                        // ToList first, because Drop moves the children out of the
                                        // collection being walked.
                                        currentView.Drop(v.Children.ToList<IDragSource>(), DropPosition.Add, false);
                                        v.Detach();
                                        // The detached item is published on the search event after
                                        // its children have left it.
                                        DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Publish(v);
                                    });
                                    // The target is expanded and selected so the merged result is
                                    // visible in the tree.
                                    currentView.IsExpanded = true;
                                    currentView.IsSelected = true;
                                }
                                //recover check filter
                                if (fh != null)
                                {
                                    // Filtering is turned back on only after the undo batch has
                                    // been disposed.
                                    fh.EscapeFiltering = false;
                                }
                                currentView.RaiseSelectionChanged(true);
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    LogManager.WriteMessage(ex);
                }
            }
            else
            {
                //Show error message
                LogManager.WriteMessage(Messages.ONLY_ADVANCED, EventLogEntryType.Information);
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "_Merge", "Finish");
        }

        /// <summary>
        /// Merge uses the current selection, not this instance, so calling it on any item gives the
        /// same result.
        /// </summary>
        public void Merge()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Merge", "Begin");
            _Merge();
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Merge", "Finish");
        }

        protected static bool CanMerge()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanMerge", "Begin");
            bool result = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                MultipleSelection<IStructureViewModel> ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                // Merging needs at least two selected items, none of them BasicElementViewModel or
                // TextViewModel. Advanced mode is not checked here; _Merge checks it when the
                // command runs.
                if (ms.SelectedItems.Count > 1)
                {
                    result = ms.SelectedItems.ToList().TrueForAll(v => !(v is BasicElementViewModel || v is TextViewModel));
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanMerge", "Finish");
            return result;
        }
        #endregion

        #region Expand/Collapse
        public static DelegateCommand ExpandCommand { get; private set; }

        /// <summary>
        /// Determine whether enable expand/collapse function.
        /// </summary>
        /// <returns>Ture - enable, False - disable.</returns>
        private static bool CanExpandCollapse()
        {
            // Returns true as soon as one selected item has at least one child. The selection is
            // copied with ToList before it is walked.
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanExpandCollapse", "Begin");
            bool result = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                MultipleSelection<IStructureViewModel> ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (ms != null && ms.SelectedItems != null && ms.SelectedItems.Count > 0)
                {
                    foreach (var item in ms.SelectedItems.ToList())
                    {
                        result = item.Children != null && item.Children.Count > 0;
                        if (result)
                        {
                            break;
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanExpandCollapse", "Finish");
            return result;
        }

        private static void Expand()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Expand", "Begin");
            UiServices.SetBusyState();
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                MultipleSelection<IStructureViewModel> ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (ms != null && ms.SelectedItems != null)
                {
                    foreach (var item in ms.SelectedItems.ToList())
                    {
                        (item as StructureElementAbstractViewModel).RaisePropertyChanged("IsElementExpanded");
                    }
                    // Both commands are re-evaluated, because a change in expansion can enable or
                    // disable either one.
                    ExpandCommand.RaiseCanExecuteChanged();
                    CollapseCommand.RaiseCanExecuteChanged();
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Expand", "Finish");
        }

        public static DelegateCommand CollapseCommand { get; private set; }

        private static void Collapse()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Collapse", "Begin");
            UiServices.SetBusyState();
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                MultipleSelection<IStructureViewModel> ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (ms != null && ms.SelectedItems != null)
                {
                    foreach (var item in ms.SelectedItems.ToList())
                    {
                        (item as StructureElementAbstractViewModel).RaisePropertyChanged("IsElementCollapsed");
                    }
                    ExpandCommand.RaiseCanExecuteChanged();
                    CollapseCommand.RaiseCanExecuteChanged();
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Collapse", "Finish");
        }
        #endregion

        #region Expand tag
        public static DelegateCommand ExpandTagCommand { get; private set; }

        private static void ExpandTag()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "ExpandTag", "Begin");
            UiServices.SetBusyState();
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                MultipleSelection<IStructureViewModel> ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (ms != null && ms.SelectedItems != null)
                {
                    foreach (var item in ms.SelectedItems.ToList())
                    {
                        (item as StructureElementAbstractViewModel).RaisePropertyChanged("IsElementExpandedTag");
                    }
                    ExpandTagCommand.RaiseCanExecuteChanged();
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "ExpandTag", "Finish");
        }

        private static bool CanExpandTag()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanExpandTag", "Begin");
            bool result = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                MultipleSelection<IStructureViewModel> ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (ms != null && ms.SelectedItems != null && ms.SelectedItems.Count > 0)
                {
                    foreach (var item in ms.SelectedItems.ToList())
                    {
                        // The same test as CanExpandCollapse, except that TextViewModel items
                        // never enable it, even when they have children.
                        result = item.Children != null && item.Children.Count > 0 && !(item is TextViewModel);
                        if (result)
                        {
                            break;
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanExpandTag", "Finish");
            return result;
        }
        #endregion

        #region Cut
        public static DelegateCommand CutCommand { get; protected set; }

        /// <summary>
        /// Cut this item <---> call Paste().CanExecute(), Paste() is used for cut operate
        /// </summary>       
        public static void Cut()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Cut", "Begin");
            // isCopy is cleared before the selection is checked, so it is reset even when nothing
            // is selected.
            isCopy = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                MultipleSelection<IStructureViewModel> ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (ms != null && ms.SelectedItems != null && ms.SelectedItems.Count > 0)
                {
                    StructureElementAbstractViewModel currentView = ms.SelectedItems.FirstOrDefault() as StructureElementAbstractViewModel;
                    if (currentView != null)
                    {
                        // CutList is read from the first selected item. Items from any earlier cut
                        // are unmarked before the list is replaced, so only the latest cut set
                        // keeps IsCut. Example: cutting [A, B] and then [C] resets A and B to
                        // false and leaves the list as [C] with C marked.
                        currentView.CutList.ForEach(v => (v as StructureElementAbstractViewModel).IsCut = false);
                        currentView.CutList.Clear();
                        currentView.CutList.AddRange(ms.SelectedItems);
                        currentView.CutList.ForEach(v => (v as StructureElementAbstractViewModel).IsCut = true);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "Cut", "Finish");
        }

        /// <summary>
        /// Determine whether enable cut function.
        /// </summary>
        /// <returns>Ture - enable, False - disable.</returns>
        public static  bool CanCut()
        {
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCut", "Begin");
            bool result = false;
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                MultipleSelection<IStructureViewModel> ms = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;
                if (ms != null && ms.SelectedItems != null && ms.SelectedItems.Count > 0)
                {
                    // Cutting is refused if the tag root is anywhere in the selection.
                    result = !ms.SelectedItems.Any(v => v is TagsRootViewModel);
                }
            }
            ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanCut", "Finish");
            return result;
        }
        #endregion

        #region Copy
        public static DelegateCommand CopyCommand { get; protected set; }
        #endregion
    }
}
