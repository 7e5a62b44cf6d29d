using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows;

using GarsaNex.LanteTro.CLUpdateChecker.Properties;
using GarsaNex.LanteTro.PDF.LicenseManager;
using LoggerLibrary;

namespace GarsaNex.LanteTro.CLUpdateChecker
{
    /// <summary>
    /// Checks the update servers of the editor and the validator. A product's update server is the
    /// UpdateURL that the licence flow stored in its Setting.xml; it answers the available version
    /// on its first line. Without an address or an answer the product's error message is set.
    /// </summary>
    public class CLUpdateChecker
    {
        private const string ProductTitle = "LanteTroPDF";
        private const string UpdateManagerFile = "GarsaNex.LanteTro.CLUpdateManager.exe";

        public bool isPDFInstalled;
        public bool isValidatorInstalled;
        public string PDFErrorMessage;
        public string ValidatorErrorMessage;
        private string pdfAvailableVersion;
        private string validatorAvailableVersion;

        /// <summary>
        /// A product may be checked when it is installed and, for the automatic check, has
        /// automatic updates switched on.
        /// </summary>
        public CLUpdateChecker(bool isCheckNow, ref bool pdfAllowed, ref bool validatorAllowed)
        {
            isPDFInstalled = AutomaticChecker.CheckPDFInstalled();
            isValidatorInstalled = AutomaticChecker.CheckValidatorInstalled();
            pdfAllowed = isPDFInstalled && (isCheckNow || AutomaticChecker.CheckPDFAutomaticUpdate());
            validatorAllowed = isValidatorInstalled && (isCheckNow || AutomaticChecker.CheckValidatorAutomaticUpdate());
        }

        public bool ConnectPDFServer()
        {
            return Connect(true, out pdfAvailableVersion, out PDFErrorMessage);
        }

        public bool ConnectValidatorServer()
        {
            return Connect(false, out validatorAvailableVersion, out ValidatorErrorMessage);
        }

        public bool CheckAvailableUpdatesPDF()
        {
            return IsNewer(pdfAvailableVersion, true);
        }

        public bool CheckAvailableUpdatesValidator()
        {
            return IsNewer(validatorAvailableVersion, false);
        }

        public string GetPDFAvailableVersion()
        {
            return pdfAvailableVersion ?? string.Empty;
        }

        public string GetValidatorAvailableVersion()
        {
            return validatorAvailableVersion ?? string.Empty;
        }

        /// <summary>
        /// Starts the update manager, which shows the errors or the latest-version state and
        /// downloads the updates. If it cannot start, the messages are shown here.
        /// </summary>
        public void DownloadUpdate(string pdfErrorMessage, string validatorErrorMessage, bool noPDFUpdate, bool noValidatorUpdate)
        {
            string file = Path.Combine(Path.GetDirectoryName(typeof(CLUpdateChecker).Assembly.Location), UpdateManagerFile);
            var arguments = new[] { pdfErrorMessage, validatorErrorMessage, noPDFUpdate.ToString(), noValidatorUpdate.ToString(), (!Environment.Is64BitProcess).ToString() };
            try
            {
                Process.Start(file, string.Join(" ", arguments.Select(a => "\"" + (a ?? string.Empty).Replace("\"", "'") + "\"")));
            }
            catch (Exception ex)
            {
                ActionLogger.GetInstance.Log("CLUpdateChecker", "CLUpdateChecker", "DownloadUpdate", ex.Message);
                var messages = new[] { pdfErrorMessage, validatorErrorMessage, ex.Message }.Where(m => !string.IsNullOrWhiteSpace(m));
                MessageBox.Show(string.Join(Environment.NewLine, messages), Resources.ApplicationTitle, MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// The editor's file is the one the licence manager keeps; the validator has its own.
        /// </summary>
        private static string SettingFile(bool pdf)
        {
            return pdf ? new XmlSettingDocument(ProductTitle, null).FileName
                : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), @"GarsaNex\LanteTro PDF Validator\Setting.xml");
        }

        private static bool Connect(bool pdf, out string availableVersion, out string errorMessage)
        {
            availableVersion = null;
            errorMessage = null;
            string file = SettingFile(pdf), updateURL = null;
            if (File.Exists(file))
                new XmlSettingDocument(ProductTitle, file).GetUpdateURL(out updateURL);
            Uri uri;
            if (!Uri.TryCreate(updateURL, UriKind.Absolute, out uri))
            {
                errorMessage = Resources.ERR_INVALID_URL;
                return false;
            }
            try
            {
                using (var client = new WebClient())
                using (var reader = new StringReader(client.DownloadString(uri)))
                    availableVersion = (reader.ReadLine() ?? string.Empty).Trim();
            }
            catch (WebException ex)
            {
                ActionLogger.GetInstance.Log("CLUpdateChecker", "CLUpdateChecker", "Connect", ex.Message);
                errorMessage = Resources.ERR_SERVER_DOWN;
                return false;
            }
            Version version;
            if (!Version.TryParse(availableVersion, out version))
            {
                errorMessage = Resources.InvalidUpdateFile;
                return false;
            }
            return true;
        }

        /// <summary>
        /// True when the offered version is newer than the last one recorded in the product's
        /// Setting.xml, or when none is recorded.
        /// </summary>
        private static bool IsNewer(string availableVersion, bool pdf)
        {
            Version available, current;
            if (!Version.TryParse(availableVersion, out available))
                return false;
            string file = SettingFile(pdf);
            string currentVersion = File.Exists(file) ? new XmlSettingDocument(ProductTitle, file).GetCurrentVersion() : string.Empty;
            return !Version.TryParse(currentVersion, out current) || available > current;
        }
    }
}
