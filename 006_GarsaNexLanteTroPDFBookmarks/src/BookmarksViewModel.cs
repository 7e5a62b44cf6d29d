/*
 * Builds the bookmarks tree for the current document under an element-less root node and links the
 * document to that root. It turns changes to the root's shared selection into a published list of
 * selected bookmark elements. It also clears the selection on a true bool event and focuses the
 * tree when the find-and-search event names BookmarkRegion.
 */
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Linq;
using CyviDor.Model;

namespace GarsaNex.LanteTro.PDF.Bookmarks
{
    [Export(typeof(BookmarksViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class BookmarksViewModel : NotificationObject
    {
        [Import] public IEventAggregator _eventAggregator;
        private IBookmarkViewModel _CurrentSelected;
        private PDFDocument _document;

        public IBookmarkViewModel _BookmarkRoot;

        private CompositePresentationEvent<List<PDFElement>> _Event;
        private CompositePresentationEvent<List<IBookmarkViewModel>> _selectionEvent;
        const string constBookMark = "BookMark";
        public IBookmarkViewModel BookmarkRoot
        {
            get
            {
                return _BookmarkRoot;
            }
            set
            {
                _BookmarkRoot = value;
                RaisePropertyChanged(() => BookmarkRoot);
            }
        }

        [ImportingConstructor]
        public BookmarksViewModel(IEventAggregator eventAggregator)
        {
            if (eventAggregator == null)
                throw new ArgumentNullException("eventAggregator");
            // Without an open document, construction stops here and BookmarkRoot, BookmarkChildren
            // and the event fields stay null.
            _document = DocumentFactory.GetDocument();

            if (_document == null)
                return;
            _eventAggregator = eventAggregator;
            BookmarkViewModel.isInitialization = true;

            // A null element makes this node the root, so it adds no children itself and the loop
            // below adds the top-level bookmarks.
            BookmarkRoot = new BookmarkViewModel(null, null,_eventAggregator);
            // Detaching before attaching keeps exactly one handler on the shared service.
            BookmarkRoot.MultipleSelectionService.PropertyChanged -= OnMultipleSelectionServicePropertyChanged;
            BookmarkRoot.MultipleSelectionService.PropertyChanged += OnMultipleSelectionServicePropertyChanged;
            foreach (var item in _document.BookMarks)
            {
                BookmarkRoot.Children.Add(new BookmarkViewModel(item, BookmarkRoot,_eventAggregator));
            }
            // Wraps the root in a one-item collection so the tree shows the Bookmarks node itself
            // above the top-level bookmarks.
            BookmarkChildren = new ObservableCollection<IBookmarkViewModel>();
            BookmarkChildren.Add(BookmarkRoot);
            _Event = _eventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>();
            _selectionEvent = _eventAggregator.GetEvent<CompositePresentationEvent<List<IBookmarkViewModel>>>();
            // A published true clears the shared selection, and false is ignored.
            _eventAggregator.GetEvent<CompositePresentationEvent<bool>>().Subscribe((clear) =>
            {
                if (clear)
                    BookmarkRoot.MultipleSelectionService.Clear();
            });
            _eventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl);
            BookmarkViewModel.isInitialization = false;
            // Gives the document a reference to the finished tree root.
            _document.BookMarkRoot = BookmarkRoot;
        }

        void OnMultipleSelectionServicePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "SelectedItems")
            {
                if (BookmarkRoot != null && BookmarkRoot.MultipleSelectionService != null)
                {
                    // Publishes the elements of all selected nodes, in selection order, then
                    // signals IsSelected for bound views.
                    _Event.Publish(BookmarkRoot.MultipleSelectionService.SelectedItems.Cast<IBookmarkViewModel>().Select(s => s.Element).ToList());
                    RaisePropertyChanged("IsSelected");
                }
            }
        }

        public ObservableCollection<IBookmarkViewModel> BookmarkChildren
        {
            get;
            private set;
        }
        public IBookmarkViewModel CurrentSelected
        {
            get
            {
                if (BookmarkRoot != null && BookmarkRoot.MultipleSelectionService != null)
                {
                    // The most recently selected node counts as current, and an empty selection
                    // gives null.
                    return BookmarkRoot.MultipleSelectionService.SelectedItems.LastOrDefault();
                }
                return null;
            }
        }

        public void FocusOnTextControl(string regionName)
        {
            if (regionName == "BookmarkRegion")
            {
                // Relies on the static view instance, so a view must already have been
                // constructed.
                BookmarksView.GetInstance.FocusOnControl();
            }
        }
    }
}
