using System.Windows;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests.DefaultWindows
{
    /// <summary>
    /// Interaction logic for UpdatesWindow.xaml
    /// </summary>
    public partial class UpdatesWindow : Window
    {
        #region Data Template Property

        /// <summary>
        /// Template for the update content. It is null until set.
        /// </summary>
        public static readonly DependencyProperty UpdateTemplateProperty =
            DependencyProperty.Register("UpdateTemplate", typeof(DataTemplate), typeof(UpdatesWindow), new PropertyMetadata(null));

        public DataTemplate UpdateTemplate
        {
            get { return (DataTemplate)GetValue(UpdateTemplateProperty); }
            set { SetValue(UpdateTemplateProperty, value); }
        }

        #endregion Data Template Property

        /// <summary>
        /// Initializes a new instance of the <see cref="UpdatesWindow"/> class.
        /// </summary>
        public UpdatesWindow()
        {
            // The Begin and Finish entries bracket InitializeComponent. A failure while loading
            // the XAML leaves a Begin entry with no Finish.
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "UpdatesWindow", "UpdatesWindow", "Begin");
            // The InitializeComponent sets the Window Title based on the XAML definition
            InitializeComponent();
            OKButton.Click += DefaultConfirmationWindow.Confirm;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "UpdatesWindow", "UpdatesWindow", "Finish");
        }
    }
}
