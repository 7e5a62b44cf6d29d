using System;
using System.IO;
using GarsaNex.LanteTro.CLUpdateChecker;
using GarsaNex.LanteTro.CLUpdateManager;
using Xunit;
using Checker = GarsaNex.LanteTro.CLUpdateChecker.CLUpdateChecker;
using CheckerResources = GarsaNex.LanteTro.CLUpdateChecker.Properties.Resources;
using Manager = GarsaNex.LanteTro.PDF.LicenseManager.LicenseManager;
using ManagerResources = GarsaNex.LanteTro.CLUpdateManager.Properties.Resources;
using Settings = GarsaNex.LanteTro.PDF.LicenseManager.XmlSettingDocument;

namespace Tests.LicenseManager
{
    public class UpdateCheckerTests
    {
        /// <summary>
        /// The update server address comes only from the licence flow; with none stored, the check
        /// reports an error instead of asking any server.
        /// </summary>
        [Fact]
        public void NoStoredUpdateAddress_CheckReportsError()
        {
            bool pdfAllowed = false, validatorAllowed = false;
            var checker = new Checker(true, ref pdfAllowed, ref validatorAllowed);

            Assert.False(checker.ConnectPDFServer());
            Assert.False(string.IsNullOrEmpty(checker.PDFErrorMessage));
            Assert.Equal(CheckerResources.ERR_INVALID_URL, checker.PDFErrorMessage);
            Assert.Equal(string.Empty, checker.GetPDFAvailableVersion());
        }

        /// <summary>
        /// The editor's Setting.xml, where the licence manager keeps the update address and the
        /// automatic-update choice, is the one the automatic checker and the update manager read
        /// (the address's server is down here, which the update manager reports).
        /// </summary>
        [Fact]
        public void SettingsStoredByTheLicenceManager_ReadByTheAutomaticCheckerAndTheUpdateManager()
        {
            string file = new Settings("LanteTroPDF", null).FileName;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<LanteTroPDF><Licensing /></LanteTroPDF>");
            try
            {
                Settings settings = new Manager("LanteTroPDF", "40023").SettingFile;
                settings.SetUpdateURL("http://127.0.0.1:9/");
                settings.SeAutomaticUpdate("True");

                AutomaticChecker.PDFBuildNo = 13;
                Assert.True(AutomaticChecker.CheckPDFAutomaticUpdate());
                string error = null;
                new UpdateManager(new CLUpdateManagerViewModel(null, null, false, false, false) { PDFBuildNo = 13 }, "LanteTroPDF", "40023", ref error, false);
                Assert.Equal(ManagerResources.ERR_SERVER_DOWN, error);
            }
            finally
            {
                File.Delete(file);
            }
        }
    }
}
