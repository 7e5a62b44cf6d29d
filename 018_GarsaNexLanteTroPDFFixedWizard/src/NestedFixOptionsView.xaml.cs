/*
 * Code-behind for a user control that logs around loading its markup and gives cbFixOptions the
 * same Space and arrow-key handling as FixOptionsView. Unlike that handler, this key handler
 * writes no log entries.
 */
using LoggerLibrary;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    /// <summary>
    /// Interaction logic for NestedFixOptionsView.xaml
    /// </summary>
    public partial class NestedFixOptionsView : UserControl
    {
        public NestedFixOptionsView()
        {
            ActionLogger.GetInstance.Log("FixedWizard", "NestedFixOptionsView", "NestedFixOptionsView", "Begin");
            InitializeComponent();
            ActionLogger.GetInstance.Log("FixedWizard", "NestedFixOptionsView", "NestedFixOptionsView", "Finish");
        }

        /// <summary>
        /// Setting Handled keeps the control from also acting on Space or the arrows. Arrows
        /// pressed while the list is closed are left to the control.
        /// </summary>
        private void cbFixOptions_PreviewKeyDown(object sender, KeyEventArgs e)
        {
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
                        // The pre-increment and pre-decrement change only the local copy. With no
                        // selection (-1), Down yields 0 whenever the list has at least one item:
                        // with a single item, 0 is not below lastIndex 0, so lastIndex, which is
                        // also 0, is used.
                        cbFixOptions.SelectedIndex = (e.Key == Key.Up)
                            ? (--selectedIndex > 0 ? selectedIndex : 0)
                            : (++selectedIndex < lastIndex ? selectedIndex : lastIndex);
                        e.Handled = true;
                    }
                }
        }
    }
}
