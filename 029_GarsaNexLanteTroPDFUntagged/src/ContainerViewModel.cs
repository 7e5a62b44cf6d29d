using CyviDor.Model;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using LoggerLibrary;
using PropertyTools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows.Media;
using System.Windows;
using System.Windows.Media.Imaging;
using System.Threading.Tasks;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    /// <summary>
    /// Container View Model
    /// </summary>
    public class ContainerViewModel : NotificationObject, IUntaggedViewModel, IDragSource, IDropTarget, ISupportsUndo
    {
        #region Data Members
        /// <summary>
        /// Image cache shared by all nodes, keyed by the relative path built in Image; it is
        /// created lazily on first use and nothing in this class removes entries.
        /// </summary>
        internal static Dictionary<string, BitmapImage> _image = null;
        private ObservableCollection<IUntaggedViewModel> _children;
        private IUntaggedViewModel _parent;
        private PDFElement _pdfElement;
        private bool _isExpanded;
        private bool _isSelected;
        internal string _imageName;
        private bool _isCut;
        /// <summary>
        /// Static, so IsNotificationDisable reads and writes one flag for every node; a parentless
        /// node resets it to false when constructed and RaiseSelectionChanged clears it.
        /// </summary>
        private static bool _isNotificationDisable;
        #endregion

        public override string ToString()
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ToString", "Begin");
            // Yields Type, a space, then "collapse" only when the node is collapsed and has at
            // least one child; e.g. Type "Text", collapsed with 2 children gives "Text collapse",
            // while expanded gives "Text ". A null or empty Type becomes an empty string.
            string name = String.Format("{0} {1}", (String.IsNullOrEmpty(Type) ? String.Empty : Type), (IsExpanded || Children == null || (Children != null && Children.Count == 0) ? String.Empty : "collapse"));
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ToString", "Finish");
            return name;
        }

        #region Constructors
        /// <summary>
        /// Static flag; while it is true, OnChildrenCollectionChanged on every node returns at
        /// once, so no undo record, element sync or selection happens. UntaggedTagElement sets it
        /// only around inserting a new page node.
        /// </summary>
        public static bool isInitialization { get; set; }

        /// <summary>
        /// A child copies the parent's selection service, menu list and page number, so nodes
        /// created under one root share a single selection list; a parentless node starts a new
        /// service and an empty menu list. The handler is removed before being added so it is
        /// subscribed exactly once.
        /// </summary>
        protected ContainerViewModel(IUntaggedViewModel parent)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ContainerViewModel", "Begin");
            Parent = parent;
            if (Parent != null)
            {
                MultipleSelectionService = Parent.MultipleSelectionService;
                MenuOptions = Parent.MenuOptions;
                PageNumber = Parent.PageNumber;
            }
            else
            {
                MultipleSelectionService = new MultipleSelection<IUntaggedViewModel>();
                MenuOptions = new List<Operation>();
                IsNotificationDisable = false;
            }
            _children = new ObservableCollection<IUntaggedViewModel>();
            _children.CollectionChanged -= OnChildrenCollectionChanged;
            _children.CollectionChanged += OnChildrenCollectionChanged;
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ContainerViewModel", "Finish");
        }

        public ContainerViewModel(IUntaggedViewModel parent, string type, string imageName)
            : this(parent)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ContainerViewModel", "Begin");
            // Runs after the protected constructor has wired parent state; _imageName is what the
            // Image property later resolves.
            Type = type;
            _imageName = imageName;
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ContainerViewModel", "Finish");
        }
        #endregion

        #region Interface Overrides
        public IEnumerable GetChildren(object parent)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetChildren", "Begin");
            // A null argument falls back to this node's Parent, giving this node's siblings, or
            // for a root to this node itself. A non-null argument must be an IUntaggedViewModel.
            if (parent == null)
            {
                if (Parent != null)
                {
                    parent = this.Parent;
                }
                else
                {
                    parent = this;
                }
            }
            ObservableCollection<IUntaggedViewModel> obj = (parent as IUntaggedViewModel).Children;
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetChildren", "Finish");
            return obj;
        }

        public bool HasChildren(object parent)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "HasChildren", "Begin");
            // Precondition: parent must be an IUntaggedViewModel. Result is true only for a
            // non-null, non-empty Children collection.
            var obj = parent as IUntaggedViewModel;
            bool flag = obj.Children != null && obj.Children.Count > 0;
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "HasChildren", "Finish");
            return flag;
        }

        public IList GetSelectedNodes()
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetSelectedNodes", "Begin");
            // Returns the shared service's SelectedItems list as the IList the tree control asks
            // for.
            List<IUntaggedViewModel> selectedItems = MultipleSelectionService.SelectedItems;
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetSelectedNodes", "Finish");
            return selectedItems;
        }

        /// <summary>
        /// To End batch and clear selected nodes.
        /// </summary>
        /// <param name="clearSelection"></param>
        public void EndBatchAndClearSelectedNodes(bool clearSelection)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "EndBatchAndClearSelectedNodes", "Begin");
            // The document acts as undo root; an open change-set batch on it is ended before the
            // optional selection clear, so the changes grouped so far close as one change set.
            UndoRoot undoRoot = UndoService.Current[GetUndoRoot()];
            if (undoRoot != null && undoRoot.IsInBatch)
            {
                undoRoot.EndChangeSetBatch();
            }
            if (clearSelection)
            {
                MultipleSelectionService.Clear();
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "EndBatchAndClearSelectedNodes", "Finish");
        }

        /// <summary>
        /// To Raise Property Change.
        /// </summary>
        /// <param name="propertyName"></param>
        public void PropertyChange(string propertyName)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "PropertyChange", "Begin");
            // Lets outside code raise a change notification for any name, including names that are
            // not real properties.
            RaisePropertyChanged(propertyName);
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "PropertyChange", "Finish");
        }

        public void ShowContextMenu()
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ShowContextMenu", "Begin");
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ShowContextMenu", "Finish");
        }
        #endregion

        #region Properties
        /// <summary>
        /// Gets Children.
        /// </summary>
        public ObservableCollection<IUntaggedViewModel> Children
        {
            // The collection is created once in the constructor and never replaced, so the
            // change-event subscription made there stays valid for the node's life.
            get { return _children; }
        }

        /// <summary>
        /// Gets or sets IsExpanded.
        /// </summary>
        public bool IsExpanded
        {
            get
            {
                return _isExpanded;
            }
            set
            {
                // The notification below is raised even when the value did not change, so every
                // assignment re-signals the view; ExpandedParents, AppendToView and InsertViewAt
                // assign true.
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                }
                RaisePropertyChanged(() => IsExpanded);
            }
        }

        /// <summary>
        /// Gets or sets IsSelected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            // Nothing happens when the value equals the current state. This setter never writes
            // _isSelected; in this class only SetSelected does, so the visible state follows
            // whatever the selection service does with the node.
            set
            {
                if (value != IsSelected)
                {
                    FilterHelper filter = (DocumentFactory.GetDocument() != null) ? DocumentFactory.GetDocument().SelectionFilterHelper : null;
                    // IsUserSelected is captured before the service call and the parent update
                    // below run; the captured value alone decides whether RaiseSelectionChanged is
                    // called at the end.
                    bool interimSelect = IsUserSelected;
                    // Two routes: when the change comes with SelectedFromPhysical set, or the node
                    // is currently selected (so this is a deselection), the node is toggled
                    // directly in the shared service; otherwise it is a tree selection, widened by
                    // the filter into every element matching the current selection type.
                    if (SelectedFromPhysical || IsSelected)
                    {
                        // To Add or remove from selected nodes
                        MultipleSelectionService.AddOrRemoveFromSelectedItems(this, IsUserSelected);
                        // With the ada or cav selection type, selecting a text run whose siblings
                        // are now all selected promotes the selection to the parent: the parent is
                        // selected with IsUserSelected false and moved to the slot of the first
                        // selected sibling. Example: if that sibling was at index 1, the parent is
                        // removed from the list and reinserted at index 1.
                        if (filter != null && (filter.CurrentSelectionType.IncludeValue(SelectionType.ada)
                                        || filter.CurrentSelectionType.IncludeValue(SelectionType.cav)))
                        {
                            if (PDFElement != null && PDFElement is TextRunElement)
                            {
                                if (Parent.Children.All(c => c.IsSelected))
                                {
                                    IUntaggedViewModel nodeToRemove = MultipleSelectionService.SelectedItems
                                                                      .Where(e => e.Parent == Parent).FirstOrDefault();
                                    int indexOfNode = MultipleSelectionService.SelectedItems.IndexOf(nodeToRemove);
                                    Parent.IsUserSelected = false;
                                    Parent.IsSelected = true;
                                    // indexOfNode was read before the parent was selected, which
                                    // can change the list, so it is checked again against the
                                    // current count; -1 means no sibling was found.
                                    if (indexOfNode > -1 && indexOfNode < MultipleSelectionService.SelectedItems.Count)
                                    {
                                        // To Move the My Sub Node to New Position.
                                        MultipleSelectionService.SelectedItems.Remove(Parent);
                                        MultipleSelectionService.SelectedItems.Insert(indexOfNode, Parent);
                                    }
                                }
                            }
                        }
                        // One-shot flag: it is reset here so the next change made without it takes
                        // the tree route.
                        SelectedFromPhysical = false;
                    }
                    else
                    {
                        // Selected from tree
                        if (filter != null)
                        {
                            UiServices.SetBusyState();
                            // The filter is told to escape filtering while an undo batch is open;
                            // RaiseSelectionChanged sets EscapeFiltering back to false.
                            filter.EscapeFiltering = IsInBatch;
                            // Starting from this node's model element, the filter returns the
                            // matching elements; each is mapped back to its view model through
                            // UiServices. PDFElement must be non-null on this route.
                            List<IModelElement> modelElements = filter.SelectAccordingtoCurrentSelectionType(PDFElement.ModelElement, false, true);
                            if (modelElements != null && modelElements.Count > 0)
                            {
                                modelElements.ForEach(l =>
                                {
                                    IUntaggedViewModel elementVM = UiServices.GetElementUntaggedViewModel(l);
                                    if (elementVM != null)
                                    {
                                        // An element is toggled unless it is already in the list
                                        // and already in the requested state, so nodes in the list
                                        // with the wrong state and nodes outside the list are both
                                        // toggled.
                                        if (!MultipleSelectionService.SelectedItems.Contains(elementVM) || elementVM.IsSelected != value)
                                            MultipleSelectionService.AddOrRemoveFromSelectedItems(elementVM, false);

                                    }
                                });
                            }
                        }
                    }
                    // expandNodes receives the negation of IsSelected as read after the service
                    // call, not the value passed to the setter.
                    if (interimSelect)
                    {
                        RaiseSelectionChanged(!IsSelected);
                    }
                }
            }
        }

        /// <summary>
        /// Read by the IsSelected setter to choose the direct toggle route; the setter resets it
        /// after use.
        /// </summary>
        public bool SelectedFromPhysical { get; set; }

        /// <summary>
        /// Gets and sets selected node.
        /// </summary>
        public MultipleSelection<IUntaggedViewModel> MultipleSelectionService { get; private set; }

        /// <summary>
        /// To Set Selected.
        /// </summary>
        public bool SetSelected
        {
            // Write-only; updates the backing field and raises the IsSelected notification without
            // the service and filter logic of the IsSelected setter, and only when the value
            // differs.
            set
            {
                if (value != this._isSelected)
                {
                    this._isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        /// <summary>
        /// Gets and Sets wheter node is selected or not.
        /// </summary>
        public bool IsUserSelected { get; set; }

        /// <summary>
        /// Comma-separated chain of child indexes from the root, whose own path is "0"; e.g. the
        /// first child of the root's second child gives "0,1,0". A node missing from its parent's
        /// Children contributes -1 for that step.
        /// </summary>
        public string TreePath
        {
            get
            {
                string path = string.Empty;
                if (this.Parent != null)
                {
                    path = string.Format("{0},{1}", this.Parent.TreePath, Parent.Children.IndexOf(this));
                }
                else
                {
                    path = "0";
                }
                return path;
            }
        }

        /// <summary>
        /// To Bring Selected node into view.
        /// </summary>
        public void BringIntoView()
        {
            // While an undo batch is open nothing is signalled; otherwise the name "BringIntoView"
            // is raised as a change notification for the view to act on.
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "BringIntoView", "Begin");
            if (!IsInBatch)
            {
                RaisePropertyChanged("BringIntoView");
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "BringIntoView", "Finish");
        }

        /// <summary>
        /// To Clear in View.
        /// </summary>
        public void ClearAll()
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ClearAll", "Begin");
            // Same batch rule as BringIntoView; the shared selection is emptied before the
            // "ClearAll" signal is raised.
            if (!IsInBatch)
            {
                MultipleSelectionService.Clear();
                RaisePropertyChanged("ClearAll");
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ClearAll", "Finish");
        }

        /// <summary>
        /// To Invoke Selection Change.
        /// </summary>
        /// <param name="expandNodes"></param>
        /// <param name="highlightPhysical"></param>
        /// <param name="bringIntoView"></param>
        public void RaiseSelectionChanged(bool expandNodes = false, bool highlightPhysical = true, bool bringIntoView = true)
        {
            // Runs only with an open document, a selection service and no undo batch. It clears
            // the shared notification flag and the filter's escape state, optionally expands
            // selected nodes, then raises the service's change event. Highlighting is skipped when
            // any selected node is a PagesViewModel, when EnableHighLightContent is off, when
            // there is no filter, or when highlightPhysical is false.
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "RaiseSelectionChanged", "Begin");
            PDFDocument docs = DocumentFactory.GetDocument();
            if (docs != null && MultipleSelectionService != null && !IsInBatch)
            {
                if (IsNotificationDisable)
                    IsNotificationDisable = false;
                if (expandNodes)
                    MultipleSelectionService.ExpandedSelectedNodes(bringIntoView);
                FilterHelper filter = docs.SelectionFilterHelper;
                if (filter != null)
                    filter.EscapeFiltering = false;
                MultipleSelectionService.RaiseSelectedItemsChanged();
                if (!MultipleSelectionService.SelectedItems.Any(v => (v is PagesViewModel)) && MultipleSelectionService.EnableHighLightContent && filter != null && highlightPhysical)
                {
                    // Highlighting runs off the UI thread and is tied to the document's
                    // cancellation token, so closing or cancelling the document can stop it. The
                    // selection is copied here, on the UI thread, when the task is queued.
                    var selected = MultipleSelectionService.SelectedItems.ToList();
                    // The task collects the model element of every selected node (each must have a
                    // PDFElement), reuses the active selection handler or has the service create
                    // one, builds a map from integer keys to page elements through the filter, and
                    // highlights it.
                    Task.Factory.StartNew(() =>
                    {
                        List<IModelElement> lst = new List<IModelElement>();
                        selected.ForEach(vm =>
                        {
                            lst.Add(vm.PDFElement.ModelElement);
                        });
                        ModelElementSelectionHandler tempHandle = ModelElementSelectionHandler.GetActiveInstance();
                        if (tempHandle == null)
                        {
                            tempHandle = MultipleSelectionService.CreateSelectionHandler(this, tempHandle);
                        }
                        Dictionary<int, List<IPageElement>> dictSelectedModels =
                            tempHandle.CreateSelectionModelElements(lst, filter);
                        tempHandle.HighlightSelection(dictSelectedModels);
                    }, docs.TokenSource.Token);
                }
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "RaiseSelectionChanged", "Finish");
        }

        /// <summary>
        /// Gets and Sets Parent ViewModel.
        /// </summary>
        public IUntaggedViewModel Parent
        {
            get
            {
                return _parent;
            }
            // Notifies only on a real change; AppendToView and InsertViewAt set the parent before
            // inserting, and the children handler sets it again on Add.
            set
            {
                if (value != _parent)
                {
                    _parent = value;
                    RaisePropertyChanged(() => Parent);
                }
            }
        }

        /// <summary>
        /// Gets and Sets PDFElement.
        /// </summary>
        public PDFElement PDFElement
        {
            get
            {
                return _pdfElement;
            }
            // Only subclasses can assign the wrapped element; the constructors here never set it,
            // so a node built only by this class has a null PDFElement, and Detach and the
            // children handler skip the model update for it.
            protected set
            {
                _pdfElement = value;
            }
        }

        /// <summary>
        /// Gets and sets node type
        /// </summary>
        public virtual string Type { get; protected set; }

        /// <summary>
        /// To Get Icon.
        /// </summary>
        public ImageSource Image
        {
            // Returns null for a null or whitespace name; otherwise builds "../Images/" plus the
            // name and caches one BitmapImage per path, e.g. "page.png" maps to
            // "../Images/page.png" and later calls return the same instance.
            get
            {
                if (String.IsNullOrWhiteSpace(_imageName))
                    return null;
                if (_image == null)
                    _image = new Dictionary<string, BitmapImage>();
                string imageFilePath = @"../Images/" + _imageName;
                if (!_image.Keys.Contains(imageFilePath))
                    _image[imageFilePath] = new BitmapImage(new Uri(imageFilePath, UriKind.RelativeOrAbsolute));
                return _image[imageFilePath];
            }
        }

        /// <summary>
        /// Copied from the parent in the constructor; CanDrop refuses a drop when the dragged
        /// node's value differs, and UntaggedTagElement uses it to find page nodes.
        /// </summary>
        public int PageNumber { get; internal set; }
        #endregion

        #region Drag Drop Mechanism
        /// <summary>
        /// Deselects first, which runs the full IsSelected setter, then leaves the parent's
        /// Children unless this is a page, annotations or artifacts node or has no PDFElement. The
        /// removal fires the parent's children handler, which removes the element from the parent's
        /// model element.
        /// </summary>
        public virtual void Detach()
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "Detach", "Begin");
            // Detach From Parent.
            IsSelected = false;
            if (Parent != null && PDFElement != null && !(this is PageViewModel) && !(this is AnnotationsViewModel) && !(this is ArtifactsViewModel))
                Parent.Children.Remove(this);
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "Detach", "Finish");
        }

        /// <summary>
        /// Page, pages, annotations and artifacts nodes can never be dragged; every other node can
        /// unless a subclass overrides this.
        /// </summary>
        public virtual bool IsDraggable
        {
            get { return !(this is PageViewModel) && !(this is PagesViewModel) && !(this is AnnotationsViewModel) && !(this is ArtifactsViewModel); }
        }

        /// <summary>
        /// To Validate for Drop.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="mode"></param>
        /// <param name="copy"></param>
        /// <returns></returns>
        public virtual bool CanDrop(object node, DropPosition mode, bool copy)
        {
            // Rules are tested in order and the first match decides, so the earlier type checks
            // take precedence over the page and annotation checks further down.
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Begin");
            // Bookmark nodes are never accepted here.
            if (node is IBookmarkViewModel)
            {
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Finish");
                return false;
            }
            // Any other object that is not an untagged node is accepted; Drop handles such sources
            // as structure nodes through UntaggedTagElement.
            if (!(node is IUntaggedViewModel))
            {
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Finish");
                return true;
            }
            // Basic elements are leaves: nothing may be dropped onto them, only before or after
            // them.
            if (this is BasicElementViewModel && mode == DropPosition.Node)
            {
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Finish");
                return false;
            }
            // Page and pages nodes accept only page nodes.
            if ((this is PageViewModel || this is PagesViewModel) && !(node is PageViewModel))
            {
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Finish");
                return false;
            }
            // The artifacts and annotations containers take drops only onto themselves, never as
            // siblings placed before or after them.
            if (mode != DropPosition.Node && (this is ArtifactsViewModel || (this is AnnotationsViewModel)))
            {
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Finish");
                return false;
            }
            IUntaggedViewModel tempNode = node as IUntaggedViewModel;
            // Refused when the dragged node is an ancestor of this target, which would make the
            // node its own descendant; dropping on the node itself is handled later by
            // DropModeSwitch.
            if (CheckInsertParentInChildern(tempNode))
            {
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Finish");
                return false;
            }
            if (tempNode == null || tempNode.PageNumber != PageNumber)
            {
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Finish");
                return false;
            }
            // Annotation elements may land only on the annotations container or one of its direct
            // children; any other element is refused there and on a root node, whose Parent is
            // null.
            if (tempNode.PDFElement is AnnotationElement)
            {
                if (!((this is AnnotationsViewModel) || (Parent != null && Parent is AnnotationsViewModel)))
                {
                    ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Finish");
                    return false;
                }
            }
            else
            {
                if (this is AnnotationsViewModel || (Parent == null || Parent is AnnotationsViewModel))
                {
                    ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Finish");
                    return false;
                }
            }
            if (this is AnnotationsViewModel && !(tempNode.PDFElement is AnnotationElement))
            {
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Finish");
                return false;
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CanDrop", "Finish");
            return true;
        }

        /// <summary>
        /// To Drop.
        /// </summary>
        /// <param name="node"></param>
        /// <param name="mode"></param>
        /// <param name="copy"></param>
        public virtual void Drop(object node, DropPosition mode, bool copy)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "Drop", "Begin");
            try
            {
                if (node is IList<IDragSource>)
                {
                    List<IDragSource> sources = (node as IList<IDragSource>).ToList();
                    if (mode == DropPosition.After)
                    {
                        sources = (node as IList<IDragSource>).Reverse().ToList();
                    }
                    IUntaggedViewModel roots = GetPagesRoot();
                    // Every move of the drop runs inside this single UndoBatch, so the drop is
                    // grouped as one batch on the document's undo root.
                    using (var bundle = new UndoBatch(this, Operations.DropContainer, false))
                    {
                        foreach (IDragSource source in sources)
                        {
                            if (source is IUntaggedViewModel)
                            {
                                // Untagged sources are moved through DropModeSwitch; the cast
                                // assumes each such source is a ContainerViewModel.
                                this.DropModeSwitch(source as ContainerViewModel, mode);
                            }
                            else
                            {
                                IStructureViewModel structureNode = source as IStructureViewModel;
                                // Other sources are treated as structure nodes, flattened into
                                // basic elements and placed under their page below the tree root
                                // found once above.
                                UntaggedTagElement(roots, structureNode);
                            }
                        }
                    }
                    if (mode == DropPosition.After)
                    {
                        MultipleSelectionService.ReverseSelection();
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception is logged through LogManager and not rethrown, so the finally
                // block still runs.
                LogManager.WriteMessage(ex, true);
            }
            finally
            {
                AutoGenerated.AutoArtifact = null;
                AutoGenerated.AutoText = null;
                AutoGenerated.IsText = false;
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "Drop", "Finish");
        }

        /// <summary>
        /// Dropping a node onto itself does nothing. Otherwise cvm is detached and its old parent
        /// remembered; Detach leaves Parent set, so after placement Clear can walk up from that old
        /// parent removing containers left empty.
        /// </summary>
        internal void DropModeSwitch(ContainerViewModel cvm, DropPosition mode)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "DropModeSwitch", "Begin");
            IUntaggedViewModel container = null;
            if (this != cvm)
            {
                cvm.Detach();
                container = cvm.Parent;
                switch (mode)
                {
                    case DropPosition.Node:
                        {
                            AddMode(cvm);
                            break;
                        }
                    case DropPosition.Before:
                        {
                            InsertBeforeMode(cvm);
                            break;
                        }
                    case DropPosition.After:
                        {
                            InsertAfterMode(cvm);
                            break;
                        }
                }
                Clear(container);
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "DropModeSwitch", "Finish");
        }

        /// <summary>
        /// When the dragged node has the same runtime type as this target, its children are merged
        /// in and the emptied node is pruned by Clear; otherwise the node itself becomes the last
        /// child. Example: a Text container dropped on another Text container moves its runs, not
        /// the container.
        /// </summary>
        protected virtual void AddMode(ContainerViewModel cvm)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "AddMode", "Begin");
            if (cvm.GetType() == this.GetType())
            {
                // ToList takes a snapshot because each AppendToView detaches the child, removing
                // it from cvm.Children while the loop runs.
                cvm.Children.ToList().ForEach(c =>
                {
                    this.AppendToView(c);
                });
                Clear(cvm);
            }
            else
            {
                AppendToView(cvm);
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "AddMode", "Finish");
        }

        /// <summary>
        /// Inserts at this node's current index in the parent. In the merge case (cvm has the
        /// parent's type) the children go to consecutive indexes: with this node at 2, children c1
        /// and c2 land at 2 and 3 and this node moves to 4.
        /// </summary>
        protected virtual void InsertBeforeMode(ContainerViewModel cvm)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "InsertBeforeMode", "Begin");
            int index = Parent.Children.IndexOf(this);
            if (cvm.GetType() == Parent.GetType())
            {
                cvm.Children.ToList().ForEach(c =>
                {
                    Parent.InsertViewAt(index++, c);
                });
                Clear(cvm);
            }
            else
            {
                Parent.InsertViewAt(index, cvm);
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "InsertBeforeMode", "Finish");
        }

        /// <summary>
        /// An expanded target treats "after" as inside itself: same-typed nodes are merged by
        /// appending their children to this node or to the parent, and anything else becomes child
        /// 0. A collapsed target inserts right after itself in the parent, with ++index placing
        /// merged children at index+1, index+2 and so on in order.
        /// </summary>
        protected virtual void InsertAfterMode(ContainerViewModel cvm)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "InsertAfterMode", "Begin");
            if (IsExpanded)
            {
                if (cvm.GetType() == this.GetType() ||
                    cvm.GetType() == Parent.GetType())
                {
                    IUntaggedViewModel container = (cvm.GetType() == this.GetType()) ? this : this.Parent;
                    cvm.Children.ToList().ForEach(c =>
                    {
                        container.AppendToView(c);
                    });
                    Clear(cvm);
                }
                else
                {
                    InsertViewAt(0, cvm);
                }
            }
            else
            {
                int index = Parent.Children.IndexOf(this);
                if (cvm.GetType() == Parent.GetType())
                {
                    cvm.Children.ToList().ForEach(c =>
                    {
                        Parent.InsertViewAt(++index, c);
                    });
                    Clear(cvm);
                }
                else
                {
                    Parent.InsertViewAt(index + 1, cvm);
                }
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "InsertAfterMode", "Finish");
        }

        /// <summary>
        /// Tri-state result. true: place the node normally. null: this is an artifacts container,
        /// the node is not an annotation, artifact or page, and no pending auto artifact existed,
        /// so one was just created for the parent's PageElement and the caller must insert it
        /// first. false: such an artifact already exists and the node goes into it.
        /// </summary>
        private bool? IsDropInArtifactContainer(IUntaggedViewModel cvm)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "IsDropInArtifactContainer", "Begin");
            if ((PDFElement is ArtifactsElement) && !(cvm.PDFElement is AnnotationElement) &&
                !(cvm.PDFElement is ArtifactElement) && !(cvm.PDFElement is PageElement))
            {
                if (AutoGenerated.AutoArtifact == null)
                {
                    AutoGenerated.AutoArtifact = new ArtifactViewModel(new ArtifactElement((Parent.PDFElement as PageElement)), this);
                    ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "IsDropInArtifactContainer", "Finish");
                    return null;
                }
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "IsDropInArtifactContainer", "Finish");
                return false;
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "IsDropInArtifactContainer", "Finish");
            return true;
        }

        /// <summary>
        /// Same tri-state for text runs dropped into a non-text container: null means a new
        /// TextViewModel was created with this node's page number and the run's Optional value;
        /// false means the pending one is reused while IsText stays true. On the true path IsText
        /// records whether the node is a text run, so placing a non-text node makes the next run
        /// start a fresh text container.
        /// </summary>
        private bool? IsDropInTextContainer(IUntaggedViewModel cvm)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "IsDropInTextContainer", "Begin");
            if (cvm is BasicElementViewModel && (cvm as BasicElementViewModel).IsTextRun && !(this is TextViewModel))
            {
                if ((AutoGenerated.AutoText == null || AutoGenerated.IsText == false))
                {
                    AutoGenerated.AutoText = new TextViewModel(new TextElement(PageNumber, ((TextRunElement)(cvm as BasicElementViewModel).PDFElement).Optional), this);
                    AutoGenerated.IsText = true;
                    ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "IsDropInTextContainer", "Finish");
                    return null;
                }
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "IsDropInTextContainer", "Finish");
                return false;
            }
            AutoGenerated.IsText = cvm is BasicElementViewModel && (cvm as BasicElementViewModel).IsTextRun;
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "IsDropInTextContainer", "Finish");
            return true;
        }

        /// <summary>
        /// Removes this node from its parent, then Clear detaches it again and prunes empty
        /// ancestors only when this node has no children; a node with children is just detached.
        /// </summary>
        public void DetachAndClear()
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "DetachAndClear", "Begin");
            this.Detach();
            Clear(this as ContainerViewModel);
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "DetachAndClear", "Finish");
        }

        /// <summary>
        /// Recursively prunes empty containers upward, stopping at the first node that still has
        /// children or at an annotations, artifacts or page node, which stay even when empty.
        /// Example: moving the only run out of a Text node inside an artifact removes the Text
        /// node, then the artifact if it is now empty.
        /// </summary>
        internal static void Clear(IUntaggedViewModel cvm)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "Clear", "Begin");
            if (!(cvm is AnnotationsViewModel) && !(cvm is ArtifactsViewModel) && !(cvm is PageViewModel))
            {
                if (cvm.Children.Count == 0)
                {
                    cvm.Detach();
                    Clear(cvm.Parent);
                }
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "Clear", "Finish");
        }

        /// <summary>
        /// To Notify Insertion of node to particular index.
        /// </summary>
        /// <param name="index"></param>
        /// <param name="cvm"></param>
        public void InsertViewAt(int index, IUntaggedViewModel cvm)
        {
            // The node is detached first so it is never in two collections. The auto checks may
            // redirect it: on null the new auto container is placed at index by a recursive call,
            // which passes both checks itself, and the node is appended into it; on false it joins
            // the existing auto container. Otherwise index is clamped, e.g. 7 with 5 children
            // inserts at 5, and the Insert fires the children handler that updates the model
            // element.
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "InsertViewAt", "Begin");
            cvm.Detach();

            #region Auto Generation
            bool? val = IsDropInArtifactContainer(cvm);
            if (val == null || val == false)
            {
                if (val == null)
                {
                    InsertViewAt(index, AutoGenerated.AutoArtifact);
                }
                AutoGenerated.AutoArtifact.AppendToView(cvm);
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "InsertViewAt", "Finish");
                return;
            }
            val = IsDropInTextContainer(cvm);
            if (val == null || val == false)
            {
                if (val == null)
                {
                    InsertViewAt(index, AutoGenerated.AutoText);
                }
                AutoGenerated.AutoText.AppendToView(cvm);
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "InsertViewAt", "Finish");
                return;
            }
            #endregion

            cvm.Parent = this;
            if (index > Children.Count)
                index = Children.Count;
            Children.Insert(index, cvm);
            IsExpanded = true;
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "InsertViewAt", "Finish");
        }

        /// <summary>
        /// To Notify Appending of node to particular view.
        /// </summary>
        /// <param name="cvm"></param>
        public void AppendToView(IUntaggedViewModel cvm)
        {
            // Same detach and auto-container routing as InsertViewAt, but the node, or the new
            // auto container, goes to the end of Children instead of a given index.
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "AppendToView", "Begin");
            cvm.Detach();

            #region Auto Gerneration
            bool? val = IsDropInArtifactContainer(cvm);
            if (val == null || val == false)
            {
                if (val == null)
                {
                    AppendToView(AutoGenerated.AutoArtifact);
                }
                AutoGenerated.AutoArtifact.AppendToView(cvm);
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "AppendToView", "Finish");
                return;
            }
            val = IsDropInTextContainer(cvm);
            if (val == null || val == false)
            {
                if (val == null)
                {
                    AppendToView(AutoGenerated.AutoText);
                }
                AutoGenerated.AutoText.AppendToView(cvm);
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "AppendToView", "Finish");
                return;
            }
            #endregion

            cvm.Parent = this;
            Children.Add(cvm);
            IsExpanded = true;
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "AppendToView", "Finish");
        }

        /// <summary>
        /// For each basic element from the structure node, finds the page node with its page number
        /// under pageRoot or creates one. A new page goes after the last page with a lower number,
        /// so with pages 1 and 4 present, page 3 gets index 1; with none lower it gets index 0.
        /// isInitialization suppresses the children handler, so the page element is put into the
        /// root's element directly with InsertAt.
        /// </summary>
        public void UntaggedTagElement(IUntaggedViewModel pageRoot, IStructureViewModel tag)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "UntaggedTagElement", "Begin");
            if (tag != null)
            {
                var children = GetBasicElementsOfStructureElement(tag);
                int pageNo = -1;
                foreach (var x in children)
                {
                    // A null entry marks the end of a text structure element; resetting the auto
                    // state sends runs from the next text element into a new text container.
                    if (x == null)
                    {
                        AutoGenerated.AutoArtifact = null;
                        AutoGenerated.AutoText = null;
                        AutoGenerated.IsText = false;
                        continue;
                    }
                    pageNo = x.PageNumber;
                    IUntaggedViewModel page = pageRoot.Children.Where(p => p.PageNumber == pageNo).FirstOrDefault();
                    if (page == null)
                    {
                        isInitialization = true;
                        IUntaggedViewModel pageToComapre = pageRoot.Children.Where(p => p.PageNumber < pageNo).LastOrDefault();
                        int count = (pageToComapre == null) ? 0 : pageRoot.Children.IndexOf(pageToComapre) + 1;
                        PageElement pageElem = new PageElement(
                            (IModelElement)x.ModelElement.GetModel().GetPage(pageNo));
                        page = new PageViewModel(pageElem, pageRoot);
                        pageRoot.InsertViewAt(count, page);
                        ((ContainerViewModel)pageRoot).InsertAt(count, pageElem);
                        isInitialization = false;
                    }
                    // A pending auto artifact belongs to one page, so the auto state is reset when
                    // an element from another page arrives.
                    if (AutoGenerated.AutoArtifact != null && AutoGenerated.AutoArtifact.PageNumber != pageNo)
                    {
                        AutoGenerated.AutoArtifact = null;
                        AutoGenerated.AutoText = null;
                        AutoGenerated.IsText = false;
                    }
                    var cvm = new BasicElementViewModel(x, page);
                    // Annotations go into the page node's first child and all other elements into
                    // its last; the page node must already have at least one child here.
                    if (x.ModelElement is IAnnotation)
                    {
                        page.Children.First().AppendToView(cvm);
                    }
                    else
                    {
                        page.Children.Last().AppendToView(cvm);
                    }
                    // The node that ended up holding the element, which may be an auto container,
                    // is selected through its full IsSelected setter.
                    if (cvm.Parent != null)
                    {
                        cvm.Parent.IsSelected = true;
                    }
                }
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "UntaggedTagElement", "Finish");
        }

        /// <summary>
        /// Follows Parent links to the topmost node; the walk starts at this node, so result is
        /// never null and the root returned is that topmost node.
        /// </summary>
        public IUntaggedViewModel GetPagesRoot()
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetPagesRoot", "Begin");
            IUntaggedViewModel result = this;
            IUntaggedViewModel root = null;
            while (result.Parent != null)
            { result = result.Parent; }
            if (result != null)
            {
                root = result;
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetPagesRoot", "Finish");
            return root;
        }

        /// <summary>
        /// Depth-first flattening of a structure subtree: each leaf is detached and collected when
        /// its element is a BasicElement, and each inner node is walked over a snapshot of its
        /// children and detached once none remain. An inner TextElement node adds a trailing null
        /// as a separator, so Text(run1, run2) gives [run1, run2, null].
        /// </summary>
        private List<BasicElement> GetBasicElementsOfStructureElement(IStructureViewModel structure)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetBasicElementsOfStructureElement", "Begin");
            List<BasicElement> basicElements = new List<BasicElement>();
            if (structure != null)
            {
                if (structure.Children != null && structure.Children.Count > 0)
                {
                    foreach (var child in structure.Children.ToList())
                    {
                        basicElements.AddRange(GetBasicElementsOfStructureElement(child));
                    }
                    if (structure.Children.Count == 0)
                        structure.Detach();
                    if (structure.StructureElement is TextElement)
                    {
                        basicElements.Add(null);
                    }
                }
                else
                {
                    structure.Detach();
                    if ((structure.StructureElement as PDFElement) is BasicElement)
                    {
                        basicElements.Add(structure.StructureElement as BasicElement);
                    }
                    else
                    {
                        structure = null;
                    }
                }
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetBasicElementsOfStructureElement", "Finish");
            return basicElements;
        }
        #endregion

        #region OnPropertyChanged
        /// <summary>
        /// Children collection changed event
        /// </summary>
        /// <param name="obj"></param>
        /// <param name="args"></param>
        private void OnChildrenCollectionChanged(object obj, NotifyCollectionChangedEventArgs args)
        {
            // Mirrors child changes onto this node's PDF element and reports every change to the
            // undo change factory. On Add, each node's element is inserted at the reported index,
            // or appended when it is -1, registered in UiServices as the view model for its model
            // element, then the node is re-parented and selected as a non-user selection;
            // collapsed ancestors are then expanded. On Remove, the element is removed and the
            // node deselected. Items must be ContainerViewModel instances; other actions reach
            // only the undo factory.
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "OnChildrenCollectionChanged", "Begin");
            if (isInitialization)
            {
                ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "OnChildrenCollectionChanged", "Finish");
                return;
            }
            DefaultChangeFactory.Current.OnCollectionChanged(this, "Container", obj, args);
            switch (args.Action)
            {
                case NotifyCollectionChangedAction.Add:

                    foreach (ContainerViewModel item in args.NewItems)
                    {
                        if (item.PDFElement != null)
                        {
                            if (args.NewStartingIndex > -1)
                            {
                                InsertAt(args.NewStartingIndex, item.PDFElement);
                            }
                            else
                            {
                                Add(item.PDFElement);
                            }
                            UiServices.SetElementViewModel(item.PDFElement.ModelElement, item);
                        }
                        item.Parent = this;
                        item.IsUserSelected = false;
                        item.IsSelected = true;
                    }
                    this.ExpandedParents();
                    break;
                case NotifyCollectionChangedAction.Remove:
                    foreach (ContainerViewModel item in args.OldItems)
                    {
                        if (item.PDFElement != null)
                        {
                            Remove(item.PDFElement);
                        }
                        item.IsUserSelected = false;
                        item.IsSelected = false;
                    }
                    break;

            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "OnChildrenCollectionChanged", "Finish");
        }

        /// <summary>
        /// To Expand Parent Nodes.
        /// </summary>
        private void ExpandedParents()
        {
            // Collects this node and its ancestors up to the first expanded one, then expands them
            // from the top down. Example: with the root expanded and A and its child B collapsed,
            // a call on B gathers [B, A] and expands A, then B.
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ExpandedParents", "Begin");
            List<IUntaggedViewModel> myParents = new List<IUntaggedViewModel>();
            IUntaggedViewModel node = this;
            while (node != null && !node.IsExpanded)
            {
                myParents.Add(node);
                node = node.Parent;
            }
            myParents.Reverse();
            myParents.ToList().ForEach(i => i.IsExpanded = true);
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "ExpandedParents", "Finish");
        }

        /// <summary>
        /// To Check whether Drop is Done in one of its child node
        /// </summary>
        /// <param name="view"></param>
        /// <returns></returns>
        private bool CheckInsertParentInChildern(IUntaggedViewModel view)
        {
            // True when view is a strict ancestor of this node, i.e. this node lies inside the
            // dragged subtree; the walk starts at Parent, so view equal to this node gives false.
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CheckInsertParentInChildern", "Begin");
            var result = Parent;
            while (result != null)
            {
                if (result == view)
                {
                    ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CheckInsertParentInChildern", "Finish");
                    return true;
                }
                result = result.Parent;
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "CheckInsertParentInChildern", "Finish");
            return false;
        }

        /// <summary>
        /// To Raise Property Changed Event for any Property.
        /// </summary>
        /// <param name="propertyName">Name of the property</param>
        public void OnPropertyChanged(string propertyName)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "OnPropertyChanged", "Begin");
            // Same effect as PropertyChange; both raise the notification for the given name.
            RaisePropertyChanged(propertyName);
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "OnPropertyChanged", "Finish");
        }

        private void Remove(PDFElement element)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "Remove", "Begin");
            // Dispatches on the runtime type of this node's element; an element of any unlisted
            // type leaves the model unchanged.
            if (PDFElement is PagesElement)
            {
                (PDFElement as PagesElement).RemoveChild(element);
            }
            else if (PDFElement is ArtifactElement)
            {
                (PDFElement as ArtifactElement).RemoveChild(element);

            }
            else if (PDFElement is PageElement)
            {
                (PDFElement as PageElement).RemoveChild(element);

            }
            else if (PDFElement is TextElement)
            {
                (PDFElement as TextElement).RemoveChild(element);
            }
            else if (PDFElement is ArtifactsElement)
            {
                (PDFElement as ArtifactsElement).RemoveChild(element);
            }
            else if (PDFElement is AnnotationsElement)
            {
                (PDFElement as AnnotationsElement).RemoveChild(element);
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "Remove", "Finish");
        }

        private void Add(PDFElement element)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "Add", "Begin");
            // Appends to the children of this node's element by its runtime type; the children
            // handler uses it when the collection change reports no index.
            if (PDFElement is ArtifactElement)
            {
                (PDFElement as ArtifactElement).AppendChild(element);

            }
            else if (PDFElement is PageElement)
            {
                (PDFElement as PageElement).AppendChild(element);
            }
            else if (PDFElement is TextElement)
            {
                (PDFElement as TextElement).AppendChild(element);
            }
            else if (PDFElement is ArtifactsElement)
            {
                (PDFElement as ArtifactsElement).AppendChild(element);
            }
            else if (PDFElement is AnnotationsElement)
            {
                (PDFElement as AnnotationsElement).AppendChild(element);
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "Add", "Finish");
        }

        private void InsertAt(int index, PDFElement element)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "InsertAt", "Begin");

            // The index is this view node's child index, which keeps the model child order aligned
            // with the view order.
            if (PDFElement is PagesElement)
            {
                (PDFElement as PagesElement).InsertChildAt(index, element);
            }
            else if (PDFElement is ArtifactsElement)
            {
                (PDFElement as ArtifactsElement).InsertChildAt(index, element);

            }
            else if (PDFElement is ArtifactElement)
            {
                (PDFElement as ArtifactElement).InsertChildAt(index, element);
            }
            else if (PDFElement is PageElement)
            {
                (PDFElement as PageElement).InsertChildAt(index, element);
            }
            else if (PDFElement is AnnotationsElement)
            {
                (PDFElement as AnnotationsElement).InsertChildAt(index, element);
            }
            else if (PDFElement is TextElement)
            {
                (PDFElement as TextElement).InsertChildAt(index, element);
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "InsertAt", "Finish");
        }

        /// <summary>
        /// Recursive: a basic element node contributes its model element when that is an
        /// IPageElement; every other node concatenates its children's results in tree order, so
        /// Text(run1, run2) yields the two runs' model elements.
        /// </summary>
        public IList GetPageElements()
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetPageElements", "Begin");
            List<IPageElement> values = new List<IPageElement>();
            if (this is BasicElementViewModel && this.PDFElement.ModelElement is IPageElement)
            {
                values.Add(this.PDFElement.ModelElement as IPageElement);
            }
            else
            {
                foreach (IUntaggedViewModel o in this.Children)
                {
                    values.AddRange(o.GetPageElements().Cast<IPageElement>());
                }
            }
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetPageElements", "Finish");
            return values;
        }

        #endregion

        #region ISupportsUndo
        /// <summary>
        /// The current document is the undo root, so all nodes of one document share one UndoRoot
        /// in the undo service.
        /// </summary>
        public object GetUndoRoot()
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetUndoRoot", "Begin");
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "GetUndoRoot", "Finish");
            return DocumentFactory.GetDocument();
        }

        /// <summary>
        /// True while a change-set batch is open on the document's undo root, such as during Drop's
        /// UndoBatch; BringIntoView, ClearAll and RaiseSelectionChanged do nothing then.
        /// </summary>
        public bool IsInBatch
        {
            get
            {
                var undoRoot = UndoService.Current[GetUndoRoot()];
                return undoRoot != null && undoRoot.IsInBatch;
            }
        }
        #endregion

        #region Operations
        /// <summary>
        /// Child nodes receive the parent's list reference in the constructor; a parentless node
        /// starts with an empty list.
        /// </summary>
        public virtual List<Operation> MenuOptions { get; protected set; }

        /// <summary>
        /// Raises the IsCut notification only when the value actually changes.
        /// </summary>
        public bool IsCut
        {
            get
            {
                return _isCut;
            }
            set
            {
                if (value != this.IsCut)
                {
                    this._isCut = value;
                    RaisePropertyChanged(() => IsCut);
                }
            }
        }

        /// <summary>
        /// Looks like per-node state but reads and writes the static field, so a change on any node
        /// is seen by all.
        /// </summary>
        public bool IsNotificationDisable
        {
            get
            {
                return _isNotificationDisable;
            }
            set
            {
                _isNotificationDisable = value;
            }
        }

        public void MoveTagUporDown(bool isUp)
        {
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "MoveTagUporDown", "Begin");
            ActionLogger.GetInstance.Log("Untagged", "ContainerViewModel", "MoveTagUporDown", "Finish");
        }

        #endregion
    }
}
