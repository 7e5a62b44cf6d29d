/*
 * Hosts the license activation wizard as a dialog window. The constructor wraps the given license
 * in an ActivationWizardViewModel and binds it as the DataContext. When the view model raises
 * RequestClose, the dialog result is set to whether the view model holds a license at that point.
 * Pressing Enter moves the wizard forward.
 */
using System;
using System.Windows;
using System.Windows.Input;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// Interaction logic for LicenseView.xaml
    /// </summary>
    public partial class LicenseView : System.Windows.Window
    {
        private ActivationWizardViewModel _viewModel;

        /// <summary>
        /// Reads through to the view model, so it shows the license as it stands when read, not a
        /// copy taken when the window closed.
        /// </summary>
        public License Result
        {
            get
            {
                return this._viewModel.License;
            }
        }

        public LicenseView(License license)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "LicenseView", "LicenseView", "Begin");
            this.InitializeComponent();
            this._viewModel = new ActivationWizardViewModel(license);
            // Subscribed before the DataContext is set, so the handler is already wired by the
            // time bindings can reach the view model.
            this._viewModel.RequestClose += new EventHandler(this.OnViewModelRequestClose);
            this.DataContext = this._viewModel;
            ActionLogger.GetInstance.Log("LicenseManager", "LicenseView", "LicenseView", "Finish");
        }

        /// <summary>
        /// When the view model requests closing, the function OnViewModelRequestClose tests
        /// if the Result property is not null and accordingly sets the property DialogResult
        /// </summary>
        private void OnViewModelRequestClose(object sender, EventArgs e)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "LicenseView", "OnViewModelRequestClose", "Begin");
            // Setting DialogResult ends a ShowDialog call: true when the view model ends with a
            // license, false when it holds null.
            this.DialogResult = new bool?(this.Result != null);
            ActionLogger.GetInstance.Log("LicenseManager", "LicenseView", "OnViewModelRequestClose", "Finish");
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            ActionLogger.GetInstance.Log("LicenseManager", "LicenseView", "Window_KeyUp", "Begin");
            // Only a bare Enter advances, so Shift+Enter or Ctrl+Enter do nothing. The cast relies
            // on DataContext still being the view model set in the constructor.
            if (e.Key == Key.Return && Keyboard.Modifiers == ModifierKeys.None)
            {
                (this.DataContext as ActivationWizardViewModel).MoveNextCommand.Execute();
            }
            ActionLogger.GetInstance.Log("LicenseManager", "LicenseView", "Window_KeyUp", "Finish");
        }
    }
}
