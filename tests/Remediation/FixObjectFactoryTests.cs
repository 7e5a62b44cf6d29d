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

namespace Tests.Remediation
{
    // A figure check run on a model loaded from XML (no host) gives results; the factory offers the
    // fixes paired with the result's fix id, and none for a result that has no fix.
    public class FixObjectFactoryTests : IDisposable
    {
        readonly string file = Path.Combine(Path.GetTempPath(), "remediation-" + Guid.NewGuid() + ".xml");

        public void Dispose() => File.Delete(file);

        static string Figure(int id, string alt) =>
            $"<Tag id='{id}' elementType='Figure' tagTypeName='Figure' PdfID='' Title='' Alt='{alt}' ActualText='' E='' Lang='' " +
            $"hasTitle='0' hasAlt='{(alt == "" ? 0 : 1)}' hasActualText='0' hasE='0' hasLang='0'><Image id='{id + 20}' pageNum='0' BBox='' optional='0'/></Tag>";

        static string Info(int id, int parent, string type) =>
            $"<Tag id='{id}' elementType='{type}' flatIndex='0' acrobatParentID='-1' indexWithinAcrobatParent='0' modelParentID='{parent}'/>";

        // Document > Figure 27 (alt "A chart"), Figure 28 (no alt).
        static readonly string ModelXml =
            "<Doc id='20' SessionID='s1' numPages='1' filePath='in.pdf' pdfVersion='1.7' layoutMode='0' zoom='0' zoomType='0' rotate='0' hasDefaultOCG='0' hasOCP='0'>" +
            "<MetaData id='9' hasDocLang='0' isPDFUACompliant='0' hasDispDocTitle='0' hasDCTitle='0' isSection508Compliant='0' isWCAG2Compliant='0' " +
            "isOBNERIACompliant='0' isOBNERIA2018Compliant='0' isWCAG2_1Compliant='0' isWCAG2_2Compliant='0' isMarked='1'>" +
            "<Title id='1'/><Author id='2'/><Subject id='3'/><Keywords id='4'/><DocLang id='5'/><DisplayDocTitle id='6'>0</DisplayDocTitle>" +
            "<Suspects id='7'>0</Suspects><XMP id='8'/></MetaData><OCConfigs id='10'/><Threads id='12'/><Fonts id='13'/><Bookmarks id='14'/><RoleMap id='15'/>" +
            "<UntaggedContent id='17'><Pages id='16'><Page id='23' pageNum='0' Tabs='S' mediaBox='0,0,40108032,51904512' cropBox='' bleedBox='' " +
            "artBox='' trimBox='' duration='0' hasTransition='0' rotate='0'><Artifacts id='21'/><Annotations id='22'/></Page></Pages></UntaggedContent>" +
            "<Tags id='18'><Tag id='24' elementType='Document' tagTypeName='Document' PdfID='' Title='' Alt='' ActualText='' E='' Lang='' " +
            "hasTitle='0' hasAlt='0' hasActualText='0' hasE='0' hasLang='0'>" + Figure(27, "A chart") + Figure(28, "") + "</Tag></Tags>" +
            "<NamedDestinations id='19'/><ModelElementCollections><modelElementInfos>" +
            "<Page id='23' flatIndex='0' acrobatParentID='-1' indexWithinAcrobatParent='0' modelParentID='16'/>" +
            Info(24, 18, "Document") + Info(27, 24, "Figure") + Info(28, 24, "Figure") + "</modelElementInfos>" +
            "<tagIDsToDirectChildren><TagID24><Tag id='27' elementType='Figure'/><Tag id='28' elementType='Figure'/></TagID24></tagIDsToDirectChildren>" +
            "<pages><Page id='23' pageNum='0'/></pages><rootTagDirectChildren><Tag id='24' elementType='Document'/></rootTagDirectChildren>" +
            "<rootBookmarkDirectChildren/></ModelElementCollections></Doc>";

        List<ValidationResultObject> CheckFigures()
        {
            File.WriteAllText(file, ModelXml);
            var handler = (IInternalModelHandler)ModelHandlerProvider.GetModelHandlerImpl(ModelElementFactoryType.Xml);
            IInternalModel model = handler.GetModelElementFactory().CreateModel();
            handler.ReLoadModelFromXmlFile(model, file);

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
