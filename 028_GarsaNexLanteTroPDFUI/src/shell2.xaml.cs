/*
 * Main window code-behind that hosts the PDF panel, a SandDock dock site of panels and a ribbon
 * whose tag buttons, sticky mode and user tag slots drive a ShellViewModel, which MEF injects as
 * DataContext. Panels open and close through LoadWindow. Focus and bring-into-view events record
 * the active panel name in _activePanel and pass it to the view model, so its menu operations
 * follow that panel. On load it restores the user tags and the saved dock layout from AppConfig.
 * On closing it may ask whether to save, then disconnects the license manager and unloads the
 * document; once closed, it writes the layout and user tags back. Most handlers wrap their work in
 * ActionLogger Begin and Finish entries.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Controls.Ribbon;
using System.Windows.Data;
using System.Windows.Forms.Integration;
using System.Windows.Input;
using System.Windows.Media;
using CyviDor;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Model;
using CyviDor.Model.Impl.Common.Plugin;
using Divelements.SandDock;
using LoggerLibrary;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using GarsaNex.LanteTro.PDF.Bookmarks;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Result;
using GarsaNex.LanteTro.PDF.RoleMap;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using IFocused = GarsaNex.LanteTro.PDF.Infrastructure.IFocused;
using MessageBox = System.Windows.MessageBox;
using RibbonMenuItem = System.Windows.Controls.Ribbon.RibbonMenuItem;
using TextBox = System.Windows.Controls.TextBox;

namespace GarsaNex.LanteTro.PDF.UI
{
    [Export]
    public partial class Shell2 : Window, IShell
    {
        /// <summary>
        /// Suffix that LoadWindow strips from region names to get the element name, so
        /// "ResultRegion" finds the element named "Result".
        /// </summary>
        private const string REGION = "Region";
        /// <summary>
        /// Name of the panel last reported to the view model. Handlers compare against it so
        /// ReferechMenuOperationForActivedPanel is called only when the panel changes, and
        /// OnUnloaded resets it to empty when that panel unloads.
        /// </summary>
        private string _activePanel = string.Empty;
        /// <summary>
        /// The ribbon's layout transform as loaded from XAML. The constructor freezes it, and
        /// AdjustLayout puts it back on the ribbon and page fields whenever FontSize is 14 or less.
        /// </summary>
        private Transform dpiTransform = null;
 
        /// <summary>
        /// Set by MEF property import after the constructor has run, so it is still null inside the
        /// constructor.
        /// </summary>
        [Import]
        public IEventAggregator EventAggregator { get; private set; }
        /// <summary>
        /// Set by each constructor call, so it refers to the last Shell2 built. It is cleared in
        /// the finalizer. The checker's Shell2 sets it too, for the ShellViewModel it shares.
        /// </summary>
        public static IShell GetInstance { get; set; }

        /// <summary>
        /// A null (indeterminate) IsChecked counts as not checked.
        /// </summary>
        public bool IsStickyChecked => StickyButtonToggled.IsChecked == true;
        /// <summary>
        /// The button exists in both insert-tags tab variants; a check on either one counts.
        /// </summary>
        public bool IsIndividualParentsChecked => IndividualParentsNormal.IsChecked == true || IndividualParentsToggled.IsChecked == true;

        public Shell2()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "Shell2", "Begin");
            InitializeComponent();

            // Frozen when possible, so the single instance can later be assigned to pageNo,
            // totalPages and the ribbon together without being changed.
            dpiTransform = MainRibbon.LayoutTransform;
            if (dpiTransform.CanFreeze) dpiTransform.Freeze();

            GenerateXMLGroup.Visibility = Visibility.Collapsed;

            GetInstance = this;

            // Only the insert-tags variant currently shown carries key tip I; StickyButton_Click
            // swaps the tips whenever it swaps the tabs.
            tabInsertTagsNormal.KeyTip = "I";
            tabInsertTagsToggled.KeyTip = string.Empty;

            // The value comes from _colorPicker_SelectedColorChanged, which stores
            // Color.ToString(), for example "#FF112233". ColorConverter parses that text back; an
            // empty setting falls back to the SkyBlue resource string.
            String cHightLight = AppConfig.GetUserSettings("ColorHighlight");
            if (cHightLight != String.Empty) _colorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(cHightLight);
            else _colorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Properties.Resources.SkyBlue);
            pnlPDF.AccessibleName = "PDF Panel";
            // DocumentFactory receives the panel's window handle before
            // RibbonWindow_ContentRendered calls DisplayDoc.
            DocumentFactory.ViewDocHandle = pnlPDF.Handle;
            // ContentControl_GotFocus detaches and reattaches this same subscription around its
            // own focus change.
            TableTools.GotFocus += ContentControl_GotFocus;
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "Shell2", "Finish");
        }

        /// <summary>
        /// Item1 is a region name, Item2 Hidden closes the panel and any other visibility opens it,
        /// and Item3 makes an open window that is not selected in its group be reopened. Returns
        /// the matching DockableWindow, or null when no element has that name.
        /// </summary>
        public DockableWindow LoadWindow(Tuple<string, Visibility, bool> obj)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "LoadWindow", "Begin");
            // Replace removes every "Region" in the string, so "RoleMapRegion" becomes "RoleMap".
            var childName = obj.Item1.ToString().Replace(REGION, string.Empty);
            
            var win = FindName(childName) as DockableWindow;

            if (win != null)
            {
                // Removed on every call, so OnLoaded is never attached twice; it is added again
                // only when the window is reopened below.
                win.Loaded -= OnLoaded;
                var parent = win.Parent as WindowGroup;
                if (obj.Item2 == Visibility.Hidden)
                {
                    // Closing also detaches OnGotFocus from the window's group, so that group no
                    // longer reports an active panel.
                    win.Close();
                    if (parent != null)
                    {
                        parent.GotFocus -= OnGotFocus;
                    }
                }
                else
                {
                                    
                    // Reopens when the window has no group, when another tab is selected in its
                    // group and Item3 is true, when it is not visible, or when it is unpinned.
                    // Example: visible, pinned, in a group, not selected, Item3 false: this test
                    // fails and the else-if branch below runs.
                    if (parent == null || (parent.SelectedWindow.Name != win.Name && obj.Item3) || win.Visibility != Visibility.Visible || !win.Pinned)
                    {
                        win.Open(WindowOpenMethod.OnActivate);
                        win.Visibility = Visibility.Visible;
                        win.Pinned = true;
                        win.Loaded += OnLoaded;
                        // The parent is read again after Open, so the group found before opening
                        // is not reused.
                        parent = win.Parent as WindowGroup;
                        if (parent != null)
                        {
                            // An auto-hidden window's group is docked so the reopened panel shows
                            // docked.
                            if (win.DockSituation == DockSituation.AutoHide) parent.Dock(WindowOpenMethod.OnActivate);
                            parent.GotFocus += OnGotFocus;
                        }
                    }
                    else if(parent != null && win != null && win.DockSituation != DockSituation.Floating && !string.IsNullOrWhiteSpace(win.TabText))
                    {
                        // The window is already open, pinned and selected, so only its group is
                        // docked again. Floating windows and windows with blank TabText are left
                        // as they are.
                        parent.Dock(WindowOpenMethod.OnActivate);
                    }
                }
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "LoadWindow", "Finish");
            return win;
        }
       
        /// <summary>
        /// Runs only when the unloaded window is the current active panel. It clears _activePanel
        /// and tells the view model that no panel is active by passing the empty string.
        /// </summary>
        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "OnUnloaded", "Begin");
            var window = sender as DockableWindow;
            if (DataContext != null && DataContext is ShellViewModel && window != null && _activePanel == window.Name)
            {
                _activePanel = string.Empty;
                ((ShellViewModel)DataContext).ReferechMenuOperationForActivedPanel(_activePanel);
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "OnUnloaded", "Finish");
        }

        /// <summary>
        /// Setter-only MEF import: the imported view model becomes DataContext, and every other
        /// member reads it back from there.
        /// </summary>
        [Import]
        private ShellViewModel ViewModel
        {
            set { DataContext = value; }
        }

        /// <summary>
        /// The sender is the WindowGroup that LoadWindow subscribed. The name of its selected
        /// window is reported only when it differs from _activePanel.
        /// </summary>
        private void OnGotFocus(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "OnGotFocus", "Begin");
            var window = sender as WindowGroup;
            if (DataContext != null && DataContext is ShellViewModel && _activePanel != window.SelectedWindow.Name)
            {
                _activePanel = window.SelectedWindow.Name;
                ((ShellViewModel)DataContext).ReferechMenuOperationForActivedPanel(_activePanel);
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "OnGotFocus", "Finish");
        }

        /// <summary>
        /// Recursive walk that makes the tag buttons behave like a radio group. It unchecks every
        /// toggle button and leaf menu item except the one matching tag. Buttons match by Name and
        /// menu items by Header text. Menu items with children are recursed into instead of
        /// unchecked, and RibbonGroups and StackPanels are searched. Any other item type is
        /// ignored.
        /// </summary>
        private void CheckButtonIsChecked(string tag, System.Collections.IEnumerable items)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "CheckButtonIsChecked", "Begin");
            foreach (var item in items)
            {
                if (item is RibbonToggleButton)
                {
                    var button = item as RibbonToggleButton;
                    if (tag == button.Name) continue;
                    button.IsChecked = false;                    
                }
                else if (item is RibbonMenuItem)
                {
                    var menuItem = item as RibbonMenuItem;
                    // A parent menu whose header equals tag is skipped together with all of its
                    // children.
                    if (tag == menuItem.Header.ToString()) continue;                    
                    if (menuItem.Items.Count > 0)
                        CheckButtonIsChecked(tag, menuItem.Items);
                    else
                         menuItem.IsChecked = false;
                }
                else if(item is RibbonGroup && item != MainNormalGroup && item != MainToggledGroup)
                    CheckButtonIsChecked(tag, ((RibbonGroup)item).Items);
                else if(item is StackPanel)
                    CheckButtonIsChecked(tag, ((StackPanel)item).Children);
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "CheckButtonIsChecked", "Finish");
        }

        /// <summary>
        /// num is the number of visible tabs, "4" or "5", and each tab's help text announces its
        /// position. For example, num "4" gives tabConvert "(ALT   C)   (2   of   4)". Only the
        /// insert-tags variant that is shown gets text; the hidden one gets an empty string.
        /// </summary>
        private void SetTabsHelpText(string num)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "SetTabsHelpText", "Begin");
            if (tabInsertTagsToggled.Visibility == Visibility.Visible)
            {
                AutomationProperties.SetHelpText(tabInsertTagsNormal, string.Empty);
                AutomationProperties.SetHelpText(tabInsertTagsToggled, string.Format("(ALT   I)   (1   of   {0})", num));
            }
            else
            {
                AutomationProperties.SetHelpText(tabInsertTagsNormal, string.Format("(ALT   I)   (1   of   {0})", num));
                AutomationProperties.SetHelpText(tabInsertTagsToggled, string.Empty);
            }
            AutomationProperties.SetHelpText(tabConvert, string.Format("(ALT   C)   (2   of   {0})", num));
            AutomationProperties.SetHelpText(tabSettings, string.Format("(ALT   S)   (3   of   {0})", num));
            AutomationProperties.SetHelpText(tabWindows, string.Format("(ALT   W)   (4   of   {0})", num));
            // With num "4" the operation tab's help text is not touched, so it keeps its previous
            // value.
            if (num == "5")
                AutomationProperties.SetHelpText(tabOperation, "(ALT   O)   (5   of   5)");
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "SetTabsHelpText", "Finish");
        }

        /// <summary>
        /// Recounts the tabs when the operation tab's visibility changes: 5 while it is visible, 4
        /// otherwise.
        /// </summary>
        private void OnTabOperationIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "OnTabOperationIsVisibleChanged", "Begin");    
            if (sender is RibbonTab)
            {
                string num = "5";
                if (tabOperation.Visibility != Visibility.Visible)
                {
                    // When the toggled insert tab is selected as the operation tab hides, the
                    // selection is set again from the sticky state: the toggled tab stays only if
                    // StickyButtonToggled is checked, otherwise the normal tab is selected.
                    if (MainRibbon.SelectedValue == tabInsertTagsToggled)
                        MainRibbon.SelectedValue = (StickyButtonToggled.IsChecked.GetValueOrDefault()) ? tabInsertTagsToggled : tabInsertTagsNormal;
                    num = "4";
                }
                SetTabsHelpText(num);
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "OnTabOperationIsVisibleChanged", "Finish");
        }

        /// <summary>
        /// Prompts only when the view model exists, IsSave() returns true and a document is loaded.
        /// Yes saves with ApplyChanges(true), No closes without saving and Cancel keeps the window
        /// open. Every path that leaves Cancel false disconnects the license manager and unloads
        /// the document.
        /// </summary>
        private void RibbonWindow_Closing(object sender, CancelEventArgs e)
        {

            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "RibbonWindow_Closing", "Begin");
            var shellViewModel = DataContext as ShellViewModel;
            if (shellViewModel != null && shellViewModel.IsSave())
            {
                var document = DocumentFactory.GetDocument();
                
                if (document != null)
                {
                    // A document that reports CanClosed or IsBussy cancels the close at once, with
                    // no prompt.
                    if (document.CanClosed || document.IsBussy)
                    {
                        e.Cancel = true;
                        ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "RibbonWindow_Closing", "Finish");
                        return;
                    }

                    var result = MessageBox.Show(this, 
                            string.Format(Messages.ExitWarning, ((IModelElement)shellViewModel.Document.ModelDocument).GetModel().GetAcrobatFilePath()), 
                            Messages.CommonLook_Global_Access, MessageBoxButton.YesNoCancel, MessageBoxImage.Exclamation);

                    if (result == MessageBoxResult.Yes)
                    {
                        // The document is marked busy and the window disabled, so no other input
                        // reaches the window while ApplyChanges runs.
                        document.IsBussy = true;
                        IsEnabled = false;
                        try
                        {
                            // When ApplyChanges returns true nothing is unloaded here. Cancel is
                            // then set to false because the result was Yes, and the common block
                            // below unloads.
                            if (!document.ApplyChanges(true))
                            {
                                if (DocumentFactory.PDFLicenseManager != null) DocumentFactory.PDFLicenseManager.Disconnect();
                                DocumentFactory.UnloadDocument(true);
                                e.Cancel = false;
                                ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "RibbonWindow_Closing", "Finish");
                            }
                        }
                        catch (Exception ex)
                        {
                            // On a save exception the busy flag and the window are restored and
                            // closing is cancelled, so the user can try again.
                            LogManager.WriteMessage("Shell2.RibbonWindow_Closing " + ex.Message, EventLogEntryType.Error, false, true);
                            document.IsBussy = false;
                            IsEnabled = true;
                            e.Cancel = true;
                            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "RibbonWindow_Closing", "Finish");
                            return;
                        }
                    }
                    // Only the Cancel button keeps the window open; Yes and No both go on to
                    // close.
                    e.Cancel = (result == MessageBoxResult.Cancel);
                }
            }
            // Also reached with no view model, with IsSave() false or with no document, so those
            // cases close at once after the license manager is disconnected and the document
            // unloaded.
            if (!e.Cancel)
            {
                if (DocumentFactory.PDFLicenseManager != null) DocumentFactory.PDFLicenseManager.Disconnect();
                DocumentFactory.UnloadDocument(true);
                
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "RibbonWindow_Closing", "Finish");
        }

        /// <summary>
        /// When the sender is checked, the other tag buttons on the toggled tab are unchecked and
        /// its tag goes to the view model; when unchecked, an empty tag is sent. Toggle buttons
        /// give their Name and menu items their Header. For names starting with "User" the button
        /// Label is sent instead: a button named "User2" labelled "Note" sends "Note".
        /// </summary>
        public void ToggleButtonChecked(object sender)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "buttonTag_Checked", "Begin");
            var tag = string.Empty;
            var label = string.Empty;
            var isActived = false;

            CloseAllMenus(); 
            if (sender is RibbonToggleButton)
            {
                var button = sender as RibbonToggleButton;
                isActived = button.IsChecked.GetValueOrDefault();
                tag = button.Name;
                label = button.Label;
            }
            else if (sender is RibbonMenuItem)
            {
                var menuItem = sender as RibbonMenuItem;
                isActived = menuItem.IsChecked;
                tag = menuItem.Header?.ToString() ?? string.Empty;
            }

            if (isActived)
            {
                // Only tabInsertTagsToggled is walked, so buttons on the normal insert tab are not
                // unchecked here.
                CheckButtonIsChecked(tag, tabInsertTagsToggled.Items);
                // label is set only for toggle buttons, so a menu item whose header starts with
                // "User" sends an empty tag.
                if (tag.StartsWith("User", StringComparison.OrdinalIgnoreCase))
                    tag = label;
            }
            else
            {
                tag = string.Empty;  
            }

            var model = DataContext as ShellViewModel;
            if (model != null) model.ToggleTag(tag);
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "buttonTag_Checked", "Finish");
        }

        /// <summary>
        /// Saves settings after closing has finished. SuppressFinalize stops the finalizer from
        /// running for this window, so its reference clearing does not happen after a normal close.
        /// </summary>
        private void RibbonWindow_Closed(object sender, EventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "RibbonWindow_Closed", "Begin");
            SaveSetting();
            GC.SuppressFinalize(this);
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "RibbonWindow_Closed", "Finish");
        }

        /// <summary>
        /// Applies the layout string saved by SetLayout when one exists. Outside advanced mode,
        /// SearchTag and FindReplace are closed after the layout is applied, so they stay closed
        /// even when the saved layout had them open.
        /// </summary>
        public void LoadLayout()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "LoadLayout", "Begin");
            string layout = AppConfig.GetUserSettings("Layouts").Trim();

            if (!string.IsNullOrWhiteSpace(layout))
            {
                MainDockSite.SetLayout(layout);
            }
            if (!DocumentFactory.IsAdvanced)
            {
                if (SearchTag != null) SearchTag.Close();
                if (FindReplace != null) FindReplace.Close();
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "LoadLayout", "Finish");
        }

        /// <summary>
        /// Stores the dock site's GetLayout(false) text under "Layouts", the key that LoadLayout
        /// reads.
        /// </summary>
        private void SetLayout()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "SetLayout", "Begin");
            if (MainDockSite != null)
            AppConfig.SetUserSettings("Layouts", MainDockSite.GetLayout(false));
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "SetLayout", "Finish");
        }

        /// <summary>
        /// Joins the non-blank user slots with ';'. Blank slots are skipped, so later slots shift
        /// down on reload: User0 "A", User1 blank and User2 "C" saves "A;C", which reloads as User0
        /// "A" and User1 "C". A blank User0 with User1 "B" saves ";B", which reloads User0 as ""
        /// and User1 as "B".
        /// </summary>
        private void SetUserTags()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "SetUserTags", "Begin");
            var model = DataContext as ShellViewModel;
            if (model != null)
            {
                string str = string.Empty;
                if (!string.IsNullOrWhiteSpace(model.User0)) str += model.User0;
                if (!string.IsNullOrWhiteSpace(model.User1)) str += ";" + model.User1;
                if (!string.IsNullOrWhiteSpace(model.User2)) str += ";" + model.User2;
                if (!string.IsNullOrWhiteSpace(model.User3)) str += ";" + model.User3;
                if (!string.IsNullOrWhiteSpace(model.User4)) str += ";" + model.User4;
                if (!string.IsNullOrWhiteSpace(model.User5)) str += ";" + model.User5;
                if (!string.IsNullOrWhiteSpace(model.User6)) str += ";" + model.User6;
                if (!string.IsNullOrWhiteSpace(model.User7)) str += ";" + model.User7;
                if (!string.IsNullOrWhiteSpace(model.User8)) str += ";" + model.User8;

                AppConfig.SetUserSettings("UserSelectedButtons", str);
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "SetUserTags", "Finish");
        }

        /// <summary>
        /// Before restoring the user slots, resets zoom to "75" and moves to the first page.
        /// </summary>
        private void LoadUserTags()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "LoadUserTags", "Begin");
            var model = DataContext as ShellViewModel;
            if (model != null)
            {
                model.ZoomPercentage = "75";
                model.NavigateFirstPage();

                var str = AppConfig.GetUserSettings("UserSelectedButtons");
                if (!string.IsNullOrWhiteSpace(str))
                {
                    // Each piece goes to the slot with the same index. Pieces past index 8 are
                    // ignored, and slots with no piece keep their current value.
                    string[] ss = str.Split(';');
                    for (int i = 0; i < ss.Length; i++)
                    {
                        switch (i)
                        {
                            case 0: 
                                model.User0 = ss[i];
                                break;
                            case 1: 
                                model.User1 = ss[i];
                                break;
                            case 2: 
                                model.User2 = ss[i];
                                break;
                            case 3: 
                                model.User3 = ss[i];
                                break;
                            case 4: 
                                model.User4 = ss[i];
                                break;
                            case 5: 
                                model.User5 = ss[i];
                                break;
                            case 6: 
                                model.User6 = ss[i];
                                break;
                            case 7: 
                                model.User7 = ss[i];
                                break;
                            case 8:
                                model.User8 = ss[i];
                                break;
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "LoadUserTags", "Finish");
        }

        /// <summary>
        /// TableTools and Result are closed before SetLayout, so the saved layout records them
        /// closed. AppConfig.Save then writes these settings together with any earlier
        /// SetUserSettings call, such as ColorHighlight.
        /// </summary>
        private void SaveSetting()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "SaveSetting", "Begin");
            if (TableTools != null) TableTools.Close();
            if (Result != null) Result.Close();
            
            SetLayout();
            SetUserTags();

            AppConfig.Save();
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "SaveSetting", "Finish");
            
        }

        /// <summary>
        /// Closes the menus, shows any pending role map warnings, pins the panel when it is loaded
        /// or selected, and reports it as the active panel when it changes.
        /// </summary>
        private void OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            CloseAllMenus();
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "OnRequestBringIntoView", "Begin");
            // Entries keyed "From" show the missing custom role map message; entries keyed "To"
            // show the missing target with the entry's value. No warnings are shown when the
            // sender's text contains "Role Map".
            var roleMappedElements = GarsaNex.LanteTro.PDF.RoleMap.RoleMapView.IsExistEmptyRoleMap;
            if (roleMappedElements.Count > 0 && !sender.ToString().Contains("Role Map"))
            {
                foreach (var item in roleMappedElements)
                {
                    if (item.Key == "From") MessageBox.Show(Messages.CustomRolemapMissing, Messages.Warning, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    if (item.Key == "To") MessageBox.Show(string.Format(Messages.MappedToMissing, item.Value), Messages.Warning, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }
            var secWin = sender as DockableWindow;
            // Pinned becomes true when the window is loaded or selected; this line never sets it
            // back to false.
            secWin.Pinned |= secWin.IsLoaded | secWin.IsSelected;
            if (secWin != null && DataContext != null && DataContext is ShellViewModel && _activePanel != secWin.Name)
            {
                _activePanel = secWin.Name;
                ((ShellViewModel)DataContext).ReferechMenuOperationForActivedPanel(_activePanel);
            }
            // The collection returned by IsExistEmptyRoleMap is emptied after its warnings have
            // been shown.
            roleMappedElements.Clear();
            roleMappedElements = null;
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "OnRequestBringIntoView", "Finish");
        }

        /// <summary>
        /// Keeps the radio buttons in ViewOptionsTab mutually exclusive by name. When one is
        /// unchecked, btnSinglePageView is checked as the fallback view.
        /// </summary>
        private void btnViewOptions_Activate(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "btnViewOptions_Activate", "Begin");
            var button = sender as RibbonRadioButton;
            if (button.IsChecked.GetValueOrDefault())
            {
                foreach (RibbonRadioButton item in ViewOptionsTab.Children)
                {
                    if (button.Name != item.Name)
                    {
                        item.IsChecked = false;
                    }
                }
            }
            else
            {
                btnSinglePageView.IsChecked = true;
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "btnViewOptions_Activate", "Finish");
        }

        /// <summary>
        /// Sets IsFocused on the view model of the TableTools content. The handler is detached
        /// while the flag changes, so a GotFocus raised during that change does not run it again.
        /// </summary>
        private void ContentControl_GotFocus(object sender, RoutedEventArgs e)
        {
            CloseAllMenus(); 
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "ContentControl_GotFocus", "Begin");
            var focused = ((UserControl)((ContentControl)TableTools.Child).Content).DataContext as IFocused;
            if (focused != null && !focused.IsFocused)
            {
                TableTools.GotFocus -= ContentControl_GotFocus;
                focused.IsFocused = true;
                TableTools.GotFocus += ContentControl_GotFocus;
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "ContentControl_GotFocus", "Finish");
        }

        /// <summary>
        /// Attaches textBox_LostFocus to the TextBox that raised the change (e.OriginalSource) and
        /// removes this handler from that TextBox.
        /// </summary>
        private void ComboBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "ComboBox_TextChanged", "Begin");
            var textServer = e.OriginalSource as TextBox;
            if (textServer != null)
            {
                textServer.LostFocus += textBox_LostFocus;
                textServer.TextChanged -= ComboBox_TextChanged;
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "ComboBox_TextChanged", "Finish");
        }

        /// <summary>
        /// Makes zoom text end with "%". "80" becomes "80%". Non-numeric text such as "abc" is
        /// replaced by the model's ZoomPercentage, for example "75", giving "75%". With no model,
        /// "abc" becomes "abc%". Text already ending in "%" is left as it is, whatever comes before
        /// the sign.
        /// </summary>
        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "textBox_LostFocus", "Begin");
            var textServer = e.OriginalSource as TextBox;
            if (textServer != null)
            {
                if (!textServer.Text.EndsWith("%"))
                {
                    int n;
                    bool isNumeric = int.TryParse(textServer.Text, out n);
                    if (!isNumeric)
                    {
                        var model = DataContext as ShellViewModel;
                        if (model != null)
                        {
                            textServer.Text = model.ZoomPercentage;
                        }
                    }
                    textServer.Text += "%";
                }
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "textBox_LostFocus", "Finish");
        }


        /// <summary>
        /// A TextBox Text binding updates on LostFocus by default; Return pushes it to the source
        /// at once, so the page number applies without leaving the box.
        /// </summary>
        private void pageNo_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "pageNo_PreviewKeyDown", "Begin");
            if (e.Key == System.Windows.Input.Key.Return)
            {
                TextBox tBox = (TextBox)sender;
                DependencyProperty prop = TextBox.TextProperty;

                BindingExpression binding = BindingOperations.GetBindingExpression(tBox, prop);
                if (binding != null) { binding.UpdateSource(); }
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "pageNo_PreviewKeyDown", "Finish");
        }

        /// <summary>
        /// After the IndividualParents toggle changes, GenerateComand is made to re-query
        /// CanExecute.
        /// </summary>
        private void IndividualParentsNormal_Activate(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "IndividualParentsNormal_Activate", "Begin");
            CloseAllMenus();
            ((DelegateCommandBase)((ShellViewModel)DataContext).GenerateComand).RaiseCanExecuteChanged();
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "IndividualParentsNormal_Activate", "Finish");
        }

        
        /// <summary>
        /// The R, G and B bytes (0–255) are passed as floats without scaling, so R 200 becomes
        /// 200f. The current selection is highlighted again only when a document is loaded and not
        /// busy. The color string is stored under ColorHighlight, which the constructor reads.
        /// </summary>
        private void _colorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color> e)
        {
           ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "_colorPicker_SelectedColorChanged", "Begin");
           float red = _colorPicker.SelectedColor.R;
           float green = _colorPicker.SelectedColor.G;
           float blue = _colorPicker.SelectedColor.B;
           CommonLookPlugin.SetHighlightColor(red, green, blue);
           if (DocumentFactory.GetDocument() != null && !DocumentFactory.GetDocument().IsBussy)
           {
               var elementSelection = ModelElementSelectionHandler.GetActiveInstance();
               if (elementSelection != null)
               {
                   elementSelection.ReHighlightCurrentSelection();
               }
           }
           AppConfig.SetUserSettings("ColorHighlight", _colorPicker.SelectedColor.ToString());           
           ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "_colorPicker_SelectedColorChanged", "Finish");
        }
        
        /// <summary>
        /// Copies the box's text into the slot named by the TextBox only when that slot is not null
        /// and the text is not empty. Clearing a box keeps the old value, and a null slot is never
        /// filled here.
        /// </summary>
        private void UserTagTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "TextBox_LostFocus_1", "Begin");
            var textBox = sender as TextBox;
            if (textBox.Name == "txtUser0" && ((ShellViewModel)(DataContext)).User0 != null && !String.IsNullOrEmpty(textBox.Text))
                ((ShellViewModel)(DataContext)).User0 = textBox.Text;
            else if (textBox.Name == "txtUser1" && ((ShellViewModel)(DataContext)).User1 != null && !String.IsNullOrEmpty(textBox.Text))
                ((ShellViewModel)(DataContext)).User1 = textBox.Text;
            else if (textBox.Name == "txtUser2" && ((ShellViewModel)(DataContext)).User2 != null && !String.IsNullOrEmpty(textBox.Text))
                ((ShellViewModel)(DataContext)).User2 = textBox.Text;
            else if (textBox.Name == "txtUser3" && ((ShellViewModel)(DataContext)).User3 != null && !String.IsNullOrEmpty(textBox.Text))
                ((ShellViewModel)(DataContext)).User3 = textBox.Text;
            else if (textBox.Name == "txtUser4" && ((ShellViewModel)(DataContext)).User4 != null && !String.IsNullOrEmpty(textBox.Text))
                ((ShellViewModel)(DataContext)).User4 = textBox.Text;
            else if (textBox.Name == "txtUser5" && ((ShellViewModel)(DataContext)).User5 != null && !String.IsNullOrEmpty(textBox.Text))
                ((ShellViewModel)(DataContext)).User5 = textBox.Text;
            else if (textBox.Name == "txtUser6" && ((ShellViewModel)(DataContext)).User6 != null && !String.IsNullOrEmpty(textBox.Text))
                ((ShellViewModel)(DataContext)).User6 = textBox.Text;
            else if (textBox.Name == "txtUser7" && ((ShellViewModel)(DataContext)).User7 != null && !String.IsNullOrEmpty(textBox.Text))
                ((ShellViewModel)(DataContext)).User7 = textBox.Text;
            else if (textBox.Name == "txtUser8" && ((ShellViewModel)(DataContext)).User8 != null && !String.IsNullOrEmpty(textBox.Text))
                ((ShellViewModel)(DataContext)).User8 = textBox.Text;
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "TextBox_LostFocus_1", "Finish");
        }
        
        /// <summary>
        /// After the first render, displays the document. With an empty message, it refreshes the
        /// view, clears change tracking and moves to the first page; otherwise the message is
        /// shown.
        /// </summary>
        private void RibbonWindow_ContentRendered(object sender, EventArgs e)
        {
            try
            {
                ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "RibbonWindow_ContentRendered", "Begin");
                var message = string.Empty;
                DocumentFactory.DisplayDoc(ref message);
                DocumentFactory.SplashFlag = false;
                if (string.IsNullOrWhiteSpace(message))
                {
                    var shell = (ShellViewModel)(DataContext);
                    if (shell != null && shell.Document != null)
                    {
                        shell.UpdateView();
                        shell.Document.ClearChanges();
                        shell.FirstPageCommand.Execute();
                        // When role maps exist and any mapped role name equals a standard type
                        // name, one warning is shown and the RoleMapRegion panel is loaded; the
                        // break stops after the first match.
                        if (shell.Document.RoleMaps.Count > 0)
                        {
                            var standardTypeNames = RoleMappedElement.GetStandardTypeNames().ToList();
                            foreach (var role in shell.RoleMappedList)
                            {
                                if (standardTypeNames.Any(s => s == role))
                                {
                                    MessageBox.Show(Messages.RolemapWarning, Messages.Warning, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                    shell.LoadCommand.Execute("RoleMapRegion");
                                    break;
                                }
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show(message);
                }
            }
            finally
            {
                // Runs whether or not display succeeded. A live DocumentFactory.STAThread is
                // aborted, and the code waits up to 200 ms for it to end before dropping the
                // reference.
                if (DocumentFactory.STAThread != null && DocumentFactory.STAThread.IsAlive)
                {
                    DocumentFactory.STAThread.Abort();
                    DocumentFactory.STAThread.Join(200);
                }
                DocumentFactory.STAThread = null;

                // AVAppGetVersion fills in the major and minor numbers; the idle timer is disabled
                // only when the major number is 11 or lower.
                short mainVersion = 0, minorVersion = 0;
                AVLayer.AVAppGetVersion(ref mainVersion, ref minorVersion);
                if (mainVersion <= 11)
                    WinAppLayer.WinAppEnableIdleTimer(false);
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "RibbonWindow_ContentRendered", "Finish");
        }   

        /// <summary>
        /// Restores user tags and layout in that order, then closes TableTools and Result, so both
        /// start closed whatever the saved layout holds.
        /// </summary>
        private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "RibbonWindow_Loaded", "Begin");
            LoadUserTags();
            LoadLayout();
            if (TableTools != null) TableTools.Close();
            if (Result != null) Result.Close();
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "RibbonWindow_Loaded", "Finish");
        }

        /// <summary>
        /// Called on every activation. Above font size 14, the ribbon, pageNo and totalPages are
        /// set to 12 and scaled by FontSize/12, so FontSize 18 gives size 12 at scale 1.5.
        /// Otherwise dpiTransform is restored, but the font sizes stay at whatever was last set.
        /// </summary>
        private void AdjustLayout()
        {
            try
            {
                if (FontSize > 14)
                {
                    pageNo.FontSize = totalPages.FontSize = MainRibbon.FontSize = 12;
                    var transform = new ScaleTransform(FontSize / 12, FontSize / 12);
                    if (transform.CanFreeze) transform.Freeze();
                    pageNo.LayoutTransform = totalPages.LayoutTransform = MainRibbon.LayoutTransform = transform;
                }
                else
                {
                    pageNo.LayoutTransform = totalPages.LayoutTransform = MainRibbon.LayoutTransform = dpiTransform;
                }
            }
            catch (Exception e)
            {
                LogManager.WriteMessage("Shell2.AdjustLayout " + e.Message, EventLogEntryType.Error, false, true);
            }
        }

        private void StickyButton_Click(object sender, RoutedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "StickyButton_Click", "Begin");
            var clicked = sender as RibbonToggleButton;
            var current = MainRibbon.SelectedValue as RibbonTab;
            CloseAllMenus(); 
            if (current == tabInsertTagsNormal || current == tabInsertTagsToggled)
            {
                IndividualParentsNormal.IsChecked = false;
                IndividualParentsToggled.IsChecked = false;
                if (clicked.IsChecked.GetValueOrDefault())
                {
                    tabInsertTagsNormal.Visibility = Visibility.Collapsed;
                    tabInsertTagsToggled.Visibility = Visibility.Visible;
                    tabInsertTagsToggled.KeyTip = "I";
                    tabInsertTagsNormal.KeyTip = string.Empty;
                    MainRibbon.SelectedValue = tabInsertTagsToggled;
                    StickyButtonToggled.IsChecked = true;
                    CheckButtonIsChecked(clicked.Name, tabInsertTagsToggled.Items);
                    ((ShellViewModel)DataContext).ToggleTag(string.Empty);
                    StickyButtonToggled.Focus();
                }
                else
                {
                    tabInsertTagsNormal.Visibility = Visibility.Visible;
                    tabInsertTagsToggled.Visibility = Visibility.Collapsed;
                    MainRibbon.SelectedValue = tabInsertTagsNormal;
                    tabInsertTagsNormal.KeyTip = "I";
                    tabInsertTagsToggled.KeyTip = string.Empty;
                    StickyButtonNormal.IsChecked = false;
                    ((ShellViewModel)DataContext).ToggleTag(string.Empty);
                    StickyButtonNormal.Focus();
                }
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "StickyButton_Click", "Finish");
        }

        /// <summary>
        /// The focus change is queued with BeginInvoke, so it runs after the visibility change has
        /// been processed. UserTxtVisibility true focuses btnUserTags; false focuses txtUser0.
        /// </summary>
        private void StackPanel_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "StackPanel_IsVisibleChanged", "Begin");
            var view = (ShellViewModel)(DataContext);
            if (view != null)
            {
                this.Dispatcher.BeginInvoke(new Action(() =>
                {
                    if (view.UserTxtVisibility)
                    {
                        Keyboard.Focus(this.btnUserTags);
                    }
                    else
                    {
                        Keyboard.Focus(this.txtUser0);
                    }
                }));
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "StackPanel_IsVisibleChanged", "Finish");
        }

        /// <summary>
        /// DocumentFactory.ActiveWindow gets the name of the last active dock window, or empty when
        /// there is none.
        /// </summary>
        private void MainDockSite_LastActiveWindowChanged(object sender, EventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "MainDockSite_LastActiveWindowChanged", "Begin");
            CloseAllMenus(); 
            DocumentFactory.ActiveWindow = MainDockSite.LastActiveWindow != null ? MainDockSite.LastActiveWindow.Name : string.Empty;
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "MainDockSite_LastActiveWindowChanged", "Finish");
        }

        /// <summary>
        /// WPF reports Alt keystrokes as Key.System, so Alt or key-tip navigation closes any open
        /// tag submenus.
        /// </summary>
        private void _KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "_KeyDown", "Begin");
            if (e.Key == System.Windows.Input.Key.System)
            {
                CloseAllMenus(); 
            }
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "_KeyDown", "Finish");
        }

        /// <summary>
        /// Closes all six tag submenus on both insert tabs and the convert tab. Ribbon, docking and
        /// focus handlers call it first, so no submenu stays open.
        /// </summary>
        public void CloseAllMenus()
        {
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "CloseAllMenus", "Begin");
            MenuStandardTags.IsSubmenuOpen = MenuRolemapTags.IsSubmenuOpen = ToggleStanderTags.IsSubmenuOpen = ToggleRoleMapTags.IsSubmenuOpen = MenuConvertStandardTags.IsSubmenuOpen = MenuConvertRolemapTags.IsSubmenuOpen = false;
            ActionLogger.GetInstance.Log("LanteTro Editor", "Shell2", "CloseAllMenus", "Finish");
        }

        /// <summary>
        /// One-shot handler attached by LoadWindow, which detaches itself once the window has a
        /// Child. When the content's view model is IFocused, its IsFocused flag is cleared;
        /// otherwise the DockableWindow itself takes focus.
        /// </summary>
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            var doc = sender as DockableWindow;
            if (doc != null && doc.Child != null)
            {
                doc.Loaded -= OnLoaded;
                var content = ((System.Windows.Controls.ContentControl) doc.Child).Content;
                if (content != null)
                {
                    var e1 = ((System.Windows.Controls.UserControl) ((ContentControl) doc.Child).Content).DataContext as
                        IFocused;
                    if (e1 != null)
                    {
                        if (e1.IsFocused) e1.IsFocused = false;
                    }
                    else
                    {
                    
                        doc.Focus();
                    }
                        
                }
            }
     
        }

        /// <summary>
        /// Skipped only when Ctrl alone is held; Ctrl+Shift still counts. F4 closes the panel, and
        /// F5 toggles pinning except for TableTools and Result.
        /// </summary>
        private void DockableWindowKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            var dockable = sender as DockableWindow;
            if (dockable != null && ModifierKeys.Control != System.Windows.Input.Keyboard.Modifiers)
            {
                if (e.Key == System.Windows.Input.Key.F4) dockable.Close();
                if (e.Key == System.Windows.Input.Key.F5 && dockable.Name != "TableTools" && dockable.Name != "Result")
                    dockable.Pinned = !dockable.Pinned;
            }
        }

        /// <summary>
        /// When an unpinned panel becomes visible and no pinned visible window sits on its last
        /// dock side, the column on that side is widened. gl is taken from the panel's ContentSize
        /// while it equals GridLength.Auto and is then kept, so later panels reuse that first
        /// width. Top and bottom sides set nothing; every other case resets both columns to Auto.
        /// </summary>
        private void _IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            var dockable = sender as DockableWindow;
            if (dockable != null && !dockable.Pinned && dockable.IsVisible && !IsThereADockWindow(dockable.LastDockSide))
            {
                if (gl == GridLength.Auto) gl = new GridLength(dockable.ContentSize);
                if (dockable.LastDockSide == System.Windows.Controls.Dock.Left)
                {
                    leftCol.Width = gl;
                }
                else if (dockable.LastDockSide == System.Windows.Controls.Dock.Right)
                {
                    rightCol.Width = gl;
                }
            }
            else
            {
                leftCol.Width = rightCol.Width = GridLength.Auto;
            }
        }

        private GridLength gl;

        /// <summary>
        /// True when any visible, pinned window last docked on the given side; stops at the first
        /// match.
        /// </summary>
        private bool IsThereADockWindow(System.Windows.Controls.Dock dock)
        {
            var res = false;
            foreach (var window in MainDockSite.GetAllWindows())
            {
                if (window.IsVisible && window.Pinned && window.LastDockSide == dock)
                {
                    res = true;
                    break;
                }
            }
            return res;
        }

        private void Window_Activated(object sender, System.EventArgs e)
        {
            AdjustLayout();
        }

        /// <summary>
        /// Disposes the PDF panel and clears the held references, including the static GetInstance.
        /// It does not run after RibbonWindow_Closed, which suppresses finalization.
        /// </summary>
        ~Shell2()
        {
            try
            {
                // The finally clears pnlPDF even when Dispose throws.
                pnlPDF.Dispose();
            }
            finally
            {
                pnlPDF = null;
            }

            MainDockSite = null;
            MainRibbon = null;
            SwitchPanelsTrigger = null;
            PaginationPanelTrigger = null;
            UserPreferencesPanelTrigger = null;
            EventAggregator = null;
            GetInstance = null;
            dpiTransform = null;
        }
    }
}
