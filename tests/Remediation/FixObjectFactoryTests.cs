using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using Remediation;
using Validation;
using Xunit;
using static Tests.TestDocument;

namespace Tests.Remediation
{
    // A figure check run on a model loaded from XML (no host) gives results; the factory offers the
    // fixes paired with the result's fix id, and none for a result that has no fix.
    public class FixObjectFactoryTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "remediation-" + Guid.NewGuid() + ".xml");

        public void Dispose() => File.Delete(file);

        static string Figure(int id, string alt) => Tag(id, "Figure", alt, $"<Image id='{id + 20}' pageNum='0' BBox='' optional='0'/>");

        // Document > Figure 27 (alt "A chart"), Figure 28 (no alt).
        static readonly string ModelXml =
            Doc + MetaData + "<OCConfigs id='10'/><Threads id='12'/><Fonts id='13'/><Bookmarks id='14'/><RoleMap id='15'/>" + Page +
            "<Tags id='18'>" + Tag(24, "Document", "", Figure(27, "A chart") + Figure(28, "")) + "</Tags>" +
            "<NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" +
            Info("Page", 23, 16) + Info("Tag", 24, 18, "Document") + Info("Tag", 27, 24, "Figure") + Info("Tag", 28, 24, "Figure") + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24><Tag id='27' elementType='Figure'/><Tag id='28' elementType='Figure'/></TagID24></tagIDsToDirectChildren>" + Tail;

        List<ValidationResultObject> CheckFigures()
        {
            IInternalModel model = Load(file, ModelXml);

            // the PDF/UA figure alternative-text check, an internal class of Validation
            var check = (IValidator)Activator.CreateInstance(
                typeof(IValidator).Assembly.GetType("Validation.Accessibility.PDFUAFigureAccessibilityAlternativeText"), true);
            check.Initialize();
            var results = new List<ValidationResultObject>();
            check.Validate(model, ref results);
            return results;
        }

        [Fact]
        public void FigureWithoutAltTextGetsTheProvideAltTextFix()
        {
            ValidationResultObject failed = CheckFigures().Single(r => r.Result == ValidationResult.FAILED);
            Assert.Equal(FixObjectIds.ELEMENT_NO_ALTERNATIVE_TEXT, failed.FixObjectId);
            Assert.Equal(28, failed.GetElementsWithIssues().Single().GetID());

            var offered = FixObjectFactory.GetFixObjects(failed, null);
            Assert.True(offered.Keys.Single()); // the offered fixes cover every element
            IFixObject fix = offered[true].Single();
            Assert.Equal("ProvideAltTextFixObject", fix.GetType().Name);
            Assert.Equal("Provide alt text", fix.GetDescription());
            Assert.Equal("Alt text", fix.GetFixObjectGuiElements().Single().Label);
        }

        // The Result panel makes a chosen fix anew for each result with its fix id, as GetFixObject does.
        [Fact]
        public void BookmarkDestinationFixForAResultWithNoElementsIsMadeAndFixesNothing()
        {
            var result = new ValidationResultObject { FixObjectId = FixObjectIds.BOOKMARK_INCORRECT, AdditionalInfo = "#intro" };
            var fix = (IFixObject)Activator.CreateInstance(typeof(IFixObject).Assembly.GetType("Remediation.BookmarkDestinationFixObject"), null, result);

            Assert.Null(fix.GetFixObjectGuiElements().Single().DefaultValue);
            Assert.False(fix.Fix());
        }

        [Fact]
        public void ResultWithNoFixIdGetsNoFix()
        {
            ValidationResultObject verify = CheckFigures().Single(r => r.Result == ValidationResult.USER_VERIFICATION);
            Assert.Equal(FixObjectIds.NOT_AVAILABLE, verify.FixObjectId);

            var offered = FixObjectFactory.GetFixObjects(verify, null);
            Assert.Empty(offered.Single().Value);
        }
    }
}
