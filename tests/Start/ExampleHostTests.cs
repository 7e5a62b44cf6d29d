using System;
using System.Linq;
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
    }
}
