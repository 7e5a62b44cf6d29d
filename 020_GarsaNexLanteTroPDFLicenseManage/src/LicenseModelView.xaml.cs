/*
 * Code-behind for the license model page; its constructor only loads the layout defined in the
 * XAML, writing a Begin and a Finish log entry around that load.
 */
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    ///     Interaction logic for LicenseModelView.xaml
    /// </summary>
    public partial class LicenseModelView : UserControl
    {
        #region Methods

        public LicenseModelView()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseModelView", "LicenseModelView",
                "Begin");
            // Builds the controls declared in the markup.
            InitializeComponent();
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "LicenseModelView", "LicenseModelView",
                "Finish");
        }

        #endregion
    }
}
