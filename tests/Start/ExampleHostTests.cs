using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using Xunit;

namespace Tests.Start
{
    public class ExampleHostTests
    {
        [Fact]
        public void HostFindsTheEditorLoaderExportsAndCallsOneThroughTheBridge()
        {
            var loader = typeof(GarsaNex.LanteTro.PDF.Loader.UnmanagedExports).Assembly;

            var exports = ExampleHost.Exports.Find(loader);

            Assert.Empty(new[] { "Init", "IndirectInit", "ValidateIntegrity", "DeleteAndValidateIntegrity", "InsertSpaces", "EmbedFonts",
                "FlattenDocument", "SelectionChanged", "PageViewChanged", "CheckUpdates", "AutomaticCheckUpdates", "AIRemediation", "Unload" }
                .Except(exports.Keys));
            // The bridge reports no active document, so InsertSpaces returns before any tool or dialog.
            Assert.Equal(0, ExampleHost.Exports.Call(exports["InsertSpaces"], new IntPtr(1)));
        }

        // Every import of the model (its SDK layers and the plug-in class) binds to an export of the bridge,
        // and the bridge refuses the permission request the integrity validator's UnprotectDocument makes.
        [Fact]
        public void BridgeExportsEveryImportOfTheModelAndRefusesThePasswordPermissionRequest()
        {
            var imports = typeof(PDLayer).Assembly.GetTypes().SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                .Where(m => m.IsDefined(typeof(DllImportAttribute))).ToList();

            Assert.Contains(imports, m => m.Name == "SetSelectionType");
            Assert.Empty(imports.Where(m => Record.Exception(() => Marshal.Prelink(m)) != null).Select(m => m.Name));
            Assert.NotEqual(0, PDLayer.PDDocPermRequestCL(IntPtr.Zero, 1, (uint)ePDPermReqOpr.PDPermReqOprModify, "secret"));
        }

        /// <summary>
        /// The update checker starts the update manager from its own folder: wherever the host's
        /// build puts the checker (its folder and the loaders' product folders), the manager is there.
        /// </summary>
        [Fact]
        public void UpdateManagerLiesBesideTheUpdateCheckerInTheHostsFolders()
        {
            var checkers = Directory.GetFiles(TestDocument.RepoFile("example/bin/Debug"), "GarsaNex.LanteTro.CLUpdateChecker.dll", SearchOption.AllDirectories);

            Assert.Equal(3, checkers.Length);
            Assert.All(checkers, c => Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(c), "GarsaNex.LanteTro.CLUpdateManager.exe")), c));
        }
    }
}
