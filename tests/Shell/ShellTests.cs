using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using Microsoft.Practices.Prism.Regions;
using Xunit;

namespace Tests.Shell
{
    // The shells: the loaders find the shells' Loader by name, the bootstrapper gives each region the
    // shell names one view, each shell's Help panel shows its own page, and the
    // editor stops at the licence.
    public class ShellTests
    {
        // The editor's bootstrapper as the Loader runs it, without the shell window: the window and the views
        // are made by WPF from their XAML (their constructors work on the controls it makes).
        class Bootstrapper : GarsaNex.LanteTro.PDF.UI.CLBootstrapper
        {
            protected override DependencyObject CreateShell() => null;
            public GarsaNex.LanteTro.PDF.Help.HelpViewModel Help => Container.GetExportedValue<GarsaNex.LanteTro.PDF.Help.HelpViewModel>();
        }

        // The checker's bootstrapper, likewise.
        class CheckerBootstrapper : GarsaNex.LanteTro.Checker.CLBootstrapper
        {
            protected override DependencyObject CreateShell() => null;
            public GarsaNex.LanteTro.PDF.Help.HelpViewModel Help => Container.GetExportedValue<GarsaNex.LanteTro.PDF.Help.HelpViewModel>();
        }

        [Fact]
        public void EachRegionOfTheShellGetsOneViewFromTheModules()
        {
            var regions = Regex.Matches(File.ReadAllText(TestDocument.RepoFile("028_GarsaNexLanteTroPDFUI/src/shell2.xaml")), "RegionManager.RegionName=\"(\\w+)\"")
                .Cast<Match>().Select(m => m.Groups[1].Value).ToList();

            using (var bootstrapper = new Bootstrapper())
            {
                bootstrapper.Run();

                // the views the behaviour that the bootstrapper attaches to each region picks for it
                var behavior = (AutoPopulateExportedViewsBehavior)RegionManager.DefaultRegionBehaviors.CreateFromKey("AutoPopulateExportedViewsBehavior");
                Assert.Equal(14, regions.Count);
                Assert.All(regions, r => Assert.Single(behavior.RegisteredViews, v => v.Metadata.RegionName == r));
            }
        }

        [Fact]
        public void EachShellsHelpPanelShowsItsOwnHelpPage()
        {
            using (var editor = new Bootstrapper())
            using (var checker = new CheckerBootstrapper())
            {
                editor.Run();
                checker.Run();

                Assert.Equal(new Uri(GarsaNex.LanteTro.PDF.SataLiteResources.AppConfig.GetUserSettings("HelpUrl")), editor.Help.HelpUrl);
                Assert.Equal(new Uri(GarsaNex.LanteTro.PDF.SataLiteResources.CheckerAppConfig.GetUserSettings("HelpUrl")), checker.Help.HelpUrl);
            }
        }

        [Theory]
        [InlineData(typeof(GarsaNex.LanteTro.PDF.Loader.UnmanagedExports), "PRODCUTUIDLL")]
        [InlineData(typeof(GarsaNex.LanteTro.Validator.Loader.UnmanagedExports), "ProductUiDll")]
        public void LoaderFindsItsShellLoaderByName(Type loader, string constant)
        {
            var name = (string)loader.GetField(constant, BindingFlags.NonPublic | BindingFlags.Static).GetRawConstantValue();

            var service = Activator.CreateInstance(name, name + ".Loader").Unwrap();

            Assert.IsAssignableFrom<IService>(service);
        }

        [Fact]
        public void EditorLoaderStopsAtTheActivationWizardWhenTheLicenceIsRefused()
        {
            using (LicenseServer.Program.Start(new Uri("net.tcp://127.0.0.1:8733/ClientServer")))
            {
                int refused = LicenseServer.RefusingLicenseServer.RefusedRequests;

                // With no licence Load goes on only through the wizard; here its window closes at once, with no key.
                new GarsaNex.LanteTro.PDF.UI.Loader().Load(new IntPtr(1));

                Assert.Equal(refused + 1, LicenseServer.RefusingLicenseServer.RefusedRequests);
                Assert.False(GarsaNex.LanteTro.PDF.Infrastructure.Models.DocumentFactory.PDFLicenseManager.IsLicense);
                Assert.Null(GarsaNex.LanteTro.PDF.Infrastructure.Models.DocumentFactory.STAThread);
            }
        }
    }
}
