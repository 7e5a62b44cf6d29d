using System.Windows;

namespace GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests.DefaultWindows
{
    /// <summary>
    /// Interaction logic for UserPreferencesDialog.xaml
    /// </summary>
    public partial class UserPreferencesDialog : Window
    {
        #region Data Template Property

        /// <summary>
        /// Template for the preferences content. It is null until set.
        /// </summary>
        public static readonly DependencyProperty UserPreferencesTemplateProperty =
            DependencyProperty.Register("UserPreferencesTemplate", typeof(DataTemplate), typeof(UserPreferencesDialog), new PropertyMetadata(null));

        public DataTemplate UserPreferencesTemplate
        {
            get { return (DataTemplate)GetValue(UserPreferencesTemplateProperty); }
            set { SetValue(UserPreferencesTemplateProperty, value); }
        }

        #endregion Data Template Property

        /// <summary>
        /// Initializes a new instance of the <see cref="UserPreferencesDialog"/> class.
        /// </summary>
        public UserPreferencesDialog()
        {
            // The Begin and Finish entries bracket InitializeComponent. A failure while loading
            // the XAML leaves a Begin entry with no Finish.
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "UserPreferencesDialog", "UserPreferencesDialog", "Begin");
            // The InitializeComponent sets the Window Title based on the XAML definition
            InitializeComponent();
            OKButton.Click += DefaultConfirmationWindow.Confirm;
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "UserPreferencesDialog", "UserPreferencesDialog", "Finish");
        }
    }
}
