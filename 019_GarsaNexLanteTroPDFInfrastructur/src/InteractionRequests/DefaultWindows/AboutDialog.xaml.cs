/*
 * WPF code-behind for an about window: the constructor loads the XAML content, hooks the OK button
 * to the shared DefaultConfirmationWindow.Confirm handler and logs its start and end, while
 * AboutTemplate exposes a DataTemplate dependency property that XAML can set or bind.
 */
using System.Windows;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests.DefaultWindows
{
    public partial class AboutDialog : Window
    {

        public AboutDialog()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "AboutDialog", "AboutDialog", "Begin");
            InitializeComponent();
            // Hooked after InitializeComponent, since OKButton is only assigned once the XAML has
            // been loaded.
            OKButton.Click += DefaultConfirmationWindow.Confirm;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "AboutDialog", "AboutDialog", "Finish");
        }


        /// <summary>
        /// Dependency property for AboutTemplate.
        /// </summary>
        public static readonly DependencyProperty AboutTemplateProperty
            = DependencyProperty.Register("AboutTemplate", typeof(DataTemplate), typeof(AboutDialog));

        /// <summary>
        /// Gets/sets the data template for the AboutDetails.
        /// </summary>
        public DataTemplate AboutTemplate
        {
            get { return (DataTemplate)GetValue(AboutTemplateProperty); }
            set { SetValue(AboutTemplateProperty, value); }
        }
    }
}
