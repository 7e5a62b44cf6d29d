/*
 * Code-behind for a product key entry user control; its constructor only loads the XAML layout and
 * logs before and after, with no state or logic of its own.
 */
using LoggerLibrary;
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.LicenseManager
{
    /// <summary>
    /// Interaction logic for ProductKeyView.xaml
    /// </summary>
    public partial class ProductKeyView : UserControl
    {
        public ProductKeyView()
        {
            ActionLogger.GetInstance.Log("LicenseManager", "ConcurrentModelView", "ConcurrentModelView", "Begin");
            this.InitializeComponent();
            ActionLogger.GetInstance.Log("LicenseManager", "ConcurrentModelView", "ConcurrentModelView", "Finish");
        }
    }
}
