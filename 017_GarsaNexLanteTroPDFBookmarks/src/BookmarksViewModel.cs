/*
 * View model behind the bookmark tree. The constructor reads the current PDFDocument from
 * DocumentFactory and builds a root BookmarkViewModel with one child per document bookmark. It
 * then subscribes to event-aggregator events, clears the document's undo history and hands the
 * root back to the document. Selection changes reported by the root's MultipleSelectionService are
 * republished as PDF elements and as view models, and they raise KeyBindings and Menu
 * notifications that the view and context menu reread. Both of those are derived from the
 * operations the selected items offer, cut down to the shared ones when the selection mixes types.
 * OnValidate works the other way: it walks a path of model elements down the tree, expanding nodes
 * and selecting the target.
 */
using LoggerLibrary;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Bookmarks
{
    [Export(typeof(BookmarksViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class BookmarksViewModel : NotificationObject, IFocused
    {
        /// <summary>
        /// Taken from the root's ConfirmationRequest; it stays null when the constructor returns
        /// early for lack of a document.
        /// </summary>
        public InteractionRequest<Confirmation> ConfirmationRequest { get; private set; }

        #region Properties

        private PDFDocument _document;
        /// <summary>
        /// Writing this field directly skips the PropertyChanged notification that the BookmarkRoot
        /// setter raises.
        /// </summary>
        public IBookmarkViewModel _BookmarkRoot;
        private const string constBookMark = "BookMark";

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

        #endregion

        #region Constructor

        /// <summary>
        /// Throws ArgumentNullException named "eventAggregator" when DocumentFactory has no
        /// aggregator. When no document is available it returns early, leaving BookmarkRoot,
        /// BookmarkChildren and ConfirmationRequest null.
        /// </summary>
        [ImportingConstructor]
        public BookmarksViewModel()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "BookmarksViewModel", "Begin");
            if (null == DocumentFactory.TheEventAggregator)
                throw new ArgumentNullException("eventAggregator");

            _document = DocumentFactory.GetDocument();

            if (_document == null)
            {
                ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "BookmarksViewModel", "Finish");
                return;
            }

            // The static isInitialization flag stays true while the tree is built from the
            // document, so an early return above leaves it as it was.
            BookmarkViewModel.isInitialization = true;

            // The root has no element and no parent; it serves only as the container for the
            // document's top-level bookmarks.
            BookmarkRoot = new BookmarkViewModel(null, null);

            // Removing before adding keeps the handler from being attached twice if this service
            // instance already carries it.
            BookmarkRoot.MultipleSelectionService.PropertyChanged -= OnMultipleSelectionServicePropertyChanged;
            BookmarkRoot.MultipleSelectionService.PropertyChanged += OnMultipleSelectionServicePropertyChanged;

            foreach (BookMarkElement bookMark in _document.BookMarks)
            {
                BookmarkRoot.Children.Add(new BookmarkViewModel(bookMark, BookmarkRoot));
            }

            // Wraps the root in a one-item collection, so a tree bound to BookmarkChildren shows
            // the root as its single top node.
            BookmarkChildren = new System.Collections.ObjectModel.ObservableCollection<IBookmarkViewModel>();
            BookmarkChildren.Add(BookmarkRoot);

            ConfirmationRequest = BookmarkRoot.ConfirmationRequest;

            // Passing false for keepSubscriberReferenceAlive makes Prism hold these subscribers
            // weakly. The dictionary event drives OnValidate, the bool event can clear the
            // selection, and the find-and-search event moves focus.
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Dictionary<CyviDor.Model.IModelElement, List<CyviDor.Model.IModelElement>>>>().Subscribe(OnValidate, false);
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().Subscribe(NewMethod(), false);

            DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl, false);

            BookmarkViewModel.isInitialization = false;

            // Discards any undo entries recorded for the document so far, including any produced
            // while building the tree, so the initial build cannot be undone.
            UndoService.Current[_document].Clear();

            _document.BookMarkRoot = BookmarkRoot;

            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "BookmarksViewModel", "Finish");

        }

        /// <summary>
        /// Produces the bool-event handler: true clears the multi-selection and false does nothing.
        /// </summary>
        private Action<bool> NewMethod()
        {
            return delegate(bool clear)
            {
                if (clear)
                    BookmarkRoot.MultipleSelectionService.Clear();
            };
        }
        #endregion

        #region Multi Selection Related

        /// <summary>
        /// Reacts only to "SelectedItems". It first publishes the selected elements cast to
        /// PDFElement and then the view-model list itself. Only after that does it raise
        /// KeyBindings, Menu and "IsSelected", so the view rebuilds its input bindings and the
        /// context menu is reread.
        /// </summary>
        private void OnMultipleSelectionServicePropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");

            if (e.PropertyName == "SelectedItems" && BookmarkRoot != null && BookmarkRoot.MultipleSelectionService != null)
            {
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().Publish((from s in BookmarkRoot.MultipleSelectionService.SelectedItems.Cast<IBookmarkViewModel>() select (PDFElement)s.Element).ToList());
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IBookmarkViewModel>>>().Publish(BookmarkRoot.MultipleSelectionService.SelectedItems);

                RaisePropertyChanged(() => KeyBindings);
                RaisePropertyChanged(() => Menu);
                RaisePropertyChanged("IsSelected");
            }

            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");

        }
        #endregion

        #region Properties

        public System.Collections.ObjectModel.ObservableCollection<IBookmarkViewModel> BookmarkChildren { get; private set; }

        /// <summary>
        /// Last entry of SelectedItems; null when nothing is selected or no root exists.
        /// </summary>
        public IBookmarkViewModel CurrentSelected
        {
            get
            {
                if (BookmarkRoot != null && BookmarkRoot.MultipleSelectionService != null)
                    return BookmarkRoot.MultipleSelectionService.SelectedItems.LastOrDefault();
                return null;
            }


        }

        #endregion
        /// <summary>
        /// Acts only for "BookmarkRegion" and relies on a BookmarksView having been constructed so
        /// that GetInstance is set.
        /// </summary>
        public void FocusOnTextControl(string regionName)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "FocusOnTextControl", "Begin");
            if (regionName == "BookmarkRegion")
                BookmarksView.GetInstance.FocusOnControl();
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "FocusOnTextControl", "Finish");
        }

        /// <summary>
        /// Dictionary keys are ignored. A value counts only if its first element is of Bookmark
        /// type. That element is dropped, and the rest are matched by ID level by level from the
        /// root. Example: [B, A, C] with B a bookmark drops B, expands the root, finds A among the
        /// root's children, expands A, finds C among A's children and selects C. The walk empties
        /// the published lists. If a lookup fails, result becomes null and nothing is selected for
        /// that entry.
        /// </summary>
        private void OnValidate(Dictionary<CyviDor.Model.IModelElement, List<CyviDor.Model.IModelElement>> modelElementsLst)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "OnValidate", "Begin");

            // An open undo batch is closed first so its pending changes are committed as one
            // change set before the selection moves.
            if (_document != null && UndoService.Current[_document].IsInBatch)
            {
                UndoService.Current[_document].EndChangeSetBatch();
            }

            bool isFirst = true;
            foreach (KeyValuePair<CyviDor.Model.IModelElement, List<CyviDor.Model.IModelElement>> item in modelElementsLst)
            {
                CyviDor.Model.IModelElement modelElement = item.Value.FirstOrDefault();
                if (modelElement != null && modelElement.GetElementType() == CyviDor.Model.ElementType.Bookmark)
                {
                    // Runs once per event, for the first bookmark path only: it announces a
                    // bookmark selection and the region, then clears the old selection, so several
                    // paths in one event build a single combined selection.
                    if (isFirst)
                    {
                        DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<SelectionType>>().Publish(SelectionType.BookMarksSelection);
                        DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<object>>().Publish("BookmarkRegion");
                        BookmarkRoot.MultipleSelectionService.Clear();
                        isFirst = false;
                    }

                    item.Value.Remove(modelElement);

                    IBookmarkViewModel result = BookmarkRoot;

                    while (item.Value.Count > 0 && result != null)
                    {
                        // Each node is expanded before its child is looked up, so the selected
                        // target ends up visible.
                        result.IsExpanded = true;
                        result = GetStructureViewUsingModelElement(item.Value.First(), result);
                        item.Value.RemoveAt(0);
                    }
                    if (result != null)
                        result.IsSelected = true;
                }
            }

            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "OnValidate", "Finish");
        }

        /// <summary>
        /// Searches one level only: returns the child whose Element.ID equals element.GetID(), or
        /// null when none matches.
        /// </summary>
        private IBookmarkViewModel GetStructureViewUsingModelElement(CyviDor.Model.IModelElement element, IBookmarkViewModel parent)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "GetStructureViewUsingModelElement", "Begin");
            IBookmarkViewModel ret = parent.Children.Where(c => c.Element.ID == element.GetID()).FirstOrDefault();
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "GetStructureViewUsingModelElement", "Finish");
            return ret;
        }

        #region IFocus Implementation

        private bool _isFocused;
        public bool IsFocused
        {
            get
            {
                return _isFocused;
            }
            set
            {
                _isFocused = value;
                RaisePropertyChanged(() => IsFocused);
            }
        }
        #endregion

        #region Menu Related Stuff

        /// <summary>
        /// An empty selection gives an empty list. If every selected item has the same type, the
        /// first item's MenuOptions are used as they are. Otherwise each option whose Text is
        /// missing from any selected item's MenuOptions is removed from the list obtained from the
        /// first item. Example: Rename, Delete, Add against Rename, Delete leaves Rename, Delete.
        /// </summary>
        private List<Operation> CurrentSelectionOperations
        {
            get
            {
                List<Operation> listOfOperation = new List<Operation>();
                List<IBookmarkViewModel> selecteItems = BookmarkRoot.MultipleSelectionService.SelectedItems;
                if (selecteItems.Count > 0)
                {
                    IBookmarkViewModel view = selecteItems.FirstOrDefault();

                    List<Operation> lstMenuOption = view.MenuOptions;

                    if (!selecteItems.TrueForAll(t => t.GetType() == view.GetType()))
                    {
                        selecteItems.ForEach(v =>
                        {
                            lstMenuOption.ToList().ForEach(o =>
                            {
                                if (v.MenuOptions.Where(oo => oo.Text == o.Text).Count() == 0)
                                    lstMenuOption.Remove(o);
                            });
                        });
                    }

                    listOfOperation = lstMenuOption;

                }
                return listOfOperation;
            }
        }

        /// <summary>
        /// Collects shortcuts only from leaf operations, through GetOperationNestedKeyBindings, and
        /// flattens them into one list for the view's InputBindings.
        /// </summary>
        public IList<KeyBinding> KeyBindings
        {
            get
            {
                List<KeyBinding> keyBindings = new List<KeyBinding>();
                foreach (Operation item in CurrentSelectionOperations)
                {
                    IList<KeyBinding> lstKeyBindings = GetOperationNestedKeyBindings(item);
                    if (lstKeyBindings != null && lstKeyBindings.Count > 0)
                    {
                        keyBindings.AddRange(lstKeyBindings);
                    }
                }
                return keyBindings;
            }

        }

        /// <summary>
        /// Recursive: an operation with children contributes only its descendants' bindings and its
        /// own OperationKeyBinding is ignored, while a leaf contributes its binding when that is
        /// not null.
        /// </summary>
        private List<KeyBinding> GetOperationNestedKeyBindings(Operation item)
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "GetOperationNestedKeyBindings", "Begin");
            List<KeyBinding> keyBindings = new List<KeyBinding>();

            if (item.Children != null && item.Children.Count > 0)
            {
                foreach (Operation childItem in item.Children)
                {
                    IList<KeyBinding> lstKeyBindings = GetOperationNestedKeyBindings(childItem);
                    if (lstKeyBindings != null && lstKeyBindings.Count > 0)
                    {
                        keyBindings.AddRange(lstKeyBindings);
                    }
                }
            }

            else
            {
                KeyBinding keyBinding = item.OperationKeyBinding;
                if (keyBinding != null)
                {
                    keyBindings.Add(keyBinding);
                }
            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "GetOperationNestedKeyBindings", "Finish");
            return keyBindings;
        }

        /// <summary>
        /// Rebuilt on every read, with one top-level item per operation; it returns null rather
        /// than an empty menu when the selection offers no operations.
        /// </summary>
        public ContextMenu Menu
        {
            get
            {
                ContextMenu cm = null;
                List<Operation> opsList = GetCurrentSelectionOperations();

                if (opsList.Count > 0)
                {
                    cm = new ContextMenu();
                    foreach (Operation item in opsList)
                    {
                        KeyValuePair<MenuItem, KeyBinding> mi = GetMenuItem(item);
                        cm.Items.Add(mi.Key);
                    }
                }
                return cm;
            }
        }
        /// <summary>
        /// Computes the same result as CurrentSelectionOperations, with logging added; Menu uses
        /// this one.
        /// </summary>
        private List<Operation> GetCurrentSelectionOperations()
        {
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "GetCurrentSelectionOperations", "Begin");
            List<Operation> listOfOperation = new List<Operation>();
            List<IBookmarkViewModel> selecteItems = BookmarkRoot.MultipleSelectionService.SelectedItems;
            if (selecteItems.Count > 0)
            {
                IBookmarkViewModel view = selecteItems.FirstOrDefault();

                List<Operation> lstMenuOption = view.MenuOptions;

                if (!selecteItems.TrueForAll(t => t.GetType() == view.GetType()))
                {
                    selecteItems.ForEach(v =>
                    {
                        lstMenuOption.ToList().ForEach(o =>
                        {
                            if (v.MenuOptions.Where(oo => oo.Text == o.Text).Count() == 0)
                                lstMenuOption.Remove(o);
                        });
                    });
                }

                listOfOperation = lstMenuOption;

            }
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "GetCurrentSelectionOperations", "Finish");
            return listOfOperation;
        }

        /// <summary>
        /// Builds the item recursively and returns it paired with the operation's KeyBinding, which
        /// is null when Key is None. Only leaves receive Command and CommandParameter; items with
        /// children just open a submenu.
        /// </summary>
        private KeyValuePair<MenuItem, KeyBinding> GetMenuItem(Operation item)
        {

            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "GetMenuItem", "Begin");
            MenuItem returnMenu = new MenuItem();
            if (item.Children == null || item.Children.Count == 0)
            {
                returnMenu.Command = item.Command;
                returnMenu.CommandParameter = item.CommandParameter;
            }
            returnMenu.Header = item.Text;
            KeyBinding keyBinding = null;
            // With modifiers, the gesture text comes from KeyGestureConverter with "+Oem" replaced
            // by "+", for example "Ctrl+OemPlus" becomes "Ctrl+Plus". Without modifiers it is the
            // key name alone.
            if (item.Key != Key.None)
            {
                keyBinding = item.OperationKeyBinding;
                if (item.Modifiers != ModifierKeys.None)
                {
                    KeyGestureConverter KGC = new KeyGestureConverter();
                    returnMenu.InputGestureText = KGC.ConvertToString(keyBinding.Gesture);
                    if (returnMenu.InputGestureText.Contains("+Oem"))
                        returnMenu.InputGestureText = returnMenu.InputGestureText.Replace("+Oem", "+");
                }
                else
                {
                    returnMenu.InputGestureText = keyBinding.Key.ToString();
                }
            }
            // Each child item is attached, and a child that has a Key also has its binding
            // registered on this parent item's InputBindings.
            if (item.Children != null && item.Children.Count > 0)
            {
                foreach (Operation childItem in item.Children)
                {
                    KeyValuePair<MenuItem, KeyBinding> mi = GetMenuItem(childItem);
                    returnMenu.Items.Add(mi.Key);
                    if (childItem.Key != Key.None)
                    {
                        returnMenu.InputBindings.Add(mi.Value);
                    }
                }
            }


            // A null IsChecked leaves the menu item's checked state at its default.
            if (item.IsChecked.HasValue)
                returnMenu.IsChecked = item.IsChecked.Value;
            KeyValuePair<MenuItem, KeyBinding> ret = new KeyValuePair<MenuItem, KeyBinding>(returnMenu, keyBinding);
            ActionLogger.GetInstance.Log("Bookmarks", "BookmarksViewModel", "GetMenuItem", "Finish");
            return ret;
        }

        /// <summary>
        /// The finalizer drops the references to the children collection and the root.
        /// </summary>
        ~BookmarksViewModel()
        {
            BookmarkChildren = null;
            _BookmarkRoot = null;

        }
        #endregion
    }
}
