/*
 * Wraps a bookmark element as a node in a bookmarks tree. The constructor builds one child node
 * per element child, recursively, so the whole subtree exists once it returns. Every node created
 * under a parent reuses the root's MultipleSelection service and CutList, so selection and cut
 * state are shared across the whole tree. Selection goes through that shared service, while
 * SetSelected stores the flag the view reads. Renaming and selecting end name editing and publish
 * false on EditingBookmarkCompositePresentationEvent, and expanding a node bubbles up the parent
 * chain. A node with no element is the root and is labelled Bookmarks.
 */
using CyviDor.Model;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Validation.PdfElements;

namespace GarsaNex.LanteTro.PDF.Bookmarks
{
    public class BookmarkViewModel : NotificationObject, IMultipleSelection<IBookmarkViewModel>, ITreeModel, IBookmarkViewModel
    {
        List<IModelElement> headingTags;
        IBookmarkViewModel _parent;
        BookMarkElement _element;
        bool _isExpanded;
        bool _isSelected;
        private bool _isEditingName;
        ObservableCollection<IBookmarkViewModel> _children;
        private string bookmarkLabel;
        private List<IStructureViewModel> tagsList;
        private IEventAggregator _Event;

        /// <summary>
        /// Text for any node whose Label is Bookmarks, which includes the element-less root, starts
        /// with "Bookmarks root", and other nodes start with their label and "bookmark". The word
        /// "collapse" is added only when the node is collapsed and has at least one child: a
        /// collapsed "Intro" with 2 children gives "Intro bookmark collapse", and an expanded one
        /// gives "Intro bookmark " with a trailing space.
        /// </summary>
        public override string ToString()
        {
            if (Label == "Bookmarks")
            {
                return string.Format("Bookmarks root {0}", IsExpanded || Children == null || (Children != null && Children.Count == 0) ? string.Empty : "collapse");
            }
            else
            {
                return string.Format("{0} bookmark {1}", string.IsNullOrEmpty(Label) ? string.Empty : Label, IsExpanded || Children == null || (Children != null && Children.Count == 0) ? string.Empty : "collapse");
            }
        }
        public static bool isInitialization { get; set; }

        public List<IDragSource> CutList { get; private set; }
        private Hashtable _hsBookmarks = new Hashtable();
        /// <summary>
        /// With a null Parent the node starts a new selection service and cut list. Otherwise it
        /// takes both from the parent, and the cut list is read through a cast to
        /// BookmarkViewModel, so all nodes of one tree share them.
        /// </summary>
        public BookmarkViewModel(BookMarkElement element, IBookmarkViewModel Parent,IEventAggregator eventAggregator)
        {
            _parent = Parent;
            _children = new ObservableCollection<IBookmarkViewModel>();
            _Event = eventAggregator;
            if (Parent == null)
            {
                MultipleSelectionService = new MultipleSelection<IBookmarkViewModel>();
                CutList = new List<IDragSource>();
            }
            else
            {
                MultipleSelectionService = _parent.MultipleSelectionService;
                CutList = (Parent as BookmarkViewModel).CutList;
            }
            _element = element;
            if (_element != null)
            {
                // Recursion builds the full subtree now, with each child passing this node as its
                // parent and the same event aggregator.
                foreach (BookMarkElement item in _element.Children)
                {
                    _children.Add(new BookmarkViewModel(item, this,eventAggregator));
                }
                // Hands this view model to the model element's SetObject, linking the model back
                // to its tree node.
                _element.ModelElement.SetObject(this);
            }
        }
        #region IBookmarkViewModel Members

        public ImageSource Image
        {
            // Each read builds a new BitmapImage from the relative image path.
            get { return new BitmapImage(new System.Uri("../images/Bookmark24.png", System.UriKind.RelativeOrAbsolute)); }
        }

        public BookMarkElement Element
        {
            get { return _element; }
            protected set { _element = value; }
        }

        public string Label
        {
            get
            {
                // The root has no element, so it falls back to the fixed caption Bookmarks.
                string caption = "Bookmarks";
                if (_element != null)
                {
                    caption = _element.Label;
                }
                return caption;
            }
            set
            {
                // Only element-backed nodes can be renamed, and an unchanged value does nothing. A
                // real change also ends name editing and publishes false so listeners know editing
                // finished.
                if (_element != null && _element.Label != value)
                {
                    _element.Label = value;
                    IsEditingName = false;
                    _Event.GetEvent<EditingBookmarkCompositePresentationEvent>().Publish(false);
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
                // This runs even when the value did not change, so setting true opens every
                // ancestor up to the root. Collapsing does not propagate.
                if (_isExpanded && Parent != null)
                {
                    (Parent as IBookmarkViewModel).IsExpanded = true;
                }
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
                if (value != _isSelected)
                {
                    // The setter never writes _isSelected itself; it toggles this node in the
                    // shared selection service, and SetSelected is what stores the flag.
                    this.MultipleSelectionService.AddOrRemoveFromSelectedItems(this, true);

                    if (_element != null && _element.ModelElement != null && (_element.ModelElement is IBookmark))
                    {
                        IBookmark bookmark = _element.ModelElement as IBookmark;
                        // Navigation only happens when the model element is an IBookmark whose
                        // destination is non-null and renders as a non-empty string.
                        if (!string.IsNullOrEmpty(bookmark.GetDestination() != null ? bookmark.GetDestination().ToString() : string.Empty))
                            new Validation.ActionUtilities().NavigateToBookmark(bookmark);
                    }
                    
                    if (IsEditingName)
                    {
                        IsEditingName = false;
                        _Event.GetEvent<EditingBookmarkCompositePresentationEvent>().Publish(false);
                    }
                }
            }
        }

        public MultipleSelection<IBookmarkViewModel> MultipleSelectionService { get; private set; }

        /// <summary>
        /// Write-only path that stores the selection flag and raises the IsSelected change without
        /// touching the selection service or navigating.
        /// </summary>
        public bool SetSelected
        {
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        public bool IsEditingName
        {
            get { return _isEditingName; }
            set
            {
                _isEditingName = value;
                RaisePropertyChanged(() => IsEditingName);
            }
        }

        public ObservableCollection<IBookmarkViewModel> Children
        {
            get
            {
                return _children;
            }

        }
        #endregion

        #region IPageElement Members

        /// <summary>
        /// Returns a new, empty list on every call.
        /// </summary>
        public IList GetPageElements()
        {
            return new List<IPageElement>();
        }

        public void BringIntoView()
        {
            // Raises a change notification named BringIntoView, which the class itself does not
            // declare as a property, for listeners that react to that name.
            RaisePropertyChanged("BringIntoView");
        }

        #endregion

        #region ITreeModel Members

        /// <summary>
        /// A null parent resolves to this node's Parent, so its siblings are returned, or to this
        /// node itself when it is the root.
        /// </summary>
        public IEnumerable GetChildren(object parent)
        {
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
            if ((parent as IBookmarkViewModel).Children != null)
            {
                return (parent as IBookmarkViewModel).Children;
            }
            return null;
        }

        public bool HasChildren(object parent)
        {
            IBookmarkViewModel item = parent as IBookmarkViewModel;
            // Treats a node as having children only when its collection is non-null and holds at
            // least one item.
            return item.Children!=null&&item.Children.Count > 0;
        }

        public IList GetSelectedNodes()
        {
            return MultipleSelectionService.SelectedItems;
        }

        /// <summary>
        /// Selection is cleared only when clearSelection is true; otherwise the call does nothing.
        /// </summary>
        public void EndBatchAndClearSelectedNodes(bool clearSelection)
        {
            if (clearSelection)
            {
                MultipleSelectionService.Clear();
            }
        }

        /// <summary>
        /// Works only while a document is open and a selection service exists. It clears
        /// IsNotificationDisable, optionally expands the selected nodes, then raises the
        /// selection-changed notification.
        /// </summary>
        public void RaiseSelectionChanged(bool expandNodes = false, bool highlightPhysical = true, bool bringIntoView = true)
        {
            if (DocumentFactory.GetDocument() != null && MultipleSelectionService != null)
            {
                if (!IsInBatch)
                {
                    if (IsNotificationDisable)
                    {
                        IsNotificationDisable = false;
                    }
                    if (expandNodes)
                    {
                        MultipleSelectionService.ExpandedSelectedNodes(bringIntoView);
                    }
                    MultipleSelectionService.RaiseSelectedItemsChanged();
                }
            }
        }

        /// <summary>
        /// IsInBatch returns false, so RaiseSelectionChanged's batch check always lets the
        /// notification through.
        /// </summary>
        public bool IsInBatch
        {
            get { return false; }
        }
        public bool IsNotificationDisable { get; set; }

        #endregion
        public void MoveTagUporDown(bool isUp)
        {


        }
    }
}
