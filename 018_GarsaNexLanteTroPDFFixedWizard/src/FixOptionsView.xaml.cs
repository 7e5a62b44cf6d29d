/*
 * Code-behind for a user control that loads its markup and adds keyboard handling to the
 * cbFixOptions drop-down. Space opens or closes the list, and while the list is open Up and Down
 * move the selection by one item, clamped to the ends of the list. Begin and Finish log entries
 * bracket both the constructor and the key handler.
 */
using LoggerLibrary;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    /// <summary>
    /// Interaction logic for FixOptionsView.xaml
    /// </summary>
    public partial class FixOptionsView : UserControl
    {
        public FixOptionsView()
        {
            ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsView", "FixOptionsView", "Begin");
            InitializeComponent();
            ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsView", "FixOptionsView", "Finish");
        }

        /// <summary>
        /// Keys marked handled here skip the control's own key processing. Other keys, and arrows
        /// while the list is closed, pass through untouched.
        /// </summary>
        private void cbFixOptions_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsView", "cbFixOptions_PreviewKeyDown", "Begin");
            /// CLASSIF-765
            /// On pressing Space, open and close drop-down list
            if (e.Key == Key.Space)
            {
                cbFixOptions.IsDropDownOpen = (!cbFixOptions.IsDropDownOpen);
                e.Handled = true;
            }
            else
                /// CLASSIF-765
                /// On pressing Up or Down arrow, select the previous or following item
                if (cbFixOptions.IsDropDownOpen)
                {
                    if (e.Key == Key.Up || e.Key == Key.Down)
                    {
                        int lastIndex = cbFixOptions.Items.Count - 1;
                        int selectedIndex = cbFixOptions.SelectedIndex;
                        // With five items (lastIndex 4), Down from 3 gives 4 and Down from 4 stays
                        // at 4. Up from 0 computes -1 and keeps 0.
                        cbFixOptions.SelectedIndex = (e.Key == Key.Up)
                            ? (--selectedIndex > 0 ? selectedIndex : 0)
                            : (++selectedIndex < lastIndex ? selectedIndex : lastIndex);
                        e.Handled = true;
                    }
                }
            ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsView", "cbFixOptions_PreviewKeyDown", "Finish");
        }
    }
}
