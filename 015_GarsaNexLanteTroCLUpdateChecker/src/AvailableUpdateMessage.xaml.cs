using System.Linq;
using System.Windows;

namespace GarsaNex.LanteTro.CLUpdateChecker
{
    /// <summary>
    /// Tells which updates are available (an empty version means none for that product) and asks
    /// whether to download them; DialogResult is true for Yes.
    /// </summary>
    public partial class AvailableUpdateMessage : Window
    {
        public AvailableUpdateMessage(string pdfVersion, string validatorVersion)
        {
            InitializeComponent();
            Title = Properties.Resources.ApplicationTitle;
            var versions = new[]
            {
                string.IsNullOrEmpty(pdfVersion) ? null : string.Format(Properties.Resources.PDFVersion, pdfVersion),
                string.IsNullOrEmpty(validatorVersion) ? null : string.Format(Properties.Resources.ValidatorVersion, validatorVersion),
            };
            txtMessage.Text = string.Format(Properties.Resources.UpdatesAvailable, string.Join(", ", versions.Where(v => v != null)));
        }

        private void btnYes_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
