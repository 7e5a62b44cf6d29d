using System;
using System.IO;
using System.Linq;
using GarsaNex.LanteTro.CLUpdateChecker;
using GarsaNex.LanteTro.CLUpdateManager;
using Microsoft.Win32;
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
        /// One installation writes its install keys under one name, and the automatic checker and the
        /// update manager read the same builds from them and the same Setting.xml, where the licence
        /// manager keeps the update address (its server is down here, which the update manager
        /// reports). The manager's automatic-update switches turn the automatic checks on, and the
        /// checker then reads them on. What the test makes (keys, folders, the served answer) it removes after.
        /// </summary>
        [Fact]
        public void InstallKeysAndSettings_ReadAlikeByTheAutomaticCheckerAndTheUpdateManager()
        {
            string folder = Path.GetDirectoryName(new Settings("LanteTroPDF", null).FileName);
            string[] folders = { Path.GetDirectoryName(folder), folder, folder + " Validator" };
            string[] keys = { @"SOFTWARE\GarsaNex", @"SOFTWARE\GarsaNex\LanteTro PDF", @"SOFTWARE\GarsaNex\LanteTro PDF Validator" };
            folders = folders.Where(f => !Directory.Exists(f)).ToArray();
            keys = keys.Where(k => Registry.LocalMachine.OpenSubKey(k) == null).ToArray();
            string answer = Path.GetTempFileName();
            try
            {
                foreach (string product in new[] { "", " Validator" })
                {
                    using (RegistryKey key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\GarsaNex\LanteTro PDF" + product))
                        key.SetValue("ConfigurationPath", folder + product);
                    Directory.CreateDirectory(folder + product);
                    File.WriteAllText(Path.Combine(folder + product, "Setting.xml"), "<LanteTroPDF><Licensing /></LanteTroPDF>");
                }
                new Manager("LanteTroPDF", "40023").SettingFile.SetUpdateURL("http://127.0.0.1:9/");

                var viewModel = new CLUpdateManagerViewModel(null, null, false, false, false);
                Assert.True(AutomaticChecker.CheckPDFInstalled() && AutomaticChecker.CheckValidatorInstalled());
                Assert.True(viewModel.IsPDFInstalled && viewModel.IsValidatorInstalled);
                Assert.Equal(13, AutomaticChecker.PDFBuildNo);
                Assert.Equal(AutomaticChecker.PDFBuildNo, viewModel.PDFBuildNo);
                string error = null;
                new UpdateManager(viewModel, "LanteTroPDF", "40023", ref error, false);
                Assert.Equal(ManagerResources.ERR_SERVER_DOWN, error);

                // An answer whose first line is not a version (a server's error page) is an invalid
                // update file, not "nothing newer", so the manager does not report it up to date.
                File.WriteAllText(answer, "<html><body>Not Found</body></html>\n");
                new Manager("LanteTroPDF", "40023").SettingFile.SetUpdateURL(new Uri(answer).AbsoluteUri);
                bool pdfAllowed = false, validatorAllowed = false;
                var checker = new Checker(true, ref pdfAllowed, ref validatorAllowed);
                Assert.False(checker.ConnectPDFServer());
                Assert.Equal(CheckerResources.InvalidUpdateFile, checker.PDFErrorMessage);
                Assert.False(new CLUpdateManagerViewModel(checker.PDFErrorMessage, null, !checker.CheckAvailableUpdatesPDF(), false, false).IsPDFLatestVersion);

                viewModel.AutomaticUpdatesPDF = true; // the view's check boxes
                viewModel.AutomaticUpdatesValidator = true;
                Assert.True(AutomaticChecker.CheckPDFAutomaticUpdate());
                Assert.True(AutomaticChecker.CheckValidatorAutomaticUpdate());
            }
            finally
            {
                File.Delete(answer);
                foreach (string product in new[] { "", " Validator" })
                    File.Delete(Path.Combine(folder + product, "Setting.xml"));
                foreach (string f in folders.Where(Directory.Exists))
                    Directory.Delete(f, true);
                foreach (string k in keys)
                    Registry.LocalMachine.DeleteSubKeyTree(k, false);
            }
        }
    }
}
