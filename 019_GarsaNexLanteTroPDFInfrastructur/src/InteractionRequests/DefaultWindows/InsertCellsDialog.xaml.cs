/*
 * Dialog that asks for a number of cells to insert and lets OK confirm only when txtCells parses
 * as an integer of at least 1. On bad input, OKButton_Click shows the shared positive-number
 * warning through LogManager, queues focus back to the text box and marks the click handled. Valid
 * input leaves the click unhandled. InsertCellsTemplate holds the DataTemplate for the dialog
 * content.
 */
using System;
using System.Diagnostics;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests.DefaultWindows
{
    public partial class InsertCellsDialog : Window
    {

        public InsertCellsDialog()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "InsertCellsDialog", "InsertCellsDialog", "Begin");
            InitializeComponent();
            // Added after OKButton_Click, so a click that handler marks handled (invalid count) does not confirm.
            OKButton.Click += DefaultConfirmationWindow.Confirm;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "InsertCellsDialog", "InsertCellsDialog", "Finish");
        }


        /// <summary>
        /// Dependency property for InsertCellsTemplate.
        /// </summary>
        public static readonly DependencyProperty InsertCellsTemplateProperty
            = DependencyProperty.Register("InsertCellsTemplate", typeof(DataTemplate), typeof(InsertCellsDialog));

        /// <summary>
        /// Gets/sets the data template for the InsertCellsDetails.
        /// </summary>
        public DataTemplate InsertCellsTemplate
        {
            get { return (DataTemplate)GetValue(InsertCellsTemplateProperty); }
            set { SetValue(InsertCellsTemplateProperty, value); }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "InsertCellsDialog", "OKButton_Click", "Begin");
            int cells = 0;
            // TryParse fails on empty text, non-digits and values outside Int32, such as "abc" or
            // "99999999999", and leaves cells at 0.
            if(!Int32.TryParse(txtCells.Text, out cells))
            {
                LogManager.WriteMessage(Messages.PositiveNumberMessage, EventLogEntryType.Warning, true, false);
                // Queued through the dispatcher rather than set at once, so refocusing runs after
                // the current click handling has finished.
                Dispatcher.BeginInvoke((ThreadStart)(() => this.txtCells.Focus()));
                e.Handled = true;
            }
            else
            {
                // Text that parses but is zero or negative, such as "0" or "-3", is rejected the
                // same way as text that does not parse.
                if(cells < 1)
                {
                    LogManager.WriteMessage(Messages.PositiveNumberMessage, EventLogEntryType.Warning, true, false);
                    Dispatcher.BeginInvoke((ThreadStart)(() => this.txtCells.Focus()));
                    e.Handled = true;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "InsertCellsDialog", "OKButton_Click", "Finish");
        }
    }
}
