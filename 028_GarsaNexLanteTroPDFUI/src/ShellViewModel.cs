/*
 * Acts as the view model behind the main editor window. The MEF-invoked constructor stores the
 * injected event aggregator in the static DocumentFactory.TheEventAggregator, subscribes handlers
 * for load, selection, page-view, validation and panel events, and restores the selection type and
 * the empty-element preference from user settings. It then creates the interaction requests that
 * the view answers with dialogs and the commands the ribbon binds to. After that, data arrives
 * mostly through those events and through reads of Document, which is looked up again on every
 * access, so members that need a document check it for null first.
 */
using CyviDor.Model;
using Divelements.SandDock;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.ViewModel;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Bookmarks;
using GarsaNex.LanteTro.PDF.CheckpointConfiguration;
using GarsaNex.LanteTro.PDF.Help;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.LicenseManager;
using GarsaNex.LanteTro.PDF.NamedDestination;
using GarsaNex.LanteTro.PDF.PropertiesModel;
using GarsaNex.LanteTro.PDF.Result;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Structure;
using GarsaNex.LanteTro.PDF.Untagged;
using PropertyTools.Wpf;
using System;
using LoggerLibrary;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Composition;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Input;
using System.Windows.Threading;

namespace GarsaNex.LanteTro.PDF.UI
{
    // Add the Export Attribute
    [Export]
    /// <summary>
    /// Description of Shell.xaml
    /// </summary>
    public partial class ShellViewModel : NotificationObject, IEditorOperations, ISupportsUndo
    {
        #region Constructor"

        const string REGION = "Region";

        const string _metaData = "MetaData";

        /// <summary>
        /// Serves as the out target of Enum.TryParse when the saved "SelectionType" setting is
        /// restored, before that value is handed to CurrentSelectionType.
        /// </summary>
        private SelectionType _currentSelectionType;

        private List<IStructureViewModel> _lstStructuerViewModels;

        private List<IUntaggedViewModel> _lstUntaggedViewModels;

        private List<IBookmarkViewModel> _lstBookmarkViewModels;

        private List<IStructureViewModel> _previousListStructuerViewModels = new List<IStructureViewModel>();

        private List<IStructureViewModel> _currentListStructuerViewModels = new List<IStructureViewModel>();

        private string selectedTag = string.Empty;

        private DelegateCommand _paginationPanelCommand;

        private DelegateCommand _aboutPanelCommand;

        /// <summary>
        /// Set only by LastSelectedTagChanged, so it keeps the last non-null tag even after a null
        /// is published.
        /// </summary>
        private IStructureViewModel _lastSelectedTag;

        private PanelNames _activePanel;

        /// <summary>
        /// Scratch list that both role-map getters overwrite with the current role names, with
        /// underscores swapped for "˗".
        /// </summary>
        private List<string> _list;

        /// <summary>
        /// Built lazily by the ToggleRoleMappedList getter and kept until the setter replaces it.
        /// </summary>
        private ObservableCollection<RibbonMenuItem> _ToggleRoleMappedList;

        private ObservableCollection<string> _RoleMappedList;

        private bool _userEditVisibility;

        private bool _userTxtVisibility;

        private string _user0;
        private string _user1;
        private string _user2;
        private string _user3;
        private string _user4;
        private string _user5;
        private string _user6;
        private string _user7;
        private string _user8;

        private List<Operation> _menuOptions;

        private bool _operationVisibility;

        private string _header;

        private bool _isPageNumberFocused;

        private CommandBindingCollection _CommandBindings;

        private string _proprtiesTitle;

        private bool _considerElementsContainingOnlySpacesToBeEmpty;

        /// <summary>
        /// One-based page number held as text; the view-change handler writes this field directly
        /// and raises PageNumber itself.
        /// </summary>
        private string _pageNumber;

        private string _zoomPercentage;

        private string _totalPages;

        /// <summary>
        /// MEF calls this constructor and supplies the shared IEventAggregator that every
        /// subscription below uses.
        /// </summary>
        [ImportingConstructor]
        public ShellViewModel([Import]IEventAggregator eventAggregator)
        {
            // Each method logs a "Begin" and "Finish" pair under its own name, so an unmatched
            // "Begin" in the log marks where a call stopped.
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "ShellViewModel", "Begin");

            // Static back-reference through which structure element view models reach this
            // instance's editor operations; a later instance would overwrite it.
            StructureElementAbstractViewModel.iEditorOperation = this;
            UpgradeLicenseEnabled = true;
            //assign event aggregator instnace
            DocumentFactory.TheEventAggregator = eventAggregator;

            //subscribe standard event
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<string>>().Subscribe(SetFocuse);
            // The payload type picks the event, so OnLoad receives every
            // CompositePresentationEvent<object> published anywhere on the aggregator.
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<object>>().Subscribe(OnLoad);
            DocumentFactory.TheEventAggregator.GetEvent<HideRegionCompositPresentation>().Subscribe(OnUnLoad);
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Dictionary<IModelElement, List<IModelElement>>>>().Subscribe(OnValidate);
            // Each published SelectionType is handed, with the current CurrentSelectionType, to
            // SelectionTypeHelper.AddValue.
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<SelectionType>>().Subscribe(type => SelectionTypeHelper.AddValue(CurrentSelectionType, type));

            DocumentFactory.TheEventAggregator.GetEvent<AcrobatViewChangeCompositePresentationEvent>().Subscribe(change =>
            {
                // Page and zoom updates are ignored while no document is open and while an undo
                // batch on the document is in progress.
                if (Document != null && !MonitoredUndo.UndoService.Current[Document].IsInBatch)
                {
                    // The change value is a flag set, so one event can report both a page change
                    // and a zoom change.
                    if ((change & PageViewHandler.PageViewUpdate.PAGENUM) == PageViewHandler.PageViewUpdate.PAGENUM)
                    {
                        // GetPageNum is zero-based, so page index 0 is shown as "1".
                        _pageNumber = (PageViewHandler.GetPageNum(Document.ModelDocument.GetModel()) + 1).ToString();
                        RaisePropertyChanged(() => PageNumber);
                    }

                    if ((change & PageViewHandler.PageViewUpdate.ZOOM) == PageViewHandler.PageViewUpdate.ZOOM)
                    {
                        double zoom = PageViewHandler.GetZoom(Document.ModelDocument.GetModel());
                        // The zoom factor becomes a whole percentage, e.g. 1.25 gives "125".
                        ZoomPercentage = System.Convert.ToInt32(zoom * 100.0d).ToString();
                    }
                }
            });

            // OnSelectionChanged has overloads for structure, untagged and bookmark lists; the
            // payload's list type picks which one runs.
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>().Subscribe(OnSelectionChanged);

            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IUntaggedViewModel>>>().Subscribe(OnSelectionChanged);

            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<List<IBookmarkViewModel>>>().Subscribe(OnSelectionChanged);

            DocumentFactory.TheEventAggregator.GetEvent<PropertiesWindowNameChanged>().Subscribe((a) => { PropertiesTitle = a; });

            DocumentFactory.TheEventAggregator.GetEvent<LastSelectedTagCompositePresentationEvent>().Subscribe(LastSelectedTagChanged);
            // Role-map events are also sent to an OnSelectionChanged overload chosen by their
            // payload type.
            DocumentFactory.TheEventAggregator.GetEvent<RoleMappedCompositPresentation>().Subscribe(OnSelectionChanged);
 
            DocumentFactory.TheEventAggregator.GetEvent<PaginationSectionCompositePresentationEvent>().Subscribe(OnPaginationSectionChanged);

            // Restores the saved selection type; a blank or unparsable value falls back to Sibling
            // | Parent | SingleSibling. Enum.TryParse also accepts comma-separated flag names.
            var selectedType = AppConfig.GetUserSettings("SelectionType");
            if (string.IsNullOrWhiteSpace(selectedType) == false)
            {
                if (Enum.TryParse(selectedType, out _currentSelectionType))
                    CurrentSelectionType = _currentSelectionType;
                else
                    CurrentSelectionType = SelectionType.Sibling | SelectionType.Parent | SelectionType.SingleSibling;
            }
            else
            {
                CurrentSelectionType = SelectionType.Sibling | SelectionType.Parent | SelectionType.SingleSibling;
            }

            // bool.Parse accepts only "True" or "False" in any letter case, the form
            // UserPreferences writes with bool.TrueString and bool.FalseString.
            ConsiderElementsContainingOnlySpacesToBeEmpty = bool.Parse(AppConfig.GetUserSettings("ConsiderElementsContainingOnlySpacesToBeEmpty"));

            // These requests must exist before any method calls Raise on them; the view answers
            // each request by showing its dialog.
            SwitchPanelsRequest = new InteractionRequest<SwitchPanels>();

            UserPreferencesPanelRequest = new InteractionRequest<UserPreferencesPanel>();

            PaginationPanelRequest = new InteractionRequest<PaginationPanel>();

            AboutPanelRequest = new InteractionRequest<AboutWindowAction>();

            // The collection is created first because InitializeCommandBindings fills it.
            _CommandBindings = new CommandBindingCollection();
            InitializeCommandBindings();

            // Placeholder display values kept until the first page-view change event replaces
            // them.
            _pageNumber = "1";
            _totalPages = "10";

            // Commands built with a can-execute predicate are only re-queried after
            // RaiseCanExecuteChanged, as LastSelectedTagChanged does for Insert and Generate.
            GenerateComand = new DelegateCommand<object>(Generate, CanGenerateCommand);
            ConvertComand = new DelegateCommand<object>(Convert, CanConvertCommand);
            InsertComand = new DelegateCommand<object>(Insert, CanInsertCommand);

            OperationComand = new DelegateCommand<object>(Operation);

            // LoadCommand can always run; its parameter names the panel that LoadWindow opens.
            LoadCommand = new DelegateCommand<object>(LoadWindow, p => true);

            LoadFindReplaceCommand = new DelegateCommand<object>(OnLoadFindReplacePanel);
            ModifyMetaDataCommand = new DelegateCommand(ModifyMetaData, () => true);

            // Quick save and save-and-close share the IsSave predicate, so they are enabled and
            // disabled together.
            QuickSaveCommand = new DelegateCommand(QuickSaveChanges, IsSave);
            SaveCommand = new DelegateCommand(SaveAndClose, IsSave);

            GotoPageCommand = new DelegateCommand<object>(GotoPage, CanGotoPage);

            FirstPageCommand = new DelegateCommand(NavigateFirstPage, CanNavigateFirstPage);
            LastPageCommand = new DelegateCommand(NavigateLastPage, CanNavigateLastPage);

            ZoomingCommand = new DelegateCommand<object>(Zoom, CanZoom);

            RotateCommand = new DelegateCommand<object>(Rotate, CanRotate);

            ViewsNavigationCommand = new DelegateCommand<object>(ViewsNavigation, CanViewsNavigation);

            GapsBetweenPagesCommand = new DelegateCommand<object>(GapsBetweenPages, CanGapsBetweenPages);

            PagesViewsCommand = new DelegateCommand<object>(PagesViews, CanPagesViews);
            ResetPanelsLocationCommand = new DelegateCommand(ResetPanelsLocation);

            SelectionTypeCommand = new DelegateCommand<object>(ChangeSelectionType, CanChangeSelectionType);

            LoadSearchTagsCommand = new DelegateCommand(OnLoadSearchTagsPanel);

            UpgradeLicenseCommand = new DelegateCommand(UpgradeLicense, CanUpgradeLicense);

            UserTagsEditComand = new DelegateCommand(UserTagsEdit);
            UserTagsCloseComand = new DelegateCommand(UserTagsClose);
            UserTagsClearComand = new DelegateCommand(UserTagsClear);

            PageNumberFocusCommand = new DelegateCommand(FocusOnPageNumber);
            RecallCommand = new DelegateCommand(RecallTag, CanRecallTag);

            GenerateSpansCommand = new DelegateCommand(GenerateSpans, CanGenerateSpans);
            GenerateXMLCommand = new DelegateCommand(GenerateXML, CanGenerateXML);
            GenerateXMLTagCommand = new DelegateCommand(GenerateXMLTag, CanGenerateXML);
            CheckUpdatesNowCommand = new DelegateCommand(CheckUpdatesNow, CanCheckUpdates);
            // Forwards the parameter to the Shell2 singleton; the role-map menu items pass
            // themselves as that parameter.
            ToggleButtonChecked = new DelegateCommand<object>((b) => Shell2.GetInstance.ToggleButtonChecked(b), (b) => true);

            Header = string.Empty;

            // This starts as the localized default title and is later replaced by each
            // PropertiesWindowNameChanged event.
            PropertiesTitle = SataLiteResources.UI.Properties;
            UserTxtVisibility = true;

            Consecutively = true;

            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "ShellViewModel", "Finish");
        }

        /// <summary>
        /// A null tag is ignored. A non-null tag is stored and the Insert and Generate commands are
        /// told to re-query CanInsertCommand and CanGenerateCommand, so their buttons reflect the
        /// new tag.
        /// </summary>
        private void LastSelectedTagChanged(IStructureViewModel view)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "LastSelectedTagChanged", "Begin");

            if (view != null)
            {
                _lastSelectedTag = view;
                InsertComand.RaiseCanExecuteChanged();
                GenerateComand.RaiseCanExecuteChanged();
            }

            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "LastSelectedTagChanged", "Finish");
        }
        #endregion "Constructor"

        #region "Public properties"

        public InteractionRequest<SwitchPanels> SwitchPanelsRequest
        {
            get;
            private set;
        }

        /// <summary>
        /// Shows the panel titles (the dictionary keys) and returns the one the user picked. The
        /// result is set inside the callback, so the value comes back only if the view runs that
        /// callback before Raise returns, as a modal dialog does; otherwise the empty string is
        /// returned.
        /// </summary>
        private string OnSwitchPanels(Dictionary<string, Enum> content)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "OnSwitchPanels", "Begin");

            string result = string.Empty;

            SwitchPanelsRequest.Raise(new SwitchPanels
            {
                Content = content.Keys
            }, cb =>
            {
                result = cb.Selected;
            });

            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "OnSwitchPanels", "Finish");

            return result;
        }

        private DelegateCommand _openPopupCommand;

        public DelegateCommand OpenPopupCommand
        {
            get
            {
                // Created on first read and reused on every later read.
                return _openPopupCommand ?? (_openPopupCommand = new DelegateCommand(OpenPopupClick));
            }
        }

        /// <summary>
        /// Asks the user to pick among the active windows. The Metadata title goes through
        /// ModifyMetaDataCommand; any other title is resolved to its panel enum, whose name
        /// LoadWindow opens. A blank selection does nothing.
        /// </summary>
        private void OpenPopupClick()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "OpenPopupClick", "Begin");

            var activeWindows = GetActiveWindows();

            var _selectedTitle = OnSwitchPanels(activeWindows);
            if (!string.IsNullOrWhiteSpace(_selectedTitle))
            {
                if (_selectedTitle == SataLiteResources.UI.Metadata)
                {
                    ModifyMetaDataCommand.Execute();
                }
                else
                {
                    // Matching uses Contains, so a key that only includes the selected text also
                    // matches, and the first such key in enumeration order is used.
                    string panel = activeWindows.FirstOrDefault(kvp => kvp.Key.Contains(_selectedTitle)).Value.ToString();
                    if (!string.IsNullOrEmpty(panel))
                    {
                        LoadWindow(panel);
                    }
                }
            }

            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "OpenPopupClick", "Finish");
        }

        public InteractionRequest<UserPreferencesPanel> UserPreferencesPanelRequest
        {
            get;
            private set;
        }

        private DelegateCommand _userPreferencesCommand;

        public DelegateCommand UserPreferencesCommand
        {
            get
            {
                return _userPreferencesCommand ?? (_userPreferencesCommand = new DelegateCommand(UserPreferences));
            }
        }

        /// <summary>
        /// Loads five preferences with defaults (false for the flags, "4" for the bookmark heading
        /// level) and shows them in the preferences dialog. Edits come back through the callback
        /// into locals, and all five are written to user settings only when the dialog reports
        /// Confirmed; cancelling leaves the stored settings as they were.
        /// </summary>
        private void UserPreferences()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "UserPreferences", "Begin");

            TryParseUserSetting("ConsiderElementsContainingOnlySpacesToBeEmpty", out bool isElementContainSpaces, false);
            TryParseUserSetting("IncludeText", out bool isIncludeText, false);
            TryParseUserSetting("StandardCompliant", out bool isStandardCompliant, false);
            TryParseUserSetting("KeepReportFilter", out bool isKeepReportFilter, false);
            string selectedHeadingLevel = GetUserSetting("BookmarksHeadingsLevel", "4");

            bool isConfirmed = false;

            UserPreferencesPanelRequest.Raise(new UserPreferencesPanel
            {
                Content = isElementContainSpaces,
                IncludeText = isIncludeText,
                StandardCompliant = isStandardCompliant,
                SelectedHeadingLevel = selectedHeadingLevel,
                HeadingsLevelList = GetHeadingLevels(),
                KeepReportFilter = isKeepReportFilter,
            }, cb =>
            {
                // Content carries the "elements containing only spaces are empty" flag, so it is
                // cast back to bool.
                isElementContainSpaces = (bool)cb.Content;
                selectedHeadingLevel = cb.SelectedHeadingLevel;
                isConfirmed = cb.Confirmed;
                isIncludeText = cb.IncludeText;
                isStandardCompliant = cb.StandardCompliant;
                isKeepReportFilter = cb.KeepReportFilter;
            });

            if (isConfirmed)
            {
                // Flags are stored as bool.TrueString or bool.FalseString so that they parse back
                // as booleans.
                AppConfig.SetUserSettings("ConsiderElementsContainingOnlySpacesToBeEmpty", isElementContainSpaces ? bool.TrueString : bool.FalseString);
                AppConfig.SetUserSettings("BookmarksHeadingsLevel", selectedHeadingLevel);
                AppConfig.SetUserSettings("IncludeText", isIncludeText ? bool.TrueString : bool.FalseString);
                AppConfig.SetUserSettings("StandardCompliant", isStandardCompliant ? bool.TrueString : bool.FalseString);
                AppConfig.SetUserSettings("KeepReportFilter", isKeepReportFilter ? bool.TrueString : bool.FalseString);
            }

            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "UserPreferences", "Finish");
        }

        /// <summary>
        /// Builds the checkable role-map menu once, the first time it is read with a document open.
        /// Later reads return the cached items even if the document's role maps change, until the
        /// setter assigns a new collection.
        /// </summary>
        public ObservableCollection<RibbonMenuItem> ToggleRoleMappedList
        {
            get
            {
                if (Document != null && _ToggleRoleMappedList == null)
                {
                    // WPF treats an underscore in a header as an access-key marker, so each
                    // underscore is swapped for "˗" to keep it visible; "H_1" becomes "H˗1".
                    _list = Document.RoleMaps.Select(roleMap => roleMap.From.Replace("_", "˗")).ToList();
                    _ToggleRoleMappedList = new ObservableCollection<RibbonMenuItem>();
                    foreach (string roleName in _list)
                    {
                        var menuItem = new RibbonMenuItem
                        {
                            Header = roleName,
                            MinWidth = 100d,
                            IsCheckable = true,
                            Command = ToggleButtonChecked
                        };
                        // Set after the initializer because the item cannot refer to itself there;
                        // passing the item lets the toggle handler tell which entry was clicked.
                        menuItem.CommandParameter = menuItem;
                        _ToggleRoleMappedList.Add(menuItem);
                    }
                }

                return _ToggleRoleMappedList;
            }
            set
            {
                // Replacing the list also refreshes the four ribbon enable flags that depend on
                // it.
                if (_ToggleRoleMappedList != value)
                {
                    _ToggleRoleMappedList = value;
                    RaisePropertyChanged(() => ToggleRoleMappedList);
                    RaisePropertyChanged(() => EnableRolemapRibbonMenu);
                    RaisePropertyChanged(() => EnableInsertRolemapRibbonMenu);
                    RaisePropertyChanged(() => EnableConvertRibbonMenu);
                    RaisePropertyChanged(() => EnableConvertRolemapRibbonMenu);
                }
            }
        }

        /// <summary>
        /// The standard tags with no ribbon button of their own, as the toggle tab's Standard Tags
        /// menu lists them; the Insert and Convert tabs' Standard Tags menus both list these.
        /// </summary>
        public IList<string> StandardTagList { get; } = new List<string> { "Annot", "Art", "BibEntry", "BlockQuote", "Code", "Div", "Document", "Formula", "Index",
            "NonStruct", "Part", "Private", "Quote", "RB", "RP", "RT", "Ruby", "Sect", "TBody", "TFoot", "THead", "Warichu", "WP", "WT" };

        /// <summary>
        /// Unlike the toggle list, this getter rebuilds a new collection on every read while a
        /// document is open. With no document it returns whatever was last stored, which may be
        /// null.
        /// </summary>
        public ObservableCollection<string> RoleMappedList
        {
            get
            {
                if (Document != null)
                {
                    _list = Document.RoleMaps.Select(roleMap => roleMap.From.Replace("_", "˗")).ToList();
                    _RoleMappedList = new ObservableCollection<string>(_list);
                }

                return _RoleMappedList;
            }
            set
            {
                if (_RoleMappedList != value)
                {
                    _RoleMappedList = value;
                    RaisePropertyChanged(() => RoleMappedList);
                    RaisePropertyChanged(() => EnableRolemapRibbonMenu);
                    RaisePropertyChanged(() => EnableInsertRolemapRibbonMenu);
                    RaisePropertyChanged(() => EnableConvertRibbonMenu);
                    RaisePropertyChanged(() => EnableConvertRolemapRibbonMenu);
                }
            }
        }

        /// <summary>
        /// Reads false when no document is open, so TextDirectionRight then reads true. Writes are
        /// ignored without a document and raise no change.
        /// </summary>
        private bool LefttoRight
        {
            get
            {
                return Document != null && Document.isLefttoRight;
            }
            set
            {
                if (Document != null)
                {
                    Document.isLefttoRight = value;
                    RaisePropertyChanged(() => TextDirectionLeft);
                    RaisePropertyChanged(() => TextDirectionRight);
                }
            }
        }

        /// <summary>
        /// TextDirectionLeft and TextDirectionRight are two views of one flag, as two radio buttons
        /// need; setting either one raises change notifications for both.
        /// </summary>
        public bool TextDirectionLeft
        {
            get { return LefttoRight; }
            set { LefttoRight = value; }
        }

        public bool TextDirectionRight
        {
            get { return !LefttoRight; }
            // Setting Right to true stores false in LefttoRight, and setting it to false stores
            // true.
            set { LefttoRight = !value; }
        }

        /// <summary>
        /// Asks DocumentFactory each time rather than caching, so the value follows whichever
        /// document is current and is null when none is open.
        /// </summary>
        public PDFDocument Document
        {
            get
            {
                return DocumentFactory.GetDocument();
            }
        }

        /// <summary>
        /// Returns the currently active selection handler on every read rather than holding one.
        /// </summary>
        internal ModelElementSelectionHandler SelectionHandler
        {
            get
            {
                return ModelElementSelectionHandler.GetActiveInstance();
            }
        }

        #endregion "Public properties"
    }
}
