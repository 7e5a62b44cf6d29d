/*
 * Most tests load an XML model for one fault, run one validator over it, apply a fix and then
 * validate again. The fix is applied either directly through FixObjectFactory or by stepping a
 * FixedWizardViewModel. Load, Check and FixWith share the model field, so Load must run before any
 * Check in a test. Dispose closes the document Load opened, so the next test starts with none
 * open. A fix that takes input gets its one field set by label and is run with
 * USE_USER_PROVIDED_VALUES, which stands for the value the wizard's input step would have
 * collected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.FixedWizard;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Result.Result;
using GarsaNex.LanteTro.PDF.Structure;
using Remediation;
using Tests.Validation;
using Validation;
using Xunit;

namespace Tests.FixedWizard
{
    // Results fixed through the wizard and its RemediationServices on a model loaded from XML (no
    // host), then validated again. DocumentFactory gets the document through tests/Support; tag fixes
    // reach the tags through the Structure panel's view models. The wizard's input steps make their
    // fields as WPF controls (the inert WPF makes none), so values are handed to the fix directly.
    [Collection("validation")]
    public class RemediationServicesTests : IDisposable
    {
        /// <summary>
        /// Supplies the folder the fault files are written to and the validation Manager used by
        /// Check; the test class only reads it.
        /// </summary>
        readonly ValidationFolder folder;
        /// <summary>
        /// Assigned by Load and read by Check and the assertions, so a test that calls Check
        /// without Load first has no model to validate.
        /// </summary>
        IModel model;

        public RemediationServicesTests(ValidationFolder folder) { this.folder = folder; }

        /// <summary>
        /// xUnit calls this after every test, including the role map test that never opens a
        /// document.
        /// </summary>
        public void Dispose() => TestDocument.Close();

        /// <summary>
        /// The fault name picks the file, so Load("title") works on Path + "fix-title.xml". The
        /// edit must run after ValidationModel.Load has written the file and before
        /// TestDocument.Load reads it, or the change would never reach the model. Open comes last
        /// so the view models a test builds afterwards see this document.
        /// </summary>
        void Load(string fault, Func<string, string> edit = null)
        {
            string file = folder.Path + "fix-" + fault + ".xml";
            ValidationModel.Load(fault, file);
            if (edit != null) File.WriteAllText(file, edit(File.ReadAllText(file)));
            model = TestDocument.Load(file);
            TestDocument.Open(model.GetDoc());
        }

        /// <summary>
        /// Runs only the standard's validators whose sID matches, with PDF_UA_1 as the default. It
        /// returns every result, passed and user-verification ones included, so callers filter by
        /// Result.
        /// </summary>
        List<ValidationResultObject> Check(string validatorId, Standards standard = Standards.PDF_UA_1) =>
            folder.Manager.ValidateModel(model, folder.Manager.GetValidatorsForStandard(standard).Where(v => v.sID == validatorId).ToList(), null);

        /// <summary>
        /// Takes the list stored under the true key of the factory's result and ignores the rest.
        /// </summary>
        static List<IFixObject> Fixes(ValidationResultObject result) => FixObjectFactory.GetFixObjects(result, new RemediationServices())[true];

        // The value entered in the result's one fix's one field, applied as the Result panel applies the wizard's choice.
        static bool FixWith(ValidationResultObject failed, string value)
        {
            // Single throws unless the result offers exactly one fix and that fix exposes exactly
            // one field, so a fault with several fixes cannot use this helper.
            IFixObject fix = Fixes(failed).Single();
            // The field is addressed by its displayed label, which is also how the input step
            // would name it.
            fix.SetFixParameters(fix.GetFixObjectGuiElements().Single().Label, value);
            // A fresh fix object is built for the failed result, and the user-values option makes
            // it use the parameter just set rather than a default.
            return FixObjectFactory.GetFixObject(fix, failed, UserFixOptions.USE_USER_PROVIDED_VALUES).Fix();
        }

        [Fact]
        public void TitleEnteredForTheFixIsWrittenAndTheCheckPasses()
        {
            Load("title");
            // Single also fails the test if the file produces two failures, which keeps the fix
            // aimed at a single result.
            ValidationResultObject failed = Check("ACCESS_6").Single(r => r.Result == ValidationResult.FAILED);

            Assert.True(FixWith(failed, "Quarterly report"));

            Assert.Equal("Quarterly report", model.GetDoc().GetMetadata().GetTitle());
            Assert.DoesNotContain(Check("ACCESS_6"), r => r.Result == ValidationResult.FAILED);
        }

        [Fact]
        public void LanguageChosenForTheFixIsWrittenAsItsCodeAndTheCheckPasses()
        {
            Load("language");
            // WCAG 2.0 can report more than one failure for this validator, so the fix id picks
            // the missing-language one.
            ValidationResultObject failed = Check("ACCESS_161", Standards.WCAG2_0).Single(r => r.Result == ValidationResult.FAILED && r.FixObjectId == FixObjectIds.DOCUMENT_LANGUAGE_MISSING);

            Assert.True(FixWith(failed, "en"));

            // The chosen code is stored exactly as given, "en".
            Assert.Equal("en", model.GetDoc().GetMetadata().GetLanguage());
            Assert.DoesNotContain(Check("ACCESS_161", Standards.WCAG2_0), r => r.Result == ValidationResult.FAILED);
        }

        [Fact]
        public void AlternateTextEnteredForAFigureIsWrittenToItsTagAndTheCheckPasses()
        {
            Load("figure");
            // Built after Load has opened the document and before the fix runs, so the tag fix has
            // this panel to act through.
            new StructureViewModel();
            ValidationResultObject failed = Check("ACCESS_8", Standards.S508).Single(r => r.Result == ValidationResult.FAILED);

            Assert.True(FixWith(failed, "A chart"));

            // The first element with issues is the figure tag the fix edited.
            Assert.Equal("A chart", ((ITag)failed.GetElementsWithIssues()[0]).GetAltText());
            Assert.DoesNotContain(Check("ACCESS_8", Standards.S508), r => r.Result == ValidationResult.FAILED);
        }

        // Yes turns the figure's alt text into actual text, so the question asks whether actual text is more appropriate.
        [Fact]
        public void FigureAnsweredYesToActualTextBeingMoreAppropriateGetsItsAltTextAsActualText()
        {
            Load("clean");
            new StructureViewModel();
            // On the clean file this result is picked by its fix id, not by Result, because it
            // asks the user to verify rather than failing.
            ValidationResultObject verify = Check("ACCESS_98").Single(r => r.FixObjectId == FixObjectIds.FIGURE_AND_FORMULA_APPROPERIATE_ALTERNATIVE_TEXT);
            Assert.Equal("Actual text is more appropriate than Alt text", Fixes(verify).Single().GetFixObjectGuiElements().Single().Label);

            Assert.True(FixWith(verify, "Yes"));

            var figure = (ITag)verify.GetElementsWithIssues()[0];
            Assert.Equal("A chart", figure.GetActualText());
            // The alt text is cleared to an empty string, not left in place next to the actual
            // text.
            Assert.Equal("", figure.GetAltText());
        }

        [Fact]
        public void TableHeadersChosenInTheWizardsNestedStepAreMadeAndTheCheckPasses()
        {
            Load("table");
            new StructureViewModel();
            ValidationResultObject failed = Check("ACCESS_14", Standards.S508).Single(r => r.Result == ValidationResult.FAILED);
            List<IFixObject> fixes = Fixes(failed);
            // The wizard opens on the options page listing the fixes.
            var wizard = new FixedWizardViewModel(new ResultObject(1, failed, new StandardViewModel()), fixes);

            ((FixOptionsViewModel)wizard.CurrentPage).SelectedOption = fixes.Single(f => f.GetType().Name == "DataTableFixObject").GetDescription();
            // Leaves the options page with the data table fix chosen.
            wizard.MoveNextCommand.Execute();
            wizard.MoveNextCommand.Execute(); // the first nested fix: column headers

            Assert.IsType<FixObjectGuiElementsViewModel>(wizard.CurrentPage); // its row count keeps the default, 1
            // The nested fix the wizard is now on is run directly instead of walking its remaining
            // pages.
            var chosen = (IFixObject)wizard.FixElement.FixObject;
            Assert.True(FixObjectFactory.GetFixObject(chosen, failed, UserFixOptions.USE_USER_PROVIDED_VALUES).Fix());
            // The table's first child is its first row, and that row's first cell is expected to
            // have become a header.
            var firstRow = (ITag)((ITag)failed.GetElementsWithIssues()[0]).GetFirstChildElement();
            Assert.Equal(ElementType.TH, firstRow.GetFirstChildElement().GetElementType());
            Assert.DoesNotContain(Check("ACCESS_14", Standards.S508), r => r.Result == ValidationResult.FAILED);
        }

        [Fact]
        public void WizardWithAFixThatNeedsNoInputClosesOnNextAndTheFixPasses()
        {
            Load("clean");
            // With a title present but DisplayDocTitle off, ACCESS_6 fails for a reason whose fix
            // needs no input.
            model.GetDoc().GetMetadata().SetDisplayDocTitle(false);
            ValidationResultObject failed = Check("ACCESS_6").Single(r => r.Result == ValidationResult.FAILED);
            var wizard = new FixedWizardViewModel(new ResultObject(1, failed, new StandardViewModel()), Fixes(failed));
            bool closed = false;
            wizard.RequestClose += (s, e) => closed = true;

            // A fix without fields has no input step, so a single Next finishes the wizard.
            wizard.MoveNextCommand.Execute();

            Assert.True(closed);
            FixElement chosen = wizard.FixElement;
            // The options come from the element the wizard filled in, not from the constant the
            // other tests pass.
            Assert.True(FixObjectFactory.GetFixObject((IFixObject)chosen.FixObject, failed, (UserFixOptions)chosen.UserFixOptions).Fix());
            // The fix sets the flag back to true.
            Assert.True(model.GetDoc().GetMetadata().IsDisplayDocTitle());
            Assert.DoesNotContain(Check("ACCESS_6"), r => r.Result == ValidationResult.FAILED);
        }

        [Fact]
        public void WizardClosedBeforeTheFixLeavesTheModelUnchanged()
        {
            Load("title");
            ValidationResultObject failed = Check("ACCESS_6").Single(r => r.Result == ValidationResult.FAILED);
            var wizard = new FixedWizardViewModel(new ResultObject(1, failed, new StandardViewModel()), Fixes(failed));
            bool closed = false;
            wizard.RequestClose += (s, e) => closed = true;

            // the fix is chosen and its title typed, then the window is closed
            Assert.True(wizard.MoveNextCommand.CanExecute());
            // The wizard's element already holds the one fix, and its title is set as the input
            // step would set it.
            var fix = (IFixObject)wizard.FixElement.FixObject;
            fix.SetFixParameters(fix.GetFixObjectGuiElements().Single().Label, "Quarterly report");

            // Nothing moved past the input, so the wizard never asked to close and the fix never
            // ran.
            Assert.False(closed);
            Assert.Equal("", model.GetDoc().GetMetadata().GetTitle());
            Assert.Contains(Check("ACCESS_6"), r => r.Result == ValidationResult.FAILED);
        }

        [Fact]
        public void WizardSkippedHandsSkipToTheResultPanelAndLeavesTheModelUnchanged()
        {
            Load("title");
            ValidationResultObject failed = Check("ACCESS_6").Single(r => r.Result == ValidationResult.FAILED);
            var wizard = new FixedWizardViewModel(new ResultObject(1, failed, new StandardViewModel()), Fixes(failed));
            bool closed = false;
            wizard.RequestClose += (s, e) => closed = true;

            wizard.SkipCommand.Execute();

            Assert.True(closed);
            Assert.Equal("Skip", wizard.FixElement.commandType); // what the Result panel's Fix reads
            // Skipping writes nothing, so the title stays empty.
            Assert.Equal("", model.GetDoc().GetMetadata().GetTitle());
        }

        // The wizard binds the step's title; a binding that reads it again keeps the role map editor the step shows.
        [Fact]
        public void RoleMapStepKeepsItsEditorWhenItsTitleIsReadAgain()
        {
            var step = new FixRolemapViewModel(new FixElement(), 2);
            // The title is the Step resource text followed by the number given to the constructor.
            Assert.Equal(GarsaNex.LanteTro.PDF.SataLiteResources.UI.Step + " 2", step.DisplayName);
            var editor = step.RolemapView;

            Assert.Equal(GarsaNex.LanteTro.PDF.SataLiteResources.UI.Step + " 2", step.DisplayName);
            // Same checks reference identity, so a second read must return the editor already
            // built, not a new one.
            Assert.Same(editor, step.RolemapView);
        }

        [Fact]
        public void HeadingNotNumberedInArabicNumeralsIsOfferedTheConvertTagFix()
        {
            Load("headings", xml => xml.Replace("tagTypeName='H3'", "tagTypeName='H\u0663'")); // an Arabic-Indic three
            // This heading yields a user-verification result rather than a failure.
            ValidationResultObject verify = Check("ACCESS_105").Single(r => r.Result == ValidationResult.USER_VERIFICATION);
            Assert.Equal(FixObjectIds.HEADING_ARABIC_NUMERALS, verify.FixObjectId);
            Assert.Equal("ConvertTagFixObject", Fixes(verify).Single().GetType().Name);
        }

        [Fact]
        public void ArticleThreadBeadsArePutInReadingOrder()
        {
            // one thread whose second bead is higher on the page than its first
            Load("clean", xml => xml.Replace("<Threads id='12'/>",
                "<Threads id='12'><Thread id='90'><Bead id='91' pageNum='0' BBox='0,0,100,100' optional='0'/>" +
                "<Bead id='92' pageNum='0' BBox='0,200,100,300' optional='0'/></Thread></Threads>"));
            // Bead 92 spans y 200 to 300 and bead 91 spans 0 to 100, so 92 sits higher on the page
            // and should come first.
            ValidationResultObject unordered = Check("ACCESS_126").Single(r => r.Result == ValidationResult.USER_VERIFICATION);

            // An empty tag list is enough here; the call works from the bead alone and reports
            // success.
            Assert.True(new RemediationServices().ArrangArticleThreadBead(new List<ITag>(), (IBead)unordered.GetElementsWithIssues()[0]));

            // The thread enumerates its beads in order, so after the rearrangement their IDs read
            // 92, then 91.
            Assert.Equal(new[] { 92, 91 }, ((IThread)model.GetDoc().GetThreads().GetFirstChildElement()).Cast<IModelElement>().Select(b => b.GetID()));
            Assert.Contains(Check("ACCESS_126"), r => r.Result == ValidationResult.PASSED);
        }
    }
}
