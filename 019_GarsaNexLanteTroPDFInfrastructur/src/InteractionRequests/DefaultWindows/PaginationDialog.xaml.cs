/*
 * Dialog for page range settings. A PreviewTextInput handler lets only single numeric characters
 * into its text boxes. A LostFocus handler clamps the From and To fields against the page count in
 * txtPages when the page range box is ticked. The OK button goes to the shared confirmation
 * handler, and PaginationTemplate holds the content template.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests.DefaultWindows
{
    public partial class PaginationDialog : Window
    {

        public PaginationDialog()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PaginationDialog", "PaginationDialog", "Begin");
            InitializeComponent();
            OKButton.Click += DefaultConfirmationWindow.Confirm;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PaginationDialog", "PaginationDialog", "Finish");
        }


        /// <summary>
        /// Dependency property for PaginationTemplate.
        /// </summary>
        public static readonly DependencyProperty PaginationTemplateProperty
            = DependencyProperty.Register("PaginationTemplate", typeof(DataTemplate), typeof(PaginationDialog));

        /// <summary>
        /// Gets/sets the data template for the PaginationDetails.
        /// </summary>
        public DataTemplate PaginationTemplate
        {
            get { return (DataTemplate)GetValue(PaginationTemplateProperty); }
            set { SetValue(PaginationTemplateProperty, value); }
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PaginationDialog", "TextBox_PreviewTextInput", "Begin");
            // Input passes only as one character accepted by Char.IsNumber; multi-character text
            // input is blocked outright.
            if (e.Text.Length == 1 && Char.IsNumber(e.Text[0]))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }

            base.OnPreviewTextInput(e);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PaginationDialog", "TextBox_PreviewTextInput", "Finish");
        }

        private void txt_LostFocus(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PaginationDialog", "txt_LostFocus", "Begin");
            // A null IsChecked and an unchecked box both skip all clamping.
            if(chkPageRange.IsChecked.HasValue)
                if (chkPageRange.IsChecked.Value)
                {                
                    // A failed parse leaves 0, so an empty From counts as 0, and an empty or zero
                    // page count turns off the two upper clamps below.
                    int numberOfPages, from, to;
                    Int32.TryParse(txtTo.Text, out to);
                    Int32.TryParse(txtFrom.Text, out from);
                    Int32.TryParse(txtPages.Text, out numberOfPages);

                    // Must be >= 1, else then two fields will be equal.
                    if (from < 1)
                    {
                        // Both fields are reset, so From 0 with To 5 becomes 1 and 1; the later
                        // checks still compare the values parsed above, not this rewritten text.
                        txtFrom.Text = txtTo.Text = "1";
                    }

                    // With 10 pages, From 15 becomes 10.
                    if (from > numberOfPages && numberOfPages > 0)
                    {
                        txtFrom.Text = numberOfPages.ToString();
                    }

                    //Must be <= number of pages.
                    if (to > numberOfPages && numberOfPages > 0)
                    {
                        txtTo.Text = numberOfPages.ToString();
                    }

                    //To must be >= from.
                    if (to < from)
                    {
                        txtTo.Text = txtFrom.Text;
                    }
                }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PaginationDialog", "txt_LostFocus", "Finish");
        } 
    }
}
