using System;
using System.Collections.Generic;
using System.ComponentModel.Composition.Hosting;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using CyviDor.Model;
using Xunit;

namespace Tests.Shell
{
    // The shells as far as they run without WPF: the loaders find the shells' Loader by name, and
    // the bootstrapper's module catalogs export one view for each region the shell names.
    public class ShellTests
    {
        // The bootstrapper's own catalog, without running the shell.
        class Catalogs : GarsaNex.LanteTro.PDF.UI.CLBootstrapper
        {
            public Assembly[] Assemblies()
            {
                AggregateCatalog = new AggregateCatalog();
                ConfigureAggregateCatalog();
                return AggregateCatalog.Catalogs.OfType<AssemblyCatalog>().Select(c => c.Assembly).Distinct().ToArray();
            }
        }

        // The views derive from WPF controls, which Mono lacks, so MEF cannot load their types here;
        // their [ViewExport] metadata is read as MEF reads it, from the attribute data, with the
        // assemblies loaded for reflection only (WPF's reference assemblies resolve the base types).
        static Dictionary<string, int> ViewsPerRegion(IEnumerable<Assembly> assemblies)
        {
            var folders = new[] { Path.GetDirectoryName(typeof(ShellTests).Assembly.Location) }.Concat(Directory.GetDirectories(
                Path.Combine(Environment.GetEnvironmentVariable("NUGET_PACKAGES") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".nuget", "packages"),
                    "microsoft.netframework.referenceassemblies.net48"), "v4.8", SearchOption.AllDirectories)).ToArray();
            ResolveEventHandler resolve = (s, e) =>
            {
                var file = folders.Select(f => Path.Combine(f, new AssemblyName(e.Name).Name + ".dll")).FirstOrDefault(File.Exists);
                return file != null ? Assembly.ReflectionOnlyLoadFrom(file) : Assembly.ReflectionOnlyLoad(e.Name);
            };
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += resolve;
            try
            {
                return assemblies.Select(a => AppDomain.CurrentDomain.ReflectionOnlyGetAssemblies().FirstOrDefault(r => r.FullName == a.FullName) ?? Assembly.ReflectionOnlyLoadFrom(a.Location))
                    .SelectMany(a => a.GetTypes())
                    .SelectMany(t => t.GetCustomAttributesData().Where(d => d.AttributeType.Name == "ViewExportAttribute"))
                    .Select(d => (string)d.NamedArguments.Single(n => n.MemberName == "RegionName").TypedValue.Value)
                    .GroupBy(r => r).ToDictionary(g => g.Key, g => g.Count());
            }
            finally
            {
                AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve -= resolve;
            }
        }

        [Fact]
        public void EachRegionOfTheShellGetsOneViewFromTheCatalogs()
        {
            var regions = Regex.Matches(File.ReadAllText(TestDocument.RepoFile("028_GarsaNexLanteTroPDFUI/src/shell2.xaml")), "RegionManager.RegionName=\"(\\w+)\"")
                .Cast<Match>().Select(m => m.Groups[1].Value).ToList();

            var views = ViewsPerRegion(new Catalogs().Assemblies());

            Assert.Equal(14, regions.Count);
            Assert.All(regions, r => Assert.Equal(1, views.TryGetValue(r, out var n) ? n : 0));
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
