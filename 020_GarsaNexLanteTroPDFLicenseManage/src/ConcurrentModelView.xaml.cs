/*
 * Code-behind for the concurrent model page; its constructor only loads the layout defined in the
 * XAML, writing a Begin and a Finish log entry around that load.
 */
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    ///     Interaction logic for ConcurrentModelView.xaml
    /// </summary>
    public partial class ConcurrentModelView : UserControl
    {
        #region Methods

        public ConcurrentModelView()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ConcurrentModelView", "ConcurrentModelView",
                "Begin");
            // Builds the controls declared in the markup.
            InitializeComponent();
            LoggerLibrary.ActionLogger.GetInstance.Log("LicenseManager", "ConcurrentModelView", "ConcurrentModelView",
                "Finish");
        }

        #endregion
    }
}
