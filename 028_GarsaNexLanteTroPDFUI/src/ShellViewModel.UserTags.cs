/*
 * Adds the shell view model's members for reading user settings and running the pagination dialog,
 * which turns the current selection into header or footer events for one page or a range of pages.
 * It also covers resetting the panel layout, showing the About dialog, switching the selection
 * mode, focusing a docked panel, and the nine user tag fields with their edit and view toggles and
 * undoable edits. The ribbon-menu properties at the end derive rolemap enablement from the
 * role-mapped list and two plain flags. Pagination reads shared selection state from
 * SelectionHandler and hands its results to other modules through the document's event aggregator.
 */
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Help;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Untagged;
using Divelements.SandDock;
using MonitoredUndo;
using PropertyTools;
using PropertyTools.DataAnnotations;
using System;
using LoggerLibrary;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.ComponentModel.Composition;
using Infrastructure = GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Structure;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.RoleMap;
using CyviDor.Acrobat.Sdk.Functions;
using GarsaNex.LanteTro.PDF.PropertiesModel;

namespace GarsaNex.LanteTro.PDF.UI
{
    /// <summary>
    /// This is the ShellViewModel
    /// </summary>
    public partial class ShellViewModel : NotificationObject, IEditorOperations, ISupportsUndo
    {
        #region Private Methods

        /// <summary>
        /// This method is used to TryParse the user setting Key.
        /// </summary>
        /// <param name="settingKey"></param>
        /// <param name="result"></param>
        /// <param name="defaultValue"></param>
        private void TryParseUserSetting(string settingKey, out bool result, bool defaultValue = false)
        {
            // bool.TryParse accepts "True" or "false" in any letter case; a missing setting, blank
            // text or any other word fails the parse, so the caller gets defaultValue rather than
            // an exception.
            if (bool.TryParse(AppConfig.GetUserSettings(settingKey), out bool truthValue))
            {
                result = truthValue;
            }
            else
            {
                // The out parameter must be assigned on every path, so the fallback is written
                // here; a call like TryParseUserSetting("X", out v) with an unparsable value
                // leaves v false.
                result = defaultValue;
            }
        }

        /// <summary>
        /// This method is Used to fetch the settingKey.
        /// </summary>
        /// <param name="settingKey"></param>
        /// <param name="defaultValue"></param>
        /// <returns></returns>
        private string GetUserSetting(string settingKey, string defaultValue = "")
        {
            string value = AppConfig.GetUserSettings(settingKey);
            // Null, empty and whitespace-only settings all fall back to the default, so a stored "
            // " reads back as defaultValue and not as spaces.
            return (string.IsNullOrWhiteSpace(value)) ? defaultValue : value;
        }

        /// <summary>
        /// This method is Used to get the Heading levels.
        /// </summary>
        /// <returns></returns>
        private List<string> GetHeadingLevels()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "GetHeadingLevels", "Begin");
            // Builds seven entries in display order: "All" first, then the heading levels "1"
            // through "6" as strings, so index 0 is the catch-all choice and index n is level n.
            List<string> levels = new List<string>();
            levels.Add("All");
            levels.Add("1");
            levels.Add("2");
            levels.Add("3");
            levels.Add("4");
            levels.Add("5");
            levels.Add("6");

            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "GetHeadingLevels", "Finish");
            return levels;
        }
        #endregion
        #region Actions

        /// <summary>
        /// The view raises the pagination dialog through this request; Pagination copies the
        /// dialog's answers back in the callback it passes to Raise.
        /// </summary>
        public InteractionRequest<PaginationPanel> PaginationPanelRequest { get; private set; }

        /// <summary>
        /// Command to Use Pagination.
        /// </summary>
        public DelegateCommand PaginationPanelCommand
        {
            get
            {
                // The command is created on first read and cached in _paginationPanelCommand, so
                // every binding shares one instance and one can-execute predicate.
                return _paginationPanelCommand ?? (_paginationPanelCommand = new DelegateCommand(this.Pagination, () =>
                {
                    // Enabled only with a live SelectionHandler, a selection confined to one page
                    // and a selection rectangle whose midpoint has positive X and Y, so a
                    // selection at or left of or below the origin keeps the command disabled.
                    return (SelectionHandler != null && SelectionHandler.IsSelectionOnSinglePage && SelectionHandler.SelectionASFixedRect.MidPointX > 0 && SelectionHandler.SelectionASFixedRect.MidPointY > 0) ? true : false;
                }));
            }
        }

        /// <summary>
        /// This is the pagination method.
        /// </summary>
        private void Pagination()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "Pagination", "Begin");

            if (SelectionHandler != null)
            {
                int totalPages;
                // TotalPages is text; if it does not parse, totalPages stays 0, and the all-pages
                // branch then sets from=1 and to=0, so its loop runs no iterations.
                int.TryParse(TotalPages, out totalPages);
                int from = 0;
                int to = 0;
                bool isConfirmed = false;
                // Preselects header or footer in the dialog: a selection whose top edge lies above
                // MIDPAGE_FIXED_400 proposes a header, otherwise a footer, and the two flags are
                // always opposite.
                bool headrDiraction = SelectionHandler.SelectionASFixedRect.top > MIDPAGE_FIXED_400 ? true : false;
                bool currentPage = false;
                bool rangePages = false;

                // The dialog opens on the current-page option with page range 1 to 1; the callback
                // copies the user's choices into the locals. The checks below read them right
                // after Raise returns, so if the callback has not run by then, isConfirmed stays
                // false and nothing changes.
                PaginationPanelRequest.Raise(new PaginationPanel { Pages = totalPages, CurrentPage = true, HeadrDiraction = headrDiraction, FooterDiraction = !headrDiraction, PageFrom = 1, PageTo = 1 }, (cb) =>
                {
                    from = cb.PageFrom;
                    to = cb.PageTo;
                    headrDiraction = cb.HeadrDiraction;
                    currentPage = cb.CurrentPage;
                    rangePages = cb.RangePages;
                    isConfirmed = cb.Confirmed;
                });

                if (isConfirmed)
                {
                    int currentPg;
                    // All tag moves caused by this pagination run inside one undo batch named
                    // "Pagination", so a single undo reverts the whole operation, whichever branch
                    // ran.
                    using (UndoBatch undo = new UndoBatch(DocumentFactory.GetDocument(), "Pagination", false))
                    {
                        if (currentPage)
                        {
                            List<IDragSource> listArtifact = new List<IDragSource>();
                            List<IDragSource> listAnnot = new List<IDragSource>();
                            // A null result from CurrentlySelectedElements is replaced by an empty
                            // Hashtable, so the loop body never runs and no event is published.
                            // Keys are page numbers and values are lists of model elements.
                            foreach (DictionaryEntry entry in (IEnumerable)SelectionHandler.CurrentlySelectedElements() ?? new Hashtable())
                            {
                                // The page number comes from the dictionary key; a key that does
                                // not parse leaves currentPg at 0.
                                int.TryParse(entry.Key.ToString(), out currentPg);
                                IList listElementSelection = entry.Value as IList;
                                foreach (IModelElement element in listElementSelection)
                                {
                                    IDragSource ds = element.GetObject() as IDragSource;
                                    if (ds != null)
                                    {
                                        // Annotations and every other selected object go into
                                        // separate lists, because the Pagination event carries
                                        // them as two distinct drag-source collections.
                                        if (element is IAnnotation)
                                            listAnnot.Add(ds);
                                        else
                                            listArtifact.Add(ds);

                                        // When several structure nodes are selected, the parent of
                                        // the last one visited is kept as _lastSelectedTag.
                                        if (ds is IStructureViewModel)
                                            _lastSelectedTag = (ds as IStructureViewModel).Parent;
                                    }
                                }

                                // Subscribers receive the page number, header-or-footer choice and
                                // both drag-source lists; the page number here is the selection's
                                // own key.
                                DocumentFactory.TheEventAggregator.GetEvent<PaginationCompositePresentationEvent>().Publish(new Pagination() { PageNum = currentPg, IsHeader = headrDiraction, ArtifactDragSource = listArtifact, AnnotDragSource = listAnnot });
                                // The break stops after the first dictionary entry the enumeration
                                // yields, so at most one page's elements are published.
                                break;
                            }
                        }
                        else
                        {
                            if (!rangePages)
                            {
                                // With neither the current page nor a range chosen, the run covers
                                // every page: from=1, to=totalPages.
                                from = 1;
                                to = totalPages;
                            }

                            FilterHelper filter = this.Document.SelectionFilterHelper;
                            // Selection filtering is turned off while the loop reselects each page
                            // and is restored at the end of this branch. The catch below swallows
                            // loop exceptions, so the reset still runs after a failure inside the
                            // try.
                            filter.EscapeFiltering = true;
                            // The original selection rectangle is captured once so that the same
                            // region is selected again on every page in the range.
                            ASFixedRect activeSelectionRect = this.SelectionHandler.SelectionASFixedRect;
                            IInternalModel im = this.Document.ModelDocument.GetModel() as IInternalModel;
                            IntPtr avDoc = im.GetAVDoc();
                            // The Acrobat page view belongs to the open AV document; if it comes
                            // back zero, each iteration only clears the selection and publishes
                            // nothing.
                            IntPtr pageView = AVLayer.AVDocGetPageView(avDoc);
                            try
                            {
                                // The dialog uses 1-based pages and the loop uses 0-based indexes:
                                // from=3, to=5 visits i=2, 3 and 4.
                                for (int i = from - 1; i < to; i++) 
                                {
                                    // At i=0, 50, 100 and so on, a full garbage collection is
                                    // forced and the dispatcher runs an empty action at Background
                                    // priority, which lets queued UI work at higher priority
                                    // finish before the loop goes on.
                                    if (i % 50 == 0) // workaround to eliminate crash caused by memory overflow
                                    {
                                        GC.Collect();
                                        Dispatcher.CurrentDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Background,
                                        new Action(() =>
                                        {
                                        }));
                                    }
                                    // Clearing first ensures that the elements gathered for page i
                                    // come only from the selection made on that page.
                                    this.SelectionHandler.ClearSelection();                                    
                                
                                    if (pageView != IntPtr.Zero)
                                    {
                                        // Moves the view to page i and then reapplies the captured
                                        // rectangle there, so SelectionHandler rebuilds its
                                        // selected elements for that page.
                                        AVLayer.AVPageViewSetPageNum(pageView, i);
                                        this.SelectionHandler.HandleSelectionChanged(pageView, i, activeSelectionRect);

                                        List<IDragSource> listArtifact = new List<IDragSource>();
                                        List<IDragSource> listAnnot = new List<IDragSource>();

                                        // CurrentlySelectedElements is queried twice; a null
                                        // result skips publishing for this page, and the loop
                                        // moves on.
                                        if (SelectionHandler.CurrentlySelectedElements() != null)
                                        {
                                            foreach (DictionaryEntry entry in SelectionHandler.CurrentlySelectedElements())
                                            {
                                                int.TryParse(entry.Key.ToString(), out currentPg);
                                                IList listElementSelection = entry.Value as IList;
                                                foreach (IModelElement element in listElementSelection)
                                                {
                                                    IDragSource ds = element.GetObject() as IDragSource;
                                                    if (ds != null)
                                                    {
                                                        if (element is IAnnotation)
                                                            listAnnot.Add(ds);
                                                        else
                                                            listArtifact.Add(ds);

                                                        if (ds is IStructureViewModel)
                                                            _lastSelectedTag = (ds as IStructureViewModel).Parent;
                                                    }
                                                }

                                                // Unlike the current-page branch, the page number
                                                // published here is the 0-based loop index i, not
                                                // the dictionary key.
                                                DocumentFactory.TheEventAggregator.GetEvent<PaginationCompositePresentationEvent>().Publish(new Pagination() { PageNum = i, IsHeader = headrDiraction, ArtifactDragSource = listArtifact, AnnotDragSource = listAnnot });
                                                // Only the first entry of the selection dictionary
                                                // is published for each page, matching the
                                                // single-page rule of the current-page branch.
                                                break;
                                            }
                                        }
                                    }
                                }
                                // After a completed loop the page indicator shows the first page
                                // of the range, for example "1" for an all-pages run. An exception
                                // skips this line.
                                PageNumber = from.ToString();
                            }
                            catch (Exception ex)
                            {
                                // Any failure during the page loop is logged and swallowed, so the
                                // undo batch still closes and the method finishes normally.
                                LogManager.WriteMessage(ex, true);
                            }
                            filter.EscapeFiltering = false;
                        }

                        // Runs after both branches, so the untagged view models are cleared
                        // whether one page or many were processed.
                        if (_lstUntaggedViewModels != null)
                            _lstUntaggedViewModels.Clear();
                    }
                }
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "Pagination", "Finish");
        }

        /// <summary>
        /// Command to ResetPanelsLocation.
        /// </summary>
        public DelegateCommand ResetPanelsLocationCommand { get; private set; }

        /// <summary>
        /// This method is called to ResetPanelsLocation.
        /// </summary>
        private void ResetPanelsLocation()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "ResetPanelsLocation", "Begin");
            // The default layout has to be written into the "Layouts" user setting before
            // LoadLayout runs, because loading reads the layout from that setting.
            AppConfig.SetUserSettings("Layouts", AppConfig.GetDefaultLayout());
            Shell2.GetInstance.LoadLayout();
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "ResetPanelsLocation", "Finish");
        }

        #region About Panel

        public InteractionRequest<AboutWindowAction> AboutPanelRequest { get; private set; }

        public DelegateCommand AboutPanelCommand
        {
            get
            {
                // Lazily created and cached like the pagination command; there is no can-execute
                // predicate, so the command is always enabled.
                return _aboutPanelCommand ?? (_aboutPanelCommand = new DelegateCommand(this.AboutPanel));
            }
        }

        private void AboutPanel()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "AboutPanel", "Begin");
            string productKey = string.Empty;
            string clientName = string.Empty;
            // Without a license manager, nothing is shown and the method only logs.
            if (DocumentFactory.PDFLicenseManager != null)
            {
                string licenseType = DocumentFactory.LicenseType;
                // Product key and client name are read through out parameters from the license
                // settings file; if they are not filled in, they keep their string.Empty defaults.
                DocumentFactory.PDFLicenseManager.SettingFile.GetProductKey(out productKey);
                DocumentFactory.PDFLicenseManager.SettingFile.GetClientName(out clientName);
                // The displayed text reflects the running process, not the OS: in a 64-bit process
                // it reads "5.20 64-bit", in a 32-bit process "5.20 32-bit".
                string ver = string.Format("5.20 {0}-bit", Environment.Is64BitProcess ? "64" : "32");
                bool isConfirmed = false;

                // The client name passes through LicenseManager.CetClientName before display.
                AboutPanelRequest.Raise(new AboutWindowAction() {
                    Content = ver,
                    ProductKey = productKey,
                    LicenseType = licenseType,
                    ClientName = LicenseManager.LicenseManager.CetClientName(clientName),
                }, cb => isConfirmed = cb.Confirmed);
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "AboutPanel", "Finish");
        }

        #endregion

        #region Selection Type
        /// <summary>
        /// The command for the selection menu.
        /// </summary>
        public DelegateCommand<object> SelectionTypeCommand { get; private set; }

        /// <summary>
        /// This method is used to change the selection type.
        /// </summary>
        /// <param name="obj"></param>
        private void ChangeSelectionType(object obj)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "ChangeSelectionType", "Begin");
            // The command parameter is turned into a key with ToString, so the menu normally
            // passes a string and the matching below is exact and case-sensitive.
            string key = obj.ToString();

            if (!string.IsNullOrWhiteSpace(key))
            {
                if (key.Equals("Exact"))
                {
                    // "Exact" is the one key whose mode name differs from the key: it selects
                    // RawContent_Text.
                    CurrentSelectionType = SelectionType.RawContent_Text;
                }
                else if (key.Equals("TextOnly"))
                {
                    CurrentSelectionType = SelectionType.TextOnly;
                }
                else if (key.Equals("ImagesOnly"))
                {
                    CurrentSelectionType = SelectionType.ImagesOnly;
                }
                else if (key.Equals("AnnotationOnly"))
                {
                    CurrentSelectionType = SelectionType.AnnotationOnly;
                }
                else if (key.Equals("Tags"))
                {
                    CurrentSelectionType = SelectionType.Tags;
                }
                else if (key.Equals("Tagged"))
                {
                    CurrentSelectionType = SelectionType.Tagged;
                }
                else if (key.Equals("Untagged"))
                {
                    CurrentSelectionType = SelectionType.Untagged;
                }
                else if (key.Equals("Artifacts"))
                {
                    CurrentSelectionType = SelectionType.Artifacts;
                }
                else if (key.Equals("TextSelection"))
                {
                    // The last four keys set boolean flags instead of CurrentSelectionType, so
                    // choosing one of them leaves the current selection mode unchanged. An
                    // unrecognised key changes nothing.
                    TextSelection = true;
                }
                else if (key.Equals("TextDirectionRight"))
                {
                    TextDirectionRight = true;
                }
                else if (key.Equals("TextDirectionLeft"))
                {
                    TextDirectionLeft = true;
                }
                else if (key.Equals("LanteTroSelection"))
                {
                    CommonLookSelection = true;
                }
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "ChangeSelectionType", "Finish");
        }

        /// <summary>
        /// This method is used to check whether the selection type can be changed.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        private bool CanChangeSelectionType(object obj)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "CanChangeSelectionType", "Begin");
            // Permission is granted by default; the only blocked case is the "Tags" mode while
            // EnableTags is false, and every other key, known or not, stays allowed.
            bool canChange = true;
            string key = obj.ToString();

            if (!string.IsNullOrWhiteSpace(key))
            {
                if (key.Equals("Tags") && !EnableTags)
                {
                    canChange = false;
                }
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "CanChangeSelectionType", "Finish");
            return canChange;
        }

        /// <summary>
        /// This method is used to show the tag property region.
        /// </summary>
        public void ShowTagPropertyRegion()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "ShowTagPropertyRegion", "Begin");
            // The property panel is registered under the key "PropertyRegion"; SetFocuse loads it
            // if needed and then focuses it.
            SetFocuse("PropertyRegion");
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "ShowTagPropertyRegion", "Finish");
        }

        /// <summary>
        /// This method is used to set the focus on a panel.
        /// </summary>
        /// <param name="key"></param>
        private void SetFocuse(string key)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "SetFocuse", "Begin");
            if (!string.IsNullOrWhiteSpace(key))
            {
                // LoadWindow is asked to load the panel, passing true; focus is attempted only
                // once the window reports IsLoaded.
                DockableWindow window = LoadWindow(key, true);
                if (window != null && window.IsLoaded)
                {
                    // The panel must host a ContentControl whose content is a UserControl; the
                    // focus handling below depends on that control's DataContext implementing
                    // IFocused.
                    IFocused focused = ((UserControl)((ContentControl)window.Child).Content).DataContext as IFocused;
                    if (focused != null)
                    {
                        // IsFocused is reset to false first, so setting it to true is a real
                        // change even when it was already true.
                        if (focused.IsFocused)
                            focused.IsFocused = false;
                        focused.IsFocused = true;
                        // If the view model does not keep IsFocused true, keyboard focus falls
                        // back to the window's child element.
                        if (!focused.IsFocused)
                            window.Child.Focus();
                    }
                    else
                    {
                        window.Child.Focus();
                    }
                }
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "SetFocuse", "Finish");
        }

        /// <summary>
        /// This method is used to get the active windows.
        /// </summary>
        /// <returns></returns>
        private Dictionary<string, Enum> GetActiveWindows()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "GetActiveWindows", "Begin");
            // Starts from the panel-name string resources mapped to PanelNames values, then adds
            // the metadata panel. Dictionary.Add requires that key to be absent from the resource
            // dictionary, or it throws.
            Dictionary<string, Enum> editorsDictionary = SataLiteResources.Utilities.GetStringResourceDictionary(typeof(PanelNames));
            // Manage Panel 
            editorsDictionary.Add(SataLiteResources.UI.Metadata, PanelNames.MetadataRegion);
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "GetActiveWindows", "Finish");
            return editorsDictionary;
        }

        #endregion

        #endregion

        #region User Tags Editing

        /// <summary>
        /// This property is used to check the visibility of the UserTages in edit mode.
        /// </summary>
        public bool UserEditVisibility
        {
            get
            {
                // UserTagsEdit and UserTagsClose always set this flag opposite to
                // UserTxtVisibility, so the view shows either the edit fields or the read-only
                // text.
                return _userEditVisibility;
            }
            set
            {
                _userEditVisibility = value;
                RaisePropertyChanged(() => this.UserEditVisibility);
            }
        }

        /// <summary>
        /// This property is used to check visibility of the textboxes which shows user tags.
        /// </summary>
        public bool UserTxtVisibility
        {
            get
            {
                return _userTxtVisibility;
            }
            set
            {
                _userTxtVisibility = value;
                RaisePropertyChanged(() => this.UserTxtVisibility);
            }
        }

        /// <summary>
        /// The command for User tags edit.
        /// </summary>
        public DelegateCommand UserTagsEditComand { get; private set; }

        /// <summary>
        /// This method is used when the edit button is pressed.
        /// </summary>
        private void UserTagsEdit()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "UserTagsEdit", "Begin");
            // Switches to edit mode by hiding the read-only text and showing the editors;
            // UserTagsClose reverses both flags.
            UserTxtVisibility = false;
            UserEditVisibility = true;
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "UserTagsEdit", "Finish");
        }

        /// <summary>
        /// The command for clear user tags.
        /// </summary>
        public DelegateCommand UserTagsClearComand { get; private set; }

        /// <summary>
        /// This method is used when the clear button is pressed.
        /// </summary>
        private void UserTagsClear()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "UserTagsClear", "Begin");
            // All nine fields are cleared inside one undo batch named "ClearUserTags", so a single
            // undo restores every tag. Each setter also records its own change and hides its row.
            using (UndoBatch undo = new UndoBatch(this.Document, "ClearUserTags", false))
            {
                User0 = string.Empty;
                User1 = string.Empty;
                User2 = string.Empty;
                User3 = string.Empty;
                User4 = string.Empty;
                User5 = string.Empty;
                User6 = string.Empty;
                User7 = string.Empty;
                User8 = string.Empty;
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "UserTagsClear", "Finish");
        }

        /// <summary>
        /// The command to close user tags.
        /// </summary>
        public DelegateCommand UserTagsCloseComand { get; private set; }

        /// <summary>
        /// This method is used to close the user tags.
        /// </summary>
        private void UserTagsClose()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "UserTagsClose", "Begin");
            // The inverse of UserTagsEdit: the editors are hidden and the read-only text is shown
            // again.
            UserEditVisibility = false;
            UserTxtVisibility = true;
            ActionLogger.GetInstance.Log("LanteTro Editor", "ShellViewModel", "UserTagsClose", "Finish");
        }

        /// <summary>
        /// property user0 visibility setter getter.
        /// </summary>
        public bool User0Visibility
        {
            // Has no notification of its own; the User0 setter assigns it and raises its change
            // afterwards.
            get; set;
        }

        /// <summary>
        /// property user0 setter getter.
        /// </summary>
        public string User0
        {
            get
            {
                return _user0;
            }
            set
            {
                // Visibility is computed from the incoming text before spaces are removed: "a b"
                // is visible, while "" or "   " is hidden.
                this.User0Visibility = !string.IsNullOrWhiteSpace(value);
                // The change is recorded with MonitoredUndo only when the text differs from the
                // stored value; a null backing field is reported as string.Empty, so undo restores
                // an empty string and not null.
                if (_user0 != value)
                {
                    if (_user0 == null)
                        DefaultChangeFactory.Current.OnChanging(this, "User0", string.Empty, value);
                    else
                        DefaultChangeFactory.Current.OnChanging(this, "User0", User0, value);
                }
                // Every space is stripped before storing, for example "a b c" becomes "abc". Tabs
                // and other whitespace are kept.
                _user0 = value.Replace(" ", string.Empty);
                this.RaisePropertyChanged(() => this.User0);
                this.RaisePropertyChanged(() => this.User0Visibility);
            }
        }

        /// <summary>
        /// property user1 visibility setter getter.
        /// </summary>
        public bool User1Visibility
        {
            get; set;
        }

        /// <summary>
        /// property user1 setter getter.
        /// </summary>
        public string User1
        {
            get
            {
                return _user1;
            }
            set
            {
                // Same rules as User0: visibility from the raw text, undo recorded only on change
                // with null reported as empty, spaces stripped before storing.
                this.User1Visibility = !string.IsNullOrWhiteSpace(value);
                if (_user1 != value)
                {
                    if (_user1 == null)
                        DefaultChangeFactory.Current.OnChanging(this, "User1", string.Empty, value);
                    else
                        DefaultChangeFactory.Current.OnChanging(this, "User1", User1, value);
                }
                _user1 = value.Replace(" ", string.Empty);
                this.RaisePropertyChanged(() => this.User1);
                this.RaisePropertyChanged(() => this.User1Visibility);
            }
        }

        /// <summary>
        /// property user2 visibility setter getter.
        /// </summary>
        public bool User2Visibility
        {
            get; set;
        }

        /// <summary>
        /// property user2 setter getter.
        /// </summary>
        public string User2
        {
            get
            {
                return _user2;
            }
            set
            {
                // Same rules as User0 for the third tag field: visibility, undo recording with
                // null reported as empty, space stripping.
                this.User2Visibility = !string.IsNullOrWhiteSpace(value);
                if (_user2 != value)
                {
                    if (_user2 == null)
                        DefaultChangeFactory.Current.OnChanging(this, "User2", string.Empty, value);
                    else
                        DefaultChangeFactory.Current.OnChanging(this, "User2", User2, value);
                }
                _user2 = value.Replace(" ", string.Empty);
                this.RaisePropertyChanged(() => this.User2);
                this.RaisePropertyChanged(() => this.User2Visibility);
            }
        }

        /// <summary>
        /// property user3 visibility setter getter.
        /// </summary>
        public bool User3Visibility
        {
            get; set;
        }

        /// <summary>
        /// property user3 setter getter.
        /// </summary>
        public string User3
        {
            get
            {
                return _user3;
            }
            set
            {
                // Same rules as User0 for the fourth tag field.
                this.User3Visibility = !string.IsNullOrWhiteSpace(value);
                if (_user3 != value)
                {
                    if (_user3 == null)
                        DefaultChangeFactory.Current.OnChanging(this, "User3", string.Empty, value);
                    else
                        DefaultChangeFactory.Current.OnChanging(this, "User3", User3, value);
                }
                _user3 = value.Replace(" ", string.Empty);
                this.RaisePropertyChanged(() => this.User3);
                this.RaisePropertyChanged(() => this.User3Visibility);
            }
        }

        /// <summary>
        /// property user4 visibility setter getter.
        /// </summary>
        public bool User4Visibility
        {
            get; set;
        }

        /// <summary>
        /// property user4 setter getter.
        /// </summary>
        public string User4
        {
            get
            {
                return _user4;
            }
            set
            {
                // Same rules as User0 for the fifth tag field.
                this.User4Visibility = !string.IsNullOrWhiteSpace(value);
                if (_user4 != value)
                {
                    if (_user4 == null)
                        DefaultChangeFactory.Current.OnChanging(this, "User4", string.Empty, value);
                    else
                        DefaultChangeFactory.Current.OnChanging(this, "User4", User4, value);
                }
                _user4 = value.Replace(" ", string.Empty);
                this.RaisePropertyChanged(() => this.User4);
                this.RaisePropertyChanged(() => this.User4Visibility);
            }
        }

        /// <summary>
        /// property user5 visibility setter getter.
        /// </summary>
        public bool User5Visibility
        {
            get; set;
        }

        /// <summary>
        /// property user5 setter getter.
        /// </summary>
        public string User5
        {
            get
            {
                return _user5;
            }
            set
            {
                // Same rules as User0 for the sixth tag field.
                this.User5Visibility = !string.IsNullOrWhiteSpace(value);
                if (_user5 != value)
                {
                    if (_user5 == null)
                        DefaultChangeFactory.Current.OnChanging(this, "User5", string.Empty, value);
                    else
                        DefaultChangeFactory.Current.OnChanging(this, "User5", User5, value);
                }
                _user5 = value.Replace(" ", string.Empty);
                this.RaisePropertyChanged(() => this.User5);
                this.RaisePropertyChanged(() => this.User5Visibility);
            }
        }

        /// <summary>
        /// property user6 visibility setter getter.
        /// </summary>
        public bool User6Visibility
        {
            get; set;
        }

        /// <summary>
        /// property user6 setter getter.
        /// </summary>
        public string User6
        {
            get
            {
                return _user6;
            }
            set
            {
                // Same rules as User0 for the seventh tag field.
                this.User6Visibility = !string.IsNullOrWhiteSpace(value);
                if (_user6 != value)
                {
                    if (_user6 == null)
                        DefaultChangeFactory.Current.OnChanging(this, "User6", string.Empty, value);
                    else
                        DefaultChangeFactory.Current.OnChanging(this, "User6", User6, value);
                }
                _user6 = value.Replace(" ", string.Empty);
                this.RaisePropertyChanged(() => this.User6);
                this.RaisePropertyChanged(() => this.User6Visibility);
            }
        }

        /// <summary>
        /// property user7 visibility setter getter.
        /// </summary>
        public bool User7Visibility
        {
            get; set;
        }

        /// <summary>
        /// property user7 setter getter.
        /// </summary>
        public string User7
        {
            get
            {
                return _user7;
            }
            set
            {
                // Same rules as User0 for the eighth tag field.
                this.User7Visibility = !string.IsNullOrWhiteSpace(value);
                if (_user7 != value)
                {
                    if (_user7 == null)
                        DefaultChangeFactory.Current.OnChanging(this, "User7", string.Empty, value);
                    else
                        DefaultChangeFactory.Current.OnChanging(this, "User7", User7, value);
                }
                _user7 = value.Replace(" ", string.Empty);
                this.RaisePropertyChanged(() => this.User7);
                this.RaisePropertyChanged(() => this.User7Visibility);
            }
        }

        /// <summary>
        /// property user8 visibility setter getter.
        /// </summary>
        public bool User8Visibility
        {
            get; set;
        }

        /// <summary>
        /// property user8 setter getter.
        /// </summary>
        public string User8
        {
            get
            {
                return _user8;
            }
            set
            {
                // Same rules as User0 for the ninth and last tag field; UserTagsClear resets this
                // field together with the other eight.
                this.User8Visibility = !string.IsNullOrWhiteSpace(value);
                if (_user8 != value)
                {
                    if (_user8 == null)
                        DefaultChangeFactory.Current.OnChanging(this, "User8", string.Empty, value);
                    else
                        DefaultChangeFactory.Current.OnChanging(this, "User8", User8, value);
                }
                _user8 = value.Replace(" ", string.Empty);
                this.RaisePropertyChanged(() => this.User8);
                this.RaisePropertyChanged(() => this.User8Visibility);
            }
        }

        #endregion                       

		#region RolemapTab
		/// <summary>
		/// A plain flag without change notification; it only matters through
		/// EnableConvertRolemapRibbonMenu.
		/// </summary>
		public bool EnableConvertRibbonMenu
		{
			get;
			set;
		}

		public bool EnableConvertRolemapRibbonMenu
		{
			get
			{
				// True only when the role-mapped list has at least one entry and the convert flag
				// is set; these getters raise no change notification themselves.
				return EnableRolemapRibbonMenu && EnableConvertRibbonMenu;
			}
		}

		public bool EnableInsertRibbonMenu
		{
			get;
			set;
		}

		public bool EnableRolemapRibbonMenu
		{
			get
			{
				// A null or empty role-mapped list disables both rolemap menu entries below.
				return RoleMappedList != null && RoleMappedList.Count > 0;
			}
		}

		public bool EnableInsertRolemapRibbonMenu
		{
			get
			{
				// True only when the role-mapped list has entries and the insert flag is set; with
				// an empty list, setting EnableInsertRibbonMenu alone has no effect.
				return EnableRolemapRibbonMenu && EnableInsertRibbonMenu;
			}
		}

		#endregion
	}
}
