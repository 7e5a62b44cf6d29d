using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests.DefaultWindows
{
    /// <summary>
    /// Interaction logic for StatusDialog.xaml
    /// </summary>
    public partial class StatusDialog : Window
    {
        #region Data Template Property

        /// <summary>
        /// Template for the status content shown in this dialog. It is null until a caller or style
        /// sets it.
        /// </summary>
        public static readonly DependencyProperty StatusTemplateProperty =
            DependencyProperty.Register("StatusTemplate", typeof(DataTemplate), typeof(StatusDialog), new PropertyMetadata(null));

        public DataTemplate StatusTemplate
        {
            get { return (DataTemplate)GetValue(StatusTemplateProperty); }
            set { SetValue(StatusTemplateProperty, value); }
        }

        #endregion Data Template Property

        /// <summary>
        /// Initializes a new instance of the <see cref="StatusDialog"/> class.
        /// </summary>
        public StatusDialog()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StatusDialog", "StatusDialog", "Begin");
            // The InitializeComponent sets the Window Title based on the XAML definition
            InitializeComponent();
            OKButton.Click += DefaultConfirmationWindow.Confirm;

            // Assign default focus to the main status control
            this.cbStatus.Focus();
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StatusDialog", "StatusDialog", "Finish");
        }

        void cbStatus_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StatusDialog", "cbStatus_PreviewKeyDown", "Begin");
            // Space opens or closes the list, whether or not it is already open. Marking the event
            // handled stops the ComboBox's own Space handling.
            if (e.Key == Key.Space)
            {
                this.cbStatus.IsDropDownOpen = !this.cbStatus.IsDropDownOpen;

                // Need to set it to handled to avoid the default behavior as this is to toggle the dialog
                e.Handled = true;
            }
            else if (this.cbStatus.IsDropDownOpen)
            {

                // Move the selection to the previous or next item
                if (e.Key == Key.Up || e.Key == Key.Down)
                {
                    // This holds the last valid index, not the count. With 5 items it is 4, so
                    // Down from index 4 stays at 4. With no items it is -1, which clears the
                    // selection.
                    int itemsCount = this.cbStatus.Items.Count - 1;
                    int selectedIndex = this.cbStatus.SelectedIndex;
                    // Up stops at 0 and Down stops at the last index. With nothing selected (-1),
                    // both Up and Down select index 0.
                    this.cbStatus.SelectedIndex = (e.Key == Key.Up
                            ? (--selectedIndex > 0 ? selectedIndex /* Up Key */ : 0)
                            : (++selectedIndex < itemsCount ? selectedIndex /* Down Key */ : itemsCount
                                ));

                    // Need to set it to handled to avoid the default behavior as this is to toggle the dialog
                    e.Handled = true;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StatusDialog", "cbStatus_PreviewKeyDown", "Finish");
        }

        /// <summary>
        /// Closes the status dropdown list before the dialog closes.
        /// </summary>
        /// <param name="e"></param>
        /// <remarks>
        /// Closing dialog by OK, Cancel buttons, (X) close button or Alt + F4 will call OnClosing function.
        /// </remarks>
        protected override void OnClosing(CancelEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StatusDialog", "OnClosing", "Begin");
            // If dropdownlist is closed, it can be considered the dialog is being called for the 'close' operation.
            // 'close' operation consists of pressing the 'x' button, pressing 'Cancel' or 'OK' on the dialog
            if (this.cbStatus.IsDropDownOpen)
            {
                // Close the dropdown list before the dialog goes away
                this.cbStatus.IsDropDownOpen = false;
            }
            // The base call runs after the list is shut, so Closing handlers see it closed. They
            // can still cancel through e.
            base.OnClosing(e);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "StatusDialog", "OnClosing", "Finish");
        }
    }
}
