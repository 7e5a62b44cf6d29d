/*
 * Code-behind for a dialog that holds a caller-supplied data template and keeps a page range in
 * bounds. Typed input is filtered to one numeric character at a time, and when a range field loses
 * focus with the page-range box checked, the From and To texts are rewritten against the page
 * count.
 */
using System.Windows;
using System.Windows.Input;
using System;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests.DefaultWindows
{
    /// <summary>
    /// Interaction logic for TagSimilarDialog.xaml
    /// </summary>
    public partial class TagSimilarDialog : Window
    {
        #region Data Template Property

        /// <summary>
        /// Defaults to null, so the dialog has no template until one is assigned.
        /// </summary>
        public static readonly DependencyProperty TagSimilarTemplateProperty =
            DependencyProperty.Register("TagSimilarTemplate", typeof(DataTemplate), typeof(TagSimilarDialog), new PropertyMetadata(null));

        public DataTemplate TagSimilarTemplate
        {
            get { return (DataTemplate)GetValue(TagSimilarTemplateProperty); }
            set { SetValue(TagSimilarTemplateProperty, value); }
        }

        #endregion Data Template Property

        /// <summary>
        /// Initializes a new instance of the <see cref="TagSimilarDialog"/> class.
        /// </summary>
        public TagSimilarDialog()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "TagSimilarDialog", "TagSimilarDialog", "Begin");
            // The InitializeComponent sets the Window Title based on the XAML definition
            InitializeComponent();
            // OK closes through the static confirm handler on DefaultConfirmationWindow.
            OKButton.Click += DefaultConfirmationWindow.Confirm;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "TagSimilarDialog", "TagSimilarDialog", "Finish");
        }

        private void TextBox_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "TagSimilarDialog", "TextBox_PreviewTextInput", "Begin");
            // A composition of more than one character is rejected as a whole, even if every
            // character is a digit.
            if (e.Text.Length == 1 && Char.IsNumber(e.Text[0]))
            {
                e.Handled = false;
            }
            else
            {
                e.Handled = true;
            }
            base.OnPreviewTextInput(e);
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "TagSimilarDialog", "TextBox_PreviewTextInput", "Finish");
        }

        private void txt_LostFocus(object sender, RoutedEventArgs e)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "TagSimilarDialog", "txt_LostFocus", "Begin");
            // IsChecked is nullable, so an indeterminate box skips the clamping just like an
            // unchecked one.
            if (chkPageRange.IsChecked.HasValue)
            {
                if(chkPageRange.IsChecked.Value)
                {
                    int maxPages, from, to;
                    // A failed parse leaves the value at 0, so empty or non-numeric From text
                    // counts as below 1 and is reset.
                    int.TryParse(txtTo.Text, out to);
                    int.TryParse(txtFrom.Text, out from);
                    int.TryParse(txtPages.Text, out maxPages);

                    // All four checks use the numbers parsed above, not the text rewritten here.
                    // For From "0", To "7", Pages "5", the result is 1 to 5.
                    if(from < 1)
                    {
                        txtFrom.Text = txtTo.Text = "1";
                    }
                    // A page count of 0, including an unparsable one, switches off both
                    // upper-bound checks.
                    if(from > maxPages && maxPages > 0)
                    {
                        txtFrom.Text = maxPages.ToString();
                    }
                    if(to > maxPages && maxPages > 0)
                    {
                        txtTo.Text = maxPages.ToString();
                    }
                    if(to < from)
                    {
                        // Copies the possibly rewritten From text, so To never ends up before
                        // From.
                        txtTo.Text = txtFrom.Text;
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "TagSimilarDialog", "txt_LostFocus", "Finish");
        }
    }
}
