using System;
using System.Windows;

namespace GarsaNex.LanteTro.Checker
{
    using System.Windows.Controls;
    using System.Windows.Controls.Ribbon;
    using System.Windows.Input;
    using System.Windows.Media;
    using CyviDor.Model.Impl.Common.Plugin;
    using CyviDor.Acrobat.Sdk.Functions;
    using Divelements.SandDock;
    using GarsaNex.LanteTro.PDF;
    using GarsaNex.LanteTro.PDF.Infrastructure;
    using GarsaNex.LanteTro.PDF.Infrastructure.Models;
    using GarsaNex.LanteTro.PDF.SataLiteResources;
    using Microsoft.Practices.Prism.MefExtensions;
    using System.ComponentModel.Composition;
    using Microsoft.Practices.Prism.Regions;
    using GarsaNex.LanteTro.PDF.UI;
    using Properties = GarsaNex.LanteTro.PDF.UI.Properties;

    /// <summary>
    /// Interaction logic for Shell2.xaml
    /// </summary>
    [Export]
    public partial class Shell2 : IShell
    {
        private Transform dpiTransform;

        public static Shell2 GetInstance { get; private set; }
        private string _activePanel     = string.Empty;

        public Shell2()
        {
            InitializeComponent();

            dpiTransform = this.MainRibbon.LayoutTransform;
            // A frozen Freezable is read-only and can be used from any thread. Freeze throws on
            // one that cannot be frozen, hence the check.
            if (dpiTransform.CanFreeze) dpiTransform.Freeze();

            // The static instance points to the most recently constructed Shell2.
            GetInstance = this;
            // The shared ShellViewModel reaches the running shell through the editor's static.
            GarsaNex.LanteTro.PDF.UI.Shell2.GetInstance = this;

            var highlightColor = CheckerAppConfig.GetUserSettings("ColorHighlight");
            // An empty setting means no colour has been stored yet, so the resource default is
            // used.
            if (highlightColor != "")
            {
                _colorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(highlightColor);
            }
            else
            {
                _colorPicker.SelectedColor = (Color)ColorConverter.ConvertFromString(Properties.Resources.SkyBlue);
            }

            // set name for screen reader
            pnlPDF.AccessibleName = "PDF Panel";
            // Reading Handle creates the panel's native window if it does not exist yet, and the
            // document view is given that handle.
            DocumentFactory.ViewDocHandle = pnlPDF.Handle;
        }

        private const string REGION = "Region";
        /// <summary>
        /// Loads any given dockable window.
        /// Item1 names the requested region; the "Region" suffix is removed to get the name of the
        /// dockable window declared in xaml ("MetadataRegion" is shown by the Property window).
        /// Item2 requests showing or hiding the window, Item3 requests focus.
        /// </summary>
        public DockableWindow LoadWindow(Tuple<string, Visibility, bool> obj)
        {
            var windowName                  = (obj.Item1 == "MetadataRegion") ? "PropertyRegion" : obj.Item1;
            // Every "Region" is removed, e.g. "TagRegion" → "Tag" and "MetadataRegion" →
            // "PropertyRegion" → "Property".
            string requestedWindow          = windowName.Replace(REGION, string.Empty);

            // An unknown name gives null; nothing is shown, hidden or focused, and null is
            // returned.
            DockableWindow targetDockableWindow = FindName(requestedWindow) as DockableWindow;
            if (targetDockableWindow != null)
            {
                // Hide requests coming from ViewModel are "spontannous", so we unsubscribe event. Otherwise,
                // hide requests will conflict with programmatic logic. 
                targetDockableWindow.Loaded                  -= OnLoaded;


                var host     = targetDockableWindow.Parent as WindowGroup;
                // We have to hide the window programmatically
                if (obj.Item2 == Visibility.Hidden)
                {
                    targetDockableWindow.Close();
                }
                // Can't check Visibility only; InitializeMethods() of DockableControl will not be called via animation when if it's already visibile but the 
                // requested pane is not in focus. In these cases we have to reset state of DockableHost.
                else if (host == null
                    || (host.SelectedWindow.Name != targetDockableWindow.Name && obj.Item3)
                    || targetDockableWindow.Visibility != Visibility.Visible
                    || !targetDockableWindow.Pinned)
                {
                    targetDockableWindow.Open(WindowOpenMethod.OnScreenActivate);

                    targetDockableWindow.Visibility = Visibility.Visible;
                    targetDockableWindow.Pinned     = true;                        

                    // A window reopened while floating is docked back into its group.
                    if (host != null && targetDockableWindow.DockSituation == DockSituation.Floating)
                        host.Dock(WindowOpenMethod.OnScreenActivate);
                }
                // The window is already shown; bring its host back to the docked state
                else if (host != null && (targetDockableWindow != null && (targetDockableWindow.DockSituation != DockSituation.Docked)))
                {
                    host.Dock(WindowOpenMethod.OnScreenActivate);                      
                }

                // Set focus if need by request
                if (obj.Item3)
                {
                    if (targetDockableWindow.IsLoaded)
                        targetDockableWindow.Focus();
                    else
                        targetDockableWindow.Loaded += OnLoaded;
                }
            }

            return targetDockableWindow;
        }

        /// <summary>
        /// Set the ViewModel of the View.        
        /// Decorate it with attribute [Export], 
        /// then container can resolve the dependency.
        /// </summary>
        /// <value>The view model.</value>
        [Import]
        private ShellViewModel ViewModel
        {
            set { this.DataContext = value; }
        }

        /// <summary>
        /// Event handler when the Ribbon window is closed.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        private void RibbonWindow_Closed(object sender, System.EventArgs e)
        {
            DocumentFactory.UnloadDocument(true);
            this.SaveSetting();
            // Closing suppresses the finalizer, so the disposal in ~Shell2 runs only for a window
            // that was never closed.
            GC.SuppressFinalize(this);
        }

        // The checker's ribbon has no Insert Tags tab: no Sticky or Individual Parents buttons, no
        // tag menus to close and no tag toggle buttons, so these answer as unchecked and do nothing.
        public bool IsStickyChecked => false;
        public bool IsIndividualParentsChecked => false;
        public void CloseAllMenus() { }
        public void ToggleButtonChecked(object sender) { }

        public void LoadLayout()
        {
            //try to preserve any previous user layout arrangements
            var layOut = CheckerAppConfig.GetUserSettings("Layouts").Trim();
            // An empty or whitespace setting keeps the layout declared in XAML.
            if(!string.IsNullOrWhiteSpace(layOut))
            {
                MainDockSite.SetLayout(layOut);
            }
        }

        private void SetLayout()
        {
            if(MainDockSite != null)
            {
                CheckerAppConfig.SetUserSettings("Layouts", MainDockSite.GetLayout(false));
            }
        }
        
        private void SaveSetting()
        {
            // Result is closed before the layout is captured, so the saved layout stores it
            // closed.
            if (Result != null) 
                Result.Close();

            SetLayout();
            CheckerAppConfig.Save();
        }

        /// <summary>
        /// Event handler when the Ribbon window is loaded.
        /// </summary>        
        /// <param name="sender">The target of the event.</param>
        /// <param name="e">The <see cref="RoutedEventArgs"/> instance containing the event data.</param>
        private void RibbonWindow_Loaded(object sender, RoutedEventArgs e)
        {
            // Runs on Loaded, after the dock site and its windows are built.
            LoadLayout();
            // The layout is restored first and Result is closed after it, so the Result window
            // starts closed whatever the saved layout holds.
            if (Result != null)
                Result.Close();
        }


        public IntPtr GetPDFHandle()
        {
            // IntPtr.Zero is returned once pnlPDF has been cleared by the finalizer.
            IntPtr retVal   = IntPtr.Zero;

            if (this.pnlPDF != null)
            {
                retVal      = this.pnlPDF.Handle;
            }
            return retVal;
        }


        private void ComboBox_TextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            TextBox target = e.OriginalSource as TextBox;

            if (target != null)
            {
                // The combo's inner TextBox is the original source of the bubbled TextChanged, and
                // its focus loss triggers the "%" normalisation.
                target.LostFocus    += textBox_LostFocus;
                target.TextChanged  -= ComboBox_TextChanged;
            }
        }


        private void textBox_LostFocus(object sender, RoutedEventArgs e)
        {
            TextBox target = e.OriginalSource as TextBox;

            if (target != null)
            {
                // Text already ending in "%" is left as typed. A number gets the sign appended
                // ("150" → "150%"). Any other text is first replaced by the view model's value,
                // then suffixed ("100" → "100%").
                if (target.Text.EndsWith("%") == false)
                {
                    int nZoom;
                    bool IsNumber = Int32.TryParse(target.Text, out nZoom);
                    if (IsNumber == false)
                    {
                        ShellViewModel vm = this.DataContext as ShellViewModel;
                        if (vm != null)
                        {
                            target.Text = vm.ZoomPercentage;
                        }
                    }
                    target.Text += "%";
                }
            }
        }


        //get the correct data bind to the BindingExpression
        //to solved the problem when the users click on " Enter "
        //so they can see the page number changing in reality
        private void pageNo_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Return)
            {
                TextBox tbEventSender       = (TextBox)sender;
                DependencyProperty property = TextBox.TextProperty;
                System.Windows.Data.BindingExpression pageNoBinding = System.Windows.Data.BindingOperations.GetBindingExpression(tbEventSender, property);

                if (pageNoBinding != null)
                {
                    // A TextBox Text binding updates its source on focus loss by default; pushing
                    // it on Enter changes the page at once.
                    pageNoBinding.UpdateSource();
                }
            }
        }


        private void btnViewOptions_Activate(object sender, RoutedEventArgs e)
        {
            RibbonRadioButton btnEventSender    = sender as RibbonRadioButton;

            if (btnEventSender.IsChecked.GetValueOrDefault())
            {
                // Every child of ViewOptionsTab must be a RibbonRadioButton, or this cast throws.
                foreach (RibbonRadioButton item in ViewOptionsTab.Children)
                {
                    if (btnEventSender.Name != item.Name)
                    {
                        item.IsChecked          = false;
                    }
                }
            }
            else
            {
                // Unchecking the active layout falls back to single-page view, so one layout
                // button is always checked.
                btnSinglePageView.IsChecked     = true;
            }
        }


        private void _colorPicker_SelectedColorChanged(object sender, RoutedPropertyChangedEventArgs<Color> e)
        {
            // Channels are passed as 0–255 values, not scaled to 0–1: a red of 135 is passed as
            // 135f.
            float red   = (float)_colorPicker.SelectedColor.R;
            float green = (float)_colorPicker.SelectedColor.G;
            float blue  = (float)_colorPicker.SelectedColor.B;

            CommonLookPlugin.SetHighlightColor(red, green, blue);

            // rehighlight the currently highlighted region
            var vm = DocumentFactory.GetDocument();
            if(vm != null)
            {
                // Rehighlighting is skipped while the document is busy; the new colour is still
                // stored below.
                if (vm.IsBussy == false)
                {
                    var modelElementSelectionHandler = ModelElementSelectionHandler.GetActiveInstance();

                    if (modelElementSelectionHandler != null)
                    {
                        modelElementSelectionHandler.ReHighlightCurrentSelection();
                    }
                }
            }
            // Color.ToString() gives "#AARRGGBB", e.g. "#FF0080C0", which the constructor reads
            // back with ColorConverter. It is written to disk by CheckerAppConfig.Save at close.
            CheckerAppConfig.SetUserSettings("ColorHighlight", _colorPicker.SelectedColor.ToString());
        }


        private void RibbonWindow_ContentRendered(object sender, System.EventArgs e)
        {
            try
            {
                string ErrorDoc = null;
                DocumentFactory.DisplayDoc(ref ErrorDoc);
                DocumentFactory.SplashFlag = false;

                // DisplayDoc reports failure through ErrorDoc; null or whitespace means the
                // document is displayed.
                if (string.IsNullOrWhiteSpace(ErrorDoc))
                {
                    ShellViewModel vm = (ShellViewModel)this.DataContext;
                    if (vm != null)
                    {
                        vm.UpdateView();

                        // After a successful display the view starts at the first page at 100%.
                        vm.FirstPageCommand.Execute();

                        vm.ZoomPercentage = "100";
                    }
                }
                else
                {
                    MessageBox.Show(ErrorDoc);
                }
            }
            finally
            {
                if (DocumentFactory.STAThread != null)
                {
                    if (DocumentFactory.STAThread.IsAlive)
                    {
                        // The thread is aborted and then waited on for at most 200 ms, so this
                        // handler never blocks longer than that on it.
                        DocumentFactory.STAThread.Abort();
                        DocumentFactory.STAThread.Join(200);
                    }
                }
                // A finished thread cannot be started again, so the field is cleared for the next
                // start to create a new one. This runs in finally, even when displaying the
                // document throws.
                DocumentFactory.STAThread = null; // so that next threadstart will not fail

                Int16 major = 0x00; Int16 minor = 0x00;
                AVLayer.AVAppGetVersion(ref major, ref minor);
                // The idle timer is disabled only when the reported major version is 11 or lower.
                if (major <= 11)
                {
                    WinAppLayer.WinAppEnableIdleTimer(false);
                }
            }
        }

        /// <summary>
        /// We listen to DockableWindow.Loaded event and set focus once it has been loaded.
        /// Otherwise we get an exception stating IsVisible = false, since the behavior of ItemContainer is DockableWindow        
        /// </summary>        
        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Very unlikely if sender is not a DockableWindow, but return anyway in this case
            var host = sender as DockableWindow;
            if (host != null)
            {
                // unsubscribe. Containers are singletones
                host.Loaded -= OnLoaded;

                host.Focus();
            }
        }
        #region BackTab handling
        private void On_KeyDown(object sender, KeyEventArgs e)
        {
            // In case of shift+tab, a focused DockableWindow must not keep the focus.
            // Tabbing is not handled properly by SandDock library.
            if (Keyboard.Modifiers == ModifierKeys.Shift && e.Key == Key.Tab)
            {
                // Only a DockableWindow that is itself the source loses Shift+Tab; focus inside
                // its content still moves normally.
                e.Handled   = e.OriginalSource is DockableWindow;
                return;
            }

            // The approach illustrated for ShellPanel is used here:
            // http://msdn.microsoft.com/en-us/library/aa969773.aspx
            var host    = sender as DockableWindow;
            // Skipped when exactly Control is held, so Ctrl+F4 and Ctrl+F5 do nothing here.
            if (host != null && (ModifierKeys.Control != Keyboard.Modifiers))
            {
                // F4 closes the dockable window
                if (e.Key == Key.F4)
                {
                    host.Close();
                }

                // F5 pins/unpins the dockable window, except the Result window
                if (e.Key == Key.F5 && ((FrameworkElement)host).Name != "Result")
                {
                    // F5 never changes the Result window's pin state.
                    host.Pinned = !host.Pinned;
                }
            }        
        }
        #endregion

        #region Dispose
        ~Shell2()
        {
            try { pnlPDF.Dispose(); }
            finally { pnlPDF = null; }

            MainDockSite             = null;
            MainRibbon               = null;
            SwitchPanelsTrigger      = null;
            GetInstance              = null;
            dpiTransform             = null;
        }
        #endregion
    }
}
