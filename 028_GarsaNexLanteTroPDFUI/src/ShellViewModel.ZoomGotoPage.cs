/*
 * Exposes the shell's bindable state for selection mode, selection order, selection tool,
 * license-backed options, page navigation and zoom, and routes WPF Undo/Redo commands to the
 * document's MonitoredUndo root. Most setters change the current Document or the viewer through
 * PageViewHandler, persist to AppConfig or the license settings file, and publish a bool
 * CompositePresentationEvent on DocumentFactory.TheEventAggregator before raising PropertyChanged.
 * Undo and redo clear the structure, untagged and bookmark selections before the undo root acts
 * and reselect afterwards. Navigation and zoom commands go through the PageNumber and
 * ZoomPercentage setters, which validate text and turn one-based page numbers into the zero-based
 * indexes PageViewHandler uses.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using System.Windows.Threading;
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Model;
using CyviDor.Model.Impl.Common.Plugin;
using LoggerLibrary;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Win32;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Result;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using GarsaNex.LanteTro.PDF.Structure;
using SD = System.Diagnostics;
using Panel = Divelements.SandDock.Panel;

namespace GarsaNex.LanteTro.PDF.UI
{
    public partial class ShellViewModel : NotificationObject, IEditorOperations, ISupportsUndo
    {
        #region Public properties

        /// <summary>
        /// Selection mode held as combinable SelectionType flags; assigning a value toggles those
        /// flags instead of replacing the whole mode.
        /// </summary>
        public SelectionType CurrentSelectionType
        {
            get
            {
                return _currentSelectionType;
            }
            set
            {
                if (_currentSelectionType != value)
                {
                    // Toggle rule: if every flag of value is already present it is removed,
                    // otherwise it is added, so assigning the same flag twice turns it on and then
                    // off again.
                    if (SelectionTypeHelper.IncludeValue(_currentSelectionType, value)) _currentSelectionType = SelectionTypeHelper.RemoveValue(_currentSelectionType, value);
                    else _currentSelectionType = SelectionTypeHelper.AddValue(_currentSelectionType, value);

                    // The new combination is stored as its enum string under "SelectionType", so
                    // it survives between sessions.
                    AppConfig.SetUserSettings("SelectionType", _currentSelectionType.ToString());


                    DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().Publish(true);

                    RaisePropertyChanged(() => CurrentSelectionType);
                    // EnableArtifacts and EnableTags are derived from the same flags, so their
                    // bindings must re-read after every toggle.
                    RaisePropertyChanged(() => EnableArtifacts);
                    RaisePropertyChanged(() => EnableTags);

                }
            }
        }

        /// <summary>
        /// Returns true only when Include_Last_Character is set. When it is not set, reading this
        /// getter also normalizes the mode: a Last_Character_On_Line flag is swapped for Characters
        /// and CurrentSelectionType is re-announced.
        /// </summary>
        public bool EnableTags
        {
            get
            {
                bool lastcharacter = false;

                if (!SelectionTypeHelper.IncludeValue(_currentSelectionType, SelectionType.Include_Last_Character))
                {
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Last_Character_On_Line))
                    {
                        _currentSelectionType = SelectionTypeHelper.RemoveValue(_currentSelectionType, SelectionType.Last_Character_On_Line);
                        _currentSelectionType = SelectionTypeHelper.AddValue(_currentSelectionType, SelectionType.Characters);

                        RaisePropertyChanged(() => CurrentSelectionType);
                    }
                }
                else
                {
                    lastcharacter = true;
                }
                return lastcharacter;
            }
        }

        /// <summary>
        /// Reads and writes the user setting stored under the key "KeyTrying"; bool.Parse throws if
        /// that setting is missing or is not "True"/"False".
        /// </summary>
        public bool KeepTrying
        {
            get
            {
                return bool.Parse(AppConfig.GetUserSettings("KeyTrying"));
            }
            set
            {
                // Writes only when the value differs from the stored one, so repeated bindings do
                // not rewrite the setting.
                if (value != bool.Parse(AppConfig.GetUserSettings("KeyTrying")))
                {
                    AppConfig.SetUserSettings("KeyTrying", value ? true.ToString() : false.ToString());
                }
            }
        }

        /// <summary>
        /// True only when the license settings file reports the security string "0"; with no
        /// license manager or settings file the string stays empty and the result is false.
        /// </summary>
        public bool Security
        {
            get
            {
                string pStringResult = string.Empty;
                if (DocumentFactory.PDFLicenseManager != null && DocumentFactory.PDFLicenseManager.SettingFile != null)
                    DocumentFactory.PDFLicenseManager.SettingFile.GetSecurity(out pStringResult);

                return pStringResult == "0";
            }
            // Unlike the getter, the setter assumes PDFLicenseManager and its SettingFile are
            // non-null. It writes "0" for true and "1" for false, and only when the value differs
            // from the current one.
            set
            {
                string pStringResult = string.Empty;

                DocumentFactory.PDFLicenseManager.SettingFile.GetSecurity(out pStringResult);
                bool currentValue = pStringResult == "0";

                if (value != currentValue)
                {
                    DocumentFactory.PDFLicenseManager.SettingFile.SetSecurity(value ? "0" : "1");
                }
            }
        }
        /// <summary>
        /// Shown only when a license manager exists and its IsSingleLinces flag is false.
        /// </summary>
        public bool KeepTryingVisibility
        {
            get
            {               
                return DocumentFactory.PDFLicenseManager != null ? !DocumentFactory.PDFLicenseManager.IsSingleLinces : false;
            }
        }

        /// <summary>
        /// Same pattern as EnableTags, using Include_Last_Artifact: if that flag is absent, a
        /// Last_Artifact flag is replaced by Characters as a side effect of reading.
        /// </summary>
        public bool EnableArtifacts
        {
            get
            {
                bool lastcharacter = false;

                if (!SelectionTypeHelper.IncludeValue(_currentSelectionType, SelectionType.Include_Last_Artifact))
                {
                    if (SelectionTypeHelper.IncludeValue(CurrentSelectionType, SelectionType.Last_Artifact))
                    {
                        _currentSelectionType = SelectionTypeHelper.RemoveValue(_currentSelectionType, SelectionType.Last_Artifact);
                        _currentSelectionType = SelectionTypeHelper.AddValue(_currentSelectionType, SelectionType.Characters);

                        RaisePropertyChanged(() => CurrentSelectionType);
                    }
                }
                else
                {
                    lastcharacter = true;
                }
                return lastcharacter;
            }
        }

        /// <summary>
        /// LogicalOrder and PhysicalOrder are two views of the single Document.SelectionOrder
        /// value; both read false when no document is open.
        /// </summary>
        public bool LogicalOrder
        {
            get
            {
                bool currentValue = false;

                if (Document != null)
                {
                    currentValue = Document.SelectionOrder == SelectionOrderType.LogicalOrder;                
                }
                return currentValue;
            }
            set
            {
                // Only a true assignment acts, so unchecking the control does nothing. The order
                // changes only when the other option is chosen.
                if (value && Document != null)
                {
                    Document.SelectionOrder = SelectionOrderType.LogicalOrder;
                    DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().Publish(true);
                    RaisePropertyChanged(() => LogicalOrder);
                }
            }
        }

        public bool PhysicalOrder
        {
            get
            {
                bool currentValue = false;

                if (Document != null)
                {
                    currentValue = Document.SelectionOrder == SelectionOrderType.PhysicalOrder;
                }
                return currentValue;
            }
            set
            {
                if (value && Document != null)
                {
                    Document.SelectionOrder = SelectionOrderType.PhysicalOrder;
                    DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().Publish(true);
                }
                // This notification is raised even when nothing was set, such as for false or with
                // no Document, so a bound control re-reads the getter and shows the real order.
                RaisePropertyChanged(() => PhysicalOrder);
            }
        }

        /// <summary>
        /// Has no null check, so it must only be read while a Document is open; true when selection
        /// order is physical.
        /// </summary>
        public bool EnableTextDirection
        {
            get
            {
                return Document.SelectionOrder == SelectionOrderType.PhysicalOrder;
            }
        }

        /// <summary>
        /// TextSelection and CommonLookSelection both mirror Document.SelectionTool, and each is
        /// changed only by assigning true.
        /// </summary>
        public bool TextSelection
        {
            get
            {
                bool currentValue = false;

                if (Document != null)
                {
                    currentValue = Document.SelectionTool == SelectionToolType.TextSelection;
                }
                return currentValue;
            }
            set
            {
                if (value && Document != null)
                {
                    // The bool event goes out first, then the plugin's selection type and the
                    // document's tool are changed.
                    DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().Publish(true);
                    // Passes 2 to CommonLookPlugin for this tool, while CommonLookSelection passes
                    // 1.
                    int selectionType = 2;
                    CommonLookPlugin.SetSelectionType(selectionType);
                    Document.SelectionTool = SelectionToolType.TextSelection;
                    RaisePropertyChanged(() => TextSelection);
                }
            }
        }

        public bool CommonLookSelection
        {
            get
            {
                bool currentValue = false;

                if (Document != null)
                {
                    currentValue = Document.SelectionTool == SelectionToolType.CommonLookSelection;
                }
                return currentValue;
            }
            set
            {
                if (value && Document != null)
                {
                    DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().Publish(true);
                    int selectionType = 1;
                    CommonLookPlugin.SetSelectionType(selectionType);
                    Document.SelectionTool = SelectionToolType.CommonLookSelection;
                    RaisePropertyChanged(() => CommonLookSelection);
                }
            }
        }

        /// <summary>
        /// Plain auto-properties with no change notification, so bindings see new values only when
        /// something else raises PropertyChanged.
        /// </summary>
        public bool Consecutively { get; set; }
        public bool CurrentPosition { get; set; }

        #endregion 

        #region CommandBindings

        /// <summary>
        /// Must run before the Undo/Redo bindings are needed. Each binding is registered as a class
        /// binding for ShellViewModel and added to this instance's CommandBindings, which the
        /// RegisterCommandBindings attached property can copy onto a UI element.
        /// </summary>
        void InitializeCommandBindings()
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "InitializeCommandBindings", "Begin");

            // Create the click binding of 'undo' command
            CommandBinding undoBinding = new CommandBinding(ApplicationCommands.Undo, UndoExecuted, UndoCanExecute);
            CommandManager.RegisterClassCommandBinding(typeof(ShellViewModel), undoBinding);
            CommandBindings.Add(undoBinding);

            // Create the click binding of 'redo' command
            CommandBinding redoBinding = new CommandBinding(ApplicationCommands.Redo, RedoExecuted, RedoCanExecute);
            CommandManager.RegisterClassCommandBinding(typeof(ShellViewModel), redoBinding);
            CommandBindings.Add(redoBinding);

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "InitializeCommandBindings", "Finish");
        }

     
        /// <summary>
        /// Undoes the last change set of the current Document's undo root, bracketed by selection
        /// clearing and restoring; any exception is logged and swallowed so the command does not
        /// crash the UI.
        /// </summary>
        public void UndoExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "UndoExecuted", "Begin");

            if (Document != null)
            {
                try
                {
                    UiServices.SetBusyState();
                    UndoRoot root = UndoService.Current[Document];
                    // An open batch is closed first so the changes recorded so far form a complete
                    // change set before it is undone.
                    if (root != null && root.IsInBatch)
                        root.EndChangeSetBatch();

                    // Selections in the side lists are cleared and the search is reset before the
                    // model changes, and ReferchList rebuilds them after the undo.
                    ClearList(true);

                    root.Undo();

                    ReferchList();

                    // Forces WPF to query CanExecute again so Undo/Redo availability follows the
                    // new undo stack.
                    CommandManager.InvalidateRequerySuggested();

                }
                catch (Exception ex)
                {
                    LogManager.WriteMessage(ex, true);
                }
            }

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "UndoExecuted", "Finish");
        }


        /// <summary>
        /// Mirror of UndoExecuted, calling Redo on the same undo root with the same clear, reload
        /// and requery sequence.
        /// </summary>
        public void RedoExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "RedoExecuted", "Begin");

            if (Document != null)
            {
                try
                {
                    UiServices.SetBusyState();
                    UndoRoot root = UndoService.Current[Document];
                    if (root != null && root.IsInBatch)
                        root.EndChangeSetBatch();
                    ClearList(true);
                    root.Redo();
                    ReferchList();
                    CommandManager.InvalidateRequerySuggested();
                }
                catch (Exception ex)
                {
                    LogManager.WriteMessage(ex, true);
                }
            }

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "RedoExecuted", "Finish");

        }


        /// <summary>
        /// With no Document, e.CanExecute is left as received. Because WPF calls this often, it
        /// also refreshes the save commands' enabled state whenever undo availability is checked.
        /// </summary>
        public void UndoCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "UndoCanExecute", "Begin");

            if (Document != null) e.CanExecute = UndoService.Current[Document].CanUndo;

            if (QuickSaveCommand != null) QuickSaveCommand.RaiseCanExecuteChanged();
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "UndoCanExecute", "Finish");
        }


        /// <summary>
        /// Same as UndoCanExecute but reports CanRedo.
        /// </summary>
        public void RedoCanExecute(object sender, CanExecuteRoutedEventArgs e)
        {

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "RedoCanExecute", "Begin");

            if (Document != null) e.CanExecute = UndoService.Current[Document].CanRedo;

            if (QuickSaveCommand != null) QuickSaveCommand.RaiseCanExecuteChanged();
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "RedoCanExecute", "Finish");

        }


        /// <summary>
        /// Clears the multi-selection on the first view model of each of the structure, untagged
        /// and bookmark lists; empty or null lists are skipped. It then publishes an empty batch
        /// list and the clearSearh flag when the event aggregator exists.
        /// </summary>
        void ClearList(bool clearSearh)
        {
            
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "ClearList", "Begin");

            if (_lstStructuerViewModels != null && _lstStructuerViewModels.Count > 0)
                _lstStructuerViewModels.First().MultipleSelectionService.Clear();

            if (_lstUntaggedViewModels != null && _lstUntaggedViewModels.Count > 0)
                _lstUntaggedViewModels.First().MultipleSelectionService.Clear();

            if (_lstBookmarkViewModels != null && _lstBookmarkViewModels.Count > 0)
                _lstBookmarkViewModels.First().MultipleSelectionService.Clear();

            if (DocumentFactory.TheEventAggregator != null)
            {
                DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().Publish(new List<IStructureViewModel>());
                DocumentFactory.TheEventAggregator.GetEvent<ClearSearchCompositePresentationEvent>().Publish(clearSearh);
            }

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "ClearList", "Finish");
        }

      
        /// <summary>
        /// Counterpart of ClearList, run after undo or redo. It publishes ReloadTable whenever the
        /// structure list exists, even if empty, then calls ReverseSelection on the first item of
        /// each non-empty list.
        /// </summary>
        void ReferchList()
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "ReferchList", "Begin");
           
            if (_lstStructuerViewModels != null)
            {
                DocumentFactory.TheEventAggregator.GetEvent<ReloadTableCompositePresentationEvent>().Publish(true);

                var item = _lstStructuerViewModels.FirstOrDefault();
                
                if (item != null)
                {
                    // Only the structure item also raises RaiseSelectionChanged with all three
                    // arguments true; untagged and bookmark items get ReverseSelection alone.
                    item.MultipleSelectionService.ReverseSelection();
                    ((ITreeModel)item).RaiseSelectionChanged(true, true, true);
                }
            }

            if (_lstUntaggedViewModels != null && _lstUntaggedViewModels.Count > 0)
            {
                var item = _lstUntaggedViewModels.FirstOrDefault();
              
                if (item != null)
                {
                    item.MultipleSelectionService.ReverseSelection();                   
                }
            }

            if (_lstBookmarkViewModels != null && _lstBookmarkViewModels.Count > 0)
            {
                var item = _lstBookmarkViewModels.FirstOrDefault();

                if (item != null)
                {
                    item.MultipleSelectionService.ReverseSelection();                  
                }
            }

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "ReferchList", "Finish");
        }

        /// <summary>
        /// Setter of the RegisterCommandBindings attached property; a null element is ignored.
        /// </summary>
        public static void SetRegisterCommandBindings(UIElement element, CommandBindingCollection value)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "SetRegisterCommandBindings", "Begin");

            if (element != null) element.SetValue(RegisterCommandBindingsProperty, value);

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "SetRegisterCommandBindings", "Finish");
        }

        /// <summary>
        /// Getter of the same attached property; returns null for a null element.
        /// </summary>
        public static CommandBindingCollection GetRegisterCommandBindings(UIElement element)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GetRegisterCommandBindings", "Begin");

            CommandBindingCollection collection = element != null ? (CommandBindingCollection)element.GetValue(RegisterCommandBindingsProperty) : null;

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GetRegisterCommandBindings", "Finish");

            return collection;

        }


        /// <summary>
        /// Change callback for RegisterCommandBindings. It appends the new collection's bindings to
        /// the element's own CommandBindings, and since only AddRange is called, bindings from an
        /// earlier value stay on the element.
        /// </summary>
        static void OnRegisterCommandBindingChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnRegisterCommandBindingChanged", "Begin");

            UIElement element = sender as UIElement;
            if (element != null)
            {
                CommandBindingCollection bindings = e.NewValue as CommandBindingCollection;
                if (bindings != null)
                {
                    element.CommandBindings.AddRange(bindings);
                }
            }

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "OnRegisterCommandBindingChanged", "Finish");
        }

       
        #endregion  //Command

        #region Zoom GotoPage

        /// <summary>
        /// One-based page number as text. Blank, non-numeric or out-of-range input is ignored, and
        /// the viewer is moved only when a document is open.
        /// </summary>
        public string PageNumber
        {
            get
            {
                return _pageNumber;
            }
            set
            {
                if (!string.IsNullOrWhiteSpace(value) && Document != null)
                {
                    int pageNumber;
                    bool success = Int32.TryParse(value, out pageNumber);
                    if (success)
                    {
                        // The stored text changes only for a new value within 1..page count. For
                        // example, "7" on a 5-page document is rejected and PageNumber keeps its
                        // old text.
                        if (value != _pageNumber)
                        {
                            if (pageNumber > 0 && pageNumber <= Document.ModelDocument.GetModel().GetNumberOfPages())
                            {
                                _pageNumber = value;
                                RaisePropertyChanged(() => PageNumber);
                            }
                        }
                        // Navigation is checked separately from the stored text. Typing the same
                        // number again still moves the viewer back if it was scrolled elsewhere.
                        // For example, "3" moves it to zero-based index 2 unless it is already
                        // there.
                        if (pageNumber > 0 && pageNumber <= Document.ModelDocument.GetModel().GetNumberOfPages() &&
                            PageViewHandler.GetPageNum(Document.ModelDocument.GetModel()) != pageNumber - 1)
                            PageViewHandler.GoTo(Document.ModelDocument.GetModel(), pageNumber - 1, false);                           
                    }
                }

            }
        }

        /// <summary>
        /// Zoom as percent text. A value that parses as an integer is stored after any "%" is
        /// removed and is sent to the viewer as a fraction with AVZoomNoVary.
        /// </summary>
        public string ZoomPercentage
        {
            get
            {
                return _zoomPercentage;
            }
            set
            {
                // The inequality test runs before "%" is stripped, so "150%" and a stored "150"
                // count as different and the zoom is applied again.
                if (value != _zoomPercentage && Document != null)
                {
                    if (value.Contains('%'))
                        value = value.Replace("%", "");

                    int parsedValue;
                    bool success = Int32.TryParse(value, out parsedValue);
                    if (success)
                    {
                        _zoomPercentage = value;

                        // Values below 2 are clamped only for the viewer. For example, "0" is
                        // stored as "0" but zooms to 2 / 100d = 0.02.
                        if (parsedValue < 2)
                            parsedValue = 2;

                        PageViewHandler.ZoomTo(Document.ModelDocument.GetModel(), System.Convert.ToDouble(parsedValue / 100d), eAVZoomType.AVZoomNoVary);
                    }
                    // Raised even when parsing fails, so a bound text box re-reads the last
                    // accepted value instead of keeping the bad input.
                    RaisePropertyChanged(() => ZoomPercentage);
                }
            }
        }

        /// <summary>
        /// The getter always reads the page count from the open document, or returns empty with
        /// none. The setter stores into _totalPages, which this getter does not read, and raises
        /// the change so bindings refresh.
        /// </summary>
        public string TotalPages
        {
            get
            {
                if (Document == null)
                    return string.Empty;

                return Document.ModelDocument.GetModel().GetNumberOfPages().ToString();
            }
            set
            {
                _totalPages = value;
                RaisePropertyChanged(() => TotalPages);
            }
        }

        /// <summary>
        /// Raises change notifications for all document-dependent properties so bound controls
        /// re-read them from the current Document.
        /// </summary>
        public void UpdateView()
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "UpdateView", "Begin");

            RaisePropertyChanged(() => TotalPages);
            RaisePropertyChanged(() => PhysicalOrder);
            RaisePropertyChanged(() => LogicalOrder);
            RaisePropertyChanged(() => CommonLookSelection);
            RaisePropertyChanged(() => TextSelection);            
            RaisePropertyChanged(() => TextDirectionLeft);
            RaisePropertyChanged(() => TextDirectionRight);
            RaisePropertyChanged(() => ToggleRoleMappedList);
            RaisePropertyChanged(() => RoleMappedList);
            RaisePropertyChanged(() => Title);
            RaisePropertyChanged(() => Document);

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "UpdateView", "Finish");
        }

        #region GotoPage

        public DelegateCommand<object> GotoPageCommand { get; private set; }
        /// <summary>
        /// Steps one page forward or back according to a PageTab name in obj. obj must be non-null,
        /// and its text must parse as a PageTab or Enum.Parse throws.
        /// </summary>
        public void GotoPage(object obj)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GotoPage", "Begin");

            if (Document == null)
            {
                ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GotoPage", "Finish");
                return;
            }

            PageTab tag = (PageTab)Enum.Parse(typeof(PageTab), obj.ToString());

            // GetPageNum returns a zero-based index, while PageNumber takes one-based text.
            int pageNumber = PageViewHandler.GetPageNum(Document.ModelDocument.GetModel());

            if (tag == PageTab.NextPage)
            {
                // Next page: the index plus 2 is the one-based number of the following page. On
                // index 3 (page 4) this sets "5". On the last page the guard still passes, but
                // count + 1 is rejected by the PageNumber range check.
                if (pageNumber < Document.ModelDocument.GetModel().GetNumberOfPages())
                    PageNumber = (pageNumber + 2).ToString();
            }
            else if (tag == PageTab.PreviousPage)
            {
                // Previous page: the zero-based index equals the one-based number of the page
                // before. Index 3 (page 4) sets "3", which goes to index 2; on index 0 nothing
                // happens.
                if (pageNumber > 0)
                    PageNumber = pageNumber.ToString();
            }

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "GotoPage", "Finish");
        }

        /// <summary>
        /// Always enabled; the method only logs.
        /// </summary>
        public bool CanGotoPage(object obj)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanGotoPage", "Begin");

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanGotoPage", "Finish");

            return true;
        }

        #endregion  //GotoPage

        #region FirstPage Command

        public DelegateCommand FirstPageCommand { get; private set; }
        /// <summary>
        /// Jumps to zero-based index 0. It calls PageViewHandler directly, so PageNumber's stored
        /// text is not changed here.
        /// </summary>
        public void NavigateFirstPage()
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "NavigateFirstPage", "Begin");

            if (Document != null)
                PageViewHandler.GoTo(Document.ModelDocument.GetModel(), 0, false);

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "NavigateFirstPage", "Finish");
        }
        public bool CanNavigateFirstPage()
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanNavigateFirstPage", "Begin");

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanNavigateFirstPage", "Finish");

            return true;
        }

        #endregion  //FirstPage Command

        #region LastPage Command
        public DelegateCommand LastPageCommand { get; private set; }
        /// <summary>
        /// Jumps to zero-based index page count minus 1, so a 10-page document goes to index 9;
        /// like NavigateFirstPage it bypasses PageNumber.
        /// </summary>
        public void NavigateLastPage()
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "NavigateLastPage", "Begin");

            if (Document != null)
                PageViewHandler.GoTo(Document.ModelDocument.GetModel(), Document.ModelDocument.GetModel().GetNumberOfPages() - 1, false);

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "NavigateLastPage", "Finish");
        }
        public bool CanNavigateLastPage()
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanNavigateLastPage", "Begin");

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanNavigateLastPage", "Finish");

            return true;
        }


        #endregion  //LastPage Command

        #region Zoom Command

        public DelegateCommand<object> ZoomingCommand { get; private set; }

        /// <summary>
        /// Scales the viewer's current zoom factor by a PageTab name in obj and applies it through
        /// ZoomPercentage, so the "%" handling and minimum clamp there also apply.
        /// </summary>
        public void Zoom(object obj)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "Zoom", "Begin");

            if (Document == null)
            {
                ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "Zoom", "Finish");
               return;
            }

            PageTab tag = (PageTab)Enum.Parse(typeof(PageTab), obj.ToString());

            double currentZoom = PageViewHandler.GetZoom(Document.ModelDocument.GetModel());

            if (tag == PageTab.ZoomIn)
            {
                // Zoom in multiplies by 1.5 and zoom out halves the factor. From 1.0, zoom in
                // gives 1.5, which becomes "150", and zoom out gives 0.5, which becomes "50".
                currentZoom = currentZoom * 1.5;
            }
            else if (tag == PageTab.ZoomOut)
            {
                currentZoom = 0.5 * currentZoom;
            }
            // Any other PageTab value leaves the factor unchanged and just re-applies the current
            // zoom. Convert.ToInt32 rounds the percentage to the nearest integer, with ties going
            // to even.
            ZoomPercentage = System.Convert.ToInt32(currentZoom * 100).ToString();

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "Zoom", "Finish");
        }

        /// <summary>
        /// Always enabled; the method only logs.
        /// </summary>
        public bool CanZoom(object obj)
        {
            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanZoom", "Begin");

            ActionLogger.GetInstance.Log("CommonLook Editor", "ShellViewModel", "CanZoom", "Finish");

            return true;
        }

        #endregion  //Zoom Command

        #endregion
    }
}
