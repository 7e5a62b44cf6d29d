/*
 * Code-behind for a user control whose constructor only loads its markup, writing a Begin entry
 * before it and a Finish entry after it to the ActionLogger instance.
 */
using LoggerLibrary;
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    /// <summary>
    /// Interaction logic for FixLinkAnnotationView.xaml
    /// </summary>
    public partial class FixLinkAnnotationView : UserControl
    {
        public FixLinkAnnotationView()
        {
            ActionLogger.GetInstance.Log("FixedWizard", "FixLinkAnnotationView", "FixLinkAnnotationView", "Begin");
            // If loading the markup throws, the Finish entry is never written.
            InitializeComponent();
            ActionLogger.GetInstance.Log("FixedWizard", "FixLinkAnnotationView", "FixLinkAnnotationView", "Finish");
        }
    }
}
