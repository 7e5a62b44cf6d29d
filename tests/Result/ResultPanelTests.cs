using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Result.Result;
using Tests.Validation;
using Validation;
using Xunit;
using Resources = Validation.Properties.Resources;

namespace Tests.Result
{
    // The Result panel with no window, on a model loaded from XML. The standards tree and its
    // selection are the panel's own code. Running the selection (StandardsViewModel.Validator sets
    // the WPF wait cursor) and listing the results (ResultViewModel builds WPF grid columns and
    // runs on the WPF dispatcher) need WPF, so the test does with the selected checks what
    // ResultViewModel.OnValidate does: ValidationManager.ValidateModel, then one ResultObject each.
    [Collection("validation")]
    public class ResultPanelTests : IDisposable
    {
        readonly ValidationFolder folder;
        public ResultPanelTests(ValidationFolder folder) { this.folder = folder; }

        public void Dispose() => TestDocument.Close();

        // A panel's finalizer clears the command that all panels share (one panel lives as long as
        // the program), so the panels the tests make are kept alive.
        static readonly List<StandardsViewModel> panels = new List<StandardsViewModel>();
        static StandardsViewModel NewPanel() { var panel = new StandardsViewModel(); panels.Add(panel); return panel; }

        static IEnumerable<IStandardViewModel> Tests(IStandardViewModel node) =>
            node.Profile != null ? new[] { node } : node.Children.SelectMany(Tests);

        // The checks the standards tree offers below the named standard, in both branches.
        static List<IStandardViewModel> Checks(StandardsViewModel panel, string standard) =>
            panel.GetStandards.Single().Children.SelectMany(c => c.Children).Where(s => s.Name == standard).SelectMany(Tests).ToList();

        [Fact]
        public void PdfUaLinkAnnotationCheckIsReachedFromTheStandardsTree()
        {
            IModel model = ValidationModel.Load("link", folder.Path + "result-link.xml");
            TestDocument.Open(model.GetDoc());

            IValidator links = Checks(NewPanel(), Resources.PDF_UA_1).Select(c => c.Validator).Single(v => v.GetType().Name == "PDFUALinkAnnotationsStructural");
            Assert.Contains(folder.Manager.ValidateModel(model, new List<IValidator> { links }, null), r => r.Result == ValidationResult.FAILED);
        }

        // ResultViewModel.DocumentCompliantFlag (which Mono cannot load: the view model builds WPF
        // grid columns) marks a standard compliant when each of its rows reads Passed or Not
        // Applicable (or Warning, by a setting) and every validator of the standard gave a row.
        [Fact]
        public void EveryPdfUaValidatorGivesARowAndNotApplicableRowsReadAsTheComplianceRuleExpects()
        {
            IModel model = ValidationModel.Load("clean", folder.Path + "result-clean.xml");
            TestDocument.Open(model.GetDoc());

            List<IStandardViewModel> checks = Checks(NewPanel(), Resources.PDF_UA_1);
            List<IValidator> validators = checks.GroupBy(c => c.Validator.sID).Select(g => g.First().Validator).ToList();
            int counter = 0;
            List<ResultObject> rows = folder.Manager.ValidateModel(model, validators, DocumentFactory.TheEventAggregator)
                .SelectMany(r => checks.Where(c => c.Validator.sID == r.ValidatorId).Select(c => new ResultObject(++counter, r, c))).ToList();

            Assert.Equal(folder.Manager.GetValidatorsForStandard(Standards.PDF_UA_1).Count, rows.GroupBy(r => r.ValidateResult.ValidatorId).Count());
            List<ResultObject> notApplicable = rows.Where(r => r.ValidateResult.Result == ValidationResult.NOT_APPLICABLE).ToList();
            Assert.NotEmpty(notApplicable);
            Assert.All(notApplicable, r => Assert.Equal("Not Applicable", r.ValidationResultString));
        }

        [Fact]
        public void ValidatingAgainstPdfUaListsTheMissingTitleAsFailed()
        {
            IModel model = ValidationModel.Load("title", folder.Path + "result-title.xml");
            TestDocument.Open(model.GetDoc()); // as DisplayDoc gives DocumentFactory the document; that hand-over needs the host

            var panel = NewPanel();
            IStandardViewModel root = panel.GetStandards.Single();
            Assert.Equal(new[] { Resources.STRUCTURAL, Resources.ACCESSIBILITY }, root.Children.Select(c => c.Name));
            IStandardViewModel pdfua = root.Children.SelectMany(c => c.Children).Single(s => s.Name == Resources.PDF_UA_1);
            pdfua.IsSelected = true;
            Assert.True(panel.FullValidatorCommand.CanExecute());

            List<IStandardViewModel> checks = root.MultipleSelectionService.SelectedItems.SelectMany(Tests).ToList();
            List<IValidator> validators = checks.GroupBy(c => c.Validator.sID).Select(g => g.First().Validator).ToList();
            List<ValidationResultObject> results = folder.Manager.ValidateModel(model, validators, DocumentFactory.TheEventAggregator);
            int counter = 0;
            List<ResultObject> failed = results.SelectMany(r => checks.Where(c => c.Validator.sID == r.ValidatorId).Select(c => new ResultObject(++counter, r, c)))
                .Where(o => o.ValidateResult.Result == ValidationResult.FAILED).ToList();

            ResultObject title = failed.Single(f => f.ValidateResult.ValidatorId == "ACCESS_6");
            Assert.Equal(Resources.PDF_UA_1, title.StandardName);
            Assert.False(string.IsNullOrEmpty(title.CheckpointName));
        }
    }
}
