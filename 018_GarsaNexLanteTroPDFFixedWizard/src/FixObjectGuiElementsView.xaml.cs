/*
 * Code-behind for a user control that does nothing beyond loading its markup, logging a Begin
 * entry before and a Finish entry after.
 */
using LoggerLibrary;
using System.Windows.Controls;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    /// <summary>
    /// Interaction logic for FixObjectGuiElementsView.xaml
    /// </summary>
    public partial class FixObjectGuiElementsView : UserControl
    {
        public FixObjectGuiElementsView()
        {
            ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsView", "FixObjectGuiElementsView", "Begin");
            InitializeComponent();
            // The Finish entry is reached only when InitializeComponent returns without throwing.
            ActionLogger.GetInstance.Log("FixedWizard", "FixObjectGuiElementsView", "FixObjectGuiElementsView", "Finish");
        }
    }
}
