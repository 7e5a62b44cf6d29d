using System;
using System.IO;
using System.Net;

using GarsaNex.LanteTro.CLUpdateManager.Properties;
using GarsaNex.LanteTro.PDF.LicenseManager;
using LoggerLibrary;

namespace GarsaNex.LanteTro.CLUpdateManager
{
    /// <summary>
    /// Finds and downloads the update of one product: the editor when a product id is given,
    /// otherwise the validator. Its update server is the UpdateURL that the licence flow stored in
    /// the product's Setting.xml; it answers the available version on its first line and the
    /// address of the update file on its second. The file is saved beside this program as
    /// UpdatePDF.* or UpdateValid.*, where the view looks for it on closing.
    /// </summary>
    public class UpdateManager
    {
        private readonly CLUpdateManagerViewModel _viewModel;
        private readonly bool _isPDF;
        private string _availableVersion;
        private Uri _updateFile;

        /// <summary>
        /// Set when the update cannot be found or downloaded.
        /// </summary>
        public string _ErrorMessage;

        public UpdateManager(CLUpdateManagerViewModel viewModel, string productTitle, string productId, ref string errorMessage, bool is32Process)
        {
            ActionLogger.GetInstance.Log("CLUpdateManager", "UpdateManager", "UpdateManager", "Begin");
            _viewModel = viewModel;
            _isPDF = !string.IsNullOrEmpty(productId);
            // The same Setting.xml paths as the licence manager and the view model build.
            string folder = !_isPDF ? @"GarsaNex\LanteTro PDF Validator\"
                : viewModel.PDFBuildNo >= 13 ? @"GarsaNex\LanteTro PDF\" : @"GarsaNex\LanteTro GlobalAccess\";
            string settingFile = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData).TrimEnd('\\') + @"\" + folder + "Setting.xml";
            string updateURL = null;
            if (File.Exists(settingFile))
                new XmlSettingDocument(productTitle, settingFile).GetUpdateURL(out updateURL);
            Uri uri;
            if (!Uri.TryCreate(updateURL, UriKind.Absolute, out uri))
                errorMessage = Resources.ERR_INVALID_URL;
            else
            {
                try
                {
                    string[] lines;
                    using (var client = new WebClient())
                        lines = client.DownloadString(uri).Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
                    if (lines.Length < 2)
                        errorMessage = Resources.InvalidUpdateFile;
                    else
                    {
                        _availableVersion = lines[0].Trim();
                        _updateFile = new Uri(uri, lines[1].Trim());
                    }
                }
                catch (Exception ex)
                {
                    ActionLogger.GetInstance.Log("CLUpdateManager", "UpdateManager", "UpdateManager", ex.Message);
                    errorMessage = Resources.ERR_SERVER_DOWN;
                }
            }
            _ErrorMessage = errorMessage;
            ActionLogger.GetInstance.Log("CLUpdateManager", "UpdateManager", "UpdateManager", "Finish");
        }

        /// <summary>
        /// The version the update server offers; empty when it was not reached.
        /// </summary>
        public string GetAvailableVersion()
        {
            return _availableVersion ?? string.Empty;
        }

        /// <summary>
        /// Downloads the update file, reporting its progress to the view model.
        /// </summary>
        public void DownloadUpdate(ref string errorMessage)
        {
            ActionLogger.GetInstance.Log("CLUpdateManager", "UpdateManager", "DownloadUpdate", "Begin");
            if (_updateFile == null)
            {
                errorMessage = _ErrorMessage;
                return;
            }
            string extension = Path.GetExtension(_updateFile.AbsolutePath);
            string target = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, (_isPDF ? "UpdatePDF" : "UpdateValid") + (extension.Length > 0 ? extension : ".exe"));
            try
            {
                using (var client = new WebClient())
                {
                    client.DownloadProgressChanged += (sender, e) =>
                    {
                        if (_isPDF) _viewModel.PDFPercentage = e.ProgressPercentage;
                        else _viewModel.ValidatorPercentage = e.ProgressPercentage;
                    };
                    client.DownloadFileTaskAsync(_updateFile, target).Wait();
                }
                if (_isPDF)
                {
                    _viewModel.PDFProgressText = Resources.CompletedUpdatesPDF;
                    _viewModel.IsDownloadingPDF = false;
                    _viewModel.IsPDFCompleted = true;
                }
                else
                {
                    _viewModel.ValidatorProgressText = Resources.CompletedUpdatesValidator;
                    _viewModel.IsDownloadingValidator = false;
                    _viewModel.IsValidatorCompleted = true;
                }
            }
            catch (Exception ex)
            {
                ActionLogger.GetInstance.Log("CLUpdateManager", "UpdateManager", "DownloadUpdate", ex.Message);
                _ErrorMessage = errorMessage = _isPDF ? Resources.UpdatesFailedPDF : Resources.UpdatesFailedValidator;
            }
            ActionLogger.GetInstance.Log("CLUpdateManager", "UpdateManager", "DownloadUpdate", "Finish");
        }
    }
}
