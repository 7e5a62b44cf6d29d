using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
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
        /// (the address's server is down here, which the update manager reports). The domain loads its
        /// own copies of the assemblies: Mono keeps a reference that failed to load (WPF, in other
        /// tests) with the assembly, for every domain that shares it.
        /// </summary>
        [Fact]
        public void SettingsStoredByTheLicenceManager_ReadByTheAutomaticCheckerAndTheUpdateManager()
        {
            var domain = AppDomain.CreateDomain("settings", null, new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(typeof(UpdateCheckerTests).Assembly.Location), ShadowCopyFiles = "true" });
            try
            {
                domain.DoCallBack(ReadBackStoredSettings);

                Assert.Equal(true, domain.GetData("automatic update"));
                Assert.Equal(ManagerResources.ERR_SERVER_DOWN, domain.GetData("update manager's error"));
            }
            finally
            {
                AppDomain.Unload(domain);
            }
        }

        private static void ReadBackStoredSettings()
        {
            Assembly messageBoxes = MessageBoxTypes();
            AppDomain.CurrentDomain.AssemblyResolve += (s, e) => e.Name.StartsWith("PresentationFramework,") ? messageBoxes : null;
            string file = new Settings("LanteTroPDF", null).FileName;
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllText(file, "<LanteTroPDF><Licensing /></LanteTroPDF>");
            try
            {
                Settings settings = new Manager("LanteTroPDF", "40023").SettingFile;
                settings.SetUpdateURL("http://127.0.0.1:9/");
                settings.SeAutomaticUpdate("True");

                AutomaticChecker.PDFBuildNo = 13;
                AppDomain.CurrentDomain.SetData("automatic update", AutomaticChecker.CheckPDFAutomaticUpdate());
                string error = null;
                new UpdateManager(new CLUpdateManagerViewModel(null, null, false, false, false) { PDFBuildNo = 13 }, "LanteTroPDF", "40023", ref error, false);
                AppDomain.CurrentDomain.SetData("update manager's error", error);
            }
            finally
            {
                File.Delete(file);
            }
        }

        /// <summary>
        /// Mono has no WPF. The settings code holds WPF message boxes for a missing file or a
        /// refused write, never reached here; in this test's domain those few types are made up
        /// so that the code around them can run.
        /// </summary>
        private static Assembly MessageBoxTypes()
        {
            var module = AppDomain.CurrentDomain.DefineDynamicAssembly(new AssemblyName("PresentationFramework"), AssemblyBuilderAccess.Run).DefineDynamicModule("PresentationFramework");
            var types = new[] { "MessageBoxButton", "MessageBoxImage", "MessageBoxResult" }
                .Select(n => module.DefineEnum("System.Windows." + n, TypeAttributes.Public, typeof(int)).CreateTypeInfo().AsType()).ToArray();
            var box = module.DefineType("System.Windows.MessageBox", TypeAttributes.Public | TypeAttributes.Abstract | TypeAttributes.Sealed);
            var show = box.DefineMethod("Show", MethodAttributes.Public | MethodAttributes.Static, types[2], new[] { typeof(string), typeof(string), types[0], types[1] }).GetILGenerator();
            show.Emit(OpCodes.Ldc_I4_0);
            show.Emit(OpCodes.Ret);
            box.CreateTypeInfo();
            return module.Assembly;
        }
    }
}
