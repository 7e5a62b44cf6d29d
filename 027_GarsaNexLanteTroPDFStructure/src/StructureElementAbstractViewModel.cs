/*
 * Base view model for a node in a structure tree. Each instance wraps an IStructureElement,
 * listens to its error messages and builds one child view model per model child. Nodes inherit the
 * multiple-selection service, confirmation request, cut list and context menu from their parent,
 * so a whole tree shares one set created by its root. Commands are static and built once in the
 * static constructor. They act on the selection of TagsRootViewModel.CurrentTagRoot rather than on
 * a particular node. Moving tags up or down turns the selection into Drop calls on neighbouring
 * siblings, grouped inside one undo batch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using MonitoredUndo;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools;
using Operation = GarsaNex.LanteTro.PDF.Infrastructure.Operation;

namespace GarsaNex.LanteTro.PDF.Structure
{
    public abstract partial class StructureElementAbstractViewModel : NotificationObject, IStructureViewModel, IDragSource, IDropTarget, IMultipleSelection<IStructureViewModel>, ISupportsUndo, ITreeModel
    {
        /// <summary>
        /// Reset to false by every instance constructor.
        /// </summary>
        private static bool isCopy;
        public static bool IsTypeChanged { get; set; }

        /// <summary>
        /// Supplied by each concrete node type; ToString uses Caption as the first part of its
        /// text.
        /// </summary>
        public abstract string Caption { get; set; }
        public abstract string ToolTip { get; }
        public abstract ImageSource Image { get; }

        /// <summary>
        /// The constructor sets escapeChangeViewModel to true around its first assignment, so a
        /// derived setter can tell the initial assignment apart from later changes.
        /// </summary>
        public abstract IStructureElement StructureElement { get; set; }

        private static bool _reloadTable;

        /// <summary>
        /// The root creates one ContextMenu, and every descendant copies the same reference from
        /// its parent.
        /// </summary>
        protected ContextMenu _menu;

        /// <summary>
        /// Null only for a root node. Non-root nodes take their shared services from this parent in
        /// the constructor.
        /// </summary>
        protected IStructureViewModel _parent;
        /// <summary>
        /// Rebuilt by LoadChildren or LoadOldChildren. Both detach OnChildrenCollectionChanged
        /// while they refill it.
        /// </summary>
        protected ObservableCollection<IStructureViewModel> _children;
        protected bool _isSelected;

        protected bool _isExpanded;
        protected bool escapeChangeViewModel;

        private bool _isCut;
        private static bool _isNotificationDisable;

        /// <summary>
        /// Clears the tree-wide selection shared through MultipleSelectionService, so it affects
        /// every node of the tree and not just this one. The "ClearAll" notification carries the
        /// name of this action rather than a real property name.
        /// </summary>
        public void ClearAll()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "ClearAll", "Begin");
            if (IsInBatch==false)// this if is support undo
            {
                MultipleSelectionService.Clear();
                this.RaisePropertyChanged("ClearAll");
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "ClearAll", "Finish");
        }

        /// <summary>
        /// Produces "{Caption} Tag {suffix}". The suffix is "collapse" only when the node is
        /// collapsed and has at least one child. For example, caption "P", collapsed, two children
        /// gives "P Tag collapse". The same node expanded gives "P Tag " with a trailing space. A
        /// null or empty caption leaves only " Tag ...".
        /// </summary>
        public override string ToString()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "ToString", "Begin");
            var result = string.Format("{0} Tag {1}", string.IsNullOrEmpty(Caption) ? string.Empty : Caption,
                IsExpanded || Children == null || (Children != null && Children.Count == 0) ? string.Empty : "collapse");
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "ToString", "Finish");
            return result;
        }

        /// <summary>
        /// Static, so this dictionary is shared by every node of every tree.
        /// </summary>
        internal static Dictionary<string, BitmapImage> _image;
        private static Dictionary<IStructureViewModel, List<IStructureViewModel>> cols;

        protected List<Operation> _operations;

        public static IEditorOperations iEditorOperation { get; set; }

        /// <summary>
        /// The root creates the list and each child copies its parent's reference, so anything cut
        /// anywhere in one tree lands in a single list.
        /// </summary>
        public List<IDragSource> CutList { get; private set; }

        private bool _isEdite;

        public static int isInitialization { get; set; }

        private static StructureElementAbstractViewModel _txt;

        /// <summary>
        /// Runs once per type, before any instance exists. The commands are static and their
        /// handlers are static methods, so they work on the current tag root's selection rather
        /// than on any instance.
        /// </summary>
        static StructureElementAbstractViewModel()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "StructureElementAbstractViewModel", "Begin");
            InsertCellsActionRequest = new InteractionRequest<InsertCellsAction>();
            TagSimilarActionRequest = new InteractionRequest<TagSimilarPanel>();

            DeleteCommand = new DelegateCommand(DeleteAndUntag, CanDeleteAndUntag);
            MergeCommand = new DelegateCommand(_Merge, CanMerge);
            CutCommand = new DelegateCommand(Cut, CanCut);
            CopyCommand = new DelegateCommand(Copy, CanCopy);
            // The execute action does nothing. Only the can-execute result matters, and it is true
            // when either paste variant is possible.
            PasteCommand = new DelegateCommand(() => { }, () => CanPasteAsChild() || CanPasteAsSibling());
            PasteAsChildCommand = new DelegateCommand(PasteAsChild, CanPasteAsChild);
            PasteAsSiblingCommand = new DelegateCommand(PasteAsSibling, CanPasteAsSibling);
            CreateTagCommand = new DelegateCommand<object>(CreateTag, CanCreateTag);
            // Always enabled.
            HighlightContentCommand = new DelegateCommand(HighlightContent, () => true);
            // Another no-op execute. It is enabled exactly when CanCreateTag(null) allows it.
            CreateCommand = new DelegateCommand<object>((o) => { }, (o) => CanCreateTag(null));
            CleanupCommand = new DelegateCommand<object>(_CleanupTags, CanCleanupTags);
            ExpandCommand = new DelegateCommand(Expand, CanExpandCollapse);
            CollapseCommand = new DelegateCommand(Collapse, CanExpandCollapse);
            ExpandTagCommand = new DelegateCommand(ExpandTag, CanExpandTag);
            LevelUpCommand = new DelegateCommand(_LevelUp, CanLevelUp);
            LevelUpChildrenCommand = new DelegateCommand(LevelUpChildren, CanLevelUpChildren);
            // No-op execute. It is enabled when the selection can move in at least one direction.
            ChangeOrderCommand = new DelegateCommand(() => { }, () => CanUpTag() || CanDownTag());
            UpTagCommand = new DelegateCommand(UpTag, CanUpTag);
            DownTagCommand = new DelegateCommand(DownTag, CanDownTag);

            SplitColumnCommand = new DelegateCommand(SplitColumn, CanSplitColumn);
            SplitRowCommand = new DelegateCommand(SplitRow, CanSplitRow);
            CleanTableCommand = new DelegateCommand(CleanTable, CanCleanTable);

            ShowTagPropertiesCommand = new DelegateCommand(ShowTagProperties, canShowTagProperties);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "StructureElementAbstractViewModel", "Finish");
        }

        public static bool IsFigureAParentOfXobject { get; protected set; }

        /// <summary>
        /// The order of steps matters. Shared services must be copied or created before
        /// LoadChildren runs, because LoadChildren passes this node as the parent of each new
        /// child, and a child constructor copies those services from its parent.
        /// </summary>
        public StructureElementAbstractViewModel(IStructureElement modelElement, IStructureViewModel parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "StructureElementAbstractViewModel", "Begin");
            escapeChangeViewModel = true;
            StructureElement = modelElement;
            escapeChangeViewModel = false;

            if (parent != null)
            {
                this._parent = parent;

                //Multi-Selection
                MultipleSelectionService = _parent.MultipleSelectionService;
                ConfirmationRequest = _parent.ConfirmationRequest;

                //Cut Paste
                StructureElementAbstractViewModel parentViewModel = (StructureElementAbstractViewModel)_parent;
                if (parentViewModel != null)
                {
                    CutList = parentViewModel.CutList;
                    _menu = parentViewModel._menu;
                }
            }
            else
            {
                // A node with neither parent nor element gets no selection service, confirmation
                // request, cut list or menu; they stay unset.
                if (StructureElement != null) //TagsRootViewModel
                {
                    //Multi-Selection
                    MultipleSelectionService = new MultipleSelection<IStructureViewModel>();
                    ConfirmationRequest = new InteractionRequest<Confirmation>();

                    //Cut Paste
                    CutList = new List<IDragSource>();
                    _menu = new ContextMenu();

                    // Creating a new root resets the notification-disable flag to false.
                    IsNotificationDisable = false;
                }
            }

            isCopy = false;
            // The element must derive from NotificationObject or the cast throws. Removing the
            // handler before adding it keeps this instance subscribed at most once.
            if (StructureElement != null)
            {
                ((NotificationObject)StructureElement).PropertyChanged -= OnPropertyChanged;
                ((NotificationObject)StructureElement).PropertyChanged += OnPropertyChanged;
            }

            LoadChildren();
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "StructureElementAbstractViewModel", "Finish");
        }


        /// <summary>
        /// Reacts only to ErrorMessage changes, writing each one to the log as a warning. When the
        /// message is NoNamedDestination, it also refreshes the shared selection. The sender must
        /// be a PDFElement.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "OnPropertyChanged", "Begin");
            if (e.PropertyName == "ErrorMessage")
            {
                LogManager.WriteMessage(((PDFElement)sender).ErrorMessage, System.Diagnostics.EventLogEntryType.Warning, true, false);

                if (((PDFElement)sender).ErrorMessage == Messages.NoNamedDestination)
                {
                    MultipleSelectionService.RefreshSelectedItems();
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "OnPropertyChanged", "Finish");
        }

        /// <summary>
        /// Discards the current child view models and creates a fresh one per model child through
        /// TagsRootViewModel.CreateViewModel, with this node as parent. The collection-changed
        /// handler is detached during the rebuild, so Clear and each Add raise no
        /// OnChildrenCollectionChanged calls.
        /// </summary>
        public void LoadChildren()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "LoadChildren", "Begin");
            if (_children == null)
            {
                _children = new ObservableCollection<IStructureViewModel>();
            }

            _children.CollectionChanged -= OnChildrenCollectionChanged;
            _children.Clear();

            if (StructureElement != null && StructureElement.Children != null)
            {
                foreach (IStructureElement structureElement in StructureElement.Children)
                {
                    IStructureViewModel vm = TagsRootViewModel.CreateViewModel(structureElement, this);
                    _children.Add(vm);
                }
            }

            _children.CollectionChanged += OnChildrenCollectionChanged;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "LoadChildren", "Finish");
        }

        /// <summary>
        /// Unlike LoadChildren, this reuses the view model already stored on each child's
        /// ModelElement instead of creating a new one, and re-points its Parent at this node.
        /// Children whose stored object is not an IStructureViewModel are skipped, so the result
        /// can hold fewer items than the model has.
        /// </summary>
        public void LoadOldChildren()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "LoadOldChildren", "Begin");
            if (_children == null)
            {
                _children = new ObservableCollection<IStructureViewModel>();
            }

            _children.CollectionChanged -= OnChildrenCollectionChanged;
            _children.Clear();

            if (StructureElement != null && StructureElement.Children != null)
            {
                foreach (IStructureElement structureElement in StructureElement.Children)
                {
                    IStructureViewModel vm = structureElement.ModelElement.GetObject() as IStructureViewModel;
                    if (vm != null)
                    {
                        _children.Add(vm);
                        vm.Parent = this;
                    }
                }
            }
            _children.CollectionChanged += OnChildrenCollectionChanged;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "LoadOldChildren", "Finish");
        }

        /// <summary>
        /// Public entry point to the protected RaisePropertyChanged, so code outside this class can
        /// raise a notification on a node.
        /// </summary>
        public void PropertyChange(string propertyName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "PropertyChange", "Begin");
            this.RaisePropertyChanged(propertyName);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "PropertyChange", "Finish");
        }

        /// <summary>
        /// Private, unlike its siblings. Its value is only its combined can-execute check.
        /// </summary>
        private static DelegateCommand ChangeOrderCommand { get; set; }
        public static DelegateCommand UpTagCommand { get; protected set; }
        public static DelegateCommand DownTagCommand { get; protected set; }
        public static DelegateCommand ShowTagPropertiesCommand { get; set; }

        private static void UpTag()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "UpTag", "Begin");
            UpDownTag(isUp: true);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "UpTag", "Finish");
        }

        private static bool CanUpTag()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanUpTag", "Begin");
            bool CanUpTag = CanUpDownTag(isUp: true);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanUpTag", "Finish");
            return CanUpTag;
        }

        private static void DownTag()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "DownTag", "Begin");
            UpDownTag(isUp: false);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "DownTag", "Finish");
        }

        private static bool CanDownTag()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanDownTag", "Begin");
            bool CanDownTag = CanUpDownTag(isUp: false);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "CanDownTag", "Finish");
            return CanDownTag;
        }

        /// <summary>
        /// Moves every selected tag one place up or down within its parent. The moves form a single
        /// ChangeOrderCommand undo batch. It relies on CanUpDownTag to keep the neighbour index in
        /// range. Moving up from index 0 would read Children[-1] and throw.
        /// </summary>
        private static void UpDownTag(bool isUp)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "UpDownTag", "Begin");
            if (TagsRootViewModel.CurrentTagRoot != null)
            {
                MultipleSelection<IStructureViewModel> mselection = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService;

                // When all selected items share one parent, they are moved in position order.
                // Upward moves go top-first. Downward moves go bottom-first, so a selected item
                // never swaps with another selected item. Example: indices 2 and 3 moving down.
                // Ascending order would drop 2 after 3, swapping the pair. Reversed order moves 3
                // to 4 first, then 2 to 3.
                if (mselection.SelectedItems.GroupBy(a => a.Parent).Count() == 1)
                {
                    using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.ChangeTagOrder, false))
                    {
                        List<IStructureViewModel> t = mselection.SelectedItems.ToList();
                        // Keyed by position in the shared parent. Sorting the keys then restores
                        // top-to-bottom order whatever the selection order was.
                        Dictionary<int, IStructureViewModel> arr = new Dictionary<int, IStructureViewModel>();
                        foreach (IStructureViewModel structureViewModel in t)
                        {
                            int index = structureViewModel.Parent.Children.IndexOf(structureViewModel);
                            arr.Add(index, structureViewModel);
                        }
                        List<int> keylist = arr.Keys.ToList();
                        keylist.Sort();
                        List<IStructureViewModel> listToMove = new List<IStructureViewModel>();
                        foreach (int key in keylist)
                        {
                            listToMove.Add(arr[key]);
                        }
                        if(isUp==false)
                            listToMove.Reverse();
                        foreach (IStructureViewModel structureViewModel in listToMove)
                        {
                            IStructureViewModel view = structureViewModel;
                            if (view.Parent != null)
                            {

                                view = structureViewModel;
                                int oldIndex = view.Parent.Children.IndexOf(view);
                                // Builds a one-item drag list holding just this view, taken from
                                // the selection as an IDragSource.
                                List<IDragSource> dragList = mselection.SelectedItems.Where(a => a == view).ToList<IDragSource>();
                                if (isUp == true)
                                {
                                    (view.Parent.Children[oldIndex - 1]).Drop(dragList, DropPosition.Before, false);
                                }
                                else
                                {
                                    (view.Parent.Children[oldIndex + 1]).Drop(dragList, DropPosition.After, false);
                                }
                            }
                        }
                        // Restores ascending order after a downward move, so the last item below
                        // is the bottom-most moved tag.
                        if(isUp==false)
                            listToMove.Reverse();
                        if (listToMove.Count > 0)
                        {

                            // Asks the view to scroll the lowest moved tag into sight.
                            IStructureViewModel lastStructureViewModel = listToMove.LastOrDefault();
                            if (lastStructureViewModel != null && lastStructureViewModel.Parent != null)
                            {
                                ((StructureElementAbstractViewModel)lastStructureViewModel).RaisePropertyChanged("BringIntoView");
                            }
                        }
                        // Reselects the moved tags in top-to-bottom order.
                        mselection.SelectedItems.Clear();
                        mselection.SelectedItems.AddRange(listToMove);
                    }
                }
                else
                {
                    // When the selection spans several parents, each item is moved on its own, in
                    // selection order, without sorting.
                    using (new UndoBatch(TagsRootViewModel.CurrentTagRoot, Operations.ChangeTagOrder, false))
                    {
                        foreach (IStructureViewModel structureViewModel in mselection.SelectedItems.ToList())
                        {
                            int oldIndex = structureViewModel.Parent.Children.IndexOf(structureViewModel);
                            if (isUp == true)
                            {
                                (structureViewModel.Parent.Children[oldIndex - 1]).Drop(new List<IDragSource>(
                                    new IDragSource[] { structureViewModel}), DropPosition.Before, false);
                            }
                             else
                            {
                                (structureViewModel.Parent.Children[oldIndex + 1]).Drop(new List<IDragSource>(
                                    new IDragSource[] { structureViewModel }), DropPosition.After, false);
                            }
                        }
                    }

                }
                // Runs after either branch and needs at least one selected item, because First
                // throws on an empty selection.
                mselection.SelectedItems.First().RaiseSelectionChanged(false, true, true);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "StructureElementAbstractViewModel", "UpDownTag", "Finish");
        }

        /// <summary>
        /// Created once in the static constructor and shared by every node. A view subscribes to it
        /// to show the insert-cells interaction.
        /// </summary>
        public static InteractionRequest<InsertCellsAction> InsertCellsActionRequest { get; private set; }

        /// <summary>
        /// Shared the same way as InsertCellsActionRequest, here for the tag-similar panel.
        /// </summary>
        public static InteractionRequest<TagSimilarPanel> TagSimilarActionRequest { get; private set; }
    }
}
