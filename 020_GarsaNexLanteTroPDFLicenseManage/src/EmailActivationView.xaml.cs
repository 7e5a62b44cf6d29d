/*
 * Code-behind for the email activation page; its constructor only loads the layout defined in the
 * XAML, writing a Begin and a Finish log entry around that load.
 */
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    ///     Interaction logic for EmailActivationView.xaml
    /// </summary>
    public partial class EmailActivationView : UserControl
    {

        #region Methods

        public EmailActivationView()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "EmailActivationView", "EmailActivationView",
                "Begin");
            // Builds the controls declared in the markup.
            InitializeComponent();
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "EmailActivationView", "EmailActivationView",
                "Finish");
        }

        #endregion
    }
}
