/*
 * Drives a find-and-replace panel over the tag tree of the current PDF document. It holds the
 * search text and options in a FindAndReplaceCriteria and hands them to a FindAndReplaceManager
 * for find-next, find-all, replace and replace-all, then moves the tree selection onto the
 * matches. Font filters come from the document's fonts as lookups from a style, name, size, colour
 * or subtype to font IDs; choices in one category narrow what the others offer, and ResetSearch
 * turns the choices into the manager's FontsID list. Changes to the search text and most options
 * set _resetSearch, and the next command calls ResetSearch before it searches. Find-all runs on a
 * worker task while the document is flagged busy, and replacements are recorded in undo batches
 * rooted at the current document.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Threading;
using System.Windows.Threading;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using System.Windows.Input;
using System.Windows.Controls;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Structure
{    
    /// <summary>
    /// Exported through MEF as its own type. The parameterless importing constructor takes
    /// everything else from the static DocumentFactory and TagsRootViewModel.CurrentTagRoot. When
    /// no tree exists at that moment, the manager is never created and the command methods do
    /// nothing.
    /// </summary>
    [Export(typeof(FindReplaceViewModel))]
    public class FindReplaceViewModel : NotificationObject, ISupportsUndo, IFocused
    {
        /// <summary>
        /// Summary shown for find-all results, formatted from Messages.QueryResult with the number
        /// of results and the number of selected tags. It is cleared when the result list is
        /// hidden.
        /// </summary>
        public string QueryResult
        {
            get => this._queryResult;
            set
            {
                this._queryResult = value;
                RaisePropertyChanged(() => QueryResult);
            }
        }

        /// <summary>
        /// Tag tree captured once at construction. Most methods use this copy, while
        /// SelelctedStructures, OnRemoveElements and MenuOptions read
        /// TagsRootViewModel.CurrentTagRoot afresh each time.
        /// </summary>
        private TagsRootViewModel _tagsRoot;
        /// <summary>
        /// Does the actual searching and replacing. It stays null when there was no tag tree at
        /// construction, and FindAll, FindNext, Replace and ReplaceAll each check it before doing
        /// anything.
        /// </summary>
        public FindAndReplaceManager _findAndReplaceManager { get; set; }

        /// <summary>
        /// Full font lookups built by initializeFont. Each key (a subtype, style, name, size or
        /// colour) maps to a List&lt;int&gt; of the IDs of the document fonts that have it. They
        /// stay null while the document has no fonts, and initializeSourceItem copies them into the
        /// bound lists Subtypes, Styles, FontsName, Sizes and Colors.
        /// </summary>
        private Dictionary<string, object>  _dicSubtype;
        private Dictionary<string, object> _dicStyle;
        private Dictionary<string, object> _dicFont;
        /// <summary>
        /// Keyed by the size cast to int; initializeSourceItem turns these keys into strings for
        /// Sizes.
        /// </summary>
        private Dictionary<int, object> _dicSize;
        private Dictionary<string, object> _dicColor;

        /// <summary>
        /// Set when the search text or a relevant option changes. While it is set, FindAll,
        /// FindNext, Replace and ReplaceAll call ResetSearch first, and ResetSearch clears it.
        /// </summary>
        private bool _resetSearch;
        public string _queryResult;

        private bool _advancedSearchExpanded;

        [ImportingConstructor]
        public FindReplaceViewModel()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FindReplaceViewModel", "Begin");
            // All subscriptions below go through this aggregator, so construction stops here with
            // an exception rather than part-way through the wiring.
            if (DocumentFactory.TheEventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            // A view model created before a tree exists keeps a null root here and never gets a
            // manager.
            _tagsRoot = TagsRootViewModel.CurrentTagRoot;
            SearchCriteria = new FindAndReplaceCriteria();

            // All four search and replace commands share CanFind, so they depend on non-blank
            // search text and an idle document. The TextToFind setter raises CanExecuteChanged on
            // each of them.
            FindNextCommand = new DelegateCommand(FindNext, CanFind);
            FindAllCommand = new DelegateCommand(FindAll, CanFind);
            ReplaceCommand = new DelegateCommand(Replace, CanFind);
            ReplaceAllCommand = new DelegateCommand(ReplaceAll, CanFind);
            CancelSearch = new DelegateCommand(Cancel);
            // A double-clicked result is selected in the tag tree. With no result under the click
            // there is nothing to select.
            SelectedElementsCommand = new DelegateCommand<IStructureViewModel>(v => SelelctedStructures(new List<IStructureViewModel> { v }), v => v != null);
                        
            // Restores every option to its default; it can always execute.
            ResetValuesCommand = new DelegateCommand(ResetValues, () => { return true; });
            
            if (_tagsRoot != null)
            {
                // The manager is bound to this tree for the life of the view model.
                _findAndReplaceManager = new FindAndReplaceManager(_tagsRoot);
            }

            //subscribe event to set focus on control.
            DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl, false);

            // A published FindAndReplaceCriteria asks for the search text to be prefilled from the
            // current tree selection. As with the other subscriptions here, the false argument
            // keeps only a weak reference, so the aggregator alone does not keep this view model
            // alive.
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<FindAndReplaceCriteria>>().Subscribe(SearchFromSelection, false);

            //This ensures that as AllSearchElements are deleted, they will be removed from the viewmodel
            DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>()
                .Subscribe(OnRemoveElements, false);

            // This ensures that the list is updated when the user selects multiple Tags from the Structure tree view
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>()
                .Subscribe(OnSelectTags, false);

            this.NotificationRequest = new InteractionRequest<Notification>();

            _selectedTags.CollectionChanged -= (sender, e) => { UpdateSelectedElements(); };
            _selectedTags.CollectionChanged += (sender, e) => { UpdateSelectedElements(); };

            // initializeFont must run before initializeSourceItem, because the latter copies the
            // lookups the former builds. Without a document both steps leave the font lists null.
            initializeFont(DocumentFactory.GetDocument());
            initializeSourceItem();

            // The view model's own notifications also go to the filter handler, so assigning
            // SelectedStyle, SelectedFontName and the other Selected properties narrows the
            // remaining font lists. Removing the handler before adding it keeps it attached at
            // most once.
            this.PropertyChanged -= OnSearchCriteriaFontChanged;
            this.PropertyChanged += OnSearchCriteriaFontChanged;

            // These setters run before the SearchCriteria handlers below are attached. Enabled and
            // MatchCaseEnabled change from false to true and so force WholeWord and CaseSensitive
            // off. Any notification SearchCriteria raises for those forced values is therefore not
            // handled.
            ShowAll = false;
            Enabled = true;
            MatchCaseEnabled = true;
            EnableSearch = true;

            // Font toggles and criteria options such as WholeWord or SearchUp are routed to the
            // same handler, which decides by property name what to do.
            SearchCriteria.Font.PropertyChanged -= OnSearchCriteriaFontChanged;
            SearchCriteria.Font.PropertyChanged += OnSearchCriteriaFontChanged;
            SearchCriteria.PropertyChanged -= OnSearchCriteriaFontChanged;
            SearchCriteria.PropertyChanged += OnSearchCriteriaFontChanged;

            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FindReplaceViewModel", "Finish");
        }

        /// <summary>
        /// Handles the focus event. Only the region name FindReplaceRegion moves focus into the
        /// dialog; other regions are ignored.
        /// </summary>
        public void FocusOnTextControl(string regionName)
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FocusOnTextControl", "Begin");
            if (regionName == "FindReplaceRegion")
            {
                FindReplaceDialog.GetInstance.FocusOnControl();
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FocusOnTextControl", "Finish");
        }

        /// <summary>
        /// Tags listed as selected. Each change to the collection reruns UpdateSelectedElements to
        /// refresh the summary.
        /// </summary>
        private ObservableCollection<IStructureViewModel> _selectedTags = new ObservableCollection<IStructureViewModel>();

        public ObservableCollection<IStructureViewModel> SelectedTags
        {
            get => _selectedTags;
        }

        /// <summary>
        /// Count of SelectedTags when the summary was last written. UpdateSelectedElements compares
        /// against it so that repeated notices at the same count do not rewrite QueryResult.
        /// </summary>
        private int _counter;
        private void UpdateSelectedElements()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "UpdateSelectedElements", "Begin");
            // The two comparisons amount to "the count changed". For example, going from 2 to 3
            // selected tags rewrites the summary and stores 3, and a later notice at 3 leaves it
            // alone. It reads AllSearchElements.Count, so a result list is expected to exist.
            if (_counter < _selectedTags.Count || _counter > _selectedTags.Count)
            {
                this.QueryResult = string.Format(Messages.QueryResult, this.AllSearchElements.Count, _selectedTags.Count);                
                _counter = _selectedTags.Count;
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "UpdateSelectedElements", "Finish");
        }

        /// <summary>
        /// Reacts to option changes by name. Any name in the first test marks the search for reset.
        /// Font toggles and the Selected font choices also rebuild the candidate font lists and
        /// narrow them to the fonts matching the current choices. Because prefixes are tested, any
        /// name starting with Search or Selected also marks a reset, including the plain "Selected"
        /// raised by OnRemoveElements.
        /// </summary>
        private void OnSearchCriteriaFontChanged(object sender, PropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "OnSearchCriteriaFontChanged", "Begin");
            if (e.PropertyName.StartsWith("FilterByWildcards") || e.PropertyName.StartsWith("Search") || e.PropertyName.StartsWith("MatchOnlySingleTag") || e.PropertyName.StartsWith("Selected") || e.PropertyName == "WholeWord" ||
                e.PropertyName == "Style" || e.PropertyName == "Size" || e.PropertyName == "Name" || e.PropertyName == "Subtype" || e.PropertyName == "Color" ||
                e.PropertyName == "SearchUp" || e.PropertyName == "IgnoreAlternateText")
            {

                if ((e.PropertyName == "Style" || e.PropertyName == "Size" || e.PropertyName == "Name" || e.PropertyName == "Subtype" || e.PropertyName == "Color" ||
                    e.PropertyName == "SelectedStyle" || e.PropertyName == "SelectedFontName" || e.PropertyName == "SelectedSize" || e.PropertyName == "SelectedSubtype" || e.PropertyName == "SelectedColor"))
                {
                    // Categories with no selection start again from their full lists, so an
                    // earlier narrowing is undone before the new one is applied.
                    initializeSourceItem();

                    // IDs gathers the font IDs allowed by the active choices. In each category
                    // after style, the first selected key narrows what came before by intersection
                    // (when anything came before), and further keys widen it by union.
                    Dictionary<string, object> temps = new Dictionary<string, object>();
                    List<int> IDs = new List<int>();
                    // Style choices only add: with Bold {1,2} and Italic {2,5} selected, IDs
                    // becomes {1,2,5}.
                    if (SearchCriteria.Font.Style)
                    {
                        if (SelectedStyle != null && SelectedStyle.Count > 0)
                        {
                            foreach (var dic in SelectedStyle)
                                IDs = IDs.Union(dic.Value as List<int>).ToList();
                        }
                    }
                    if (SearchCriteria.Font.Name)
                    {
                        if (SelectedFontName != null && SelectedFontName.Count > 0)
                        {

                            foreach (var dic in SelectedFontName)
                            {
                                // Example: IDs {1,2,5} and selected names Arial {2,3} then Times
                                // {5,7}. Arial intersects to {2}, and Times unions to {2,5,7}.
                                // With IDs still empty, the first key unions instead, because
                                // intersecting with nothing would always leave nothing.
                                if (dic.Key == SelectedFontName.FirstOrDefault().Key && IDs.Count > 0)
                                    IDs = IDs.Intersect(dic.Value as List<int>).ToList();
                                else
                                    IDs = IDs.Union(dic.Value as List<int>).ToList();
                            }
                        }
                    }
                    if (SearchCriteria.Font.Size)
                    {
                        if (SelectedSize != null && SelectedSize.Count > 0)
                        {
                            foreach (var dic in SelectedSize)
                            {
                                if (dic.Key == SelectedSize.FirstOrDefault().Key && IDs.Count > 0)
                                    IDs = IDs.Intersect(dic.Value as List<int>).ToList();
                                else
                                    IDs = IDs.Union(dic.Value as List<int>).ToList();
                            }
                        }
                    }
                    if (SearchCriteria.Font.Subtype)
                    {
                        if (SelectedSubtype != null && SelectedSubtype.Count > 0)
                        {
                            foreach (var dic in SelectedSubtype)
                            {
                                if (dic.Key == SelectedSubtype.FirstOrDefault().Key && IDs.Count > 0)
                                    IDs = IDs.Intersect(dic.Value as List<int>).ToList();
                                else
                                    IDs = IDs.Union(dic.Value as List<int>).ToList();
                            }
                        }
                    }
                    if (SearchCriteria.Font.Color)
                    {
                        if (SelectedColor != null && SelectedColor.Count > 0)
                        {
                            foreach (var dic in SelectedColor)
                            {
                                if (dic.Key == SelectedColor.FirstOrDefault().Key && IDs.Count > 0)
                                    IDs = IDs.Intersect(dic.Value as List<int>).ToList();
                                else
                                    IDs = IDs.Union(dic.Value as List<int>).ToList();
                            }
                        }
                    }
                    // The IDs go in under an empty key because FilterBySelection reads only the
                    // values. With no IDs nothing is added, and FilterBySelection leaves the lists
                    // as initializeSourceItem rebuilt them.
                    if (IDs != null && IDs.Count > 0)
                        temps.Add("", IDs);

                    FilterBySelection(temps);
                }

                // Set for every matched name, font-related or not, so the next command rebuilds
                // FontsID and resets the manager's search.
                this._resetSearch = true;
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "OnSearchCriteriaFontChanged", "Finish");
        }

        /// <summary>
        /// Keeps the find-all list in step with deletions in the tree. A non-null element is one
        /// deletion: it is removed from the results and its old index is kept. A null element ends
        /// the deletions: the tree selection is cleared and the result now at the kept index is
        /// selected, so the user lands on the next match.
        /// </summary>
        public void OnRemoveElements(IStructureViewModel result)
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "OnRemoveElements", "Begin");
            // Any call drops parent-child selection mode. SelectionMode is raised at the end
            // whichever branch runs.
            SelectionMode = Messages.DefaultSelection;
            if (this.AllSearchElements != null && this.AllSearchElements.Count > 0)
            {
                if (result != null)
                {
                    StopHighlight = true;
                    // The static counter isInitialization is raised around the removal and lowered
                    // after it, just as StopHighlight is set and cleared. Incrementing rather than
                    // assigning leaves other holders of the counter undisturbed.
                    StructureElementAbstractViewModel.isInitialization = StructureElementAbstractViewModel.isInitialization + 1;
                    // The index is read before Remove, because afterwards the element is gone. An
                    // element not in the list gives -1 and leaves nothing to select later.
                    int tempIndexOfRemoveElement = AllSearchElements.IndexOf(result);
                    if (this.AllSearchElements.Remove(result))
                    {
                        this._lastIndexOfRemoveElement = tempIndexOfRemoveElement;
                    }
                    else
                    {
                        this._lastIndexOfRemoveElement = -1;
                    }

                    // The summary is rewritten with the smaller result count.
                    QueryResult = string.Format(Messages.QueryResult, AllSearchElements.Count, _selectedTags.Count);
                    StructureElementAbstractViewModel.isInitialization = StructureElementAbstractViewModel.isInitialization - 1;
                    StopHighlight = false;
                }
                else if (this._lastIndexOfRemoveElement > -1)
                {
                    if (TagsRootViewModel.CurrentTagRoot != null)
                    {
                        // The tree's selected nodes and SelectedTags are emptied so that only the
                        // following result ends up selected.
                        TagsRootViewModel.CurrentTagRoot.EndBatchAndClearSelectedNodes(true);
                        SelectedTags.Clear();
                    }

                    if (this.AllSearchElements.Count > 0)
                    {
                        // Picks the element that moved into the deleted slot, or the last one when
                        // the slot is now past the end. Example: removing index 4 from five
                        // results leaves four, 4 is not below the count, so index 3 is chosen;
                        // removing index 1 selects the result that was at index 2.
                        IStructureViewModel nextAfterDeleteElement = this.AllSearchElements[this.AllSearchElements.Count > this._lastIndexOfRemoveElement ? this._lastIndexOfRemoveElement : this.AllSearchElements.Count - 1];
                        {
                            if (nextAfterDeleteElement != null)
                            {
                                nextAfterDeleteElement.IsSelected = true;
                                 // The name starts with "Selected", so OnSearchCriteriaFontChanged
                                 // marks the search for reset.
                                 RaisePropertyChanged("Selected");
                            }
                        }                        
                    }
                    // Cleared so that a second null notice selects nothing.
                    this._lastIndexOfRemoveElement = -1;
                }
            }
            RaisePropertyChanged(() => this.SelectionMode);
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "OnRemoveElements", "Finish");
        }

        public DelegateCommand<IStructureViewModel> SelectedElementsCommand { get; private set; }

        /// <summary>
        /// Results of the last find-all, ordered by tree path. It is null before the first find-all
        /// and after ShowAllSearchElements is switched off.
        /// </summary>
        public ObservableCollection<IStructureViewModel> AllSearchElements { get; private set; }

        private bool _showAllSearchElements;
        public bool ShowAllSearchElements
        {
            get => this._showAllSearchElements;
            set
            {
                if (value != _showAllSearchElements)
                {
                    this._showAllSearchElements = value;
                    // Switching off drops the results and the summary; switching on leaves
                    // AllSearchElements for FindAll to fill. Every search command switches it off
                    // first, so an earlier list does not stay visible beside a new search.
                    if (!value)
                    {
                        this.QueryResult = string.Empty;
                        StopHighlight = true; 
                        this.AllSearchElements = null;
                    }
                    StopHighlight = false;
                    RaisePropertyChanged(() => this.ShowAllSearchElements);
                }
            }
        }

        /// <summary>
        /// Responds to tree selection. With tags selected while results are listed, the key
        /// bindings are raised and the cached context menus are dropped so they are rebuilt for the
        /// new selection. Otherwise the selection mode falls back to default and UnSelected is
        /// raised.
        /// </summary>
        public void OnSelectTags(List<IStructureViewModel> tags)
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "OnSelectTags", "Begin");
            if (tags != null && tags.Count > 0 && this.AllSearchElements != null && this.AllSearchElements.Count > 0)
            {
                StopHighlight = false;
                RaisePropertyChanged("TagSelected");
                RaisePropertyChanged(() => this.KeyBindings);
                _contextMenuDefault = null;
                _contextMenuParentChild = null;
                RaisePropertyChanged(() => MenuOptions);
            }
            else
            {
                StopHighlight = false;
                SelectionMode = Messages.DefaultSelection;
                RaisePropertyChanged("UnSelected");
                RaisePropertyChanged(() => this.SelectionMode);
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "OnSelectTags", "Finish");
        }

        /// <summary>
        /// Selects the given results in the tree in parent-child mode; SelectedElementsCommand
        /// calls it with one double-clicked result. Nothing happens while the tree is in a batch.
        /// Elements are marked selected with IsUserSelected false, and a single
        /// RaiseSelectionChanged on the root announces the whole change.
        /// </summary>
        public void SelelctedStructures(List<IStructureViewModel> lst)
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "SelelctedStructures", "Begin");
            if (TagsRootViewModel.CurrentTagRoot != null && !TagsRootViewModel.CurrentTagRoot.IsInBatch)
            {
                TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.IsParentChildSeletionMode = true;

                lst.ForEach(v =>
                {
                    v.IsUserSelected = false;
                    v.IsSelected = true;
                });
                SelectionMode = Messages.ParentChildSelection;
                TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(true, true, false);
                RaisePropertyChanged(() => this.SelectionMode);
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "SelelctedStructures", "Finish");

        }
        /// <summary>
        /// Holds Messages.DefaultSelection or Messages.ParentChildSelection. It is a plain
        /// property, so callers raise its change themselves, and MenuOptions picks its cached menu
        /// by it.
        /// </summary>
        public string SelectionMode { get; set; }

        /// <summary>
        /// Operations for the current tree selection, or an empty list when there is no tree.
        /// </summary>
        private List<Operation> CurrentSelectionOperations
        {
            get
            {
                List<Operation> ops = new List<Operation>();
                if (TagsRootViewModel.CurrentTagRoot != null)
                    ops = TagsRootViewModel.CurrentTagRoot.CurrentSelectionOperations;
                return ops;
            }
        }

        /// <summary>
        /// Rebuilt on every read: the leaf key bindings of all operations for the current
        /// selection, flattened into one list.
        /// </summary>
        public IList<KeyBinding> KeyBindings
        {
            get
            {
                List<KeyBinding> keys = new List<KeyBinding>();
                foreach (Operation item in this.CurrentSelectionOperations)
                {
                    IList<KeyBinding> opKeys = GetOperationNestedKeyBindings(item);
                    if (opKeys != null && opKeys.Count > 0)
                    {
                        keys.AddRange(opKeys);
                    }
                }
                return keys;
            }
        }

        /// <summary>
        /// Walks an operation tree depth first. An operation with children contributes only its
        /// descendants' bindings, and a leaf contributes its own binding when it has one. A leaf
        /// whose parameter text contains "sibling" gets a second binding on the numeric keypad: Add
        /// for CreateTagAfterAsSibling and Subtract for any other such operation, so either key
        /// runs the same command.
        /// </summary>
        private List<KeyBinding> GetOperationNestedKeyBindings(Operation item)
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "GetOperationNestedKeyBindings", "Begin");
            List<KeyBinding> allKeys = new List<KeyBinding>();
            if (item.Children != null && item.Children.Count > 0)
            {
                foreach (Operation op in item.Children)
                {
                    IList<KeyBinding> opKeys = GetOperationNestedKeyBindings(op);
                    if (opKeys != null && opKeys.Count > 0)
                    {
                        allKeys.AddRange(opKeys);
                    }
                }
            }
            else
            {
                KeyBinding KeyBindingItem = item.OperationKeyBinding;
                if (KeyBindingItem != null)
                {
                    allKeys.Add(KeyBindingItem);
                    // The extra key is decided by the Text of the Operation stored as the
                    // binding's command parameter.
                    if (KeyBindingItem.CommandParameter is Operation && ((Operation)KeyBindingItem.CommandParameter).Text.Contains("sibling"))
                    {
                        // The clone carries the original's command and parameter; only its key is
                        // changed, and the first binding is left as it was.
                        KeyBinding secondKeyBinding = KeyBindingItem.Clone() as KeyBinding;
                        secondKeyBinding.Key = ((Operation)KeyBindingItem.CommandParameter).Text == Operations.CreateTagAfterAsSibling ? Key.Add : Key.Subtract;// this key numeric.
                        allKeys.Add(secondKeyBinding);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "GetOperationNestedKeyBindings", "Finish");
            return allKeys;
        }


        /// <summary>
        /// Context menus cached per selection mode. OnSelectTags and ResetSearch clear them so they
        /// are rebuilt for a new selection.
        /// </summary>
        private ContextMenu _contextMenuDefault;
        private ContextMenu _contextMenuParentChild;
        public virtual ContextMenu MenuOptions
        {
            get
            {
                if (TagsRootViewModel.CurrentTagRoot == null)
                    return null;

                ContextMenu contextMenu = null;
                // Returns null when there is no tree or when the selection offers no operations.
                // The caches are reused only once both modes have a menu. Until then, each read
                // builds a fresh menu for the current mode and stores it in that mode's slot if
                // the slot is empty.
                if (_contextMenuDefault == null || _contextMenuParentChild == null)
                {
                    List<Operation> menuOption = GetCurrentSelectionOperations();

                    if (menuOption.Count > 0)
                    {
                        contextMenu = new ContextMenu();
                        foreach (Operation item in menuOption)
                        {
                            KeyValuePair<MenuItem, KeyBinding> kvp = GetMenuItem(item);
                            contextMenu.Items.Add(kvp.Key);
                            // Only operations with a key add a binding to the menu; for the others
                            // the pair holds a null binding.
                            if (item.Key != Key.None)
                            {
                                contextMenu.InputBindings.Add(kvp.Value);
                            }
                        }

                        if (this.SelectionMode == Messages.ParentChildSelection && _contextMenuParentChild == null)
                        {
                            _contextMenuParentChild = contextMenu;
                        }

                        if (this.SelectionMode == Messages.DefaultSelection && _contextMenuDefault == null)
                        {
                            _contextMenuDefault = contextMenu;
                        }
                    }
                }
                else
                {
                    contextMenu = this.SelectionMode == Messages.ParentChildSelection ? _contextMenuParentChild : _contextMenuDefault;
                }

                return contextMenu;
            }
        }

        /// <summary>
        /// Starts from the first selected element's operations. When the selection mixes element
        /// types, an operation is kept only if every selected element offers one with the same
        /// text, so the menu shows only what applies to all of them. In parent-child mode, merge,
        /// highlight, cut, copy, paste and both level-up operations are removed. It needs a
        /// non-null CurrentTagRoot, which MenuOptions checks before calling it.
        /// </summary>
        private List<Operation> GetCurrentSelectionOperations()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "GetCurrentSelectionOperations", "Begin");
            List<Operation> menuOption = new List<Operation>();
            List<IStructureViewModel> tags = TagsRootViewModel.CurrentTagRoot.MultipleSelectionService.SelectedItems;
            if (tags != null && tags.Count > 0)
            {
                IStructureViewModel view = tags.FirstOrDefault();
                // ToList makes a new list, so removals below change only this menu and not the
                // element's own options.
                List<Operation> lstMenuOption = view.MenuOptions.ToList();
                if (!tags.TrueForAll(t => t.GetType() == view.GetType()))
                {
                    tags.ForEach(v =>
                    {
                        // The inner loop walks a snapshot of the list, so removing from
                        // lstMenuOption during it does not disturb the enumeration.
                        lstMenuOption.ToList().ForEach(o =>
                        {
                            if (v.MenuOptions.Where(oo => oo.Text == o.Text).Count() <= 0)
                            {
                                lstMenuOption.Remove(o);
                            }
                        });
                    });
                }

                if (SelectionMode == Messages.ParentChildSelection)
                {
                    // Each of these lookups removes the first operation with that text, if there
                    // is one.
                    Operation mergeOption = lstMenuOption.Where(oo => oo.Text == Operations.MergeTag).FirstOrDefault();
                    if (mergeOption != null)
                    {
                        lstMenuOption.Remove(mergeOption);
                    }
                    Operation highLightContentOption = lstMenuOption.Where(oo => oo.Text == Operations.HighlightContent).FirstOrDefault();
                    if (highLightContentOption != null)
                    {
                        lstMenuOption.Remove(highLightContentOption);
                    }
                    Operation cutOption = lstMenuOption.Where(oo => oo.Text == Operations.Cut).FirstOrDefault();
                    if (cutOption != null)
                    {
                        lstMenuOption.Remove(cutOption);
                    }
                    Operation copyOption = lstMenuOption.Where(oo => oo.Text == Operations.Copy).FirstOrDefault();
                    if (copyOption != null)
                    {
                        lstMenuOption.Remove(copyOption);
                    }
                    Operation pasteOption = lstMenuOption.Where(oo => oo.Text == Operations.Paste).FirstOrDefault();
                    if (pasteOption != null)
                    {
                        lstMenuOption.Remove(pasteOption);
                    }

                    Operation levelUpOption = lstMenuOption.Where(oo => oo.Text == Operations.LevelUp).FirstOrDefault();
                    if (levelUpOption != null)
                    {
                        lstMenuOption.Remove(levelUpOption);
                    }
                    Operation levelUpChildrenOption = lstMenuOption.Where(oo => oo.Text == Operations.LevelUpChildren).FirstOrDefault();
                    if (levelUpChildrenOption != null)
                    {
                        lstMenuOption.Remove(levelUpChildrenOption);
                    }
                }
                menuOption = lstMenuOption;
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "GetCurrentSelectionOperations", "Finish");
            return menuOption;
        }

        /// <summary>
        /// Builds a menu item for an operation and its children. Only leaves get a command; a
        /// parent item just opens its submenu. The returned pair holds the item and the operation's
        /// key binding, which is null when the operation has no key. Child bindings are attached to
        /// the parent item's InputBindings, and the caller attaches the top-level ones to the menu.
        /// </summary>
        private KeyValuePair<MenuItem, KeyBinding> GetMenuItem(Operation item)
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "GetMenuItem", "Begin");
            MenuItem mi = new MenuItem();
            if (item.Children == null || item.Children.Count == 0)
            {
                mi.Command = item.Command;
                mi.CommandParameter = item.CommandParameter;
            }
            mi.Header = item.Text;
            KeyBinding keyBinding = null;
            if (item.Key != Key.None)
            {
                keyBinding = item.OperationKeyBinding;
                // With modifiers, the gesture is formatted by KeyGestureConverter, for example
                // Ctrl+C; without them only the key name is shown, such as Delete.
                if (item.Modifiers != ModifierKeys.None)
                {
                    KeyGestureConverter keyGestureConverter = new KeyGestureConverter();
                    mi.InputGestureText = keyGestureConverter.ConvertToString(keyBinding.Gesture);
                }
                else
                {
                    mi.InputGestureText = keyBinding.Key.ToString();

                }
            }
            if (item.Children != null && item.Children.Count > 0)
            {
                foreach (Operation op in item.Children)
                {
                    KeyValuePair<MenuItem, KeyBinding> kvp = GetMenuItem(op);
                    mi.Items.Add(kvp.Key);
                    if (op.Key != Key.None)
                    {
                        mi.InputBindings.Add(kvp.Value);
                    }
                }
            }
            // IsChecked is nullable; null leaves the item's checked state untouched.
            if (item.IsChecked != null)
            {
                mi.IsChecked = item.IsChecked.Value;
            }
            KeyValuePair<MenuItem, KeyBinding> retVal = new KeyValuePair<MenuItem, KeyBinding>(mi, keyBinding);
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "GetMenuItem", "Finish");
            return retVal;
        }

        /// <summary>
        /// Set true only around changes to the result list. Each place that sets it true sets it
        /// back to false before leaving, and OnSelectTags sets it false as well.
        /// </summary>
        public bool StopHighlight { get; set; }

        private bool _enabled;

        public bool Enabled
        {
            get
            {
                return this._enabled;
            }

            set
            {
                // Tells whether whole-word matching is offered. Any change clears WholeWord, so a
                // whole-word choice made while it was offered does not linger once the text or the
                // mode disables it.
                if (value != _enabled)
                {
                    this.SearchCriteria.WholeWord = false;
                    this._enabled = value;
                    RaisePropertyChanged(() => Enabled);
                }
            }
        }

        private bool _matchCaseEnabled;

        public bool MatchCaseEnabled
        {
            get
            {
                return this._matchCaseEnabled;
            }

            set
            {
                // Match case is offered only outside pattern mode. Any change clears
                // CaseSensitive, as Enabled does for WholeWord.
                if (value != _matchCaseEnabled)
                {
                    this.SearchCriteria.CaseSensitive = false;
                    this._matchCaseEnabled = value;
                    RaisePropertyChanged(() => MatchCaseEnabled);
                }
            }
        }

        /// <summary>
        /// Plain expand state of the advanced options; FindAll collapses it when results arrive.
        /// </summary>
        public bool AdvancedSearchExpanded
        {
            get
            {
                return this._advancedSearchExpanded;
            }
            set
            {
                this._advancedSearchExpanded = value;
                RaisePropertyChanged(() => AdvancedSearchExpanded);
            }
        }

        private string _textToFindSearchTags;

        /// <summary>
        /// A second binding point for the search text. It writes through to TextToFind, so both
        /// fields drive the same criteria.
        /// </summary>
        public string TextToFindSearchTags
        {
            get
            {
                return this._textToFindSearchTags;
            }
            set
            {
                this._textToFindSearchTags = value;
                this.TextToFind = value;
                this.RaisePropertyChanged(() => TextToFindSearchTags);
            }
        }

        public string TextToFind
        {
            get
            {
                return this.SearchCriteria.TextToFind;
            }
            set
            {
                if(this.SearchCriteria.TextToFind != value)
                {
                    this.SearchCriteria.TextToFind = value;

                    // Whole word is offered only when escaping leaves the text unchanged and
                    // pattern mode is off. Regex.Escape changes metacharacters and white space, so
                    // "title" keeps Enabled true, while "a.b" or "two words" turn it off.
                    string escapeTxt = System.Text.RegularExpressions.Regex.Escape(value);
                    this.Enabled = escapeTxt.Equals(value) && !this._use;

                    RaisePropertyChanged(() => Enabled);
                    RaisePropertyChanged(() => TextToFind);
                    // The command buttons re-evaluate CanFind, which depends on this text.
                    FindNextCommand.RaiseCanExecuteChanged();
                    FindAllCommand.RaiseCanExecuteChanged();
                    ReplaceAllCommand.RaiseCanExecuteChanged();
                    ReplaceCommand.RaiseCanExecuteChanged();
                    // A new text invalidates the manager's position, so the next command calls
                    // ResetSearch first.
                    _resetSearch = true;
                }
            }                       
        }

        private bool _use = false;
        /// <summary>
        /// Turns pattern matching on or off. Off clears both UseRegEx and UseWildcards. On raises
        /// FilterBy, so its getter writes the chosen syntax back into the criteria. Either way,
        /// whole word and match case are offered only when pattern mode is off.
        /// </summary>
        public bool Use
        {
            get
            {
                return this._use;
            }
            set
            {
                if (this._use != value)
                {
                    this._use = value;
                    if (!this._use)
                    {
                        this.SearchCriteria.UseRegEx = this._use;
                        this.SearchCriteria.UseWildcards = this._use;
                    }
                    else
                    {
                        RaisePropertyChanged(() => this.FilterBy);
                    }
                    
                    // Blank or null text is treated as empty so that Regex.Escape always gets a
                    // string. For other text the test is the same as in TextToFind.
                    string escapeTxt = System.Text.RegularExpressions.Regex.Escape(string.IsNullOrWhiteSpace(this.SearchCriteria.TextToFind) ? string.Empty : this.SearchCriteria.TextToFind);
                    this.Enabled = escapeTxt.Equals(string.IsNullOrWhiteSpace(this.SearchCriteria.TextToFind) ? string.Empty : this.SearchCriteria.TextToFind) && !this._use;

                    this.MatchCaseEnabled = !this._use;
                    RaisePropertyChanged(() => MatchCaseEnabled);
                    RaisePropertyChanged(() => Enabled);
                    RaisePropertyChanged(() => Use);                    
                }
            }
        }

        private string _filterBy;
        /// <summary>
        /// Holds the chosen pattern syntax as display text and compares it with
        /// FindAndReplace.RegularExpressions and FindAndReplace.Wildcards by containment. Each read
        /// has a side effect: it sets UseRegEx or UseWildcards, and wildcards win when the text
        /// contains both. An empty value becomes RegularExpressions on read, but that read returns
        /// before any flag is set, so the flags follow on the next read.
        /// </summary>
        public string FilterBy
        {
            get
            {
                if (!string.IsNullOrEmpty(this._filterBy))
                {
                    if (this._filterBy.Contains(FindAndReplace.RegularExpressions))
                    {
                        this.SearchCriteria.UseRegEx = true;
                        this.SearchCriteria.UseWildcards = false;
                    }

                    if (this._filterBy.Contains(FindAndReplace.Wildcards))
                    {
                        this.SearchCriteria.UseWildcards = true;
                        this.SearchCriteria.UseRegEx = false;
                    }
                }
                else
                {
                    this._filterBy = FindAndReplace.RegularExpressions;
                }

                    
                return this._filterBy;

            }
            set
            {
                if(this._filterBy != value)
                {
                    this._filterBy = value;
                    if (this._filterBy.Contains(FindAndReplace.Wildcards))
                    {
                        // A switch to wildcards is announced as FilterByWildcards, a name
                        // OnSearchCriteriaFontChanged treats as a reason to reset the search.
                        // Other values raise FilterBy, which does not reset it.
                        RaisePropertyChanged("FilterByWildcards");
                    }
                    else
                    {
                        RaisePropertyChanged(() => FilterBy);
                    }
                        
                }
            }
        }

        public FindAndReplaceCriteria SearchCriteria { get; set; }

        private bool _appendFindToReplace = false;
        public bool AppendFindToReplace
        {
            get => this._appendFindToReplace;
            set
            {
                if (value != this._appendFindToReplace)
                {
                    this._appendFindToReplace = value;
                    if (this._appendFindToReplace)//Clicking the "Append Find String" radio button means the "Append Find String after Replaced Text" will be selected, too. 
                    {
                        this.AppendAfter = true;
                        RaisePropertyChanged(() => this.AppendAfter);                        
                    }
                    RaisePropertyChanged(() => AppendFindToReplace);
                }
            }
        }

        /// <summary>
        /// Plain flags without change notification; AppendFindToReplace raises AppendAfter itself
        /// when it sets it.
        /// </summary>
        public bool AppendAfter { get; set; } = false;

        public bool AppendBefore { get; set; } = false;

        #region ICommands

        /// <summary>
        /// Match found by the last FindNext. Replace acts on it, and ReplaceAll clears it.
        /// </summary>
        public FindResult ToBeReplaced { get; set; }

        public DelegateCommand ResetValuesCommand { get; private set; }

        /// <summary>
        /// Puts every option back to its default. The text is cleared before Use is reset, so Use
        /// recomputes Enabled from empty text; Enabled and MatchCaseEnabled are then forced on.
        /// ReplaceByAltText is the one criteria flag set to true.
        /// </summary>
        private void ResetValues()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "ResetValues", "Begin");
            TextToFind = string.Empty;
            Use = false;
            SearchCriteria.SearchDocument = true;
            Enabled = true;
            MatchCaseEnabled = true;
            SearchCriteria.CaseSensitive = false;
            SearchCriteria.MatchOnlySingleTag = false;
            SearchCriteria.SearchUp = false;
            SearchCriteria.IgnoreAlternateText = false;
            SearchCriteria.Font.Color = false;
            SearchCriteria.Font.Name = false;
            SearchCriteria.Font.Size = false;
            SearchCriteria.Font.Style = false;
            SearchCriteria.Font.Subtype = false;
            SearchCriteria.ReplacementText = string.Empty;
            SearchCriteria.WholeWord = false;
            SearchCriteria.UseWildcards = false;
            SearchCriteria.UseRegEx = false;
            SearchCriteria.ReplaceByAltText = true;
            AppendFindToReplace = false;
            AppendAfter = false;
            AppendBefore = false;
            SearchCriteria.ExcludeCharacter = string.Empty;

            // Each Selected property gets a new empty dictionary. Because each is a new reference,
            // every setter rebuilds its full candidate list and reports the change.
            SelectedColor = new Dictionary<string, object>();
            SelectedFontName = new Dictionary<string, object>();
            SelectedSize = new Dictionary<string, object>();
            SelectedStyle = new Dictionary<string, object>();
            SelectedSubtype = new Dictionary<string, object>();

            // Done last, so the results list and summary are dropped after the options.
            ShowAllSearchElements = false;

            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "ResetValues", "Finish");

        }

        public DelegateCommand FindAllCommand { get; private set; }

        public DelegateCommand FindNextCommand { get; private set; }

        public DelegateCommand CancelSearch { get; private set; }      

        /// <summary>
        /// Collects every match on a worker task while ShowAll is true, which turns EnableSearch
        /// off. The continuation runs on the UI thread through the scheduler captured before
        /// starting. TaskContinuationOptions.None runs it after success, fault or cancellation
        /// alike, so the document's busy flag is cleared whatever the outcome.
        /// </summary>
        private void FindAll()
        {            
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FindAll", "Begin");

            if (_findAndReplaceManager != null && DocumentFactory.GetDocument() != null && !DocumentFactory.GetDocument().IsBussy)
            {
                if (_resetSearch)
                {
                    ResetSearch();
                }

                // In regex mode, a pattern that cannot be built, or that takes more than a second
                // on the text to search, stops here with a notice.
                if (CheckRegexForInfiniteLoop())
                {
                    ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FindAll", "Finish");
                    return;
                }

                // Searching within the selection keeps the tree selection; otherwise it is cleared
                // before the search.
                if (_tagsRoot != null && SearchCriteria != null && !SearchCriteria.SearchSelection)
                {
                    this._tagsRoot.MultipleSelectionService.Clear();
                }

                ShowAllSearchElements = false;
                string message = string.Empty;
                // Captured here on the UI thread so the continuation can update bound properties
                // and the tree.
                TaskScheduler _scheduler = TaskScheduler.FromCurrentSynchronizationContext();

                // A new token for each find-all; Cancel signals the one for the search in
                // progress.
                token = new CancellationTokenSource();
                List<IStructureViewModel> result = new List<IStructureViewModel>();

                ShowAll = true;

                if (DocumentFactory.GetDocument() != null)
                {
                    // While IsBussy is set, CanFind reports false and the guard at the top of
                    // every command refuses to run.
                    DocumentFactory.GetDocument().IsBussy = true;
                }

                Task.Factory.StartNew(() =>
                {
                    _findAndReplaceManager.ResetSearch(SearchCriteria);
                    result = _findAndReplaceManager.GetAll(SearchCriteria, out message, token);
                })
                .ContinueWith(w =>
                {
                    ShowAll = false;
                    // A cancelled search shows nothing, marks the search for reset and clears the
                    // tree selection.
                    if (token.IsCancellationRequested)
                    {
                        _resetSearch = true;
                        _tagsRoot.MultipleSelectionService.Clear();
                    }
                    //check the result
                    else if (result != null && result.Count > 0)
                    {
                        ShowAllSearchElements = true;

                        // Results are ordered by TreePath with AlphanumComparatorFast and wrapped
                        // in a new bound collection. Because a new collection is assigned, its
                        // change is raised explicitly.
                        var lst = result.ToList().OrderBy(e => e.TreePath, new AlphanumComparatorFast());
                        AllSearchElements = new ObservableCollection<IStructureViewModel>(lst);

                        RaisePropertyChanged(() => this.AllSearchElements);

                        // The summary counts the results and the tags now selected in the tree.
                        QueryResult = string.Format(Messages.QueryResult, result.Count, _tagsRoot.MultipleSelectionService.SelectedItems.Count);
                        AdvancedSearchExpanded = false;
                    }
                    else if (message == FindResultMessages.ErrorRegex.ToString())
                    {
                        OnNotification(string.Format(Messages.ErrorRegex, Environment.NewLine + TextToFind), SataLiteResources.UI.CommonlookPDF);
                    }
                    else if (message == FindResultMessages.TextNotFound.ToString())
                    {
                        OnNotification(string.Format(Messages.TextNotFound, Environment.NewLine + TextToFind), SataLiteResources.UI.CommonlookPDF);
                    }
                    if (DocumentFactory.GetDocument() != null)
                    {
                        DocumentFactory.GetDocument().IsBussy = false;
                    }
                }, new CancellationToken(), TaskContinuationOptions.None, _scheduler);
            }

            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FindAll", "Finish");
        }

        /// <summary>
        /// Returns true when the search must not start, and only regex mode is checked. The logical
        /// text of the selected items, or of the whole tree when searching the document, is joined
        /// without separators, and the manager's pattern is run over it on a worker task. If the
        /// pattern cannot be built, or the match count is not ready within one second, a notice is
        /// logged and true is returned.
        /// </summary>
        private bool CheckRegexForInfiniteLoop()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "CheckRegexForInfiniteLoop", "Begin");
            UiServices.SetBusyState();

            bool contains = false;
            if (SearchCriteria.UseRegEx)
            {
                var hashEles = new StringBuilder();
                var lst = this._tagsRoot.MultipleSelectionService.SelectedItems.ToList();
                // Searching the document replaces the selection with the tree root, so the test
                // text covers the whole tree.
                if(SearchCriteria.SearchDocument)
                {
                    lst.Clear();
                    lst.Add(this._tagsRoot);
                }
                foreach(var layer in lst)
                {
                    // The cast requires each selected item to be a
                    // StructureElementAbstractViewModel.
                    HashSet<FindAndReplaceElement> hashElement = FindAndReplaceManager.GetNestedLogicalTextElements((StructureElementAbstractViewModel)layer, SearchCriteria.IgnoreAlternateText);
                    if (hashElement != null && hashElement.Count > 0)
                    {
                        hashElement.ToList().ForEach(ele => hashEles.Append(ele.LogicalText));
                    }
                    
                }                

                // A null regex from the manager is taken to mean the pattern is invalid.
                Regex rg = this._findAndReplaceManager.GetRegEx(SearchCriteria);
                if (rg != null)
                {
                    Task<int> t = Task.Factory.StartNew(() =>
                    {                        
                        return rg.Matches(hashEles.ToString()).Count;
                    });
                    // Wait(1000) stops waiting after one second; an unfinished count by then is
                    // what marks the pattern as running too long.
                    t.Wait(1000);
                    if (!t.IsCompleted)
                    {
                        OnNotification(string.Format(Messages.InfiniteLoopRegex, Environment.NewLine + TextToFind), SataLiteResources.UI.CommonlookPDF);
                        contains = true;
                    }
                }
                else
                {
                    OnNotification(string.Format(Messages.ErrorRegex, Environment.NewLine + TextToFind), SataLiteResources.UI.CommonlookPDF);
                    contains = true;
                }
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "CheckRegexForInfiniteLoop", "Finish");
            return contains;
        }             

        /// <summary>
        /// Requires non-blank search text, an open document and no running operation. The same test
        /// decides find-next, find-all, replace and replace-all.
        /// </summary>
        private bool CanFind()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "CanFind", "Begin");
            bool result = !string.IsNullOrWhiteSpace(this.TextToFind) && DocumentFactory.GetDocument() != null && !DocumentFactory.GetDocument().IsBussy;
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "CanFind", "Finish");
            return result;
        }

        /// <summary>
        /// Moves to the next match and selects it in the tree, storing it in ToBeReplaced for
        /// Replace. When the manager reports the end of the search, the elements in
        /// StartedSelectedSearch are selected again and the manager's search is reset with the
        /// current criteria.
        /// </summary>
        private void FindNext()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FindNext", "Begin");
            if (this._findAndReplaceManager != null && DocumentFactory.GetDocument() != null && !DocumentFactory.GetDocument().IsBussy)
            {
                if (_resetSearch)
                {
                    ResetSearch();
                }

                ShowAllSearchElements = false;

                HashSet<FindAndReplaceElement> elements = new HashSet<FindAndReplaceElement>();
                if (this._tagsRoot != null)
                {
                    // The current selection is passed to GetNext only when searching the document
                    // upwards. Its text elements are gathered here, before the selection is
                    // cleared below, since after that there is nothing left to read.
                    if (SearchCriteria.SearchDocument && SearchCriteria.SearchUp)
                    {
                        foreach (var item in this._tagsRoot.MultipleSelectionService.SelectedItems.ToList())
                        {
                            HashSet<FindAndReplaceElement> hash = FindAndReplaceManager.GetNestedLogicalTextElements((StructureElementAbstractViewModel)item, SearchCriteria.IgnoreAlternateText);
                            if (hash != null && hash.Count > 0)
                            {
                                hash.ToList().ForEach(ele => elements.Add(ele));
                            }
                        }
                    }
                    // Clears the tree selection so that only the new match ends up selected.
                    this._tagsRoot.MultipleSelectionService.Clear();
                }
                this.ToBeReplaced = this._findAndReplaceManager.GetNext(SearchCriteria, elements);
                // The outcome is read from FindResultMessage rather than from the returned result.
                if (this._findAndReplaceManager.FindResultMessage == FindResultMessages.ErrorRegex)
                {
                    OnNotification(string.Format(Messages.ErrorRegex, Environment.NewLine + TextToFind), SataLiteResources.UI.CommonlookPDF);
                }
                else if (this._findAndReplaceManager.FindResultMessage == FindResultMessages.EndSearchReached)
                {
                    OnNotification(Messages.EndSearchReached, SataLiteResources.UI.CommonlookPDF);
                    if (this._findAndReplaceManager.StartedSelectedSearch != null)
                    {
                        this._findAndReplaceManager.StartedSelectedSearch.ForEach(v =>
                        {
                            v.IsUserSelected = false;
                            v.IsSelected = true;
                        });
                    }
                    
                    this._findAndReplaceManager.ResetSearch(this.SearchCriteria);

                    ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FindNext", "Finish");
                    return;
                }
                else
                {
                    // Every element of the match is selected without being marked as a user
                    // choice. The last one then raises a single selection change for the whole
                    // group.
                    if (ToBeReplaced != null && ToBeReplaced.FoundElements.Count > 0)
                    {
                        ToBeReplaced.FoundElements.ToList().ForEach(item =>
                        {
                            item.LogicalViewModel.IsUserSelected = false;
                            item.LogicalViewModel.IsSelected = true;

                        });
                        ITreeModel parentE = ToBeReplaced.FoundElements.LastOrDefault().LogicalViewModel;
                        if (parentE != null)
                            parentE.RaiseSelectionChanged(true, true, true);
                    }
                    else if (this._findAndReplaceManager.FindResultMessage == FindResultMessages.TextNotFound)
                    {
                        OnNotification(string.Format(Messages.TextNotFound, Environment.NewLine + TextToFind), SataLiteResources.UI.CommonlookPDF);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FindNext", "Finish");
        }

        public DelegateCommand ReplaceCommand { get; private set; }
        /// <summary>
        /// Replaces the match held in ToBeReplaced and then finds the next one. Without a pending
        /// match nothing is replaced, and the call acts like FindNext. A failed replacement logs a
        /// notice and returns without moving on. Exceptions from the replacement and the following
        /// find are logged instead of reaching the view.
        /// </summary>
        private void Replace()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "Replace", "Begin");
            if (this._findAndReplaceManager != null && DocumentFactory.GetDocument() != null && !DocumentFactory.GetDocument().IsBussy)
            {
                if (_resetSearch)
                {
                    ResetSearch();
                }

                try
                {
                    ShowAllSearchElements = false;

                    this._findAndReplaceManager.DisplayErrorMessage = true;

                    if (ToBeReplaced != null && ToBeReplaced.FoundElements != null && ToBeReplaced.FoundElements.Count > 0)
                    {
                        // The outer batch carries the Replace description. Changes made inside
                        // both batches, including the split-run update below, are grouped for undo
                        // on the document returned by GetUndoRoot.
                        using (UndoBatch batch = new UndoBatch(this, Operations.Replace, false))
                        {
                            using (UndoBatch batchToDetectSplitTextChanges = new UndoBatch(this, string.Empty, false))
                            {
                                List<IStructureViewModel> lstSplitTextChanges = new List<IStructureViewModel>();

                                // On failure, the using blocks close both batches as the method
                                // returns.
                                if (!this._findAndReplaceManager.Replace(ToBeReplaced, SearchCriteria, this.AppendFindToReplace, ref lstSplitTextChanges, this.AppendAfter))
                                {
                                    this.OnNotification(Messages.CannotPerformReplace, SataLiteResources.UI.CommonlookPDF);
                                    ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "Replace", "Finish");
                                    return;
                                }

                                //update parts of SplitTextRun
                                CyviDor.Model.IModelHandler modelHandler =  CyviDor.Model.ModelHandler.GetInstance(CyviDor.Model.Impl.ModelElementFactoryType.ModelWithoutBagNumbers);
                                Infrastructure.Models.PDFDocument document = DocumentFactory.GetDocument();
                                // The split text run changes recorded by ChangesManager are
                                // applied to the model's part bounding boxes. Without a handler, a
                                // document or a changes manager, this step is skipped.
                                if ((modelHandler != null) && (document != null) && (document.ChangesManager != null))
                                    modelHandler.UpdateSplitTextRunPartsBBoxes(document.ModelDocument.GetModel(), document.ChangesManager.GetSplitTextRunChanges());                                
                            }
                        }
                    }

                    // Runs whether or not a match was pending, to advance to and select the next
                    // match.
                    FindNext();
                }
                catch (Exception ex)
                {
                    LogManager.WriteMessage(ex, true);
                }
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "Replace", "Finish");
        }

        public DelegateCommand ReplaceAllCommand { get; private set; }

        /// <summary>
        /// Replaces every match in one pass and reports the count. A negative count means nothing
        /// was replaced: it is reported as text not found when FirstTime is set, and otherwise as a
        /// failed replace. The changed elements, without duplicates, are published on
        /// BatchProcessOccurredCompositePresentationEvent; an empty list is published when nothing
        /// changed.
        /// </summary>
        private void ReplaceAll()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "ReplaceAll", "Begin");
            if (this._findAndReplaceManager != null && DocumentFactory.GetDocument() != null && !DocumentFactory.GetDocument().IsBussy)
            {
                if (_resetSearch)
                {
                    ResetSearch();
                }

                ShowAllSearchElements = false;

                this._findAndReplaceManager.DisplayErrorMessage = true;

                // In regex mode, a bad or slow pattern stops the whole replace before any change
                // is made.
                if (!CheckRegexForInfiniteLoop())
                {
                    using (UndoBatch batch = new UndoBatch(this, Operations.Replace, false))
                    {
                        using (UndoBatch batchToDetectSplitTextChanges = new UndoBatch(this, string.Empty, false))
                        {
                            List<IStructureViewModel> allChangedElements = new List<IStructureViewModel>();

                            // Returns the number of replacements, and fills allChangedElements
                            // with the tree elements the pass changed.
                            var result = this._findAndReplaceManager.Replace(SearchCriteria, this.AppendFindToReplace, ref allChangedElements, this.AppendAfter);

                            // The pending single match is dropped, so a later Replace does not act
                            // on a match found before this pass.
                            this.ToBeReplaced = null;

                            if (result < 0 && _findAndReplaceManager.FirstTime)
                            {
                                OnNotification(string.Format(Messages.TextNotFound, Environment.NewLine + TextToFind), SataLiteResources.UI.CommonlookPDF);
                            }
                            else if (result < 0)
                            {
                                OnNotification(Messages.CannotPerformReplace, SataLiteResources.UI.CommonlookPDF);
                            }
                            else
                            {
                                OnNotification(string.Format(Messages.NumberOfReplaced, result), SataLiteResources.UI.CommonlookPDF);
                            }

                            if (allChangedElements.Count > 0)
                            {
                                //update parts of SplitTextRun
                                CyviDor.Model.IModelHandler modelHandler = CyviDor.Model.ModelHandler.GetInstance(CyviDor.Model.Impl.ModelElementFactoryType.ModelWithoutBagNumbers);
                                Infrastructure.Models.PDFDocument document = DocumentFactory.GetDocument();
                                if ((modelHandler != null) && (document != null) && (document.ChangesManager != null))
                                    modelHandler.UpdateSplitTextRunPartsBBoxes(document.ModelDocument.GetModel(), document.ChangesManager.GetSplitTextRunChanges());                            

                                // Subscribers are told which elements the batch changed, with each
                                // element listed once.
                                if (DocumentFactory.TheEventAggregator != null)
                                    DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().Publish(allChangedElements.Distinct().ToList());
                            }
                            else if (DocumentFactory.TheEventAggregator != null)
                                DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().Publish(allChangedElements);
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "ReplaceAll", "Finish");
        }

        /// <summary>
        /// Prefills the search text from the logical text of the selected tree items when the
        /// IncludeText user setting is true. Only IgnoreAlternateText is taken from the published
        /// criteria.
        /// </summary>
        private void SearchFromSelection(FindAndReplaceCriteria criteria)
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "SearchFromSelection", "Begin");
            // Boolean.Parse accepts only "True" or "False" in any letter case and throws on
            // anything else.
            bool includeText = Boolean.Parse(AppConfig.GetUserSettings("IncludeText"));
            if (this._tagsRoot != null & includeText)
            {
                TextToFind = this._findAndReplaceManager.GetLogicalText(_tagsRoot.MultipleSelectionService.SelectedItems, criteria.IgnoreAlternateText);
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "SearchFromSelection", "Finish");
        }
        #endregion

        /// <summary>
        /// Rebuilds the manager's font filter and resets its search; each command calls it while
        /// _resetSearch is set. For each font toggle that is on, the IDs of the chosen values are
        /// united, and a toggle that is on with nothing chosen contributes a list holding only 0.
        /// The non-empty lists are then intersected into FontsID. With every toggle off, FontsID
        /// stays empty after the Clear below.
        /// </summary>
        public void ResetSearch()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "ResetSearch", "Begin");
            _resetSearch = false;

            // Menus are rebuilt after a reset.
            _contextMenuDefault = null;
            _contextMenuParentChild = null;

            this._findAndReplaceManager?.FontsID.Clear();

            if (_tagsRoot != null)
            {
                List<int> sizeIDs = new List<int>();
                List<int> styleIDs = new List<int>();
                List<int> colorIDs = new List<int>();
                List<int> fontNameIDs = new List<int>();
                List<int> subtypeIDs = new List<int>();

                if (SearchCriteria.Font.Size)
                {
                    if (SelectedSize != null && SelectedSize.Count > 0)
                    {
                        foreach (var list in SelectedSize.Values)
                        {
                            // The first list is copied and later ones are united with it; for
                            // example, {3,4} and {4,7} give {3,4,7}.
                            if (list == SelectedSize.Values.FirstOrDefault())
                                sizeIDs.AddRange(list as List<int>);
                            else
                                sizeIDs = sizeIDs.Union(list as List<int>).ToList();
                        }
                    }
                    else
                    {
                        // The list holding only 0 keeps this toggle active in the intersection
                        // below.
                        sizeIDs.Add(0);
                    }
                }
                if (SearchCriteria.Font.Style)
                {
                    if (SelectedStyle != null && SelectedStyle.Count > 0)
                    {
                        foreach (var list in SelectedStyle.Values)
                        {
                            if (list == SelectedStyle.Values.FirstOrDefault())
                                styleIDs.AddRange(list as List<int>);
                            else
                                styleIDs = styleIDs.Union(list as List<int>).ToList();
                        }
                    }
                    else
                    {
                        styleIDs.Add(0);
                    }
                }
                if (SearchCriteria.Font.Name)
                {
                    if (SelectedFontName != null && SelectedFontName.Count > 0)
                    {
                        foreach (var list in SelectedFontName.Values)
                        {
                            if (list == SelectedFontName.Values.FirstOrDefault())
                                fontNameIDs.AddRange(list as List<int>);
                            else
                                fontNameIDs = fontNameIDs.Union(list as List<int>).ToList();
                        }
                    }
                    else
                    {
                        fontNameIDs.Add(0);
                    }
                }
                if (SearchCriteria.Font.Subtype)
                {
                    if (SelectedSubtype != null && SelectedSubtype.Count > 0)
                    {
                        foreach (var list in SelectedSubtype.Values)
                        {
                            if (list == SelectedSubtype.Values.FirstOrDefault())
                                subtypeIDs.AddRange(list as List<int>);
                            else
                                subtypeIDs = subtypeIDs.Union(list as List<int>).ToList();
                        }
                    }
                    else
                    {
                        subtypeIDs.Add(0);
                    }
                }

                if (SearchCriteria.Font.Color)
                {
                    if (SelectedColor != null && SelectedColor.Count > 0)
                    {
                        foreach (var list in SelectedColor.Values)
                        {
                            if (list == SelectedColor.Values.FirstOrDefault())
                                colorIDs.AddRange(list as List<int>);
                            else
                                colorIDs = colorIDs.Union(list as List<int>).ToList();
                        }
                    }
                    else
                    {
                        colorIDs.Add(0);
                    }
                }
                if (sizeIDs.Count > 0 || styleIDs.Count > 0 || fontNameIDs.Count > 0 || colorIDs.Count > 0 || subtypeIDs.Count > 0)
                {
                    IEnumerable<IEnumerable<int>> ids = new IEnumerable<int>[] { sizeIDs, styleIDs, fontNameIDs, colorIDs, subtypeIDs };

                    // Aggregate with Enumerable.Intersect keeps only IDs present in every active
                    // list. Example: Size {3,4,7} and Style {4,7,9} give {4,7}; Size on with
                    // nothing chosen plus Style {4,7} gives an empty FontsID. The condition above
                    // guarantees at least one non-empty list, so Aggregate has a seed.
                    this._findAndReplaceManager.FontsID = ids.Where(c => c != null && c.Any()).Aggregate(Enumerable.Intersect).ToList();

                    if ((SearchCriteria != null) && (!SearchCriteria.SearchSelection))
                    {
                        // CurrentDispatcher belongs to the calling thread, so this Invoke runs the
                        // clear synchronously on that thread.
                        System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(() =>
                        {
                            this._tagsRoot.MultipleSelectionService.Clear();
                        });
                    }
                }

                // Runs whenever a tree exists, with or without a font filter, so every reset also
                // resets the manager's search with the current criteria.
                _findAndReplaceManager.ResetSearch(SearchCriteria);
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "ResetSearch", "Finish");
        }       

        #region INotifaction

        public InteractionRequest<Notification> NotificationRequest { get; private set; }

        /// <summary>
        /// Writes the notice text to the log as an Information entry.
        /// </summary>
        private void OnNotification(string content, string title)
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "OnNotification", "Begin");
            LogManager.WriteMessage(content, System.Diagnostics.EventLogEntryType.Information, true, false);
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "OnNotification", "Finish");
        }


        #endregion

        /// <summary>
        /// Undo history for this view model's batches belongs to the current document.
        /// </summary>
        public object GetUndoRoot()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "GetUndoRoot", "Begin");
            PDFDocument document = DocumentFactory.GetDocument();
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "GetUndoRoot", "Finish");
            return document;
        }

        #region Sorce

        /// <summary>
        /// Groups the document's fonts into five lookups from a property value to font IDs. Style
        /// uses Italic and Bold, so a bold italic font is listed under both, and Regular when it is
        /// neither. Without fonts, the lookups keep their previous value, which is null on first
        /// use.
        /// </summary>
        private void initializeFont(PDFDocument doc)
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "initializeFont", "Begin");
            if (doc != null && doc.Fonts != null && doc.Fonts.Count > 0)
            {
                 _dicSubtype = new Dictionary<string, object>();
                 _dicStyle = new Dictionary<string, object>();
                 _dicFont = new Dictionary<string, object>();
                 _dicSize = new Dictionary<int, object>();
                 _dicColor = new Dictionary<string, object>();


                foreach (FontElement fe in doc.Fonts)
                {
                    string key = fe.Name;
                    if (fe.Italic)
                    {
                        string str = FontStyle.Italic.ToString();
                        // FontStyle here is System.Drawing.FontStyle, and its enum names Italic,
                        // Bold and Regular serve as the style keys.
                        if (!_dicStyle.Keys.Contains(str))
                        {
                            _dicStyle[str] = new List<int> { fe.ID };
                        }
                        else
                        {
                            (_dicStyle[str] as List<int>).Add(fe.ID);
                        }
                    }
                    if (fe.Bold)
                    {
                        string str = FontStyle.Bold.ToString();
                        if (!_dicStyle.Keys.Contains(str))
                        {
                            _dicStyle[str] = new List<int> { fe.ID };
                        }
                        else
                        {
                            (_dicStyle[str] as List<int>).Add(fe.ID);
                        }
                    }
                    if (!fe.Italic && !fe.Bold)
                    {
                        string str = FontStyle.Regular.ToString();
                        if (!_dicStyle.Keys.Contains(str))
                        {
                            _dicStyle[str] = new List<int> { fe.ID };
                        }
                        else
                        {
                            (_dicStyle[str] as List<int>).Add(fe.ID);
                        }
                    }

                    if (!_dicFont.Keys.Contains(key))
                    {
                        _dicFont[key] = new List<int> { fe.ID };
                    }
                    else
                    {
                        (_dicFont[key] as List<int>).Add(fe.ID);
                    }

                    // Sizes are keyed by their int cast, so a fractional size such as 10.5 is
                    // filed under 10.
                    if (!_dicSize.Keys.Contains((int)fe.Size))
                    {
                        _dicSize[(int)fe.Size] = new List<int> { fe.ID };
                    }
                    else
                    {
                        (_dicSize[(int)fe.Size] as List<int>).Add(fe.ID);
                    }

                    if (!_dicColor.Keys.Contains(fe.Color))
                    {
                        _dicColor[fe.Color] = new List<int> { fe.ID };
                    }
                    else
                    {
                        (_dicColor[fe.Color] as List<int>).Add(fe.ID);
                    }

                    if (!_dicSubtype.Keys.Contains(fe.FontSubtype))
                    {
                        _dicSubtype[fe.FontSubtype] = new List<int> { fe.ID };
                    }
                    else
                    {
                        (_dicSubtype[fe.FontSubtype] as List<int>).Add(fe.ID);
                    }
                }
            }


            // Colour keys are then renamed to what TextRunElement.ColorName returns for them. A
            // font list whose new name already exists is merged into that entry. The loop walks a
            // snapshot, so entries can be added and removed during it.
            if (_dicColor != null && _dicColor.Count > 0)
            {
                _dicColor.ToList().ForEach(c =>
                {
                    string fontColorName = TextRunElement.ColorName(c.Key);
                    // Keys that ColorName returns unchanged stay as they are.
                    if (fontColorName != c.Key)
                    {
                        if (_dicColor.ContainsKey(fontColorName))
                        {
                            var convertTo = new List<int>();
                            if(_dicColor[fontColorName] is List<int>)
                            {
                                convertTo = _dicColor[fontColorName] as List<int>;
                            }

                            if (c.Value is List<int>)
                            {
                                convertTo.AddRange(c.Value as List<int>);
                            }

                            _dicColor[fontColorName] = convertTo;
                        }
                        else
                        {
                            _dicColor[fontColorName] = c.Value;
                        }

                        _dicColor.Remove(c.Key);
                    }
                });
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "initializeFont", "Finish");
        }

        /// <summary>
        /// Refills each bound list from its full lookup, but only for categories with no current
        /// selection, so lists the user is choosing from keep their narrowed content. Entries are
        /// inserted in key order. The values are the same List&lt;int&gt; objects held by the
        /// lookups, not copies.
        /// </summary>
        private void initializeSourceItem()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "initializeSourceItem", "Begin");
            if (SelectedStyle == null || SelectedStyle.Count == 0)
            {
                if (_dicStyle != null)
                {
                    this.Styles = new Dictionary<string, object>();
                    foreach (var key in _dicStyle.OrderBy(k => k.Key))
                    {                        
                        this.Styles[key.Key] = key.Value;                       
                    }
                    RaisePropertyChanged(()=>this.Styles);
                }
            }

            if (SelectedColor == null || SelectedColor.Count == 0)
            {
                if (_dicColor != null)
                {
                    this.Colors = new Dictionary<string, object>();
                    foreach (var key in _dicColor.OrderBy(k => k.Key))
                    {
                        this.Colors[key.Key] = key.Value;                        
                    }
                    RaisePropertyChanged(() => this.Colors);
                }
            }

            if (SelectedFontName == null || SelectedFontName.Count == 0)
            {
                if (_dicFont != null)
                {
                    this.FontsName = new Dictionary<string, object>();
                    foreach (var key in _dicFont.OrderBy(k => k.Key))
                    {
                        this.FontsName[key.Key] = key.Value;
                    }
                    RaisePropertyChanged(() => this.FontsName);
                }
            }
            if (SelectedSubtype == null || SelectedSubtype.Count == 0)
            {
                if (_dicSubtype != null)
                {
                    this.Subtypes = new Dictionary<string, object>();
                    foreach (var key in _dicSubtype.OrderBy(k => k.Key))
                    {
                        this.Subtypes[key.Key] = key.Value;
                    }
                    RaisePropertyChanged(() => this.Subtypes);
                }
            }
            if (SelectedSize == null || SelectedSize.Count == 0)
            {
                if (_dicSize != null)
                {
                    this.Sizes = new Dictionary<string, object>();
                    foreach (var key in _dicSize.OrderBy(k => k.Key))
                    {
                        // Sizes are ordered by their numeric key before being turned into strings,
                        // so 8 is inserted before 10.
                        this.Sizes[key.Key.ToString()] = key.Value;
                    }
                    RaisePropertyChanged(() => this.Sizes);
                }
            }
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "initializeSourceItem", "Finish");
        }

        /// <summary>
        /// Candidate lists for the view, rebuilt by initializeSourceItem and narrowed by
        /// FilterBySelection.
        /// </summary>
        public Dictionary<string, object> Styles { get; private set; }

        private Dictionary<string, object> _selectedStyle;
        /// <summary>
        /// Assigning a different dictionary refreshes the candidate lists and raises SelectedStyle.
        /// That name starts with Selected, which sends it through OnSearchCriteriaFontChanged to
        /// narrow the other lists. Changing the contents of the same dictionary raises nothing.
        /// </summary>
        public Dictionary<string, object> SelectedStyle
        {
            get => this._selectedStyle;
            set
            {
                if (value != this._selectedStyle)
                {
                    this._selectedStyle = value;
                    initializeSourceItem();
                    RaisePropertyChanged(() => SelectedStyle);
                }
            }
        }       

        /// <summary>
        /// Narrows each category without a selection to the keys whose fonts share an ID with the
        /// given list; categories with a selection keep every entry. All keys of the five lists
        /// start as removal candidates, every key that overlaps the IDs is spared, and the rest are
        /// deleted. Example: IDs {2,5} with FontsName Arial {2,3} and Courier {8} keeps Arial and
        /// removes Courier. Keys are compared as text across all five lists.
        /// </summary>
        private void FilterBySelection(Dictionary<string, object> value)
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FilterBySelection", "Begin");
            if (value != null && value.Count > 0)
            {
                var dics = new List<string>();
                dics.AddRange(Styles.Keys);
                dics.AddRange(FontsName.Keys);
                dics.AddRange(Subtypes.Keys);
                dics.AddRange(Sizes.Keys);
                dics.AddRange(Colors.Keys);

                if (value.Count > 0)
                {
                    foreach (var dic in value.Values)
                    {      
                        // style Filter
                        if (SelectedStyle == null || SelectedStyle.Count == 0)
                        {
                            if (Styles != null)
                            {
                                foreach (var key in Styles)
                                {
                                    // Select(i => i) only turns the list into a sequence; a key
                                    // overlaps when the intersection is non-empty.
                                    var lstinter = (key.Value as List<int>).Select(i => i).Intersect(dic as List<int>).ToList();
                                    if ( lstinter != null && lstinter.Count > 0)
                                    {
                                        dics.Remove(key.Key);
                                    }
                                }
                            }
                        }
                        // font Name Filter
                        if (SelectedFontName == null || SelectedFontName.Count == 0)
                        {
                            if (FontsName != null)
                            {
                                foreach (var key in FontsName)
                                {
                                    var lstinter = (key.Value as List<int>).Select(i => i).Intersect(dic as List<int>).ToList();
                                    if (lstinter != null && lstinter.Count > 0)
                                    {
                                        dics.Remove(key.Key);
                                    }
                                }
                            }
                        }
                        // sub type Filter
                        if (SelectedSubtype == null || SelectedSubtype.Count == 0)
                        {
                            if (Subtypes != null)
                            {
                                foreach (var key in Subtypes)
                                {
                                    var lstinter = (key.Value as List<int>).Select(i => i).Intersect(dic as List<int>).ToList();
                                    if (lstinter != null && lstinter.Count > 0)
                                    {
                                        dics.Remove(key.Key);
                                    }
                                }
                            }
                        }
                        // size Filter
                        if (SelectedSize == null || SelectedSize.Count == 0)
                        {
                            if (Sizes != null)
                            {
                                foreach (var key in Sizes)
                                {

                                    var lstinter = (key.Value as List<int>).Select(i => i).Intersect(dic as List<int>).ToList();
                                    if (lstinter != null && lstinter.Count > 0)
                                    {
                                        dics.Remove(key.Key);
                                    }
                                }
                            }
                        }
                        // color Filter
                        if (SelectedColor == null || SelectedColor.Count == 0)
                        {
                            if (Colors != null)
                            {
                                foreach (var key in Colors)
                                {
                                    var lstinter = (key.Value as List<int>).Select(i => i).Intersect(dic as List<int>).ToList();
                                    if (lstinter != null && lstinter.Count > 0)
                                    {
                                        dics.Remove(key.Key);
                                    }
                                }
                            }
                        }

                        // Removing a key from a list that lacks it does nothing, so each remaining
                        // candidate is tried against every category without a selection.
                        dics.ForEach(k =>
                        {
                            if (SelectedFontName == null || SelectedFontName.Count == 0)
                            {
                                if (FontsName != null)
                                {
                                    FontsName.Remove(k);
                                }
                            }
                            if (SelectedSubtype == null || SelectedSubtype.Count == 0)
                            {
                                if (Subtypes != null)
                                {
                                    Subtypes.Remove(k);
                                }
                            }
                            if (SelectedSize == null || SelectedSize.Count == 0)
                            {
                                if (Sizes != null)
                                {
                                    Sizes.Remove(k);
                                }
                            }
                            if (SelectedColor == null || SelectedColor.Count == 0)
                            {
                                if (Colors != null)
                                {
                                    Colors.Remove(k);
                                }
                            }
                            if (SelectedStyle == null || SelectedStyle.Count == 0)
                            {
                                if (Styles != null)
                                {
                                    Styles.Remove(k);
                                }
                            }
                        });
                    }

                    // Each narrowed list is replaced by a new dictionary so the binding sees a new
                    // reference. ToDictionary is called only for its selector, which copies each
                    // entry into dic; its own result is discarded.
                    if (SelectedFontName == null || SelectedFontName.Count == 0)
                    {
                        if (FontsName != null)
                        {
                            Dictionary<string, object> dic = new Dictionary<string, object>();
                            FontsName.ToDictionary(i => dic[i.Key] = i.Value);
                            FontsName = dic;
                            RaisePropertyChanged(() => this.FontsName);
                        }
                    }
                    if (SelectedSubtype == null || SelectedSubtype.Count == 0)
                    {
                        if (Subtypes != null)
                        {
                            Dictionary<string, object> dic = new Dictionary<string, object>();
                            Subtypes.ToDictionary(i => dic[i.Key] = i.Value);
                            Subtypes = dic;
                            RaisePropertyChanged(() => this.Subtypes);
                        }
                    }
                    if (SelectedSize == null || SelectedSize.Count == 0)
                    {
                        if (Sizes != null)
                        {
                            Dictionary<string, object> dic = new Dictionary<string, object>();
                            Sizes.ToDictionary(i => dic[i.Key] = i.Value);
                            Sizes = dic;
                            RaisePropertyChanged(() => this.Sizes);
                        }
                    }
                    if (SelectedColor == null || SelectedColor.Count == 0)
                    {
                        if (Colors != null)
                        {
                            Dictionary<string, object> dic = new Dictionary<string, object>();
                            Colors.ToDictionary(i => dic[i.Key] = i.Value);
                            Colors = dic;
                            RaisePropertyChanged(() => this.Colors);
                        }
                    }
                    if (SelectedStyle == null || SelectedStyle.Count == 0)
                    {
                        if (Styles != null)
                        {
                            Dictionary<string, object> dic = new Dictionary<string, object>();
                            Styles.ToDictionary(i => dic[i.Key] = i.Value);
                            Styles = dic;
                            RaisePropertyChanged(() => this.Styles);
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "FilterBySelection", "Finish");
        }

        public Dictionary<string, object> Sizes { get; private set; }

        private Dictionary<string, object> _selectedSize;
        /// <summary>
        /// Same pattern as SelectedStyle: a different dictionary refreshes the candidate lists, and
        /// its change notice narrows the others.
        /// </summary>
        public Dictionary<string, object> SelectedSize
        {
            get => this._selectedSize;
            set
            {
                if (value != this._selectedSize)
                {
                    this._selectedSize = value;
                    initializeSourceItem();
                    RaisePropertyChanged(() => SelectedSize);
                }
            }
        }

        public Dictionary<string, object> Colors { get; private set; }

        private Dictionary<string, object> _selectedColor;
        public Dictionary<string, object> SelectedColor
        {
            get => this._selectedColor;
            set
            {
                if (value != this._selectedColor)
                {
                    this._selectedColor = value;
                    initializeSourceItem();
                    RaisePropertyChanged(() => SelectedColor);
                }
            }
        }

        public Dictionary<string, object> FontsName { get; private set; }

        private Dictionary<string, object> _selectedFontName;
        public Dictionary<string, object> SelectedFontName
        {
            get => this._selectedFontName;
            set
            {
                if (value != this._selectedFontName)
                {
                    this._selectedFontName = value;
                    initializeSourceItem();
                    RaisePropertyChanged(() => SelectedFontName);
                }
            }
        }

        public Dictionary<string, object> Subtypes { get; private set; }

        private Dictionary<string, object> _selectedSubtype;
        public Dictionary<string, object> SelectedSubtype
        {
            get => this._selectedSubtype;
            set
            {
                if (value != this._selectedSubtype)
                {
                    this._selectedSubtype = value;
                    initializeSourceItem();
                    RaisePropertyChanged(() => SelectedSubtype);
                }
            }
        }

        private bool _showAll;
        /// <summary>
        /// True only while FindAll runs; EnableSearch always holds its opposite after a change.
        /// </summary>
        public bool ShowAll
        {
            get => this._showAll;
            set
            {
                if (value != this._showAll)
                {
                    this._showAll = value;
                    EnableSearch = !this._showAll;
                    RaisePropertyChanged(() => ShowAll);                    
                }
            }
        }

        /// <summary>
        /// Signals the token of the last find-all, which GetAll receives. The continuation then
        /// shows nothing and marks the search for reset. Before any find-all there is no token, and
        /// nothing happens.
        /// </summary>
        private void Cancel()
        {
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "Cancel", "Begin");
            if (token != null)
                token.Cancel();
            ActionLogger.GetInstance.Log("Structure", "FindReplaceViewModel", "Cancel", "Finish");
        }

        private bool _isFocused;

        /// <summary>
        /// Setting true moves focus into the dialog control; the change is raised even when the
        /// value is the same.
        /// </summary>
        public bool IsFocused
        {
            get => this._isFocused;
            set
            {
                this._isFocused = value;

                if (value)
                {
                    FindReplaceDialog.GetInstance.FocusOnControl();                    
                }

                RaisePropertyChanged(() => IsFocused);
            }
        }

        /// <summary>
        /// Created anew by each FindAll and disposed by the finalizer.
        /// </summary>
        private CancellationTokenSource token;

        /// <summary>
        /// Index of the result last removed by OnRemoveElements, or -1 when no removal is waiting
        /// for the next result to be selected.
        /// </summary>
        private int _lastIndexOfRemoveElement = -1;

        private bool _enableSearch;
        /// <summary>
        /// Bound availability of the search controls, driven by ShowAll.
        /// </summary>
        public bool EnableSearch
        {
            get => this._enableSearch;
            set
            {
                if (value != this._enableSearch)
                {
                    this._enableSearch = value;
                    RaisePropertyChanged(() => EnableSearch);
                }
            }
        }

        /// <summary>
        /// Runs on the finalizer thread when the garbage collector finalizes the instance. It
        /// detaches the handlers on SearchCriteria, clears the manager's search range and the font
        /// lookups, and disposes the last cancellation token.
        /// </summary>
        ~FindReplaceViewModel()
        {
            this.PropertyChanged -= OnSearchCriteriaFontChanged;
            if(SearchCriteria != null)
            {
                this.SearchCriteria.Font.PropertyChanged -= OnSearchCriteriaFontChanged;
                this.SearchCriteria.PropertyChanged -= OnSearchCriteriaFontChanged;
                SearchCriteria = null;
            }

            if (_selectedTags != null)
            {
                _selectedTags.CollectionChanged -= (sender, e) => { UpdateSelectedElements(); };
            }
            if(this._findAndReplaceManager?.SearchRange != null)
            {
                this._findAndReplaceManager.SearchRange.RangeElements.Clear();
            }
            
            if (token != null)
            {
                token.Dispose();
            }
            token = null;
            
            this.FindNextCommand = null;
            this.FindAllCommand = null;
            this.ReplaceCommand = null;
            this.ReplaceAllCommand = null;
            this.NotificationRequest = null;
                        
            this._tagsRoot = null;
            this._findAndReplaceManager = null;

            if(_dicStyle != null)
                _dicStyle.Clear();
            _dicStyle = null;

            if (_dicFont != null)
                _dicFont.Clear();
            _dicFont = null;

            if(_dicSize != null)
                _dicSize.Clear();    
            _dicSize = null;

            if(_dicColor != null)
                _dicColor.Clear();
            _dicColor = null;

            _selectedTags = null;
        }
#endregion
    }
}
