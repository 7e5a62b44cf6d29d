using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Model;
using Microsoft.Win32;
using Validation;
using Xunit;

namespace Tests.Validation
{
    // The engine reads its configuration folder once, from the registry value the checker's
    // installer writes; every test here shares that folder.
    public class ValidationFolder
    {
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "validation-" + Guid.NewGuid()) + System.IO.Path.DirectorySeparatorChar;
        public readonly ValidationManager Manager;

        public ValidationFolder()
        {
            Directory.CreateDirectory(Path);
            foreach (string dictionary in new[] { "/usr/share/hunspell/en_US.aff", "/usr/share/hunspell/en_US.dic" })
                if (File.Exists(dictionary)) File.Copy(dictionary, Path + System.IO.Path.GetFileName(dictionary));
            File.Copy(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ValidationManager).Assembly.Location), "Reporttemplate.html"), Path + "Reporttemplate.html");
            Registry.SetValue(@"HKEY_CURRENT_USER\Software\GarsaNex\LanteTro\Checker", "ConfigurationPath", Path);
            Manager = ValidationManager.GetInstance(null);
        }
    }

    [CollectionDefinition("validation")]
    public class ValidationCollection : ICollectionFixture<ValidationFolder> { }

    [Collection("validation")]
    public class ValidationTests
    {
        readonly ValidationFolder folder;
        public ValidationTests(ValidationFolder folder) { this.folder = folder; }

        List<ValidationResultObject> Validate(Standards standard, string fault) =>
            folder.Manager.ValidateModel(ValidationModel.Load(fault, folder.Path + fault + ".xml"), folder.Manager.GetValidatorsForStandard(standard), null);

        static bool Fails(List<ValidationResultObject> results, string validatorId) =>
            results.Any(r => r.ValidatorId == validatorId && r.Result == ValidationResult.FAILED);

        // The clean document with pieces of its XML replaced (from, to, ...), run through the given checks.
        List<ValidationResultObject> ValidateChanged(string name, string[] checks, params string[] changes)
        {
            string xml = ValidationModel.Xml("clean");
            for (int i = 0; i < changes.Length; i += 2)
            {
                Assert.Contains(changes[i], xml);
                xml = xml.Replace(changes[i], changes[i + 1]);
            }
            return folder.Manager.ValidateModel(TestDocument.Load(folder.Path + name + ".xml", xml), checks.Select(folder.Manager.GetValidatorForID).ToList(), null);
        }

        // One fault per rule family and standard, with the check that must report it.
        [Theory]
        [InlineData(Standards.STRUCTURAL, "list", "Struct_8")]
        [InlineData(Standards.STRUCTURAL, "link", "Struct_7")]
        [InlineData(Standards.S508, "figure", "ACCESS_8")]
        [InlineData(Standards.S508, "table", "ACCESS_14")]
        [InlineData(Standards.WCAG2_0, "language", "ACCESS_161")]
        [InlineData(Standards.PDF_UA_1, "title", "ACCESS_6")]
        [InlineData(Standards.PDF_UA_1, "headings", "ACCESS_13")]
        [InlineData(Standards.PDF_UA_1, "font", "ACCESS_46")]
        [InlineData(Standards.OBNERIA, "untagged", "ACCESS_48")]
        [InlineData(Standards.OBNERIA_2018, "table", "ACCESS_201")]
        [InlineData(Standards.OBNERIA_2018, "spelling", "ACCESS_181")]
        [InlineData(Standards.OBNERIA_2018, "metadata", "ACCESS_205")]
        [InlineData(Standards.WCAG2_1, "figure", "ACCESS_220")]
        [InlineData(Standards.OBNERIA_2021, "language", "ACCESS_332")]
        [InlineData(Standards.WCAG2_2, "headings", "ACCESS_273")]
        public void FaultIsFoundOnlyInTheFaultyDocument(Standards standard, string fault, string validatorId)
        {
            Assert.False(Fails(Validate(standard, "clean"), validatorId));
            Assert.True(Fails(Validate(standard, fault), validatorId));
        }

        // Well-formed structures that a check must not fail: a Warichu of WP, WT, WP, a table of two
        // TBody sections, and a two-column table with a header row (simple: no linked headers needed).
        [Theory]
        [InlineData(Standards.WCAG2_0, "tbodies", "Struct_61")]
        [InlineData(Standards.PDF_UA_1, "tbodies", "Struct_59")]
        [InlineData(Standards.WCAG2_1, "tbodies", "Struct_85")]
        [InlineData(Standards.WCAG2_2, "tbodies", "Struct_119")]
        [InlineData(Standards.PDF_UA_1, "warichu", "Struct_64")]
        [InlineData(Standards.WCAG2_1, "warichu", "Struct_86")]
        [InlineData(Standards.WCAG2_2, "warichu", "Struct_120")]
        [InlineData(Standards.OBNERIA, "wide", "ACCESS_93")]
        public void WellFormedStructureIsNotFailed(Standards standard, string variant, string validatorId)
        {
            Assert.False(Fails(Validate(standard, variant), validatorId));
        }

        // A header cell with no scope is given the scope its place in the table suggests; one
        // outside any table is still checked, with no suggestion.
        [Theory]
        [InlineData("Table", "Both")]
        [InlineData("Div", "")]
        public void HeaderCellWithNoScopeIsGivenTheScopeItsPlaceSuggests(string parent, string scope)
        {
            var results = ValidateChanged("scope-" + parent, new[] { "ACCESS_80" }, "Scope='Column' hasScope='1'", "Scope='' hasScope='0'",
                "elementType='Table' tagTypeName='Table'", $"elementType='{parent}' tagTypeName='{parent}'", "elementType='Table' flatIndex", $"elementType='{parent}' flatIndex");
            Assert.Equal(scope, results.Single(r => r.Result == ValidationResult.FAILED).AdditionalInfo);
        }

        // Classes that were written with another class's check id; each is registered and runs for
        // its own standard under an id of its own.
        [Fact]
        public void ClassesThatSharedACheckIdEachRunForTheirStandard()
        {
            IModel model = ValidationModel.Load("clean", folder.Path + "shared-ids.xml");
            var classes = new (string, Standards)[] {
                ("UntaggedElementsAccessibility", Standards.S508), ("WidgetAnnotationsTooltipOrAlt", Standards.S508), ("WCAG2Orientation", Standards.WCAG2_1),
                ("OBNERIA21_CorrectContents", Standards.OBNERIA_2021), ("OBNERIA21_EmbedFiles", Standards.OBNERIA_2021), ("OBNERIA21_FormValidationErrors", Standards.OBNERIA_2021),
                ("OBNERIA21_InputErrorDetected", Standards.OBNERIA_2021), ("OBNERIA21_UserChangeDeleteData", Standards.OBNERIA_2021),
                ("OBNERIA21_ScriptBeepAccessibility", Standards.OBNERIA_2021), ("OBNERIA21_FiguresUsePatterns", Standards.OBNERIA_2021),
                ("OBNERIA21_OBNERIATooltipsContainRequirements", Standards.OBNERIA_2021), ("OBNERIA21_RelatedFormsTooltips", Standards.OBNERIA_2018),
                ("OBNERIATooltipsContainRequirements", Standards.OBNERIA_2018), ("WCAG22_SpecificCharactersInputError", Standards.WCAG2_2) };
            foreach (var (name, standard) in classes)
            {
                IValidator validator = folder.Manager.GetValidatorsForStandard(standard).Single(v => v.GetType().Name == name);
                Assert.Same(validator, folder.Manager.GetValidatorForID(validator.sID));
                Assert.Contains(folder.Manager.ValidateModel(model, new List<IValidator> { validator }, null), r => r.ValidatorId == validator.sID);
            }
        }

        // A script check of OBNERIA 2021 is filed under its own criterion, with that criterion's messages.
        [Theory]
        [InlineData("ACCESS_352", "WCAG_3_3_1", "TOOLTIP_ERROR_IDENTIFICATION_PASSED")]
        [InlineData("ACCESS_351", "WCAG_2_3_3", "FORM_VALIDATION_PASSED")]
        [InlineData("ACCESS_315", "S508_L", "SCRIPTS_NOT_APPLICABLE")]
        public void ScriptCheckIsFiledUnderItsOwnCriterion(string validatorId, string checkpoint, string message)
        {
            IValidator validator = folder.Manager.GetValidatorForID(validatorId);
            var results = ValidateChanged(validatorId, new[] { validatorId });
            Assert.Equal(ValidationUtilities.ResManager.GetString(checkpoint), validator.GetStandardProfiles()[Standards.OBNERIA_2021].CheckpointName);
            Assert.Equal(ValidationUtilities.ResManager.GetString(message), results.Single().Description);
        }

        // The correct-contents check of OBNERIA 2021 asks for review, and does not say that it passed.
        [Fact]
        public void CorrectContentsCheckAsksForReview()
        {
            var result = ValidateChanged("ACCESS_349", new[] { "ACCESS_349" }).Single();
            Assert.Equal(ValidationResult.USER_VERIFICATION, result.Result);
            Assert.Equal(ValidationUtilities.ResManager.GetString("USER_VERIFICATION"), result.Description);
        }

        [Fact]
        public void ReportNamesEachFailedCheckAndMatterhornXmlIsWritten()
        {
            var results = Validate(Standards.PDF_UA_1, "figure").Concat(Validate(Standards.OBNERIA_2021, "figure")).ToList();
            string report = folder.Path + "report.html";
            new ReportGeneratorFactory(ValidationModel.Load("figure", folder.Path + "report.xml"), folder.Manager, results).getReportGenerator().GenerateReport(report);

            string html = File.ReadAllText(report);
            foreach (var failed in results.Where(r => r.Result == ValidationResult.FAILED))
            {
                IValidator validator = folder.Manager.GetValidatorForID(failed.ValidatorId);
                string testName = validator.GetStandardProfiles().Values.First().TestName;
                Assert.Contains(System.Net.WebUtility.HtmlEncode(testName), html);
            }
            var matterhorn = new XmlDocument();
            matterhorn.Load(folder.Path + "matterhorn.xml");
            Assert.Contains(matterhorn.SelectNodes("//MatterhornFailureCondition/Index").Cast<XmlNode>(), n => n.InnerText == "13-004");
        }
        [Fact]
        public void SavedConfigurationComesBackAfterAChangeAndRevertRestoresTheStartUpOne()
        {
            var checkpoints = folder.Manager.GetValidatorsForValidatorType(0).Cast<IConfigurable>().ToList();
            IConfigurable figures = checkpoints.Single(c => c.sID == "ACCESS_63");
            var profile = new XMLConfigurationPersistanceManager(folder.Path + "profile.xml");

            figures.SetProperty("Enabled", false);
            profile.SetConfigurableObjects(checkpoints);
            profile.SaveConfiguration();
            figures.SetProperty("Enabled", true);
            profile.LoadConfiguration();
            Assert.False((bool)figures.GetProperty("Enabled"));

            folder.Manager.RevertConfiguration();
            Assert.True((bool)figures.GetProperty("Enabled"));
            Assert.Contains("<checkpointID>ACCESS_63</checkpointID>", File.ReadAllText(folder.Path + "Configuration.xml"));
        }

        // A widget with no tooltip in a Form tag with Alt text: the Alt stands in for the tooltip in the
        // Section 508 check, not in the one that requires tooltips.
        [Fact]
        public void WidgetWithoutTooltipIsCoveredByItsFormTagsAltUnlessTooltipsAreRequired()
        {
            var results = ValidateChanged("widget", new[] { "ACCESS_4", "ACCESS_139" }, "Subtype='Link'", "Subtype='Widget'",
                "elementType='Link' tagTypeName='Link' PdfID='' Title='' Alt=''", "elementType='Form' tagTypeName='Form' PdfID='' Title='' Alt='Home page'",
                "elementType='Link' flatIndex", "elementType='Form' flatIndex");
            Assert.Equal(ValidationResult.USER_VERIFICATION, results.Single(r => r.ValidatorId == "ACCESS_4").Result);
            Assert.True(Fails(results, "ACCESS_139"));
        }

        // A list whose items mix labelled and unlabelled ones fails, and is not also reported as passed.
        [Fact]
        public void ListMixingLabelledAndUnlabelledItemsFailsWithNoPassedEntry()
        {
            var results = ValidateChanged("mixed-list", new[] { "ACCESS_10" }, "one</TextRun></Text></Tag></Tag>",
                "one</TextRun></Text></Tag></Tag>" + TestDocument.Tag(900, "LI", "", ""), "<modelElementInfos>", "<modelElementInfos>" + TestDocument.Info("Tag", 900, 18, "LI"));
            Assert.True(Fails(results, "ACCESS_10"));
            Assert.DoesNotContain(results, r => r.Result == ValidationResult.PASSED);
        }

        // A labelled list with no numbering given fails, with the numbering its items show.
        [Fact]
        public void LabelledListWithNoNumberingFailsWithTheNumberingItsItemsShow()
        {
            Assert.Equal("Decimal", ValidateChanged("unnumbered-list", new[] { "ACCESS_10" }).Single(r => r.Result == ValidationResult.FAILED).AdditionalInfo);
        }

        // Text away from a link's box, in a tag of its own, need not be in the Link tag.
        [Fact]
        public void TextAwayFromALinksBoxNeedNotBeInTheLinkTag()
        {
            Assert.False(Fails(ValidateChanged("link-box", new[] { "ACCESS_180" }, "BBox='0,0,4000000,4000000'", "BBox='20,20,30,30'"), "ACCESS_180"));
        }

        // An action of a subtype that the list of names lacks is named as unknown.
        [Fact]
        public void ActionOfAnUnlistedSubtypeIsNamedUnknown()
        {
            Assert.Equal("Unknown action", ActionTypes.GetActionName(ASLayer.ASAtomFromString("RichMediaExecute")));
        }

        // A Type0 font of the Adobe-Japan1 collection (ordering Japan1, supplement 2) has no ToUnicode
        // and needs none.
        [Fact]
        public void Type0FontOfAStandardCollectionNeedsNoToUnicode()
        {
            var results = ValidateChanged("japan1", new[] { "ACCESS_54" }, "<TrueTypeFont id='50' name='Arial'",
                "<Type0Font id='50' name='Mincho' registry='Adobe' ordering='Japan1' supplement='2' encRegistry='Adobe' encOrdering='Japan1' encSupplement='2' " +
                "hasEncodingDictionary='1' descendantSubtype='CIDFontType2' descendantCID='' encodingStream=''",
                "encoding='WinAnsiEncoding'", "encoding='90ms-RKSJ-H'", "subtype='TrueType'", "subtype='Type0'", "baseFont='Arial'/>", "baseFont='Mincho'/>");
            Assert.Equal(ValidationResult.PASSED, results.Single(r => r.ValidatorId == "ACCESS_54").Result);
        }

        // All the text is in a Symbol font: runs in tags with no Alt, ActualText or E fail, and the
        // list's label and body pass, as they are within a list item.
        [Fact]
        public void SymbolGlyphsFailOutsideAListItemAndPassWithinOne()
        {
            var failed = ValidateChanged("symbol", new[] { "ACCESS_217" }, "name='Arial'", "name='Symbol'")
                .Where(r => r.Result == ValidationResult.FAILED).SelectMany(r => r.GetElementsWithIssues()).Cast<ITextRun>().Select(t => t.GetText()).ToList();
            Assert.Contains("Hello", failed);
            Assert.DoesNotContain("1.", failed);
            Assert.DoesNotContain("one", failed);
        }

        [Fact]
        public void ValueChangedAfterTheObjectsAreSetIsSaved()
        {
            var checkpoints = folder.Manager.GetValidatorsForValidatorType(0).Cast<IConfigurable>().ToList();
            IConfigurable figures = checkpoints.Single(c => c.sID == "ACCESS_63");
            var profile = new XMLConfigurationPersistanceManager(folder.Path + "changed.xml");
            profile.SetConfigurableObjects(checkpoints);

            figures.SetProperty("Enabled", false);
            profile.SaveConfiguration();
            figures.SetProperty("Enabled", true);
            profile.LoadConfiguration();
            Assert.False((bool)figures.GetProperty("Enabled"));
            figures.SetProperty("Enabled", true);
        }

        class StartUp : ValidationManager
        {
            public StartUp() : base((List<CheckpointConfiguration>)null) { }
        }

        [Fact]
        public void DamagedConfigurationIsRefusedOnLoadAndRewrittenAtStartUp()
        {
            var checkpoints = folder.Manager.GetValidatorsForValidatorType(0).Cast<IConfigurable>().ToList();
            var profile = new XMLConfigurationPersistanceManager(folder.Path + "damaged.xml");
            profile.SetConfigurableObjects(checkpoints);
            File.WriteAllText(folder.Path + "damaged.xml", "<Configuration/>");
            Assert.Equal("Invalid configuration file.", Assert.Throws<Exception>(() => profile.LoadConfiguration()).Message);

            File.WriteAllText(folder.Path + "Configuration.xml", "not a configuration");
            new StartUp();
            var saved = new XmlDocument();
            saved.Load(folder.Path + "Configuration.xml");
            Assert.Equal("ArrayOfCProperties", saved.DocumentElement.Name);
        }
    }
}
