/*
 * Code-behind for a user control that only loads its markup in its constructor, logging Begin
 * before InitializeComponent and Finish after it.
 */
using LoggerLibrary;
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    /// <summary>
    /// Interaction logic for FixTableToolsView.xaml
    /// </summary>
    public partial class FixTableToolsView : UserControl
    {
        public FixTableToolsView()
        {
            ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsView", "FixTableToolsView", "Begin");
            InitializeComponent();
            ActionLogger.GetInstance.Log("FixedWizard", "FixTableToolsView", "FixTableToolsView", "Finish");
        }
    }
}
