/*
 * Wraps a tree of PDF bookmark elements in view models for a WPF tree. Each node holds one
 * BookMarkElement, builds nodes for that element's existing children, and copies later additions
 * and removals in its Children collection back into the element tree. The node built without a
 * parent creates the selection service and cut list, and every descendant shares them by
 * reference. Commands for creating, deleting, cutting, pasting, renaming, reordering, expanding
 * and regenerating bookmarks act on that shared selection and group their edits into undo batches
 * on the current document. Bookmarks are built from tags published through the event aggregator or
 * from the document's heading tags.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CyviDor.Model;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools;
using Validation;
using System.Windows.Threading;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using System.Text.RegularExpressions;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Bookmarks
{
    /// <summary>
    /// Implements IBookmarkViewModel and ISupportsUndo. GetUndoRoot points every change it records
    /// at the current document's undo root, so bookmark edits share one undo history with the
    /// document.
    /// </summary>
    public class BookmarkViewModel : NotificationObject, IBookmarkViewModel, ISupportsUndo
    {
        /// <summary>
        /// Used only while rebuilding bookmarks from headings. It maps a heading level to the
        /// bookmark most recently created at that level, and key 0 holds the root. A new heading
        /// attaches below the nearest lower level still present, and deeper levels are dropped once
        /// a shallower heading arrives.
        /// </summary>
        private readonly Dictionary<long, IBookmarkViewModel> _hsBookmarks = new Dictionary<long, IBookmarkViewModel>();
        /// <summary>
        /// Heading tags collected from the document by CheckStructureElementsChildren. Their order
        /// sets the order in which heading bookmarks are created.
        /// </summary>
        private List<IModelElement> headingTags;
        private IBookmarkViewModel _parent;
        private BookMarkElement _element;
        private bool _isExpanded;
        private bool _isSelected;
        private bool _isEditingName;
        private ObservableCollection<IBookmarkViewModel> _children;
        /// <summary>
        /// Scratch label shared by the label-building methods. CreateBookmarkFromSelection resets
        /// it to empty on each call, so no text carries over from one bookmark to the next.
        /// </summary>
        private string bookmarkLabel;
        /// <summary>
        /// Last tag selection received through the event aggregator in OnCreateBookmark.
        /// CanAddBookmark and CreateBookmark read it.
        /// </summary>
        private List<IStructureViewModel> tagsList;
        /// <summary>
        /// Holds the menu list last built by MenuOptions. RaiseSelectionChanged sets it back to
        /// null.
        /// </summary>
        protected List<Operation> operations;
        private bool _isEditingMode;
        private bool _isCut;
        /// <summary>
        /// Static, so every bookmark node reads and writes the same flag through
        /// IsNotificationDisable.
        /// </summary>
        private static bool _isNotificationDisable;

        /// <summary>
        /// This method overrides ToString method for Bookmark Viewmodel.
        /// </summary>
        public override string ToString()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "ToString", "Begin");
            // The root is recognised by its label. Label returns "Bookmarks" when the element is
            // null, so any bookmark whose own label is exactly that text also takes this branch.
            // The last part is "collapse" only when the node is collapsed and has at least one
            // child; otherwise it is empty and leaves a trailing space.
            if (Label == "Bookmarks")
            {
                string str = string.Format("{0} {1}", "Bookmarks root",
                    IsExpanded || Children == null || (Children != null && Children.Count == 0) ? "" : "collapse");
                ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "ToString", "Finish");
                return str;
            }
            else
            {

                // Example: a collapsed node labelled Intro with two children gives "Intro bookmark
                // collapse". The same node expanded gives "Intro bookmark ", and an empty label
                // gives " bookmark ".
                string str = string.Format("{0} {1} {2}",
                string.IsNullOrEmpty(Label) ? string.Empty : Label,
                "bookmark",
                    IsExpanded || Children == null || (Children != null && Children.Count == 0) ? "" : "collapse");
                ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "ToString", "Finish");
                return str;
            }
        }

        /// <summary>
        /// Static flag checked by OnChildrenChanged. While it is true, changes to any node's
        /// Children are neither recorded for undo nor copied into the element tree.
        /// </summary>
        public static bool isInitialization { get; set; }

        /// <summary>
        /// This constructor initialize variable required for Bookmark Viewmodel class.
        /// </summary>
        public BookmarkViewModel(BookMarkElement element, IBookmarkViewModel Parent)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "BookmarkViewModel", "Begin");
            _parent = Parent;
            _children = new ObservableCollection<IBookmarkViewModel>();
            ConfirmationRequest = new InteractionRequest<Confirmation>();

            // Only a node built without a parent creates the selection service and cut list. Every
            // descendant copies the references from its parent, so the whole tree shares one
            // selection and one cut list. The cast on Parent requires the parent to be a
            // BookmarkViewModel.
            if (Parent == null)
            {
                MultipleSelectionService = new MultipleSelection<IBookmarkViewModel>();
                CutList = new List<IDragSource>();
            }
            else
            {
                MultipleSelectionService = _parent.MultipleSelectionService;
                CutList = ((BookmarkViewModel)Parent).CutList;
            }

            _element = element;
            if (_element != null)
            {
                // Child nodes are built recursively for the element's existing children. They are
                // added before OnChildrenChanged is attached, so building the tree does not insert
                // their elements into the model a second time.
                foreach (BookMarkElement child in _element.Children)
                {
                    _children.Add(new BookmarkViewModel(child, this));
                }
                // Removing the handler before adding it leaves exactly one
                // OnBookMarkPropertyChanged subscription from this instance on the element.
                _element.PropertyChanged -= OnBookMarkPropertyChanged;
                _element.PropertyChanged += OnBookMarkPropertyChanged;
                // Passes this view model to the model element, linking the element back to the
                // node that shows it.
                _element.ModelElement.SetObject(this);
            }

            // Five of these command properties are static: delete, expand, collapse, up and down.
            // Each constructed node replaces them, so they run the methods of the node built last.
            // The other commands belong to this instance.
            CreateBookmarkCommand = new DelegateCommand<object>(CreateBookmark, CanAddBookmark);
            GenerateProperCaseBookmarksCommand = new DelegateCommand<object>(GenerateProperCaseBookmark, CanGenerateProperCaseBookmarks);
            DeleteBookmarkCommand = new DelegateCommand(Delete, CanDelete);
            RenameBookmarkCommand = new DelegateCommand<object>(Rename);
            CutCommand = new DelegateCommand(Cut, CanCut);
            PasteCommand = new DelegateCommand(Paste, CanPaste);
            RegenerateBookmarkCommand = new DelegateCommand(RegenerateBookmark, CanRegenerateBookmark);
            ExpandBookmarkCommand = new DelegateCommand(Expand, CanExpandCollapse);
            CollapseBookmarkCommand = new DelegateCommand(Collapse, CanExpandCollapse);
            UpTagCommand = new DelegateCommand(UpTag, CanUpTag);
            DownTagCommand = new DelegateCommand(DownTag, CanDownTag);
            // Every bookmark, the root included, receives the selected tag list, so a bookmark can
            // be created on the root of a document that has none.
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>().Subscribe(OnCreateBookmark, false);

            // Attached only after the initial children are in place. From here on, every add or
            // remove on Children is reflected in the element tree.
            _children.CollectionChanged -= OnChildrenChanged;
            _children.CollectionChanged += OnChildrenChanged;
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "BookmarkViewModel", "Finish");
        }


        public ImageSource Image
        {
            get
            {
                // Builds a new image object on each read.
                return new BitmapImage(new Uri("../images/Bookmark24.png", UriKind.RelativeOrAbsolute));
            }
        }

        public BookMarkElement Element
        {
            get
            {
                return _element;
            }
            protected set
            {
                _element = value;
            }
        }

        public string Label
        {
            get
            {
                // The root has no element, so it always reports the fixed label "Bookmarks".
                var label = "Bookmarks";
                if (_element != null)
                {
                    label = _element.Label;
                }

                return label;
            }
            set
            {
                // Setting the label on the root does nothing. On other nodes, any assignment, even
                // one equal to the current label, ends name editing, refreshes IsEditingMode and
                // publishes false on the editing event.
                if (_element != null)
                {
                    if (_element.Label != value)
                    {
                        _element.Label = value;
                    }
                    IsEditingName = false;
                    RaisePropertyChanged(() => IsEditingMode);
                    DocumentFactory.TheEventAggregator.GetEvent<EditingBookmarkCompositePresentationEvent>().Publish(false);
                    RaisePropertyChanged(() => Label);
                }
            }
        }

        public IBookmarkViewModel Parent
        {
            get { return _parent; }
            set
            {
                if (value != _parent)
                {
                    // Reports the old and new parent to the undo change factory before the field
                    // changes, so undo can restore the previous parent.
                    DefaultChangeFactory.Current.OnChanging(this, "Parent", _parent, value);

                    _parent = value;

                    RaisePropertyChanged(() => Parent);
                }
            }
        }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    RaisePropertyChanged(() => IsExpanded);
                }

                // Expanding a node expands every ancestor up to the root, and this runs even when
                // the value did not change. Collapsing never touches ancestors.
                if (_isExpanded && Parent != null)
                    Parent.IsExpanded = true;
            }
        }

        public bool IsUserSelected { get; set; }

        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }
            set
            {
                // This setter does not store the value; only SetSelected changes _isSelected. A
                // requested change is handed to the shared selection service's
                // AddOrRemoveFromSelectedItems.
                if (value != _isSelected)
                {
                    MultipleSelectionService.AddOrRemoveFromSelectedItems(this, true);
                    // When the element is an IBookmark whose destination text is not empty, a
                    // selection change navigates to that destination and then resets the action
                    // utility cache.
                    if (_element != null && _element.ModelElement != null && _element.ModelElement is CyviDor.Model.IBookmark)
                    {
                        var bookmark = _element.ModelElement as CyviDor.Model.IBookmark;

                        if (!string.IsNullOrEmpty(bookmark.GetDestination() != null ? bookmark.GetDestination().ToString() : string.Empty))
                        {
                            ActionUtilities actionUtility = new ActionUtilities();
                            actionUtility.NavigateToBookmark(bookmark);
                            actionUtility.ResetCache();
                        }
                    }

                    // A selection change ends any rename in progress and publishes false on the
                    // editing event.
                    if (IsEditingName)
                    {
                        IsEditingName = false;
                        DocumentFactory.TheEventAggregator.GetEvent<EditingBookmarkCompositePresentationEvent>().Publish(false);
                    }
                }
            }
        }

        public MultipleSelection<IBookmarkViewModel> MultipleSelectionService { get; private set; }

        public bool SetSelected
        {
            set
            {
                // Write-only path that actually stores the selection state. It raises IsSelected
                // and refreshes the CanExecute state of paste, expand and collapse, whose results
                // depend on the selection.
                if (value != _isSelected)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);

                    PasteCommand.RaiseCanExecuteChanged();
                    ExpandBookmarkCommand.RaiseCanExecuteChanged();
                    CollapseBookmarkCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool IsEditingName
        {
            get { return _isEditingName; }
            set
            {
                // Raises the change on every assignment, even when the value is unchanged.
                _isEditingName = value;
                RaisePropertyChanged(() => IsEditingName);
            }
        }

        public ObservableCollection<IBookmarkViewModel> Children
        {
            get { return _children; }
        }

        private void OnChildrenChanged(object obj, NotifyCollectionChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "OnChildrenChanged", "Begin");
            if (isInitialization)
            {
                ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "OnChildrenChanged", "Finish");
                return;
            }
            // Each change is recorded for undo under the name "Bookmarks" before the element tree
            // is updated.
            DefaultChangeFactory.Current.OnCollectionChanged(this, "Bookmarks", obj, e);
            switch (e.Action)
            {
                // Added nodes are inserted into the element tree at the index they occupy in
                // Children, so both orders stay in step. Example: adding at index 2 of a bookmark
                // calls InsertChildAt(2, element). Under the root, whose Element is null, the
                // child element inserts itself at 2 through InsertAt. Nodes without an element,
                // and events with no index, are skipped.
                case NotifyCollectionChangedAction.Add:
                    foreach (IBookmarkViewModel cvm in e.NewItems)
                    {
                        if (cvm.Element != null && e.NewStartingIndex > -1)
                        {
                            if (Element != null)
                            {
                                Element.InsertChildAt(e.NewStartingIndex, cvm.Element);
                            }
                            else
                            {
                                cvm.Element.InsertAt(e.NewStartingIndex);
                            }
                        }
                    }
                    break;
                // Removed nodes have their elements taken out of the parent element, or removed on
                // their own when the parent is the root. Replace, move and reset actions are not
                // copied to the element tree.
                case NotifyCollectionChangedAction.Remove:
                    foreach (IBookmarkViewModel cvm in e.OldItems)
                    {
                        if (cvm.Element != null)
                        {
                            if (Element != null)
                            {
                                Element.RemoveChild(cvm.Element);
                            }
                            else
                            {
                                cvm.Element.Remove();
                            }
                        }
                    }
                    break;
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "OnChildrenChanged", "Finish");
        }

        /// <summary>
        /// This method called when bookmark label is changed or error is generated.
        /// </summary>
        /// <param name="sender">Object that raise this event.</param>
        /// <param name="e">Event Information</param>
        private void OnBookMarkPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "OnBookMarkPropertyChanged", "Begin");
            // Label changes are raised under Label, and error messages are written to the log as
            // warnings.
            if (e.PropertyName == "Label")
            {
                RaisePropertyChanged(() => Label);
            }

            if (e.PropertyName == "ErrorMessage")
            {
                LogManager.WriteMessage(((BookMarkElement)sender).ErrorMessage, EventLogEntryType.Warning, true, false);
            }
            // Every element property change, Label included, is also raised again under its own
            // name, so Label is notified twice.
            RaisePropertyChanged(e.PropertyName);
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "OnBookMarkPropertyChanged", "Finish");
        }

        #region IDragSource and IDropTarget and Related methods

        /// <summary>
        /// Gets a value indicating if this element is draggable (i.e. not the bookmark root).
        /// </summary>
        public bool IsDraggable
        {
            get { return Parent != null; }
        }

        /// <summary>
        /// This method is called when this tag gets dragged.
        /// </summary>
        public void Detach()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Detach", "Begin");
            // Removing this node from the parent's Children fires the parent's OnChildrenChanged,
            // which removes the element from the element tree. Parent is left unchanged; callers
            // that move the node set it afterwards.
            if (Parent != null)
            {
                Parent.Children.Remove(this);
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Detach", "Finish");
        }

        /// <summary>
        /// This method will return true if drag and drop is possible. i.e. if it does not cause recursion.
        /// </summary>
        public bool CanDrop(object node, DropPosition mode, bool copy)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanDrop", "Begin");
            // A node that is not a bookmark makes cvm null, and the ancestor walk never matches
            // null, so such drops are allowed. The mode and copy arguments do not affect the
            // result.
            int dropAllowed = 1;
            IBookmarkViewModel cvm = node as IBookmarkViewModel;
            // A drop is refused when the dragged node is this node itself, its parent or any
            // further ancestor.
            dropAllowed = dropAllowed & (CheckInsertParentInChildern(cvm) ? 0 : 1);
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanDrop", "Finish");
            return dropAllowed == 1;
        }

        /// <summary>
        /// Returns true when view is this node or any of its ancestors, following Parent links
        /// until null. Example: in Root &gt; A &gt; B, calling on B with A returns true, and
        /// calling on A with B returns false, since B lies below A.
        /// </summary>
        private bool CheckInsertParentInChildern(IBookmarkViewModel view)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CheckInsertParentInChildern", "Begin");
            // The walk starts at this node, so dropping a node onto itself is caught here.
            for (IBookmarkViewModel cvm = this; cvm != null; cvm = cvm.Parent)
            {
                if (ReferenceEquals(cvm, view))
                {
                    ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CheckInsertParentInChildern", "Finish");
                    return true;
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CheckInsertParentInChildern", "Finish");
            return false;
        }

        /// <summary>
        /// This method will drop data on the drop target.
        /// </summary>
        public void Drop(object node, DropPosition mode, bool copy)
        {

            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Drop", "Begin");
            try
            {
                // Only a list of drag sources is handled. Any other node object leaves the tree
                // unchanged.
                if (node is IList<IDragSource>)
                {
                    GetBookmarkRoot();
                    IEnumerable<IDragSource> getListofDragsSources = (node as IList<IDragSource>).ToList<IDragSource>();
                    // For InsertAfter the list is processed in reverse, because each item is
                    // placed directly after this node. Example: dropping [A, B] after X inserts B
                    // right after X, then A right after X, giving X, A, B. InsertBefore keeps the
                    // given order: A goes just before X, then B just before X, giving A, B, X.
                    if (mode == DropPosition.InsertAfter)
                    {
                        getListofDragsSources = (node as IList<IDragSource>).Reverse().ToList<IDragSource>();
                    }

                    // All moves and creations share one undo batch, so one undo reverses the whole
                    // drop.
                    using (new UndoBatch(this, "Drop Bookmark", false))
                    {
                        foreach (var chd in getListofDragsSources)
                        {
                            if (chd is IBookmarkViewModel)
                            {
                                // The root has no parent to hold siblings, so before and after
                                // drops on it become appends to its own children.
                                if (Parent == null)
                                {
                                    if (mode == DropPosition.InsertAfter || mode == DropPosition.InsertBefore)
                                    {
                                        mode = DropPosition.Add;
                                    }
                                }
                                DropModeSwitch(chd as IBookmarkViewModel, mode);
                            }
                            else
                            {
                                // Any source that is not a bookmark is treated as a structure view
                                // model. A new bookmark is built from its structure element and
                                // added as the last child of this node.
                                IStructureViewModel vm = chd as IStructureViewModel;
                                CreateBookmarkFromSelection(this, vm.StructureElement, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and not rethrown. The using block still closes the undo
                // batch, and moves made before the failure stay in place.
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Drop", "Finish");
        }

        internal void DropModeSwitch(IBookmarkViewModel cvm, DropPosition mode)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "DropModeSwitch", "Begin");

            // The dragged node is detached before this node's index is read, so the index already
            // reflects the removal. Example: with siblings A, X, B and A dropped before B,
            // detaching A leaves X, B; B sits at 1, so A is inserted at 1, giving X, A, B. Before
            // and after modes need this node to have a parent. Any mode not listed leaves the node
            // detached.
            cvm.Detach();
            switch (mode)
            {
                case DropPosition.Add:
                    AppendToView(cvm);
                    break;
                case DropPosition.InsertBefore:
                    int index = Parent.Children.IndexOf(this);
                    Parent.InsertViewAt(index, cvm);
                    break;
                case DropPosition.InsertAfter:
                    index = Parent.Children.IndexOf(this);
                    Parent.InsertViewAt(index + 1, cvm);
                    break;
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "DropModeSwitch", "Finish");
        }

        public void InsertViewAt(int index, IBookmarkViewModel cvm)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "InsertViewAt", "Begin");
            // Detaching again does nothing when the node was already removed. An index past the
            // end is clamped so the node is appended; a negative index is not adjusted.
            cvm.Detach();
            // Collapsing and then expanding around the insert makes IsExpanded raise a change even
            // when the node was already open. The final true also expands every ancestor, so the
            // new child is visible.
            IsExpanded = false;
            cvm.Parent = this;
            if (index > Children.Count) index = Children.Count;
            Children.Insert(index, cvm);
            IsExpanded = true;
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "InsertViewAt", "Finish");
        }

        public void AppendToView(IBookmarkViewModel cvm)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "AppendToView", "Begin");
            // Same steps as InsertViewAt, but the node always goes last. The Add event carries the
            // last index, so the element is placed at the end of this element's children.
            cvm.Detach();
            IsExpanded = false;
            cvm.Parent = this;
            Children.Add(cvm);
            IsExpanded = true;
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "AppendToView", "Finish");
        }
        #endregion

        /// <summary>
        /// This method Get the Parent Bookmark Element 
        /// </summary>
        /// <returns>Bookmark viemodel object.</returns>
        public IBookmarkViewModel GetBookmarkRoot()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetBookmarkRoot", "Begin");
            IBookmarkViewModel temp = this;
            IBookmarkViewModel root = null;
            // Follows Parent links to the topmost node, which becomes the result. temp starts at
            // this node and never becomes null, so the result is never null.
            while (temp.Parent != null)
                temp = temp.Parent;

            if (temp != null)
            {
                root = temp as IBookmarkViewModel;
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetBookmarkRoot", "Finish");
            return root;
        }

        /// <summary>
        /// This method checks the heading type of structure element(i.e.: H,H1,H2,H3, etc...) and get all child elements with the heading type.
        /// </summary>
        /// <param name="structure">Selected element</param> 
        /// <returns>list of BasicElement </returns>
        private List<IStructureElement> GetBasicElementsOfStructureElement(IStructureElement structure)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetBasicElementsOfStructureElement", "Begin");
            List<IStructureElement> elements = new List<IStructureElement>();

            // Depth-first search: children are searched in turn, and the loop stops once earlier
            // children produced any result, so only the first branch that yields elements
            // contributes. Every TextElement child met on the way overwrites bookmarkLabel with
            // its text.
            if (structure.Children != null && structure.Children.Count > 0)
            {
                foreach (IStructureElement element in structure.Children.ToList<IStructureElement>())
                {
                    if (elements.Count > 0)
                        break;
                    if (element is TextElement)
                    {
                        bookmarkLabel = (element as TextElement).Text;
                    }
                    elements.AddRange(GetBasicElementsOfStructureElement(element));
                }
                // A TextElement that has children adds a null entry after its children's results.
                if (structure is TextElement)
                {
                    elements.Add(null);
                }
            }
            else if (structure is BasicElement)
            {
                // A leaf contributes itself only when it is a BasicElement. An element with a null
                // or empty Children list counts as a leaf.
                elements.Add(structure);
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetBasicElementsOfStructureElement", "Finish");
            return elements;
        }

        /// <summary>
        /// This method is to create bookmark from selection.
        /// </summary>
        /// <param name="bookmarkRoot">Bookmark record to which a new bookmark will have to be appended</param>
        /// <param name="tag">Selected tag from which bookmark records will be created</param>
        public BookmarkViewModel CreateBookmarkFromSelection(IBookmarkViewModel bookmarkRoot, IStructureElement tag, bool isCaptalize)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CreateBookmarkFromSelection", "Begin");
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CreateBookmarkFromSelection", "Finish");
            // Both log entries are written before delegating to the overload that takes the tag's
            // ModelElement.
            return CreateBookmarkFromSelection(bookmarkRoot, tag.ModelElement, isCaptalize);
        }

        public BookmarkViewModel CreateBookmarkFromSelection(IBookmarkViewModel bookmarkRoot, IModelElement tag, bool isCaptalize)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CreateBookmarkFromSelection", "Begin");
            BookmarkViewModel newBookmark = null;
            // The shared label field is reset here, so text from earlier calls is not carried
            // over.
            bookmarkLabel = string.Empty;

            if (tag != null)
            {
                // The tag's logical text forms the label. When capitalisation is requested, the
                // label is rewritten to proper case before trimming.
                bookmarkLabel += ValidationUtilities.GetLogicalText(tag, bookmarkLabel);
                if (isCaptalize)
                {
                    bookmarkLabel = properCaseCapitalize(bookmarkLabel);
                }

                bookmarkLabel = bookmarkLabel.Trim();

                // This is one pass of replacing double spaces: four spaces become two, and three
                // become two. The title set below collapses every whitespace run to one space.
                bookmarkLabel = bookmarkLabel.Replace("  ", " ");

                if (string.IsNullOrWhiteSpace(bookmarkLabel))
                {
                    // When the logical text yields only whitespace, the tag's text is read
                    // directly instead.
                    bookmarkLabel = ValidationUtilities.GetTextInTag(tag as ITag, true);
                }

                var goToPage = ValidationUtilities.GetTagFirstPage(tag as IModelElementContainer);
                // The tag's first page is zero-based. A negative value means no page was found; no
                // bookmark is then created and null is returned. Example: a tag starting on page
                // index 4 gets destination "[4 /Fit]" and PageNo 5.
                if (goToPage >= 0)
                {
                    var newBookmarkElement = new BookMarkElement();
                    ((CyviDor.Model.IBookmark)newBookmarkElement.ModelElement).SetBookmarkType(BookmarkType.GoTo.ToString());
                    ((CyviDor.Model.IBookmark)newBookmarkElement.ModelElement).SetDestination(string.Format("[{0} /Fit]", goToPage.ToString()));

                    newBookmarkElement.PageNo = goToPage + 1;

                    #region Handling if Apostrophe occcurs after first char
                    string strBookmarkLabel = bookmarkLabel.ToString();
                    System.Text.StringBuilder strBldr = new System.Text.StringBuilder(strBookmarkLabel);
                    for (int i = 1; i < strBookmarkLabel.Length; i++)
                    {
                        if (strBookmarkLabel[i - 1] == '’' && strBookmarkLabel[i] != bookmarkLabel[i])
                        {
                            strBldr[i] = char.ToLower(strBookmarkLabel[i]);
                        }
                    }
                    bookmarkLabel = strBldr.ToString();
                    #endregion

                    ((CyviDor.Model.IBookmark)newBookmarkElement.ModelElement).SetTitle(Regex.Replace(bookmarkLabel, @"\s+", " "));
                    // The new node is built with bookmarkRoot as parent and then added to its
                    // Children. That add fires OnChildrenChanged, which places the new element at
                    // the end of the parent element's children.
                    newBookmark = new BookmarkViewModel(newBookmarkElement, bookmarkRoot);
                    bookmarkRoot.Children.Add(newBookmark);
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CreateBookmarkFromSelection", "Finish");
            return newBookmark;
        }

        /// <summary>
        /// Recases one word and returns it followed by a space. temp is the word with surrounding
        /// punctuation and quote characters trimmed; the first letter is looked up in the untrimmed
        /// word. The word is left as it is when temp holds a non-letter other than apostrophe-like
        /// punctuation, when it is mixed case and not a small word, or when it has no letters.
        /// Otherwise the first letter is upper-cased and the rest lower-cased, and any leading
        /// characters are kept.
        /// </summary>
        private string GetProperCaseForWord(string word, bool isAllCaps, bool isMixedCase, bool isWordAllCaps, bool isDonotCapitalize)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetProperCaseForWord", "Begin");
            string properCaseWord = string.Empty;
            bool ifMixed = false;
            int indexOfChar = 0;
            string positionCharCheck = string.Empty;
            string temp = word;
            // Six more characters for the trim set and the apostrophe test, each built from a
            // hexadecimal code point.
            string closingSingleQuotes = char.ConvertFromUtf32(int.Parse("60", System.Globalization.NumberStyles.HexNumber)).ToArray()[0].ToString();
            string endSingleQuotes = char.ConvertFromUtf32(int.Parse("84", System.Globalization.NumberStyles.HexNumber)).ToArray()[0].ToString();
            string closingDoubleQuotes = char.ConvertFromUtf32(int.Parse("2018", System.Globalization.NumberStyles.HexNumber)).ToArray()[0].ToString();
            string openDoubleQuotes = char.ConvertFromUtf32(int.Parse("2019", System.Globalization.NumberStyles.HexNumber)).ToArray()[0].ToString();
            string closingSmartQuotes = char.ConvertFromUtf32(int.Parse("201C", System.Globalization.NumberStyles.HexNumber)).ToArray()[0].ToString();
            string endSmartQuotes = char.ConvertFromUtf32(int.Parse("201D", System.Globalization.NumberStyles.HexNumber)).ToArray()[0].ToString();
            temp = temp.Trim(',', '.', ':', '"', '\'', ';', '!', '?', '&', '’', '(', ')', '[', ']', '{', '}', '<', '>', closingSingleQuotes[0], endSingleQuotes[0], closingDoubleQuotes[0], openDoubleQuotes[0], closingSmartQuotes[0], endSmartQuotes[0]);

            // indexOfChar ends at the first letter of the untrimmed word, or at word.Length when
            // the word has no letter.
            for (indexOfChar = 0; indexOfChar < word.Length; indexOfChar++)
            {
                if (Char.IsLetter(word[indexOfChar]))
                    break;
            }

            if (indexOfChar < word.Length)
            {
                positionCharCheck = word[indexOfChar].ToString();
            }

            var temp1 = temp.Length;
            // Any non-letter inside temp marks the word to be kept as it is, except apostrophe
            // characters that count as punctuation. Example: "2nd" and "well-known" stay unchanged
            // because of the digit and the hyphen. "O'NEIL" passes the test and becomes "O'neil ".
            for (var i = 0; i < temp1; i++)
            {
                if (!Char.IsLetter(temp[i]))
                {
                    if (!(char.IsPunctuation(temp[i]) && (temp[i] == '\'' || temp[i] == '’' || temp[i] == endSingleQuotes[0] || temp[i] == closingSingleQuotes[0])))
                    {
                        ifMixed = true;
                        break;
                    }
                }
            }

            // Example: "iPhone" is mixed case and not a small word, so it stays "iPhone ". A
            // mixed-case small word such as "Of" at the start fails this test and comes out as "Of
            // ".
            if (ifMixed || (isMixedCase && !isDonotCapitalize))
            {
                properCaseWord = properCaseWord + word + " ";
            }
            else if (indexOfChar == 0)
            {
                // Example: "REPORT" becomes "Report ".
                properCaseWord = properCaseWord + positionCharCheck.ToUpper() + word.Substring(1).ToLower() + " ";
            }
            else if (indexOfChar == word.Length)
            {
                // A word without letters, such as "...", trims to nothing, passes the mixed test
                // and is returned unchanged here.
                properCaseWord = properCaseWord + word + " ";
            }
            else
            {
                // Leading non-letters are kept. Example: "(intro)" becomes "(Intro) ".
                properCaseWord = properCaseWord + word.Substring(0, indexOfChar) + word[indexOfChar].ToString().ToUpper() + word.Substring(indexOfChar + 1).ToLower() + " ";
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetProperCaseForWord", "Finish");
            return properCaseWord;
        }

        /// <summary>
        /// Rewrites a whole label word by word. Words in the small-word list are lower-cased unless
        /// they come first; they are compared after removing non-word characters and lower-casing.
        /// The first word, and every other word, goes through GetProperCaseForWord. Each word gets
        /// a trailing space, which the caller trims. Example: "THE HISTORY OF ROME" becomes "The
        /// History of Rome ".
        /// </summary>
        private string properCaseCapitalize(string input)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "properCaseCapitalize", "Begin");
            bool isAllCaps = input.ToUpper() == input;

            string[] ignoreCapital = new string[] { "if", "is", "are", "as", "at", "but", "by", "for", "in", "of", "off", "on", "per", "to", "up", "via", "and", "nor", "or", "so", "yet", "a", "an", "the", "one", "few" };

            // Split the input into words
            string[] words = input.Trim().Split((char[])null, StringSplitOptions.RemoveEmptyEntries);

            string properCaseWords = "";

            bool isFirstWord = true;
            bool ifMixed = false;
            bool isWordAllCaps = false;

            foreach (string word in words)
            {
                // Is the word all caps?
                isWordAllCaps = word == word.ToUpper();

                // Is the word mixed case?
                ifMixed = !isWordAllCaps && word != word.ToLower();

                // Punctuation is removed before the lookup, so "of," and "(the" still count as
                // small words.
                string substring = Regex.Replace(word.ToString(), "[^\\w\\s]", "").ToLower();
                bool isDonotCapitalize = ignoreCapital.Contains(substring);

                // isFirstWord turns false only in the else branch. The first word always lands
                // there, because this test needs !isFirstWord.
                if (!isFirstWord && isDonotCapitalize) properCaseWords = properCaseWords + word.ToLower() + " ";
                else
                {
                    isFirstWord = false;

                    // Add the current word to the output.
                    properCaseWords += GetProperCaseForWord(word, isAllCaps, ifMixed, isWordAllCaps, isDonotCapitalize);
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "properCaseCapitalize", "Finish");
            return properCaseWords;
        }

        public virtual List<Operation> MenuOptions
        {
            get
            {
                // Builds a fresh list on every read and keeps it in operations. The root gets
                // regenerate and proper-case items and a single create item that adds children.
                // Other nodes get create-as-sibling and create-as-child sub-items, rename, and an
                // up and down group.
                operations = new List<Operation>();

                if (Parent == null)
                {
                    Operation root = new Operation(SataLiteResources.Operations.RegenerateBookmarks);
                    root.Command = RegenerateBookmarkCommand;
                    root.AccessKey = "A";
                    root.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/generate-bookmark.png", UriKind.RelativeOrAbsolute));
                    root.ToolTip = SataLiteResources.RibbonButtons.RegenerateBookmarkTooltip;
                    operations.Add(root);
                    operations.Add(new Operation(SataLiteResources.Operations.generateProperCaseBookmarks) { Command = GenerateProperCaseBookmarksCommand });
                }

                Operation delete = new Operation(SataLiteResources.Operations.Delete);
                delete.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/delete.png", UriKind.RelativeOrAbsolute));
                delete.Command = DeleteBookmarkCommand;
                delete.Key = Key.Delete;
                delete.Shortcut = "(Del)";
                delete.AccessKey = "D";
                delete.ToolTip = SataLiteResources.RibbonButtons.DeleteBookmarkTooltip;
                operations.Add(delete);

                Operation addbookmark = new Operation(SataLiteResources.Operations.CreateBookmark);
                addbookmark.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/applychanges.png", UriKind.RelativeOrAbsolute));

                if (Parent != null)
                {
                    Operation asSibling = new Operation(SataLiteResources.Operations.CreateBookmarkSibling);
                    asSibling.Command = CreateBookmarkCommand;
                    // False is flag to identify Create as Sibling 
                    asSibling.CommandParameter = false;
                    asSibling.Image = new BitmapImage(new Uri("Images/Bookmark as sibiling.png", UriKind.RelativeOrAbsolute));
                    asSibling.AccessKey = "B";
                    asSibling.ToolTip = SataLiteResources.RibbonButtons.CreateBookmarkSiblingTooltip;

                    Operation asChild = new Operation(SataLiteResources.Operations.CreateBookmarkChild);
                    asChild.Command = CreateBookmarkCommand;
                    // True is flag to identify Create as Child 
                    asChild.CommandParameter = true;
                    asChild.AccessKey = "F";
                    asChild.Image = new BitmapImage(new Uri("Images/bookmark as child.png", UriKind.RelativeOrAbsolute));
                    asChild.ToolTip = SataLiteResources.RibbonButtons.CreateBookmarkChildTooltip;

                    addbookmark.Children.Add(asSibling);
                    addbookmark.Children.Add(asChild);
                }
                else
                {
                    addbookmark.Command = CreateBookmarkCommand;
                    addbookmark.AccessKey = "B";
                    addbookmark.ToolTip = SataLiteResources.RibbonButtons.CreateBookmarkTooltip;
                    // True is flag to identify Create as Child 
                    addbookmark.CommandParameter = true;
                }

                operations.Add(addbookmark);

                Operation cut = new Operation(SataLiteResources.Operations.Cut);
                cut.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/cut.png", UriKind.RelativeOrAbsolute));
                cut.Command = CutCommand;
                cut.AccessKey = "C";
                cut.Key = Key.X;
                cut.Modifiers = ModifierKeys.Control;
                cut.Shortcut = "(Ctrl+X)";
                cut.ToolTip = SataLiteResources.RibbonButtons.CutBookmarkTooltip;
                operations.Add(cut);

                Operation paste = new Operation(SataLiteResources.Operations.Paste);
                paste.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/paste.png", UriKind.RelativeOrAbsolute));
                paste.Command = PasteCommand;
                paste.AccessKey = "P";
                paste.Modifiers = ModifierKeys.Control;
                paste.Key = Key.V;
                paste.Shortcut = "(Ctrl+V)";
                paste.ToolTip = SataLiteResources.RibbonButtons.PasteBookmarkTooltip;
                operations.Add(paste);

                Operation expand = new Operation(SataLiteResources.Operations.Expand);
                expand.Image = new BitmapImage(new Uri("Images/ExpandAll.png", UriKind.RelativeOrAbsolute));
                expand.Command = ExpandBookmarkCommand;
                expand.AccessKey = "E";
                expand.Shortcut = "(Ctrl+OemPlus)";
                expand.ToolTip = SataLiteResources.RibbonButtons.ExpandBookmarkTooltip;
                operations.Add(expand);

                Operation collapse = new Operation(SataLiteResources.Operations.Collapse);
                collapse.Image = new BitmapImage(new Uri("Images/CollapseAll.png", UriKind.RelativeOrAbsolute));
                collapse.Command = CollapseBookmarkCommand;
                collapse.AccessKey = "K";
                collapse.Shortcut = "(Ctrl+OemMinus)";
                collapse.ToolTip = SataLiteResources.RibbonButtons.CollapseBookmarkTooltip;
                operations.Add(collapse);

                if (Parent != null)
                {
                    Operation rename = new Operation(SataLiteResources.Operations.Rename);
                    rename.Command = RenameBookmarkCommand;
                    rename.Key = Key.F2;
                    // Rename parses this parameter as a bool and turns name editing on.
                    rename.CommandParameter = true;
                    rename.Image = new System.Windows.Media.Imaging.BitmapImage(new Uri("Images/Rename bookmark.png", UriKind.RelativeOrAbsolute));
                    rename.Shortcut = "F2";
                    rename.AccessKey = "R";
                    rename.ToolTip = SataLiteResources.RibbonButtons.RenameBookmarkTooltip;
                    operations.Add(rename);
                }

                if (Parent != null)
                {
                    Operation upDown = new Operation(SataLiteResources.Operations.ChangeTagOrder);
                    upDown.Command = ChangeOrderCommand;

                    Operation upTag = new Operation(SataLiteResources.Operations.UpTag);
                    upTag.Command = UpTagCommand;
                    upTag.Image = new BitmapImage(new Uri("Images/LevelUP.png", UriKind.RelativeOrAbsolute));
                    upTag.Key = Key.Up;
                    upTag.AccessKey = "U";
                    upTag.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    upTag.Shortcut = "(Ctrl+Shift+Up)";
                    upTag.ToolTip = SataLiteResources.RibbonButtons.TagUpToolTip;
                    upTag.CommandParameter = true;
                    upDown.Children.Add(upTag);

                    Operation downTag = new Operation(SataLiteResources.Operations.DownTag);
                    downTag.Command = DownTagCommand;
                    downTag.Image = new BitmapImage(new Uri("Images/LevelUP.png", UriKind.RelativeOrAbsolute));
                    downTag.Key = Key.Down;
                    downTag.AccessKey = "J";
                    downTag.Modifiers = ModifierKeys.Control | ModifierKeys.Shift;
                    downTag.Shortcut = "(Ctrl+Shift+Down)";
                    downTag.ToolTip = SataLiteResources.RibbonButtons.TagDownToolTip;
                    downTag.CommandParameter = false;
                    upDown.Children.Add(downTag);

                    operations.Add(upDown);
                }
                return operations;
            }
        }

        public static DelegateCommand DeleteBookmarkCommand { get; private set; }
        private bool CanDelete()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanDelete", "Begin");
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanDelete", "Finish");
            // Enabled whenever the shared selection holds at least one node, whichever node the
            // command is bound to.
            return MultipleSelectionService.SelectedItems.Count > 0;
        }
        public void Delete()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Delete", "Begin");
            int index = -1;
            IBookmarkViewModel parent = null;

            using (new UndoBatch(this, SataLiteResources.Operations.DeleteBookmarks, false))
            {
                // Works on a copy of the selection, so the loop does not enumerate the live list.
                var itemClone = MultipleSelectionService.SelectedItems.ToList();

                // The last selected node's parent and position are kept to choose what is selected
                // after the delete.
                IBookmarkViewModel temp = itemClone.LastOrDefault();
                if (temp != null && temp.Parent != null && temp.Parent.Children != null)
                {
                    parent = temp.Parent;
                    index = parent.Children.IndexOf(temp);
                }

                // Each selected item must be a BookmarkViewModel for this cast. Descendants are
                // detached first, deepest first, then the node itself. The root has no element, so
                // a selected root loses all its children but stays in place.
                foreach (BookmarkViewModel cvm in itemClone)
                {
                    CheckBookmarkContainChildren(cvm);
                    if (cvm.Element != null)
                    {
                        cvm.Detach();
                    }
                }
            }
            MultipleSelectionService.Clear();

            if (index > -1 && parent != null)
            {
                parent.IsExpanded = true;
                // Selects the node now at the remembered index, or the last child when the list
                // got shorter, or the parent when the list is empty. Example: with children A, B,
                // C, deleting B leaves A, C and selects C at index 1; deleting C instead leaves A,
                // B and selects B.
                if (parent.Children.Count <= index)
                {
                    index = parent.Children.Count - 1;
                }
                if (index < 0)
                {
                    parent.IsSelected = true;
                }
                else
                {
                    parent.Children[index].IsSelected = true;
                }
            }
            else
            {
                // When no parent was recorded, for example when the root was the last selected
                // item, the root is expanded and selected.
                var tempBook = GetBookmarkRoot();
                tempBook.IsExpanded = true;
                tempBook.IsSelected = true;
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Delete", "Finish");
        }

        public DelegateCommand<object> RenameBookmarkCommand { get; private set; }
        private void Rename(object obj)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Rename", "Begin");
            // obj must convert to "True" or "False"; any other text makes bool.Parse throw.
            IsEditingName = bool.Parse(obj.ToString());
            // IsEditingMode reads IsEditingName, so its change is raised to update bindings.
            RaisePropertyChanged(() => IsEditingMode);
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Rename", "Finish");
        }

        public bool IsEditingMode
        {
            get
            {
                if (this == null)
                {
                    return true;
                }
                // The getter reports IsEditingName.
                return IsEditingName;
            }
            set
            {
                _isEditingMode = value;
                RaisePropertyChanged(() => IsEditingMode);
            }
        }

        public DelegateCommand<object> CreateBookmarkCommand { get; private set; }
        private bool CanAddBookmark(object obj)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanAddBookmark", "Begin");
            bool isEnabled = false;
            // Only tags whose model element is an ITag are checked, and each check overwrites
            // isEnabled, so the result is that of the last such tag. Example: a tag with a text
            // run followed by one without gives false. With no ITag tags, the command stays
            // disabled.
            if (tagsList != null && tagsList.Count > 0)
            {
                foreach (IStructureViewModel tag in tagsList.Where(x => x.StructureElement.ModelElement is CyviDor.Model.ITag))
                {
                    isEnabled = ValidationUtilities.TagContainsTextRun(tag.StructureElement.ModelElement as IModelElementContainer);
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanAddBookmark", "Finish");
            return isEnabled;
        }
        private void CreateBookmark(object obj)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CreateBookmark", "Begin");
            // True creates children of this node; false creates siblings after it. Any other text
            // makes bool.Parse throw. Sibling mode needs a parent, and the root's menu only passes
            // true.
            bool asChild = bool.Parse(obj.ToString());
            if (tagsList != null && this != null)
            {
                // This node is deselected before the new bookmarks are selected one after another.
                IsSelected = false;
                var rootHolder = this;
                // Take Copy of selected items previously, since there is a chance selection be cleared in undo context
                var tagDeepCopy = tagsList.ToList<IStructureViewModel>();

                // All bookmarks created from one command share a single undo batch.
                using (new UndoBatch(this, "Add Bookmark", false))
                {
                    BookmarkViewModel newBookmark;
                    int siblingOffset = 0;
                    foreach (var tag in tagDeepCopy)
                    {
                        if (asChild)
                        {
                            IsExpanded = true;
                            newBookmark = rootHolder.CreateBookmarkFromSelection(this, tag.StructureElement, false);
                        }
                        else
                        {
                            // A bookmark created as a sibling is appended to the end of the
                            // parent's children and then moved to the position after this
                            // bookmark and the siblings created before it.
                            newBookmark = rootHolder.CreateBookmarkFromSelection(Parent, tag.StructureElement, false);
                            // Example: with parent children A, X, B and two siblings created from
                            // X, the first is appended and moved to index 2, giving A, X, N1, B.
                            // The second is appended and moved to index 3, giving A, X, N1, N2, B.
                            if (newBookmark != null)
                            {
                                var source = Parent.Children.IndexOf(this);
                                Parent.InsertViewAt(source + 1 + siblingOffset, newBookmark);
                                siblingOffset++;
                            }
                        }
                        // Tags whose first page cannot be found produce null and are skipped.
                        if (newBookmark != null)
                        {
                            newBookmark.IsSelected = true;
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CreateBookmark", "Finish");
        }

        public DelegateCommand<object> GenerateProperCaseBookmarksCommand { get; private set; }
        private bool CanGenerateProperCaseBookmarks(object obj)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanGenerateProperCaseBookmarks", "Begin");
            bool isEnabled = false;
            // Enabled only on the root.
            if (this != null)
            {
                isEnabled = Parent == null;
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanGenerateProperCaseBookmarks", "Finish");
            return isEnabled;
        }

        private void GenerateProperCaseBookmark(object obj)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GenerateProperCaseBookmark", "Begin");
            try
            {
                bool isConfirmed = false;

                // Existing bookmarks trigger a confirmation. isConfirmed is read right after
                // Raise, so the answer counts only if the callback has run by then. With no
                // bookmarks, the rebuild goes ahead without asking.
                if (GetBookmarkRoot().Children.Count > 0)
                {
                    ConfirmationRequest.Raise(new Confirmation { Content = SataLiteResources.Messages.RegenerateBookmarkWarning, Title = SataLiteResources.Messages.Warning }, cb => isConfirmed = cb.Confirmed);
                }
                else isConfirmed = true;

                if (isConfirmed)
                {
                    // headingTags is reset and then filled from the document's headings. Without
                    // an open document, nothing changes.
                    headingTags = new List<IModelElement>();
                    PDFDocument document = DocumentFactory.GetDocument();
                    if (document == null)
                    {
                        ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GenerateProperCaseBookmark", "Finish");
                        return;
                    }
                    StructureRoot root = document.Structure;
                    BookmarkViewModel bookmarkRoot = GetBookmarkRoot() as BookmarkViewModel;
                    CheckStructureElementsChildren(root, bookmarkRoot);
                    UiServices.SetBusyState();

                    // Existing bookmarks are removed only when at least one heading was found, so
                    // here a document without headings keeps its bookmarks.
                    if (headingTags.Count > 0)
                    {
                        using (new UndoBatch(this, "Generate proper case Bookmark", false))
                        {
                            foreach (BookmarkViewModel bookmark in GetBookmarkRoot().Children.ToList<IBookmarkViewModel>())
                            {
                                CheckBookmarkContainChildren(bookmark);
                                if (bookmark.Element != null)
                                {
                                    bookmark.Detach();
                                }
                            }
                            MultipleSelectionService.Clear();
                            // Clearing the level map makes CreateHeadingBookmarks place the root
                            // at key 0 again on the next call.
                            _hsBookmarks.Clear();

                            foreach (IModelElement heading in headingTags)
                            {
                                // True requests proper-case labels for each heading bookmark.
                                CreateHeadingBookmarks(heading, bookmarkRoot, true);
                            }
                        }
                    }
                    bookmarkRoot.IsExpanded = true;
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GenerateProperCaseBookmark", "Finish");
        }

        public InteractionRequest<Confirmation> ConfirmationRequest { get; private set; }

        public DelegateCommand RegenerateBookmarkCommand { get; private set; }
        private bool CanRegenerateBookmark()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanRegenerateBookmark", "Begin");
            bool isEnabled = false;
            // Enabled only on the root.
            if (this != null)
            {
                isEnabled = Parent == null;
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanRegenerateBookmark", "Finish");
            return isEnabled;
        }
        public void RegenerateBookmark()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "RegenerateBookmark", "Begin");
            try
            {
                bool isConfirmed = false;

                if (GetBookmarkRoot().Children.Count > 0)
                {
                    // The main window is disabled while the confirmation is raised. It is enabled
                    // again afterwards on every path.
                    Application.Current.MainWindow.IsEnabled = false;
                    ConfirmationRequest.Raise(new Confirmation { Content = SataLiteResources.Messages.RegenerateBookmarkWarning, Title = SataLiteResources.Messages.Warning }, cb => isConfirmed = cb.Confirmed);
                }
                else isConfirmed = true;

                Application.Current.MainWindow.IsEnabled = true;

                if (isConfirmed)
                {
                    headingTags = new List<IModelElement>();
                    PDFDocument document = DocumentFactory.GetDocument();
                    if (document == null)
                    {
                        ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "RegenerateBookmark", "Finish");
                        return;
                    }
                    StructureRoot root = document.Structure;
                    BookmarkViewModel bookmarkRoot = GetBookmarkRoot() as BookmarkViewModel;
                    CheckStructureElementsChildren(root, bookmarkRoot);
                    UiServices.SetBusyState();

                    // Unlike the proper-case rebuild, existing bookmarks are removed even when no
                    // headings were found, which leaves the root empty.
                    using (new UndoBatch(this, "Regenerate Bookmark", false))
                    {
                        foreach (BookmarkViewModel bookmark in GetBookmarkRoot().Children.ToList<IBookmarkViewModel>())
                        {
                            CheckBookmarkContainChildren(bookmark);
                            if (bookmark.Element != null)
                            {
                                bookmark.Detach();
                            }
                        }
                        MultipleSelectionService.Clear();
                        _hsBookmarks.Clear();

                        if (headingTags.Count > 0)
                        {
                            foreach (var heading in headingTags)
                            {
                                // False keeps each heading's text as found, without proper-casing.
                                CreateHeadingBookmarks(heading, bookmarkRoot, false);
                            }
                        }
                    }
                    bookmarkRoot.IsExpanded = true;
                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "RegenerateBookmark", "Finish");
        }

        private void CheckBookmarkContainChildren(BookmarkViewModel element)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CheckBookmarkContainChildren", "Begin");
            // Detaches every descendant of element, deepest first. Each Children list is iterated
            // as a copy, because Detach removes from it. Each removal updates the element tree
            // through OnChildrenChanged; element itself stays attached to its parent.
            if (element.Children != null && element.Children.Count > 0)
            {
                foreach (BookmarkViewModel view in element.Children.ToList<IBookmarkViewModel>())
                {
                    CheckBookmarkContainChildren(view);
                    view.Detach();
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CheckBookmarkContainChildren", "Finish");
        }

        public static DelegateCommand ExpandBookmarkCommand { get; private set; }
        private bool CanExpandCollapse()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanExpandCollapse", "Begin");
            bool isChildrenPresent = false;
            // True when any selected node has at least one child; the loop stops at the first such
            // node.
            if (MultipleSelectionService.SelectedItems.Count > 0)
            {
                foreach (IBookmarkViewModel bookmarkPoint in MultipleSelectionService.SelectedItems.ToList<IBookmarkViewModel>())
                {
                    isChildrenPresent = bookmarkPoint.Children != null && bookmarkPoint.Children.Count > 0;
                    if (isChildrenPresent)
                        break;
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanExpandCollapse", "Finish");
            return isChildrenPresent;
        }

        private void Expand()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Expand", "Begin");
            // Each selected node and all its descendants are expanded. Every node set to expanded
            // also expands its ancestors through IsExpanded.
            foreach (IBookmarkViewModel bookmarkPoint in MultipleSelectionService.SelectedItems.ToList<IBookmarkViewModel>())
            {

                bookmarkPoint.IsExpanded = true;
                CheckElementChildrenIsExpanded(bookmarkPoint, true);
            }
            ExpandBookmarkCommand.RaiseCanExecuteChanged();
            CollapseBookmarkCommand.RaiseCanExecuteChanged();
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Expand", "Finish");
        }

        public static DelegateCommand CollapseBookmarkCommand { get; private set; }

        private void Collapse()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Collapse", "Begin");
            // Collapses each selected node and all its descendants; ancestors keep their state.
            foreach (IBookmarkViewModel bookmarkPoint in MultipleSelectionService.SelectedItems.ToList<IBookmarkViewModel>())
            {
                bookmarkPoint.IsExpanded = false;
                CheckElementChildrenIsExpanded(bookmarkPoint, false);
            }
            ExpandBookmarkCommand.RaiseCanExecuteChanged();
            CollapseBookmarkCommand.RaiseCanExecuteChanged();
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Collapse", "Finish");
        }

        private void CheckElementChildrenIsExpanded(IBookmarkViewModel element, bool isExpanded)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CheckElementChildrenIsExpanded", "Begin");
            // Sets isExpanded on every descendant, depth first.
            if (element.Children != null && element.Children.Count > 0)
            {
                foreach (IBookmarkViewModel bookmark in element.Children)
                {
                    bookmark.IsExpanded = isExpanded;
                    CheckElementChildrenIsExpanded(bookmark, isExpanded);
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CheckElementChildrenIsExpanded", "Finish");
        }

        private ArrayList GetKeysHigherThan(long key)
        {

            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetKeysHigherThan", "Begin");
            // Keys are collected into a separate list so the caller can remove them from the
            // dictionary, which cannot change while its keys are enumerated. Keys are narrowed to
            // int for the comparison and in the list.
            ArrayList list = new ArrayList();
            foreach (long actualKey in _hsBookmarks.Keys)
            {
                int k = (int)actualKey;
                if (k > key)
                {
                    list.Add(k);
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetKeysHigherThan", "Finish");
            return list;
        }

        private void CreateHeadingBookmarks(IModelElement element, BookmarkViewModel bookmarkRoot, bool isCaptialized)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CreateHeadingBookmarks", "Begin");
            // The first call after clearing places the root at level 0. Level 0 is never removed
            // later, because only keys above a positive level are dropped.
            if (_hsBookmarks.Count == 0)
            {
                _hsBookmarks[0] = bookmarkRoot;
            }

            var hlevel = ValidationUtilities.GetHeadingLevel(element as ITag);
            // The user setting gives the deepest heading level to bookmark. "All" accepts any
            // positive level, and a number limits the depth. Text that does not parse leaves the
            // limit at 0, so no heading is bookmarked.
            var topHeadingLevel = SataLiteResources.AppConfig.GetUserSettings("BookmarksHeadingsLevel");
            long headingLevel = 0;
            if (topHeadingLevel == "All")
            {
                headingLevel = hlevel > 0 ? hlevel : 5;
            }
            else
            {
                long.TryParse(topHeadingLevel, out headingLevel);
            }

            // Headings without a positive level, or deeper than the limit, are skipped.
            if (hlevel > 0 && hlevel <= headingLevel)
            {
                // Searches down from the level just above this heading for the nearest level that
                // has a bookmark. Key 0 always exists, so at worst the search ends at the root.
                // Example with limit 2: H1 goes under the root and is stored at 1, and H2 goes
                // under it and is stored at 2. H3 is skipped. A second H1 replaces key 1 and drops
                // key 2, so the next H2 goes under the new H1.
                long key = hlevel - 1;

                for (; !_hsBookmarks.ContainsKey(key); key--)
                {
                }

                if (_hsBookmarks.ContainsKey(key))
                {
                    BookmarkViewModel item = bookmarkRoot.CreateBookmarkFromSelection(_hsBookmarks[key] as BookmarkViewModel, element, isCaptialized);
                    if (item != null)
                    {
                        // Only a created bookmark updates the map. When none was made because no
                        // page was found, later headings attach to whatever the map already held.
                        _hsBookmarks[hlevel] = item;
                        // Deeper levels are removed, so later deeper headings attach under this
                        // bookmark rather than under bookmarks from an earlier section.
                        ArrayList list = GetKeysHigherThan(hlevel);
                        for (int i = 0; i < list.Count; i++)
                        {
                            int k = (int)list[i];
                            _hsBookmarks.Remove(k);
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CreateHeadingBookmarks", "Finish");
        }

        private void CheckStructureElementsChildren(IStructureElement element, BookmarkViewModel bookmarkRoot)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CheckStructureElementsChildren", "Begin");
            // Only the model reached from the given element is used. headingTags is replaced by
            // the headings found in that model.
            headingTags = ValidationUtilities.GetHeadings(element.ModelElement.GetModel());
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CheckStructureElementsChildren", "Finish");
        }

        private IStructureElement CheckStructureElementLevel(IStructureElement element, int level)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CheckStructureElementLevel", "Begin");
            IStructureElement headingElement = null;
            int headingLevel;
            // The element type text after its first character must parse as an integer; otherwise
            // the result is null. Example: type H3 with level 3 returns the element. With any
            // other level, the search continues in the element's last child only.
            if (int.TryParse(element.ModelElement.GetElementType().ToString().Substring(1), out headingLevel))
            {
                if (headingLevel == level)
                {
                    headingElement = element;
                }
                else if (element.Children != null && element.Children.Count > 0)
                {
                    headingElement = CheckStructureElementLevel(element.Children.Last(), level);
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CheckStructureElementLevel", "Finish");
            return headingElement;
        }

        public DelegateCommand CutCommand { get; private set; }

        private void Cut()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Cut", "Begin");
            // Clears the cut mark on the previous contents, replaces them with the current
            // selection and marks those nodes; nothing moves until Paste. The list is shared by
            // the whole tree, so a cut on any node replaces it.
            CutList.ForEach(b => ((BookmarkViewModel)b).IsCut = false);
            CutList.Clear();
            CutList.AddRange(MultipleSelectionService.SelectedItems);
            CutList.ForEach(b => ((BookmarkViewModel)b).IsCut = true);
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Cut", "Finish");
        }

        private bool CanCut()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanCut", "Begin");
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanCut", "Finish");
            // Enabled on every node except the root.
            return this != null && Parent != null;
        }

        public DelegateCommand PasteCommand { get; private set; }

        private void Paste()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Paste", "Begin");
            if (this != null)
            {
                // Moves every cut node to the end of this node's children in one undo batch, then
                // clears their marks and empties the shared list.
                Drop(CutList, DropPosition.Add, false);
                CutList.ForEach(b => ((BookmarkViewModel)b).IsCut = false);
                CutList.Clear();
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "Paste", "Finish");
        }

        private bool CanPaste()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanPaste", "Begin");
            // Needs a non-empty cut list that does not include this node. Every cut node must also
            // pass CanDrop, so none of them is this node or one of its ancestors.
            bool paste = CutList.Count > 0 && !CutList.Contains(this);
            if (paste)
            {
                paste = CutList.TrueForAll(c => CanDrop(c, DropPosition.Add, false));
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanPaste", "Finish");
            return paste;
        }

        public List<IDragSource> CutList { get; private set; }

        static DelegateCommand ChangeOrderCommand { get; set; }
        public static DelegateCommand UpTagCommand { get; protected set; }

        public static DelegateCommand DownTagCommand { get; protected set; }

        private void UpTag()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "UpTag", "Begin");
            UpDownTag(true);
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "UpTag", "Finish");
        }

        private bool CanUpTag()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanUpTag", "Begin");
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanUpTag", "Finish");
            return CanUpDownTag(true);
        }

        private void DownTag()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "DownTag", "Begin");
            UpDownTag(false);
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "DownTag", "Finish");
        }

        private bool CanDownTag()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanDownTag", "Begin");
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanDownTag", "Finish");
            return CanUpDownTag(false);
        }

        private void UpDownTag(bool isUp)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "UpDownTag", "Begin");
            // Expects a non-empty selection, which CanUpDownTag checks before the command runs.
            var drags = MultipleSelectionService.SelectedItems.ToList();
            var selectedBookmark = drags.FirstOrDefault();
            if (selectedBookmark.Parent != null)
            {
                // Among the siblings of the first selected node that report IsSelected, the first
                // is used for moving up and the last for moving down.
                var item = selectedBookmark.Parent.Children.Where(v => v.IsSelected);
                selectedBookmark = isUp ? item.FirstOrDefault() : item.LastOrDefault();
            }

            if (selectedBookmark != null && selectedBookmark.Parent != null)
            {
                int oldIndex = selectedBookmark.Parent.Children.IndexOf(selectedBookmark);

                // The whole selection is dropped before the previous sibling or after the next
                // one. Example: with siblings A, B, C, D and B and C selected, moving up places B
                // and then C before A, giving B, C, A, D. Moving down places C and then B after D,
                // giving A, D, B, C.
                if (isUp)
                    selectedBookmark.Parent.Children[oldIndex - 1].Drop(drags.ToList<IDragSource>(), DropPosition.InsertBefore, false);
                else
                    selectedBookmark.Parent.Children[oldIndex + 1].Drop(drags.ToList<IDragSource>(), DropPosition.InsertAfter, false);

                // Keeps the moved node in view and updates the enabled state of both move
                // commands.
                selectedBookmark.BringIntoView();
                UpTagCommand.RaiseCanExecuteChanged();
                DownTagCommand.RaiseCanExecuteChanged();
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "UpDownTag", "Finish");
        }

        private bool CanUpDownTag(bool isUp)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanUpDownTag", "Begin");
            bool enable = false;

            enable = MultipleSelectionService.SelectedItems.Count > 0 && MultipleSelectionService.SelectedItems.GroupBy(a => a.Parent).Count() == 1;

            // The single-parent selection test above is combined with a check on this node's
            // Parent.
            enable = enable && Parent != null;
            if (enable)
            {
                // The edge test uses the first or last item in selection order, not tree order.
                // Example: with B and C selected out of A, B, C, up is allowed. With A selected
                // first, up is refused.
                IBookmarkViewModel selectedBookmark = isUp ? MultipleSelectionService.SelectedItems.FirstOrDefault() : MultipleSelectionService.SelectedItems.LastOrDefault();

                if (selectedBookmark != null && selectedBookmark.Parent != null)
                {
                    int index = selectedBookmark.Parent.Children.IndexOf(selectedBookmark);
                    if ((index == 0 && isUp) || (index == selectedBookmark.Parent.Children.Count - 1 && !isUp))
                    {
                        enable = false;
                    }
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "CanUpDownTag", "Finish");
            return enable;
        }

        /// <summary>
        /// This method called when Create Bookmark for selected tags.
        /// </summary>
        /// <param name="tags">Selected list of tags.</param>
        public void OnCreateBookmark(List<IStructureViewModel> tags)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "OnCreateBookmark", "Begin");
            // Every node subscribes, so each one stores the same published list and refreshes its
            // own create command.
            tagsList = tags;
            CreateBookmarkCommand.RaiseCanExecuteChanged();
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "OnCreateBookmark", "Finish");
        }

        /// <summary>
        /// This method gets the fake undo root.
        /// </summary>
        /// <returns>Document as fake root.</returns>
        public object GetUndoRoot()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetUndoRoot", "Begin");
            // Returning the current document makes all bookmark changes join the document's undo
            // history. With no document open, the root is null.
            PDFDocument root = DocumentFactory.GetDocument();
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetUndoRoot", "Finish");
            return root;
        }

        public bool IsCut
        {
            get { return _isCut; }
            set
            {
                // Raises the change only when the value changes.
                if (value != IsCut)
                {
                    _isCut = value;
                    RaisePropertyChanged(() => IsCut);
                }
            }
        }

        /// <summary>
        /// This method returns an empty list of page elements.
        /// </summary>
        /// <returns>IPageElement</returns>
        public IList GetPageElements()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetPageElements", "Begin");
            List<IPageElement> pageElements = new List<IPageElement>();
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetPageElements", "Finish");
            return pageElements;
        }

        public void BringIntoView()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "BringIntoView", "Begin");
            // Raises a change named BringIntoView, which is not a property of this class.
            // PropertyChanged listeners receive it as a signal for this node.
            RaisePropertyChanged("BringIntoView");
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "BringIntoView", "Finish");
        }

        public IEnumerable GetChildren(object parent)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetChildren", "Begin");
            // With no argument, the node's siblings are returned, meaning its parent's children,
            // or the root's own children when called on the root. Any other argument must be an
            // IBookmarkViewModel; otherwise the cast gives null and reading Children throws.
            if (parent == null)
            {
                if (Parent != null)
                {
                    parent = Parent;
                }
                else
                {
                    parent = this;
                }
            }
            ObservableCollection<IBookmarkViewModel> list = (parent as IBookmarkViewModel).Children;
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetChildren", "Finish");
            return list;
        }

        public bool HasChildren(object parent)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "HasChildren", "Begin");
            // parent must be an IBookmarkViewModel. The result is true when its Children list has
            // at least one item.
            IBookmarkViewModel bookmarkModel = parent as IBookmarkViewModel;
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "HasChildren", "Finish");
            return (bookmarkModel.Children != null && bookmarkModel.Children.Count > 0);
        }

        public IList GetSelectedNodes()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetSelectedNodes", "Begin");
            // Returns the shared selection service's SelectedItems list as an IList.
            List<IBookmarkViewModel> selectedNodes = MultipleSelectionService.SelectedItems;
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "GetSelectedNodes", "Finish");
            return selectedNodes;
        }

        public void EndBatchAndClearSelectedNodes(bool clearSelection)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "EndBatchAndClearSelectedNodes", "Begin");
            // Closes any open undo batch on the document's undo root, then clears the shared
            // selection if requested.
            UndoRoot undoRoot = UndoService.Current[GetUndoRoot()];
            if (undoRoot != null && undoRoot.IsInBatch)
            {
                undoRoot.EndChangeSetBatch();
            }
            if (clearSelection)
            {
                MultipleSelectionService.Clear();
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "EndBatchAndClearSelectedNodes", "Finish");
        }

        public bool IsInBatch
        {
            get
            {
                // True only while the document's undo root has a batch open.
                UndoRoot undoRoot = UndoService.Current[GetUndoRoot()];
                return (undoRoot != null && undoRoot.IsInBatch);
            }
        }

        public void RaiseSelectionChanged(bool expandNodes = false, bool highlightPhysical = true, bool bringIntoView = true)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "RaiseSelectionChanged", "Begin");
            PDFDocument document = DocumentFactory.GetDocument();
            // Skipped when no document is open or an undo batch is open, so selection notices wait
            // until the batch ends.
            if (document != null && MultipleSelectionService != null && !IsInBatch)
            {
                if (IsNotificationDisable)
                {
                    // Resets the shared notification flag for the whole tree.
                    IsNotificationDisable = false;
                }
                if (expandNodes)
                {
                    MultipleSelectionService.ExpandedSelectedNodes(bringIntoView);
                }

                FilterHelper filterHelper = document.SelectionFilterHelper;
                if (filterHelper != null)
                {
                    filterHelper.EscapeFiltering = false;
                }

                // Dropping the cached menu list means the next menu read starts fresh.
                operations = null;
                MultipleSelectionService.RaiseSelectedItemsChanged();
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "RaiseSelectionChanged", "Finish");
        }

        public bool IsNotificationDisable
        {
            get
            {
                // Instance property over a static field, so setting it on any node changes it for
                // all nodes.
                return _isNotificationDisable;
            }
            set
            {
                _isNotificationDisable = value;
            }
        }

        public void MoveTagUporDown(bool isUp)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "MoveTagUporDown", "Begin");
            if (isUp)
            {
                // Runs the static up or down command only when its CanExecute allows, so a move at
                // the edge of the siblings does nothing.
                if (UpTagCommand.CanExecute())
                {
                    UpTagCommand.Execute();
                }
            }
            else if (DownTagCommand.CanExecute())
            {
                DownTagCommand.Execute();
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarkViewModel", "MoveTagUporDown", "Finish");
        }
    }
}
