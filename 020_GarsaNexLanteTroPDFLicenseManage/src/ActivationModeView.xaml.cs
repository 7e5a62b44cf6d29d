/*
 * Code-behind for the activation mode page; its constructor only loads the layout defined in the
 * XAML, writing a Begin and a Finish log entry around that load.
 */
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    ///     Interaction logic for ActivationModeView.xaml
    /// </summary>
    public partial class ActivationModeView : UserControl
    {
        #region Methods

        public ActivationModeView()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationModeView", "ActivationModeView",
                "Begin");
            // Builds the controls declared in the markup.
            InitializeComponent();
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ActivationModeView", "ActivationModeView",
                "Finish");
        }

        #endregion
    }
}
