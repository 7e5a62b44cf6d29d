/*
 * Searches the structure tag tree of the open PDF document and lists the matching tags in a
 * separate result tree. SearchTags walks tagRoot, or the tags last passed to OnSelectTags, on a
 * background task. It filters by tag type (selectedTypes), by the nested rule groups in Groups
 * through CheckProperties, by page range, and optionally by text found through FindandReplace. A
 * continuation on the UI thread then fills TreeRoot.Children. Event-aggregator subscriptions
 * remove results, track the selection and clear the tree. Operation, Convert and Insert run tag
 * commands on the selection, and bulk tree changes are wrapped in increments and decrements of the
 * static isInitialization counter.
 */
using MonitoredUndo;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Structure
{
    using GarsaNex.LanteTro.PDF.Infrastructure;
    using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
    using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
    using GarsaNex.LanteTro.PDF.Infrastructure.Models;
    using GarsaNex.LanteTro.PDF.SataLiteResources;

    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.ViewModel;

    /// <summary>
    /// Search-Over-Tags view-model.
    /// </summary>
    [Export(typeof(SearchTagsViewModel))]
    public class SearchTagsViewModel : NotificationObject
    {
        #region Properties

        /// <summary>
        /// This property is used to find and replace the text.
        /// </summary>
        public FindReplaceViewModel FindandReplace { get; set; }

        
        /// <summary>
        /// Page count of the document.
        /// </summary>
        public readonly int PagesNumber;
        /// <summary>
        /// Results removed one at a time by OnRemoveElements. The next OnRemoveElements call with
        /// null also removes every result whose TreePath starts with one of these paths, then
        /// empties the list. An item is queued even when it was not found in the result tree.
        /// </summary>
        private List<IStructureViewModel> _deletedList = new List<IStructureViewModel>();
        /// <summary>
        /// Tag list from the latest OnSelectTags event, null or empty included. With
        /// Options.Selection it is both the set of search roots and the sibling list given to the
        /// Next, Previous and Sibling rules for those roots.
        /// </summary>
        private List<IStructureViewModel> tagsList;
        /// <summary>
        /// The tag tree that is searched and whose selection the edit commands act on. It is taken
        /// from TagsRootViewModel.CurrentTagRoot at construction and is only reassigned again by
        /// the finalizer.
        /// </summary>
        private TagsRootViewModel tagRoot;
        /// <summary>
        /// List of types to search for
        /// </summary>
        private List<string> selectedTypes;

        /// <summary>
        /// Selected result entries. Every add, remove or clear calls UpdateSelectedElements, which
        /// rewrites QueryResult when the count differs from _counter.
        /// </summary>
        ObservableCollection<IStructureViewModel> _selectedTagsElements;
        /// <summary>
        /// Cancellation source of the current search, replaced at the start of each search that has
        /// tags to scan. Cancel signals it. The tree walk, the selection loop, the text-hit loop
        /// and FindandReplace's GetAll all observe it.
        /// </summary>
        CancellationTokenSource _token;
        /// <summary>
        /// Holds the UI-thread continuation, not the background walk. IsCompleted therefore turns
        /// true only after results have been copied into TreeRoot, and SearchTags queues a new
        /// search behind it until then.
        /// </summary>
        private Task _searchTask;
        /// <summary>
        /// Selected-element count last written into QueryResult. UpdateSelectedElements compares
        /// against it to skip updates when the count has not moved.
        /// </summary>
        private int _counter;
        private Options _options;
        /// <summary>
        /// Page range as entered by the user, counted from 1 and clamped to PagesNumber by the
        /// PageFrom and PageTo setters. checkStructureElementType compares it with
        /// BasicElement.PageNumber.
        /// </summary>
        private int _pageFrom;
        private int _pageTo;

        /// <summary>
        /// Raw tag-type text. It can be a comma-separated list, a value containing '*' for all
        /// known types, or blank for all types. SearchTypes turns it into selectedTypes.
        /// </summary>
        public string searchType;
        public string _queryResult;
        private bool _isFocused;
        private string _selectedOperation;
        private bool _advancedSearchExpanded;
        private bool _treeVisability;
        /// <summary>
        /// Equal keeps elements whose Caption is in selectedTypes. Any other value keeps only
        /// elements whose Caption is in none of them.
        /// </summary>
        private Operator _selectedTagOperator;
        /// <summary>
        /// With Equal, the text filter in SearchTags keeps only results holding the search text.
        /// Otherwise it removes them.
        /// </summary>
        private Operator _selectedTextContainOperator;
        private bool _searchTypicalTag;
        /// <summary>
        /// Position in TreeRoot.Children of the result most recently removed by OnRemoveElements,
        /// or -1. The later flush uses it to select the entry that moved into that place.
        /// </summary>
        private int _lastIndexOfRemoveElement;
        /// <summary>
        /// Matches of the current search. The list is created on the background task, read by the
        /// continuation on the UI thread, and set to null when a new search starts.
        /// </summary>
        List<IStructureViewModel> _lsts;
        bool _waitForResultVisablitiy;
        private bool _enableSearch;

        /// <summary>
        /// This the last viw model added during a search operation.
        /// </summary>
        private IStructureViewModel _lastViewAdded;

        /// <summary>
        /// Defines whether or not a TagModel is in the range of the
        /// selected pages for the search operation.
        /// </summary>
        /// <remarks>
        /// This member will be initialized to false at the appropriate times.
        /// </remarks>
        private bool inPageRange;

        // The most-recently achieved values from the "GetSelectedTypesFromProperty()" method.
        // These will be stored so as to avoid re-parsing the property name multiple times.
        private SearchProperties _property;
        /// <summary>
        /// Cache for GetSelectedTypesFromProperty, separate from selectedTypes. It is valid only
        /// while _property is the same SearchProperties instance, and SearchTags invalidates it by
        /// nulling _property.
        /// </summary>
        private List<string> _selectedTypes;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor for Search-Over-Tags view-model.
        /// </summary>
        [ImportingConstructor]
        internal SearchTagsViewModel()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "SearchTagsViewModel", "Begin");
            try
            {
                StopHighlight = false;
                _lastIndexOfRemoveElement = -1;
                // Raises the shared counter for the whole setup. The finally block lowers it again
                // even if setup throws, so the count stays balanced.
                StructureElementAbstractViewModel.isInitialization++;
                // Groups starts with one root group whose parent is null. DeleteSearchGroup leaves
                // parentless groups in place, and the search and the SearchType warning read only
                // this first group.
                this.Groups = new ObservableCollection<SearchGroupProperties>() { new SearchGroupProperties(null) };
                this._selectedTagsElements = new ObservableCollection<IStructureViewModel>();
                this.selectedTypes = new List<string>();
                // The property is still null in a new instance, so this creates the
                // FindReplaceViewModel. The page setters in the finally block write to its
                // SearchCriteria.
                if (this.FindandReplace == null)
                {
                    this.FindandReplace = new FindReplaceViewModel();
                }

                this.FindandReplace.ResetValuesCommand.Execute();

                this.SearchTagsCommand = new DelegateCommand(this.SearchTags);

                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    tagRoot = TagsRootViewModel.CurrentTagRoot;
                }
                _selectedTagsElements.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler((sender, e) => { UpdateSelectedElements(); });
                // The result tree root. Its children are the view-model objects collected from
                // tagRoot's tree during a search, not copies of them.
                this.TreeRoot = new TagsRootViewModel(null);

                // tagRoot ends up as CurrentTagRoot whatever that value is, null included. Most
                // methods below read tagRoot.Children or tagRoot.MultipleSelectionService
                // directly.
                tagRoot = TagsRootViewModel.CurrentTagRoot;

                //Subscribe to turn on the focus on the text box inside the Structure Tab.
                DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().Subscribe(this.FocusOnTextControl, false);

                // A non-null payload removes one result, and a null payload commits the pending
                // removals; see OnRemoveElements.
                DocumentFactory.TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().Subscribe(this.OnRemoveElements, false);

                
                // Selection changes in the tag tree arrive as a list of view-models and are kept
                // for Selection-scoped searches.
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>().Subscribe(this.OnSelectTags, false);

                // Clears the result tree only when the payload is true, with the counter raised
                // around the Clear like the other bulk changes.
                DocumentFactory.TheEventAggregator.GetEvent<ClearSearchCompositePresentationEvent>().Subscribe(
                    flag => 
                    {
                        if(TreeRoot != null && TreeRoot.Children != null && flag)
                        {
                            StructureElementAbstractViewModel.isInitialization++;
                            this.TreeRoot.Children.Clear();
                            StructureElementAbstractViewModel.isInitialization--;
                        }
                    }, false);

                this.CancelSearch = new DelegateCommand(this.Cancel);

                // The four rule and group commands are static, so each new instance replaces them
                // with delegates bound to itself. Their CanExecute predicates accept any argument.
                AddRuleCommand= new DelegateCommand<SearchGroupProperties>(this.AddSearchRule, g => true);
                DeleteRuleCommand = new DelegateCommand<SearchProperties>(this.DeleteSearchRule, p => true);

                AddGroupCommand = new DelegateCommand<SearchGroupProperties>(this.AddSearchGroup, g => true);
                DeleteGroupCommand = new DelegateCommand<SearchGroupProperties>(this.DeleteSearchGroup, g => true);
                // Convert and Insert are enabled only while tagRoot has a selection.
                // CanConvertCommand also requires every selected item to be a
                // StructureElementViewModel.
                this.ConvertComand = new DelegateCommand<object>(this.Convert, this.CanConvertCommand);
                this.InsertComand = new DelegateCommand<object>(this.Insert, this.CanInsertCommand);
                this.OperationComand = new DelegateCommand<object>(this.Operation);

                // SearchType is still null here, so selectedTypes is filled with every known
                // element type.
                SearchTypes();
            }
            finally
            {
                StructureElementAbstractViewModel.isInitialization--;
                // Runs in finally so the page range and defaults are set even if setup throws;
                // PagesNumber is readonly and can be assigned because this is still the
                // constructor. Writing PageFrom and PageTo switches Options to Page, so Options is
                // put back to Document afterwards. With 10 pages, PageFrom becomes 1, PageTo first
                // follows it to 1, and PageTo is then set to 10.
                this.PagesNumber = DocumentFactory.GetDocument().ModelDocument.GetModel().GetNumberOfPages();
                PageFrom = 1;
                PageTo = PagesNumber;
                Options = Options.Document;

                SelectionMode = Messages.DefaultSelection;
                EnableSearch = true;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "SearchTagsViewModel", "Finish");
        }

        #endregion

        #region property

        private void UpdateSelectedElements()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "UpdateSelectedElements", "Begin");
            // Rewrites the message only when the selected count has changed. The message gets the
            // result count and the selected count, for example 12 and 3.
            if (_counter < _selectedTagsElements.Count || _counter > _selectedTagsElements.Count)
            {
                QueryResult = String.Format(Messages.QueryResult, TreeRoot.Children.Count, _selectedTagsElements.Count);
                _counter = _selectedTagsElements.Count;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "UpdateSelectedElements", "Finish");
   
        }
        public Options Options
        {
            get { return this._options; }
            set
                {
                // IsPageSelected depends on Options, so both notifications go out together.
                if (value != this._options)
                {
                    this._options = value;
                    RaisePropertyChanged(() => Options);
                    RaisePropertyChanged(() => IsPageSelected);
                }
            }
        }

        public bool IsPageSelected
        {
            get
            {
                // True for Document and Selection scope, false only for Page.
                return this.Options != Options.Page;
            }
        }

        public int PageFrom
        {
            get { return this._pageFrom; }
            set
            {
                // Any write, even an unchanged or rejected value, switches the scope to Page.
                Options = Options.Page;
                if (value != this._pageFrom && value > 0)
                {
                    // Clamped to PagesNumber, and if the new start passes the end, the end is
                    // moved up too. With 10 pages and PageTo 5, PageFrom = 7 gives 7 to 7, and
                    // PageFrom = 15 gives 10 to 10 through PageTo's own clamp. Zero and negative
                    // values are ignored.
                    this._pageFrom = value <= this.PagesNumber ? value : this.PagesNumber;
                    PageTo = value >= this.PageTo ? value : PageTo;
                    // Mirrors the accepted start into FindandReplace.SearchCriteria, which the
                    // text filter of SearchTags passes to GetAll.
                    FindandReplace.SearchCriteria.PageFrom = _pageFrom;
                    RaisePropertyChanged(() => PageFrom);
                }
            }
        }

        public int PageTo
        {
            get { return this._pageTo; }
            set
            {
                Options = Options.Page;
                // An end before PageFrom is ignored, and larger values are clamped, so with 10
                // pages PageTo = 12 stores 10. The accepted value is mirrored into SearchCriteria
                // as well.
                if (value != this._pageTo && value >= PageFrom)
                {
                    this._pageTo = value <= this.PagesNumber ? value : this.PagesNumber;
                    FindandReplace.SearchCriteria.PageTo = _pageTo;
                    RaisePropertyChanged(() => PageTo);
                }
            }
        }
        public string SearchType
        {
            get
            {
                return this.searchType;
            }
            set
            {
                if (this.searchType != value)
                {
                    // CheckDiferent already stores value in searchType and rebuilds selectedTypes,
                    // so origin is kept to roll back if the user declines.
                    var origin = searchType;
                    string warning;
                    // A warning only prompts when the root group holds rules; otherwise the new
                    // types are kept without asking. Yes keeps the new types and clears the root
                    // group, whose rules may use properties now listed in the warning. No restores
                    // the old text and rebuilds selectedTypes from it.
                    if (!CheckDiferent(value, out warning))
                    {
                        SearchGroupProperties first = Groups.FirstOrDefault();
                        if (first != null && !first.IsEmpty)
                        {

                            if (MessageBox.Show(string.Format(Messages.WarningSearchValueChange, Environment.NewLine, warning, searchType), Messages.Warning, MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == MessageBoxResult.Yes)
                            {
                                first.Clear();
                            }
                            else
                            {
                                searchType = origin;
                                SearchTypes();
                            }
                        }
                    }
                    // Raised in every branch, so after a declined change the bound control reads
                    // back the restored text.
                    RaisePropertyChanged(() => SearchType);
                    this.SearchTagsCommand.RaiseCanExecuteChanged();
                }
            }
        }

        /// <summary>
        /// This method indicates whether a change in the searchType value will result in incompatible
        /// or missing search properties.  
        /// </summary>
        /// <param name="value">Proposed new value for the searchType.</param>
        /// <param name="warning">This variable indicates any possible incompatibilities or missing search properties.</param>
        /// <returns>True if there are no incompatibilities.</returns>
        private bool CheckDiferent(string value, out string warning)
        {
            // Compares the rule properties offered for the current types with those offered for
            // the new types. As a side effect, searchType and selectedTypes are switched to the
            // new value before the method returns.
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckDiferent", "Begin");
            Dictionary<object, string> origin = GetStructureElementProperties();
            searchType = value;
            SearchTypes();
            Dictionary<object, string> subSet = GetStructureElementProperties();
            StringBuilder stringBuilder = new StringBuilder();
            // master is the smaller key set, the new one on a tie. A count of 5 means it holds
            // only the five fixed relation entries, and no warning is built. Otherwise every key
            // of the larger set missing from master is listed. Old keys {relations, ID, Title}
            // against new {relations, ID} give the warning "Title" and a false result.
            Dictionary<object, string>.KeyCollection master = subSet.Count > origin.Count ? origin.Keys : subSet.Keys;
            if (master.Count != 5)
            {
                foreach(string key in subSet.Count > origin.Count ? subSet.Keys : origin.Keys)
                {
                    if(!master.Contains(key))
                    {
                        stringBuilder.Append((stringBuilder.Length > 0 ? "," : string.Empty) + key);
                    }
                }
            }

            warning = stringBuilder.ToString();

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckDiferent", "Finish");
            return string.IsNullOrWhiteSpace(warning);

        }
        public string QueryResult
        {
            get
            {
                return _queryResult;
            }
            set
            {
                _queryResult = value;
                RaisePropertyChanged(() => QueryResult);
            }
        }

        /// <summary>
        /// Assigning the current value again first flips it to false and notifies, then sets it
        /// back. A binding that reacts to changes therefore fires even when the same value is
        /// assigned twice in a row.
        /// </summary>
        public bool IsTextBoxFocused 
        {
            get { return _isFocused; }
            set
            {
                if (_isFocused==value)
                {
                    _isFocused = false;
                    RaisePropertyChanged(() => IsTextBoxFocused);
                }
                _isFocused = value;
                RaisePropertyChanged(() => IsTextBoxFocused);
            }
        }

        public ObservableCollection<SearchGroupProperties> Groups { get; private set; }

        public string SelectedOperation
        {
            get 
            { 
                return _selectedOperation; 
            }
            set
            {
                _selectedOperation = value;
                RaisePropertyChanged(() => SelectedOperation);
            }
        }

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

        /// <summary>
        /// Whether results are shown. Operation and Convert do nothing while it is false, and both
        /// SearchTypes and a new search set it to false.
        /// </summary>
        public bool TreeVisability
        {
            get 
            { 
                return this._treeVisability; 
            }
            set
            {
                if (value != this._treeVisability)
                {
                    this._treeVisability = value;
                    RaisePropertyChanged(() => TreeVisability);
                }
            }
        }

        /// <summary>
        /// Holds the results of the last search. The clear event, OnRemoveElements and the search
        /// continuation edit its children.
        /// </summary>
        public IStructureViewModel TreeRoot { get; private set; }

        public Operator SelectedTagOperator 
        {
            get
            { 
                return _selectedTagOperator; 
            }
            set
            {
                _selectedTagOperator = value;
                RaisePropertyChanged(() => SelectedTagOperator);
            }
        }

        public Operator SelectedTextContainOperator
        {
            get
            {
                return _selectedTextContainOperator;
            }
            set
            {
                _selectedTextContainOperator = value;
                RaisePropertyChanged(() => SelectedTextContainOperator);
            }
        }

        public ObservableCollection<IStructureViewModel> SelectedTagsElements
        {
            get { return _selectedTagsElements; }
        }

        /// <summary>
        /// Setting it rebuilds selectedTypes. When true, the whole SearchType text, commas
        /// included, becomes one type name instead of being split, unless it contains '*'.
        /// </summary>
        public bool SearchTypicalTag
        {
            get { return _searchTypicalTag; }
            set
            {
                _searchTypicalTag = value;
                SearchTypes();
                RaisePropertyChanged(() => SearchTypicalTag);
            }
        }

        #endregion        

        #region Subscribed methods

        /// <summary>
        /// Handles the two phases of removing results. With a result, that entry leaves the result
        /// tree at once, its index is kept and it is queued in _deletedList. With null, queued
        /// entries and results nested under them are removed, the tag tree selection is cleared,
        /// and the entry now at the remembered index is selected. If the result tree is empty, the
        /// queue is just dropped.
        /// </summary>
        public void OnRemoveElements(IStructureViewModel result)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "OnRemoveElements", "Begin");
            SelectionMode = Messages.DefaultSelection;
            if (this.TreeRoot.Children != null && this.TreeRoot.Children.Count > 0)
            {
                if (result != null)
                {
                    StopHighlight = true;
                    // The process of removing the element from the view will produce a whole 
                    // lot of SelectionChanged events.  
                    // As a result we require special measures to be taken 
                    // to avoid unintentional side-effects.
                    StructureElementAbstractViewModel.isInitialization++;
                    // IndexOf runs before Remove because the position is gone afterwards. A failed
                    // Remove stores -1, so the flush will not reselect anything.
                    int indexForRemove= this.TreeRoot.Children.IndexOf(result);
                    if (this.TreeRoot.Children.Remove(result))
                    {
                        _lastIndexOfRemoveElement = indexForRemove;
                    }
                    else
                    {
                        _lastIndexOfRemoveElement = -1;
                    }
                    _deletedList.Add(result);
                    // The result count in the message drops by one while the selected count stays
                    // as it was.
                    QueryResult = String.Format(Messages.QueryResult, TreeRoot.Children.Count, _selectedTagsElements.Count);
                    StructureElementAbstractViewModel.isInitialization--;
                    StopHighlight = false;
                }
                else
                {
                    StructureElementAbstractViewModel.isInitialization++;
                    foreach(var item in _deletedList)
                    {
                        // Removes each queued entry again and also any result whose TreePath
                        // starts with its path, which takes out entries nested beneath it.
                        var lstLinQ = TreeRoot.Children.Where(v => v.TreePath.StartsWith(item.TreePath)).ToList();
                        if(lstLinQ != null && lstLinQ.Count > 0)
                        {
                            lstLinQ.ForEach(v => { TreeRoot.Children.Remove(v); });
                        }
                        lstLinQ.Clear();
                    }


                    _deletedList.Clear();
                    StructureElementAbstractViewModel.isInitialization--;
                    // Reselects a neighbour only when a removal position was recorded. With four
                    // results and index 1 removed, the entry now at index 1 is selected. With
                    // index 3 removed, three remain and index 2, the last, is selected.
                    if (_lastIndexOfRemoveElement > -1)
                    {
                        if (tagRoot != null)
                        {
                            // Clears the tag tree selection and SelectedTagsElements before the
                            // new selection is made, so only the neighbour ends up selected when
                            // the change notification is raised.
                            tagRoot.EndBatchAndClearSelectedNodes(true);
                            SelectedTagsElements.Clear();
                        }
                        if (TreeRoot.Children.Count > 0)
                        {
                            IStructureViewModel ss = TreeRoot.Children[TreeRoot.Children.Count > _lastIndexOfRemoveElement ? _lastIndexOfRemoveElement : TreeRoot.Children.Count - 1];
                            if (ss != null)
                            {
                                ss.IsSelected = true;
                                tagRoot.RaiseSelectionChanged(true, true, true);
                            }
                        }
                        _lastIndexOfRemoveElement = -1;
                    }
                }
            }
            else
            {
                _deletedList.Clear();
            }

            RaisePropertyChanged(() => SelectionMode);

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "OnRemoveElements", "Finish");
        }

        /// <summary>
        /// Keeps the latest tag selection for Selection-scoped searches. With a non-empty selection
        /// and a non-empty result tree, it drops both cached context menus and raises KeyBindings
        /// and MenuOptions so they are rebuilt for the new selection. Otherwise it returns
        /// SelectionMode to the default.
        /// </summary>
        public void OnSelectTags(List<IStructureViewModel> tags)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "OnSelectTags", "Begin");
            tagsList = tags;
            if (tags != null && tags.Count > 0 && TreeRoot != null && TreeRoot.Children != null && TreeRoot.Children.Count > 0)
            {
                StopHighlight = false;
                // Notifications named Selected and UnSelected go out to listeners of this object;
                // no property by either name is declared in this class.
                RaisePropertyChanged("Selected");
                RaisePropertyChanged(() => this.KeyBindings);
                _contextMenuDefault = null;
                _contextMenuParentChild = null;
                RaisePropertyChanged(() => this.MenuOptions);

            }
            else
            {
                StopHighlight = false;
                SelectionMode = Messages.DefaultSelection;
                RaisePropertyChanged("UnSelected");

                RaisePropertyChanged(() => SelectionMode);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "OnSelectTags", "Finish");
        }
        #endregion

        #region Search

        /// <summary>
        /// Rebuilds selectedTypes from SearchType and hides the result tree. Blank text or 'P*'
        /// gives every type from ElementsTypes. 'P, H1,P' gives P and H1, trimmed and without the
        /// duplicate. With SearchTypicalTag on, 'P, H1' stays the single entry 'P, H1'.
        /// </summary>
        private void SearchTypes()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "SearchTypes", "Begin");
            TreeVisability = false;
            selectedTypes.Clear();
            if (!string.IsNullOrWhiteSpace(SearchType))
            {
                if (SearchType.Contains("*"))
                {
                    selectedTypes.AddRange(ElementsTypes());
                }
                else
                {
                    if (SearchTypicalTag)
                    {
                        selectedTypes.Add(SearchType);
                    }
                    else
                    {
                        foreach (string type in SearchType.Split(',').Select(t => t.Trim()).ToList())
                        {
                            if(!selectedTypes.Contains(type))
                                selectedTypes.Add(type);
                        }
                    }
                }
            }
            else
            {
                selectedTypes.AddRange(ElementsTypes());
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "SearchTypes", "Finish");
        }

        /// <summary>
        /// Builds the property list offered to search rules, keyed by display name with the
        /// property type name as value. One sample element per selected type is found in tagRoot
        /// and its public, browsable instance properties are read. The five relation entries
        /// (Parent, Sibling, Child, Next and Previous Tag) come first. Returns an empty dictionary
        /// when tagRoot has no children.
        /// </summary>
        private Dictionary<object, string> GetStructureElementProperties()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetStructureElementProperties", "Begin");
            Dictionary<object, string> typePropertyTypes = new Dictionary<object, string>();
            if (this.tagRoot != null && this.tagRoot.Children != null && this.tagRoot.Children.Count > 0)
            {
                List<IStructureElement> elementsList = new List<IStructureElement>();
                List<Type> allTypes = new List<Type>();
                foreach (var type in selectedTypes)
                {
                    // For each type, only the first top-level subtree that contains it supplies
                    // the sample. A type with no element in the document contributes nothing.
                    if (tagRoot.Children.Count > 0)
                    {
                        foreach (var structureElement in tagRoot.Children)
                        {
                            IStructureElement element = GetSturctureElement(structureElement, type);
                            if (element != null)
                            {
                                elementsList.Add(element);
                                break;
                            }
                        }
                    }
                }
                List<PropertyInfo> biggerListProperty = new List<PropertyInfo>();
                List<PropertyInfo> maxProperty = new List<PropertyInfo>();
                List<string> intersectList = new List<string>();
                List<PropertyInfo> intersectItemListProperty = new List<PropertyInfo>();
                foreach (IStructureElement element in elementsList)
                {
                    List<PropertyInfo> subList = new List<PropertyInfo>();
                    foreach (PropertyInfo p in element.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
                    {
                        if (IsBrowsable(p))
                        {
                            subList.Add(p);
                        }
                    }
                    // biggerListProperty is filled from the first sample only.
                    // intersectItemListProperty is recomputed on each pass that finds shared
                    // names, from that first sample and the current one. After the loop it holds
                    // the properties the first and last samples share, Type excluded, in the first
                    // sample's order.
                    if (biggerListProperty.Count == 0)
                    {
                        biggerListProperty.AddRange(subList);
                    }
                    intersectList = biggerListProperty.Select(a => a.Name).Intersect(subList.Select(b => b.Name)).ToList();
                    if (intersectList != null && intersectList.Count > 0)
                    {
                        intersectItemListProperty = biggerListProperty.Where(a => intersectList.Contains(a.Name) && a.Name != "Type").ToList();
                    }
                }
                typePropertyTypes.Add("Parent Tag", "Tag");
                typePropertyTypes.Add("Sibling Tag", "Tag");
                typePropertyTypes.Add("Child Tag", "Tag");
                typePropertyTypes.Add("Next Tag", "Tag");
                typePropertyTypes.Add("Previous Tag", "Tag");
                foreach (PropertyInfo item in intersectItemListProperty)
                {
                    string name = string.Empty;
                    name = item.Name;
                    if (name == "PdfID")
                    {
                        name = "ID";
                    }
                    else
                    {
                        // Display names get a space before each capital: 'ActualText' becomes
                        // 'Actual Text' and 'URL' becomes 'U R L', while PdfID is shown as 'ID'.
                        // CheckElementContainsSearchValue maps these names back.
                        name = Regex.Replace(name, "([A-Z])", " $0").TrimStart();
                    }
                    typePropertyTypes.Add(name, item.PropertyType.Name);
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetStructureElementProperties", "Finish");
            return typePropertyTypes;
        }

        public DelegateCommand SearchTagsCommand { get; private set; }

        /// <summary>
        /// Starts a search. On the UI thread it resets state, clears the result tree and raises
        /// isInitialization. The walk runs in a background task, and the continuation, back on the
        /// UI thread, publishes results and lowers the counter. When tagRoot has no children, the
        /// button is re-enabled and the counter lowered right away.
        /// </summary>
        private void SearchTags()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "SearchTags", "Begin");
            // A search that is still finishing shares the result list and token, so the new one
            // starts once it has completed.
            if (_searchTask != null && !_searchTask.IsCompleted)
            {
                _searchTask.ContinueWith(t => SearchTags(), TaskScheduler.FromCurrentSynchronizationContext());
                LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "SearchTags", "Finish");
                return;
            }
            EnableSearch = false;
            TreeVisability = false;
            WaitForResultVisablitiy = false;
            _lsts = null;
            // Clearing _property makes GetSelectedTypesFromProperty re-parse rule values that may
            // have been edited since the last search. The cached context menus are dropped too,
            // since the selection will change.
            _property = null;
            _contextMenuDefault = null;
            _contextMenuParentChild = null;
            _lastIndexOfRemoveElement = -1;
            // Balanced by the decrement in the continuation's finally block or, when there is
            // nothing to search, by the else branch below.
            StructureElementAbstractViewModel.isInitialization++;
            _deletedList.Clear();
            TreeRoot.Children.Clear();
            if (tagRoot.Children != null && tagRoot.Children.Count > 0)
            {
                WaitForResultVisablitiy = true;
                _token = new CancellationTokenSource();
                //Start search long running process
                _searchTask = Task.Factory.StartNew(() =>
                {
                    try
                    {
                        _lsts = new List<IStructureViewModel>();
                        // Document and Page scopes both walk the whole tree from tagRoot, with
                        // tagRoot as its own one-item sibling list. The Page range is applied
                        // inside checkStructureElementType.
                        if (Options == Options.Document || Options == Options.Page)
                        {
                            List<IStructureViewModel> list = new List<IStructureViewModel>();
                            list.Add(tagRoot);
                            this.checkStructureElementType(tagRoot, list);
                        }
                        else if (Options == Options.Selection)
                        {
                            // Selection scope walks each selected subtree, with the whole
                            // selection as the sibling list for the Next, Previous and Sibling
                            // rules. Returning on cancellation skips the text filter, but the
                            // continuation still runs and shows what was collected.
                            if (tagsList != null && tagsList.Count > 0)
                            {
                                foreach (IStructureViewModel item in tagsList)
                                {
                                    checkStructureElementType(item, tagsList);
                                    if (_token.IsCancellationRequested)
                                    {
                                        LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "SearchTags", "Finish");
                                        return;
                                    }
                                }
                            }
                        }

                        // Text filtering runs only when there are type matches and search text.
                        // Hits from GetAll are mapped back onto the collected results.
                        if (_lsts.Count > 0 && !string.IsNullOrWhiteSpace(FindandReplace.TextToFindSearchTags))
                        {
                            string message = string.Empty;
                            List<IStructureViewModel> copy = new List<IStructureViewModel>();
                            // GetAll searches the document unless page search is set in the
                            // criteria, and never the selection.
                            FindandReplace.SearchCriteria.SearchDocument = !FindandReplace.SearchCriteria.SearchPage;
                            FindandReplace.SearchCriteria.SearchSelection = false;
                            FindandReplace.ResetSearch();
                            FindandReplace._findAndReplaceManager.ResetSearch(FindandReplace.SearchCriteria);
                            List<IStructureViewModel> t = FindandReplace._findAndReplaceManager.GetAll(FindandReplace.SearchCriteria, out message, _token);
                            if (t != null && t.Count > 0)
                            {
                                foreach (IStructureViewModel item in t)
                                {
                                    // A structure element hit counts as itself, and a text run hit
                                    // counts as its grandparent (item.Parent.Parent). Either is
                                    // taken only if it is among the collected results, and each
                                    // result is taken once.
                                    if (item is StructureElementViewModel && _lsts.Contains(item) && !copy.Contains(item))
                                    {
                                        copy.Add(item);
                                    }
                                    else if (item is TextRunViewModel && _lsts.Contains(item.Parent.Parent) && !copy.Contains(item.Parent.Parent))
                                    {
                                        copy.Add(item.Parent.Parent);
                                    }
                                    if (_token.IsCancellationRequested)
                                    {
                                        break;
                                    }
                                }
                            }

                            // With Equal, only results containing the text are kept, sorted by
                            // tree path in natural order. With any other operator, results
                            // containing the text are removed.
                            if (SelectedTextContainOperator == Operator.Equal)
                            {
                                _lsts.Clear();
                                _lsts.AddRange(copy.OrderBy(e => e.TreePath, new AlphanumComparatorFast()));
                            }
                            else
                            {
                                // Under the non-Equal branch, grouping elements without actual,
                                // alternate or expansion text are also dropped. The cast assumes
                                // that every grouping element is a RoleMappedElement.
                                copy.AddRange(_lsts.Where(v => v.StructureElement is GroupingElement && !((RoleMappedElement)v.StructureElement).HasActualText && !((RoleMappedElement)v.StructureElement).HasAltText && !((RoleMappedElement)v.StructureElement).HasExpansionText));
                                copy.ForEach(v => _lsts.Remove(v));
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message);
                    }
                }).ContinueWith(w =>
                {
                    try
                    {
                        WaitForResultVisablitiy = false;
                        EnableSearch = true;
                        if (tagRoot != null)
                        {
                            // The argument passed is true only for Document scope.
                            tagRoot.EndBatchAndClearSelectedNodes(_options == Options.Document);
                        }
                        if (_lsts.Count > 0)
                        {
                            _lsts.ForEach(structureElement =>
                            {
                                TreeRoot.Children.Add(structureElement);
                            });
                            int count = 0;
                            // A fresh result set reports 0 as its selected count, so 12 matches
                            // give the message with 12 and 0.
                            QueryResult = String.Format(Messages.QueryResult, TreeRoot.Children.Count, count);
                            TreeVisability = true;
                            AdvancedSearchExpanded = false;
                        }
                        else
                        {
                            // No matches: the result tree stays hidden, a message is logged
                            // through LogManager, and IsTextBoxFocused is set so the text box
                            // takes focus.
                            TreeVisability = false;
                            LogManager.WriteMessage(Messages.NO_SEARCH_RESUTL_FOUND, EventLogEntryType.Information, true, false);
                            IsTextBoxFocused = true;
                            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "SearchTags", "Finish");
                        }
                    }
                    finally
                    {
                        StructureElementAbstractViewModel.isInitialization--;
                    }
                }, TaskScheduler.FromCurrentSynchronizationContext());
            }
            else
            {
                EnableSearch = true;
                StructureElementAbstractViewModel.isInitialization--;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "SearchTags", "Finish");
        }

        public bool WaitForResultVisablitiy
        {
            get
            {
                return _waitForResultVisablitiy;
            }
            set
            {
                if (value != _waitForResultVisablitiy)
                {
                    _waitForResultVisablitiy = value;
                    RaisePropertyChanged(() => WaitForResultVisablitiy);
                }
            }
        }

        public bool EnableSearch
        {
            get
            {
                return _enableSearch;
            }
            set
            {
                if (value != _enableSearch)
                {
                    _enableSearch = value;
                    RaisePropertyChanged(() => EnableSearch);
                }
            }
        }

        public DelegateCommand CancelSearch { get; private set; }

        /// <summary>
        /// Restores the idle UI state at once and signals the token. The walk stops at its next
        /// check, and the continuation still adds whatever had been collected by then. Before any
        /// search has run there is no token, and only the UI state is reset.
        /// </summary>
        private void Cancel()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "Cancel", "Begin");
            WaitForResultVisablitiy = false;
            EnableSearch = true;
            TreeVisability = false;
            if (_token != null)
            {
                _token.Cancel();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "Cancel", "Finish");
        }

        public static DelegateCommand<SearchGroupProperties> AddGroupCommand { get; private set; }

        /// <summary>
        /// Adds an empty nested group whose parent is the given group, so DeleteSearchGroup can
        /// later remove it from that parent.
        /// </summary>
        private void AddSearchGroup(SearchGroupProperties group)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "AddSearchGroup", "Begin");
            group.Groups.Add(new SearchGroupProperties(group));
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "AddSearchGroup", "Finish");
        }

        public static DelegateCommand<SearchGroupProperties> DeleteGroupCommand { get; private set; }

        /// <summary>
        /// A group without a parent, such as the root in Groups, is left in place.
        /// </summary>
        private void DeleteSearchGroup(SearchGroupProperties group)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "DeleteSearchGroup", "Begin");
            if (group.Parent != null)
            {
                group.Parent.Groups.Remove(group);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "DeleteSearchGroup", "Finish");
        }

        public static DelegateCommand<SearchGroupProperties> AddRuleCommand { get; private set; }

        /// <summary>
        /// The new rule's property choices are computed now from selectedTypes, so they reflect
        /// SearchType at the moment the rule is added.
        /// </summary>
        private void AddSearchRule(SearchGroupProperties group)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "AddSearchRule", "Begin");
            group.Properties.Add(new SearchProperties(this.GetStructureElementProperties(),group));
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "AddSearchRule", "Finish");
        }

        public static DelegateCommand<SearchProperties> DeleteRuleCommand { get; private set; }

        /// <summary>
        /// The rule is removed from the group it records as its own.
        /// </summary>
        private void DeleteSearchRule(SearchProperties properties)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "DeleteSearchRule", "Begin");
            properties.Group.Properties.Remove(properties);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "DeleteSearchRule", "Finish");
        }

        public DelegateCommand<object> OperationComand { get; private set; }
        public DelegateCommand<object> InsertComand { get; private set; }
        public DelegateCommand<object> ConvertComand { get; private set; }


        /// <summary>
        /// Runs the tag command named by the parameter's text on tagRoot's selection, but only
        /// while results are visible. Most branches require a non-empty selection and the command's
        /// CanExecute. CleanFull, CleanSkip and X run their command without those checks, and an
        /// unknown name does nothing.
        /// </summary>
        private void Operation(object obj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "Operation", "Begin");
            string str = obj.ToString();
            if (!string.IsNullOrWhiteSpace(str))
            {
                if(TreeVisability)
                {
                    List<IStructureViewModel> structList = tagRoot.MultipleSelectionService.SelectedItems.ToList();
                    if (str.Equals("Untagged"))
                    {
                        if (structList != null && structList.Count > 0)
                        {
                            if (StructureElementAbstractViewModel.DeleteCommand.CanExecute())
                            {
                                StructureElementAbstractViewModel.DeleteCommand.Execute();
                            }
                        }
                    }
                    else if (str.Equals("CleanFull"))
                    {
                        // CleanupCommand receives false for the full cleanup and true for the skip
                        // variant.
                        StructureElementAbstractViewModel.CleanupCommand.Execute(false);
                    }
                    else if (str.Equals("CleanSkip"))
                    {
                        StructureElementAbstractViewModel.CleanupCommand.Execute(true);
                    }
                    else if (str.Equals("X"))
                    {
                        StructureElementAbstractViewModel.CutCommand.Execute();
                    }
                    else if (str.Equals("LevelUp"))
                    {
                        if (structList != null && structList.Count > 0)
                        {
                            if (StructureElementAbstractViewModel.LevelUpCommand.CanExecute())
                            {
                                StructureElementAbstractViewModel.LevelUpCommand.Execute();
                            }
                        }
                    }
                    else if (str.Equals("Merge"))
                    {
                        if (structList != null && structList.Count > 0)
                        {
                            if (StructureElementAbstractViewModel.MergeCommand.CanExecute())
                            {
                                StructureElementAbstractViewModel.MergeCommand.Execute();
                            }
                        }
                    }
                    else if (str.Equals("Expand"))
                    {
                        if (structList != null && structList.Count > 0)
                        {
                            if (StructureElementAbstractViewModel.ExpandCommand.CanExecute())
                            {
                                StructureElementAbstractViewModel.ExpandCommand.Execute();
                            }
                        }
                    }
                    else if (str.Equals("Collapse"))
                    {
                        if (structList != null && structList.Count > 0)
                        {
                            if (StructureElementAbstractViewModel.CollapseCommand.CanExecute())
                            {
                                StructureElementAbstractViewModel.CollapseCommand.Execute();
                            }
                        }
                    }
                    else if (str.Equals("CreateAsParent"))
                    {
                        if (structList != null && structList.Count > 0)
                        {
                            if (StructureElementAbstractViewModel.CreateTagCommand.CanExecute(Operations.CreateTagAsParent))
                            {
                                StructureElementAbstractViewModel.CreateTagCommand.Execute(Operations.CreateTagAsParent);
                            }
                        }
                    }
                    else if (str.Equals("CreateAsChild"))
                    {
                        if (structList != null && structList.Count > 0)
                        {
                            if (StructureElementAbstractViewModel.CreateTagCommand.CanExecute(Operations.CreateTagAsChild))
                            {
                                StructureElementAbstractViewModel.CreateTagCommand.Execute(Operations.CreateTagAsChild);
                            }
                        }
                    }
                    else if (str.Equals("LevelUpChildren"))
                    {
                        if (structList != null && structList.Count > 0)
                        {
                            if (StructureElementAbstractViewModel.LevelUpChildrenCommand.CanExecute())
                            {
                                StructureElementAbstractViewModel.LevelUpChildrenCommand.Execute();
                            }
                        }
                    }
                    else if (str.Equals("LinearizeHorizontally"))
                    {
                        if (structList != null && structList.Count > 0)
                        {
                            if (TableViewModel.HorizontallyCommand.CanExecute())
                            {
                                TableViewModel.HorizontallyCommand.Execute();
                            }
                        }
                    }
                    else if (str.Equals("LinearizeVertically"))
                    {
                        if (structList != null && structList.Count > 0)
                        {
                            if (TableViewModel.VerticallyCommand.CanExecute())
                            {
                                TableViewModel.VerticallyCommand.Execute();
                            }
                        }
                    }
                }

            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "Operation", "Finish");
        }

        /// <summary>
        /// Renames every selected tag to the parameter's text inside an UndoBatch named ChangeType,
        /// then raises a selection-changed notification on the current root. Afterwards any batch
        /// still open on the document's undo root is ended. Nothing happens while results are
        /// hidden.
        /// </summary>
        private void Convert(object obj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "Convert", "Begin");
            if (TreeVisability)
            {
                PDFDocument doc = DocumentFactory.GetDocument();
                string tag = obj.ToString();
                if (!string.IsNullOrEmpty(tag))
                {
                    List<IStructureViewModel> lst = tagRoot.MultipleSelectionService.SelectedItems.ToList().ToList();

                    using (UndoBatch undo = new UndoBatch(DocumentFactory.GetDocument(), "ChangeType", false))
                    {
                        lst.ForEach(v =>
                        {
                            v.Caption = tag;
                        });
                    }
                    if (TagsRootViewModel.CurrentTagRoot != null)
                    {
                        TagsRootViewModel.CurrentTagRoot.RaiseSelectionChanged(false, true, true);
                    }
                }
                if (doc != null && UndoService.Current[doc].IsInBatch)
                {
                    UndoService.Current[doc].EndChangeSetBatch();
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "Convert", "Finish");
        }

        /// <summary>
        /// Ends any open undo batch first, then runs CreateTagCommand with the tag name as its
        /// parameter when there is a selection and the command accepts it. Unlike Convert, it does
        /// not look at TreeVisability.
        /// </summary>
        private void Insert(object obj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "Insert", "Begin");
            PDFDocument doc = DocumentFactory.GetDocument();
            List<IStructureViewModel> lst = tagRoot.MultipleSelectionService.SelectedItems.ToList();
            if (doc != null && UndoService.Current[doc].IsInBatch)
            {
                UndoService.Current[doc].EndChangeSetBatch();
            }
            string tag = obj.ToString();
            if (!string.IsNullOrEmpty(tag))
            {
                if (lst != null && lst.Count > 0)
                {
                    if (StructureElementAbstractViewModel.CreateTagCommand.CanExecute(tag))
                    {
                        StructureElementAbstractViewModel.CreateTagCommand.Execute(tag);
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "Insert", "Finish");
        }

        /// <summary>
        /// Convert applies only when the selection is non-empty and made up entirely of
        /// StructureElementViewModel items. A single selected item of any other type disables it.
        /// </summary>
        private bool CanConvertCommand(object obj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CanConvertCommand", "Begin");
            List<IStructureViewModel> lst = tagRoot.MultipleSelectionService.SelectedItems.ToList();
            bool flag;
            if (lst != null && lst.Count > 0)
            {
                flag =lst.All(v => v is StructureElementViewModel);
            }
            else
                flag = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CanConvertCommand", "Finish");
            return flag;
        }

        public bool CanInsertCommand(object obj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CanInsertCommand", "Begin");
            List<IStructureViewModel> lst = tagRoot.MultipleSelectionService.SelectedItems.ToList();
            bool flag = lst != null && lst.Count > 0;
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CanInsertCommand", "Finish");
            return flag;
        }

        /// <summary>
        /// Reacts only to the region name SearchTagRegion and focuses the control through the
        /// view's shared instance.
        /// </summary>
        public void FocusOnTextControl(String regionName)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "FocusOnTextControl", "Begin");
            
            if (regionName == "SearchTagRegion")
            {
                SearchTagsView view = SearchTagsView.GetInstance;
                view.FocusOnControl();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "FocusOnTextControl", "Finish");
        }


        #region Private Method

        /// <summary>
        /// Depth-first walk that decides, for each element, whether it joins _lsts. elementsList is
        /// the list the element belongs to and serves as its siblings for the Next, Previous and
        /// Sibling rules. BasicElement leaves only update inPageRange, and other elements recurse
        /// into their children, each of which gets its parent's Children as its sibling list.
        /// </summary>
        private void checkStructureElementType(IStructureViewModel structureElement, List<IStructureViewModel> elementsList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "checkStructureElementType", "Begin");
            if (_token.IsCancellationRequested)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "checkStructureElementType", "Finish");
                return;
            }
            bool? flag = null;
            // Only StructureElementViewModel nodes with an underlying element are tested. Other
            // nodes still take part in the descent or the page-range check below.
            if (structureElement.StructureElement != null && structureElement is StructureElementViewModel)
            {
                // Compare the items in the search drop-down list against structureElement.Caption
                if (SelectedTagOperator == Operator.Equal ? selectedTypes.Any(type => type == structureElement.Caption) :
                    selectedTypes.All(type => type != structureElement.Caption))
                {
                    // If the root group has no rules, the type test alone decides; otherwise the
                    // root group must also evaluate to true. A group that evaluates nothing leaves
                    // flag null, which does not count as a match.
                    SearchGroupProperties first = Groups.FirstOrDefault();
                    if (first != null && !first.IsEmpty)
                    {
                        CheckProperties(first, elementsList, structureElement, ref flag);
                    }
                    else
                    {
                        flag = true;
                    }
                }

                if (flag.HasValue && flag.Value == true)
                {
                    _lsts.Add(structureElement);
                    _lastViewAdded = structureElement;

                    // Once the Structure Element has been added to the list of valid elements
                    // (the _lsts member), the "inPageRange" member should be reset for the next 
                    // new Structure Element -- regardless of whether any page range conditions or
                    // previous condition have been met.  If the next Structure Element did not reset
                    // "inPageRange", we will run the risk of adding it to the list due to
                    // the previous values set in "inPageRange" by the prior Structure Element.

                    inPageRange = false;
                }
            }

            //This checks whether the structure element is a basic element
            if (structureElement.StructureElement is BasicElement)
            {
                BasicElement basicElement = structureElement.StructureElement as BasicElement;

                // Accumulates with OR over the leaves visited since the last reset. The accepted
                // range is [PageFrom - 1, PageTo): with PageFrom 2 and PageTo 3, PageNumber values
                // 1 and 2 count.
                inPageRange |= ((PageFrom - 1) <= basicElement.PageNumber && basicElement.PageNumber < PageTo);
            }
            else
            {
                foreach (var element in structureElement.Children)
                {
                    checkStructureElementType(element, structureElement.Children.ToList());

                    if (_token.IsCancellationRequested)
                    {
                        break;
                    }
                }

                 // If the (Page) Option is set in the Search UI and none of the content of this
                 // Structure Element occurred in the valid pages, the Search Result is removed
                 // from our list of successful matches.
                if (this.Options == Options.Page && !inPageRange)
                    _lsts.Remove(structureElement);
                
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "checkStructureElementType", "Finish");
        }

        /// <summary>
        /// Evaluates one rule group into flag. Non-empty subgroups are evaluated first,
        /// recursively, and then each rule that has a property name. Results combine with the
        /// group's AND or OR, seeded by the first result. Under AND, evaluation stops at the first
        /// false: rules true, false, x give false and x is never evaluated. Under OR, false then
        /// true gives true.
        /// </summary>
        private void CheckProperties(SearchGroupProperties group, List<IStructureViewModel> elementsList, IStructureViewModel structureElement, ref bool? flag)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckProperties", "Begin");
            // First we are checking if currnet element meets the requirement
            
            if(group.Groups.Count > 0)
            {
                foreach(SearchGroupProperties subGroup in group.Groups.Where(g => !g.IsEmpty))
                {
                    // Each subgroup starts from an unset value, so its own first result seeds it.
                    bool? isFilled = null;
                    CheckProperties(subGroup, elementsList, structureElement, ref isFilled);
                    if(!flag.HasValue)
                    {
                        flag = isFilled;
                    }
                    else
                    {
                        flag = group.LogicalOperation == LogicalOperationType.AND ? isFilled.Value && flag.Value : isFilled.Value || flag.Value;
                    }
                    if(flag == false && group.LogicalOperation == LogicalOperationType.AND)
                    {
                        break;
                    }
                }
            }
            bool isMatch = false;
            foreach (SearchProperties item in group.Properties.Where(p => !String.IsNullOrWhiteSpace(p.PropertyName)))
            {
                // Rules whose property type is "Tag" are the five relation entries from
                // GetStructureElementProperties and are dispatched by the start of their name. All
                // other rules compare a property value.
                if (item.SelectedProperty.Value == "Tag")
                {
                    if (item.PropertyName.StartsWith("Parent"))
                    {
                        isMatch = CheckParentandOfElement(structureElement, item);
                    }
                    else if (item.PropertyName.StartsWith("Child"))
                    {
                        isMatch = CheckChildOfElement(structureElement, item);
                    }
                    else if (item.PropertyName.StartsWith("Sibling"))
                    {
                        isMatch = CheckSiblingOfElement(structureElement, item, elementsList);
                    }
                    else if (item.PropertyName.StartsWith("Next"))
                    {
                        isMatch = CheckNextOfElement(structureElement, item, elementsList);
                    }
                    else if (item.PropertyName.StartsWith("Previous"))
                    {
                        isMatch = CheckPreviousOfElement(structureElement, item, elementsList);
                    }
                }
                else
                {
                    isMatch = CheckElementContainsSearchValue(structureElement, item);
                }
                if (!flag.HasValue)
                {
                    flag = isMatch;
                }
                else
                {
                    flag = group.LogicalOperation == LogicalOperationType.AND ? isMatch && flag.Value : isMatch || flag.Value; 
                }
                if(flag == false && group.LogicalOperation == LogicalOperationType.AND)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckProperties", "Finish");
                    return;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckProperties", "Finish");
        }
        /// <summary>
        /// Parses a rule value into tag type names, caching the result because the walk calls this
        /// for every element and rule. 'H1, H2' gives H1 and H2. A blank value, or any value
        /// containing '*', gives an empty list, which the relation checks treat as matching
        /// anything; CheckChildOfElement is the exception for childless elements.
        /// </summary>
        private List<string> GetSelectedTypesFromProperty(SearchProperties property)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetSelectedTypesFromProperty", "Begin");

            //
            // Because it is possible to call this function hundreds of thousands of times with the same data,
            // we have put in a cache to avoid over-parsing the data.  There is a very strong chance that
            // consecutive calls will involve the same or similar types of searches....
            //

            if (_selectedTypes == null || _property != property)
            {
                // The cache is keyed by reference. Another SearchProperties with identical text is
                // parsed again, while an edited Value on the same instance is only picked up once
                // _property is reset.
                _property = property;
                _selectedTypes = new List<string>();

                if (!string.IsNullOrWhiteSpace(property.Value))
                {
                    if (property.Value.Contains("*"))
                    {
                        _selectedTypes.Clear();
                    }
                    else
                    {
                        _selectedTypes = property.Value.Split(',').Select(t => t.Trim()).ToList();
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetSelectedTypesFromProperty", "Finish");
            return _selectedTypes;
            
        }

        /// <summary>
        /// "Is" matches when any listed type fits the view-model, and any other operation matches
        /// when none does. "Text" is tested against TextViewModel and other names against Caption.
        /// With ['P', 'Text'], a TextViewModel whose Caption is not P passes "Is" and fails "Is
        /// not".
        /// </summary>
        private bool CheckTagType(string selectedOperation,List<string> types,IStructureViewModel viewModel)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckTagType", "Begin");
            bool isMatch = false;
            if (selectedOperation == "Is")
            {
                isMatch = types.Any(type => type == "Text" ? viewModel is TextViewModel : type == viewModel.Caption); 
            }
            else
            {
                isMatch = types.All(type => type == "Text" ? !(viewModel is TextViewModel) : type != viewModel.Caption);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckTagType", "Finish");
            return isMatch;
        }

        /// <summary>
        /// When types are listed, an element without a parent fails. When none are listed, the rule
        /// passes.
        /// </summary>
        private bool CheckParentandOfElement(IStructureViewModel element, SearchProperties property)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckParentandOfElement", "Begin");
            bool match = true;
            List<string> selectedParentTypes = GetSelectedTypesFromProperty(property);
            if (selectedParentTypes.Count > 0)
            {
                match = false;
                if (element.Parent != null)
                {
                    match = CheckTagType(property.SelectedOperation, selectedParentTypes, element.Parent);
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckParentandOfElement", "Finish");
            return match;
        }

        /// <summary>
        /// A childless element passes only under "Is not", whatever types are listed. Otherwise
        /// "Is" needs some child of a listed type, and any other operation needs every child to be
        /// of none of them.
        /// </summary>
        private bool CheckChildOfElement(IStructureViewModel element, SearchProperties property)
        {

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckChildOfElement", "Begin");
            bool match = true;
            if (element.Children == null || element.Children.Count == 0)
            {
                if (property.SelectedOperation == "Is not")
                {
                    match = true;
                }
                else
                {
                    match = false;
                }
            }
            else
            {
                List<string> selectedChildTypes = GetSelectedTypesFromProperty(property);
                if (selectedChildTypes != null && selectedChildTypes.Count > 0)
                {
                    match = false;
                    if (property.SelectedOperation == "Is")
                    {
                        match = element.Children.Any(ch=>CheckTagType(property.SelectedOperation, selectedChildTypes, ch));
                    }
                    else
                    {
                        match = element.Children.All(ch => CheckTagType(property.SelectedOperation, selectedChildTypes, ch));
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckChildOfElement", "Finish");
            return match;
        }

        /// <summary>
        /// Looks at the next entry in the sibling list. An element missing from the list fails, and
        /// the last entry passes only under "Is not". With siblings [P, H1]: for P, "Is H1" passes;
        /// for H1, "Is not P" passes because nothing follows it.
        /// </summary>
        private bool CheckNextOfElement(IStructureViewModel element, SearchProperties property, List<IStructureViewModel> elementsList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckNextOfElement", "Begin");
            bool match = true;
            List<string> selectedNextTypes = GetSelectedTypesFromProperty(property);
            if (selectedNextTypes != null && selectedNextTypes.Count > 0)
            {
                match = false;
                int currentEleIndex = elementsList.IndexOf(element);
                if (currentEleIndex > -1)
                {
                    ++currentEleIndex;
                    if (currentEleIndex < elementsList.Count)
                    {
                        IStructureViewModel nextElement = elementsList[currentEleIndex];
                        match = CheckTagType(property.SelectedOperation, selectedNextTypes, nextElement);
                    }
                    else
                    {
                        if (property.SelectedOperation == "Is not")
                        {
                            match = true;
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckNextOfElement", "Finish");
            return match;
        }

        /// <summary>
        /// Looks at the previous entry in the sibling list. When types are listed, the first entry,
        /// or an element not in the list, fails under either operation.
        /// </summary>
        private bool CheckPreviousOfElement(IStructureViewModel element, SearchProperties property, List<IStructureViewModel> elementsList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckPreviousOfElement", "Begin");
            bool match = true;
            List<string> selectedNextTypes = GetSelectedTypesFromProperty(property);
            if (selectedNextTypes != null && selectedNextTypes.Count > 0)
            {
                match = false;
                int currentEleIndex = elementsList.IndexOf(element);
                currentEleIndex--;
                if (currentEleIndex >= 0 && currentEleIndex < elementsList.Count)
                {
                    IStructureViewModel previousElement = elementsList[currentEleIndex];
                    match = CheckTagType(property.SelectedOperation, selectedNextTypes, previousElement);
                }
                else
                {
                    match = false;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckPreviousOfElement", "Finish");
            return match;
        }

        /// <summary>
        /// Compares every other entry of the sibling list. "Is" stops with true at the first match.
        /// Other operations stop with false at the first sibling of a listed type, so they pass
        /// only if there is none. An element with no other siblings fails.
        /// </summary>
        private bool CheckSiblingOfElement(IStructureViewModel structureElement, SearchProperties property, List<IStructureViewModel> elementsList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckSiblingOfElement", "Begin");
            bool match = true;
            List<string> selectedSiblings = GetSelectedTypesFromProperty(property);
            if (selectedSiblings != null && selectedSiblings.Count > 0)
            {
                match = false;
                foreach (IStructureViewModel sibling in elementsList)
                {
                    if (sibling != structureElement)
                    {
                        match = CheckTagType(property.SelectedOperation, selectedSiblings, sibling);
                        //checking for both, any sibling is matching with right tag
                        if (property.SelectedOperation == "Is" & match)
                        {
                            break;
                        }
                        else if(property.SelectedOperation != "Is" && !match)
                        {
                            break;
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckSiblingOfElement", "Finish");
            return match;
        }
        
        /// <summary>
        /// Compares one property of the underlying element with the rule value. The display name
        /// maps back to the property name: 'ID' to PdfID and 'Actual Text' to ActualText. Other
        /// types use Is, Is not, Contains and Doesn't contain, compared case-sensitively. A null
        /// rule value or an unknown operator gives false.
        /// </summary>
        private static bool CheckElementContainsSearchValue(IStructureViewModel structureElement, SearchProperties property)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckElementContainsSearchValue", "Begin");
            bool match = false;
            if (property.Value != null)
            {   
                string newName = string.Empty;
                if (property.PropertyName == "ID")
                {
                    newName = "PdfID";
                }
                else
                {
                    newName = property.PropertyName.Replace(" ", string.Empty);
                }
                // The property is read by reflection from the element's runtime type. A name that
                // type lacks throws here, and a null property value is read as an empty string.
                string _val = System.Convert.ToString(structureElement.StructureElement.GetType().GetProperty(newName).GetValue(structureElement.StructureElement, null));
                // Type names starting with "Int", such as Int32 from
                // GetStructureElementProperties, are compared as integers with >, <, >=, <=, = and
                // <>. With ">" and value 3, a property value of 5 matches. int.Parse throws on
                // text that is not a whole number.
                if (property.SelectedProperty.Value.StartsWith("Int", StringComparison.CurrentCultureIgnoreCase))
                {
                    if (property.SelectedOperation == ">")
                    {
                        if (int.Parse(_val) > int.Parse(property.Value))
                        {
                            match = true;
                        }
                        else
                        {
                            match = false;
                        }
                    }
                    else if (property.SelectedOperation == "<")
                    {
                        if (int.Parse(_val) < int.Parse(property.Value))
                        {
                            match = true;
                        }
                        else
                        {
                            match = false;
                        }
                    }
                    else if (property.SelectedOperation == ">=")
                    {
                        if (int.Parse(_val) >= int.Parse(property.Value))
                        {
                            match = true;
                        }
                        else
                        {
                            match = false;
                        }
                    }
                    else if (property.SelectedOperation == "<=")
                    {
                        if (int.Parse(_val) <= int.Parse(property.Value))
                        {
                            match = true;
                        }
                        else
                        {
                            match = false;
                        }
                    }
                    else if (property.SelectedOperation == "=")
                    {
                        if (int.Parse(_val) == int.Parse(property.Value))
                        {
                            match = true;
                        }
                        else
                        {
                            match = false;
                        }
                    }
                    else if (property.SelectedOperation == "<>")
                    {
                        if (int.Parse(_val) != int.Parse(property.Value))
                        {
                            match = true;
                        }
                        else
                        {
                            match = false;
                        }
                    }
                }
                else
                {
                    if (property.SelectedOperation == "Doesn't contain")
                    {
                        if (!_val.Contains(property.Value))
                        {
                            match = true;
                        }
                        else
                        {
                            match = false;
                        }
                    }
                    else if (property.SelectedOperation == "Is not")
                    {
                        if (_val != property.Value)
                        {
                            match = true;
                        }
                        else
                        {
                            match = false;
                        }
                    }
                    else if (property.SelectedOperation == "Contains")
                    {
                        if (_val.Contains(property.Value))
                        {
                            match = true;
                        }
                        else
                        {
                            match = false;
                        }
                    }
                    else if (property.SelectedOperation == "Is")
                    {
                        if (_val == property.Value)
                        {
                            match = true;
                        }
                        else
                        {
                            match = false;
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "CheckElementContainsSearchValue", "Finish");
            return match;
        }

        /// <summary>
        /// A property without a BrowsableAttribute, inherited attributes included, counts as
        /// browsable. [Browsable(false)] keeps it out of the rule property list.
        /// </summary>
        public bool IsBrowsable(PropertyInfo p)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "IsBrowsable", "Begin");
            var browsable = p.GetCustomAttributes(true).FirstOrDefault(att => att is BrowsableAttribute);
            if (browsable != null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "IsBrowsable", "Finish");
                return ((BrowsableAttribute)browsable).Browsable;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "IsBrowsable", "Finish");
            return true;
        }

        /// <summary>
        /// Returns the DisplayName of the last DisplayNameAttribute found, or an empty string when
        /// there is none.
        /// </summary>
        public string getDisplayName(PropertyInfo p)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "getDisplayName", "Begin");
            String info = String.Empty;
            foreach (var att in p.GetCustomAttributes(true))
            {
                if (att is DisplayNameAttribute)
                {
                    info = ((DisplayNameAttribute)att).DisplayName;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "getDisplayName", "Finish");
            return info;
        }

        /// <summary>
        /// Depth-first, pre-order search for the first element whose Type equals type. It descends
        /// only through nodes backed by a StructureElement, so subtrees under any other node are
        /// not searched.
        /// </summary>
        private IStructureElement GetSturctureElement(IStructureViewModel element, string type)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetSturctureElement", "Begin");
            IStructureElement foundElement = null;
            if (element.StructureElement is StructureElement)
            {
                if ((element.StructureElement as StructureElement).Type == type)
                {
                    foundElement = element.StructureElement;
                }
                else
                {
                    foreach (IStructureViewModel structure in element.Children)
                    {
                        foundElement = GetSturctureElement(structure, type);
                        if (foundElement != null)
                        {
                            break;
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetSturctureElement", "Finish");
            return foundElement;
        }

        private static List<string> elementTypes;

        /// <summary>
        /// Built on the first call and kept in a static field, so every instance and every later
        /// document share it. It holds the standard type names, then the document's role-map source
        /// names, then DocumentFactory.tagsList entries not already present. Role-map names are
        /// added without a duplicate check. If no document exists at the first call, only the
        /// standard names are cached.
        /// </summary>
        private static IList<string> ElementsTypes()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "ElementsTypes", "Begin");
            if (elementTypes == null)
            {
                elementTypes = new List<string>();
                elementTypes.AddRange(RoleMappedElement.GetStandardTypeNames());
                if (DocumentFactory.GetDocument() != null)
                {
                    //If role map exist
                    ObservableCollection<RoleMap> roleMap = DocumentFactory.GetDocument().RoleMaps;
                    if (roleMap != null && roleMap.Count > 0)
                    {
                        elementTypes.AddRange(roleMap.Select(a => a.From).ToList());
                    }

                    if (DocumentFactory.tagsList != null && DocumentFactory.tagsList.Count > 0)
                    {
                        foreach(string tag in DocumentFactory.tagsList.ToList())
                        {
                            if(!elementTypes.Contains(tag))
                            {
                                elementTypes.Add(tag);
                            }
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "ElementsTypes", "Finish");
            return elementTypes;
        }

        #endregion

        #region Keybinding and MenuOptions

        /// <summary>
        /// Operations that the current tag root offers for its selection, or an empty list when
        /// there is no current root.
        /// </summary>
        private List<Operation> CurrentSelectionOperations
        {
            get
            {
                List<Operation> menuItems = new List<Operation>();
                if (TagsRootViewModel.CurrentTagRoot != null)
                {
                    menuItems = TagsRootViewModel.CurrentTagRoot.CurrentSelectionOperations;
                }
                return menuItems;
            }
        }
        /// <summary>
        /// Flattens the key bindings of all leaf operations, nested ones included, and is rebuilt
        /// on every read.
        /// </summary>
        public IList<KeyBinding> KeyBindings
        {
            get
            {
                List<KeyBinding> bindings = new List<KeyBinding>();
                foreach (Operation item in CurrentSelectionOperations)
                {
                    IList<KeyBinding> localBindings = GetOperationNestedKeyBindings(item);
                    if (localBindings != null && localBindings.Count > 0)
                    {
                        bindings.AddRange(localBindings);
                    }
                }
                return bindings;
            }
        }

        /// <summary>
        /// Recurses into child operations, and a leaf contributes its own binding. A leaf whose
        /// parameter text contains "sibling" also adds a copy bound to the keypad plus key for
        /// CreateTagAfterAsSibling, or the minus key otherwise.
        /// </summary>
        private List<KeyBinding> GetOperationNestedKeyBindings(Operation item)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetOperationNestedKeyBindings", "Begin");
            List<KeyBinding> bindings = new List<KeyBinding>();
            if (item.Children != null && item.Children.Count > 0)
            {

                foreach (Operation op in item.Children)
                {
                    IList<KeyBinding> localBindings = GetOperationNestedKeyBindings(op);
                    if (localBindings != null && localBindings.Count > 0)
                    {
                        bindings.AddRange(localBindings);
                    }
                }
            }
            else
            {
                KeyBinding kb = item.OperationKeyBinding;
                if (kb != null)
                {
                    bindings.Add(kb);
                    if (kb.CommandParameter is Operation && (kb.CommandParameter as Operation).Text.Contains("sibling"))
                    {
                        KeyBinding newBinding = kb.Clone() as KeyBinding;
                        newBinding.Key = (kb.CommandParameter as Operation).Text == Operations.CreateTagAfterAsSibling ? Key.Add : Key.Subtract;
                        bindings.Add(newBinding);
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetOperationNestedKeyBindings", "Finish");
            return bindings;
        }

        ContextMenu _contextMenuDefault;
        ContextMenu _contextMenuParentChild;

        /// <summary>
        /// Two menus are cached, one per selection mode. While either slot is empty, each read
        /// builds a menu from the current selection and stores it in the current mode's slot if
        /// that slot is empty. Once both are filled, the cached menu for the mode is returned.
        /// OnSelectTags and SearchTags empty both slots. The result is null when there is no
        /// current root or no operation.
        /// </summary>
        public virtual ContextMenu MenuOptions
        {
            get
            {
                if (TagsRootViewModel.CurrentTagRoot == null)
                {
                    return null;
                }
                ContextMenu menu = null;
                if (_contextMenuDefault == null || _contextMenuParentChild == null)
                {
                    List<Operation> items = GetCurrentSelectionOperations();
                    if (items.Count > 0)
                    {
                        menu = new ContextMenu();
                        foreach (Operation item in items)
                        {
                            KeyValuePair<MenuItem, KeyBinding> pair = GetMenuItem(item);
                            menu.Items.Add(pair.Key);
                            // Only operations with a key add an input binding; for the others
                            // GetMenuItem returns a null binding.
                            if (item.Key != Key.None)
                            {
                                menu.InputBindings.Add(pair.Value);
                            }
                        }
                        if (SelectionMode == Messages.ParentChildSelection && _contextMenuParentChild == null)
                        {
                            _contextMenuParentChild = menu;
                        }
                        if (SelectionMode == Messages.DefaultSelection && _contextMenuDefault == null)
                        {
                            _contextMenuDefault = menu;
                        }
                    }
                }
                else
                {
                    menu = SelectionMode == Messages.ParentChildSelection ? _contextMenuParentChild : _contextMenuDefault;
                }
                return menu;
            }
        }

        /// <summary>
        /// Starts from the menu of the selected item with the most options, the last of equal ones
        /// in selection order. If the selection mixes view-model types, options not offered by
        /// every selected item are dropped, matched by Text. In parent-child mode, merge,
        /// highlight, cut, copy, paste and both level-up operations are removed.
        /// </summary>
        private List<Operation> GetCurrentSelectionOperations()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetCurrentSelectionOperations", "Begin");
            List<Operation> menuItems = new List<Operation>();
            List<IStructureViewModel> lst = tagRoot.MultipleSelectionService.SelectedItems;
            if (lst != null && lst.Count > 0)
            {
                //This is ok, since at least one always exists thus view will never get invoked as null
                IStructureViewModel view = lst.OrderBy(vv => vv.MenuOptions.Count).LastOrDefault();
                List<Operation> lstMenuOption = view.MenuOptions.ToList();
                if (!lst.All(t => t.GetType() == view.GetType()))
                    lst.ForEach(v =>
                    {
                        // Iterates a copy, so options can be removed from lstMenuOption inside the
                        // loop.
                        lstMenuOption.ToList().ForEach(o =>
                        {
                            if (v.MenuOptions.Where(oo => oo.Text == o.Text).Count() == 0)
                            {
                                lstMenuOption.Remove(o);
                            }
                        });
                    });
                if (SelectionMode == Messages.ParentChildSelection)
                {
                    Operation m = lstMenuOption.Where(oo => oo.Text == Operations.MergeTag).FirstOrDefault();
                    if (m != null)
                        lstMenuOption.Remove(m);

                    m = lstMenuOption.Where(oo => oo.Text == Operations.MergeTables).FirstOrDefault();
                    if (m != null)
                        lstMenuOption.Remove(m);

                    m = lstMenuOption.Where(oo => oo.Text == Operations.HighlightContent).FirstOrDefault();
                    if (m != null)
                        lstMenuOption.Remove(m);

                    m = lstMenuOption.Where(oo => oo.Text == Operations.Cut).FirstOrDefault();
                    if (m != null)
                        lstMenuOption.Remove(m);

                    m = lstMenuOption.Where(oo => oo.Text == Operations.Copy).FirstOrDefault();
                    if (m != null)
                        lstMenuOption.Remove(m);

                    m = lstMenuOption.Where(oo => oo.Text == Operations.Paste).FirstOrDefault();
                    if (m != null)
                        lstMenuOption.Remove(m);

                    m = lstMenuOption.Where(oo => oo.Text == Operations.LevelUp).FirstOrDefault();
                    if (m != null)
                        lstMenuOption.Remove(m);
                    m = lstMenuOption.Where(oo => oo.Text == Operations.LevelUpChildren).FirstOrDefault();
                    if (m != null)
                        lstMenuOption.Remove(m);
                }
                menuItems = lstMenuOption;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetCurrentSelectionOperations", "Finish");
            return menuItems;
        }

        /// <summary>
        /// Builds a menu item for an operation: a leaf gets its command, and a parent gets submenus
        /// built recursively. With modifiers, the gesture text comes from KeyGestureConverter, for
        /// example Ctrl+X; without them it is just the key name. Returns the item with the
        /// operation's key binding, which is null when it has no key.
        /// </summary>
        private KeyValuePair<MenuItem, KeyBinding> GetMenuItem(Operation item)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetMenuItem", "Begin");
            MenuItem i = new MenuItem();
            if (item.Children == null || item.Children.Count == 0)
            {
                i.Command = item.Command;
                i.CommandParameter = item.CommandParameter;
            }
            i.Header = item.Text;
            KeyBinding k = null;
            if (item.Key != Key.None)
            {
                k = item.OperationKeyBinding;
                if (item.Modifiers != ModifierKeys.None)
                {
                    KeyGestureConverter kg = new KeyGestureConverter();
                    i.InputGestureText = kg.ConvertToString(k.Gesture);

                }
                else
                {
                    i.InputGestureText = k.Key.ToString();
                }
            }
            if (item.Children != null && item.Children.Count > 0)
            {
                foreach (Operation op in item.Children)
                {
                    KeyValuePair<MenuItem, KeyBinding> keyItem = GetMenuItem(op);
                    i.Items.Add(keyItem.Key);
                    if (op.Key != Key.None)
                    {
                        i.InputBindings.Add(keyItem.Value);
                    }
                }
            }
            if (item.IsChecked.HasValue)
            {
                i.IsChecked = item.IsChecked.Value;
            }
            KeyValuePair<MenuItem, KeyBinding> pair = new KeyValuePair<MenuItem, KeyBinding>(i, k);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "GetMenuItem", "Finish");
            return pair;
        }

        /// <summary>
        /// Selects the given tags in parent-child mode: each is marked selected but not
        /// user-selected, SelectionMode switches so MenuOptions uses the parent-child menu, and one
        /// selection-changed notification follows. Skipped while tagRoot is in a batch.
        /// </summary>
        public void SelelctedStructures(List<IStructureViewModel> lst)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "SelelctedStructures", "Begin");
            if (tagRoot != null && !tagRoot.IsInBatch)
            {
                tagRoot.MultipleSelectionService.IsParentChildSeletionMode = true;
                lst.ForEach(v =>
                {
                    v.IsUserSelected = false;
                    v.IsSelected = true;

                });
                SelectionMode = Messages.ParentChildSelection;
                tagRoot.RaiseSelectionChanged(true, true, false);
                RaisePropertyChanged(() => SelectionMode);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "SelelctedStructures", "Finish");
        }


        /// <summary>
        /// Setting this auto-property raises no notification, so callers raise SelectionMode
        /// themselves after changing it.
        /// </summary>
        public string SelectionMode { get; set; }

        /// <summary>
        /// True only while OnRemoveElements removes a single result; the other paths that set it
        /// set it to false.
        /// </summary>
        public bool StopHighlight { get; set; }

        #endregion

        /// <summary>
        /// Re-announces the page range and refreshes the find-and-replace criteria so bound views
        /// read them again.
        /// </summary>
        public void Refresh()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "Refresh", "Begin");
            RaisePropertyChanged(() => PageFrom);
            RaisePropertyChanged(() => PageTo);
            FindandReplace.SearchCriteria.Refresh();
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "SearchTagsViewModel", "Refresh", "Finish");
        }
        #endregion

        /// <summary>
        /// Drops the references held by this instance. The static rule and group commands are
        /// shared by all instances and are nulled here as well.
        /// </summary>
        ~SearchTagsViewModel()
        {
            tagRoot = null; TreeRoot = null; SearchTagsCommand = null; AddGroupCommand = null; AddRuleCommand = null;
            DeleteGroupCommand = null; DeleteRuleCommand = null; _selectedTagsElements = null; selectedTypes = null;
        }
    }
}
