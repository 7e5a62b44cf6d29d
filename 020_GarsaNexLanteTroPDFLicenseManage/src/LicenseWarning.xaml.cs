/*
 * Code-behind for a license warning user control; its constructor only loads the XAML layout and
 * logs before and after, with no logic or state of its own.
 */
using LoggerLibrary;
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// Interaction logic for LicenseWarning.xaml
    /// </summary>
    public partial class LicenseWarning : UserControl
    {
        public LicenseWarning()
        {
            ActionLogger.GetInstance.Log("LicenseManager", "ConcurrentModelView", "ConcurrentModelView", "Begin");
            this.InitializeComponent();
            ActionLogger.GetInstance.Log("LicenseManager", "ConcurrentModelView", "ConcurrentModelView", "Finish");
        }
    }
}
