/*
 * Code-behind for a user control whose constructor only loads its markup, writing Begin and Finish
 * entries to the action log around it.
 */
using LoggerLibrary;
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    /// <summary>
    /// Interaction logic for FixRolemapView.xaml
    /// </summary>
    public partial class FixRolemapView : UserControl
    {
        public FixRolemapView()
        {
            ActionLogger.GetInstance.Log("FixedWizard", "FixRolemapView", "FixRolemapView", "Begin");
            InitializeComponent();
            ActionLogger.GetInstance.Log("FixedWizard", "FixRolemapView", "FixRolemapView", "Finish");
        }
    }
}
