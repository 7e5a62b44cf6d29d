using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.Result;
using GarsaNex.LanteTro.PDF.Result.Result;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using Tests.Validation;
using Validation;
using Xunit;
using Resources = Validation.Properties.Resources;

namespace Tests.Result
{
    // The Result panel with no window, on a model loaded from XML. The standards tree and its
    // selection are the panel's own code. Running the selection (ResultViewModel.OnValidate waits on
    // the WPF application's dispatcher, which the inert WPF lacks) needs WPF, so Rows does with the
    // selected checks what OnValidate does: ValidationManager.ValidateModel, then one ResultObject each.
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

        List<ResultObject> Rows(IModel model, List<IStandardViewModel> checks)
        {
            List<IValidator> validators = checks.GroupBy(c => c.Validator.sID).Select(g => g.First().Validator).ToList();
            int counter = 0;
            return folder.Manager.ValidateModel(model, validators, DocumentFactory.TheEventAggregator)
                .SelectMany(r => checks.Where(c => c.Validator.sID == r.ValidatorId).Select(c => new ResultObject(++counter, r, c))).ToList();
        }

        // Printing a report marks a standard compliant when each of its validators gave a row and every
        // row reads Passed or Not Applicable. Print's save dialog needs a window, so the test calls what
        // Print calls after it; the Status menu's choice is set on the rows as ChangeStatus sets it
        // (it then reselects the row in the grid, which needs WPF).
        [Fact]
        public void PrintingMarksPdfUaCompliantOnlyWhenEveryCheckPassesOrIsNotApplicable()
        {
            IModel model = ValidationModel.Load("clean", folder.Path + "compliant.xml");
            PDFDocument document = TestDocument.Open(model.GetDoc());
            // the user keeps the columns whose cells need no style (the inert WPF's CellStyle stays null)
            AppConfig.SetUserSettings("ColumnNames", "Result No.,Checkpoint,Test,Standard Name,Results");
            var result = new ResultViewModel();
            Assert.NotEmpty(result.Filters); // read as the view's filter list reads them
            Rows(model, Checks(NewPanel(), Resources.PDF_UA_1)).ForEach(result.GetResult.Add);
            Action print = () => typeof(ResultViewModel).GetMethod("DocumentCompliantFlag", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(result, null);

            List<ResultObject> notApplicable = result.GetResult.Where(r => r.ValidateResult.Result == ValidationResult.NOT_APPLICABLE).ToList();
            Assert.NotEmpty(notApplicable);
            ResultObject failed = result.GetResult.First(r => r.ValidateResult.Result == ValidationResult.FAILED);

            // the user marks every other row passed, leaving one failed check
            result.GetResult.Except(notApplicable).Where(r => r != failed).ToList().ForEach(r => r.ValidateResult.Result = ValidationResult.PASSED);
            print();
            Assert.False(document.MetaData.PdfUACompliant);

            failed.ValidateResult.Result = ValidationResult.PASSED;
            print();
            Assert.True(document.MetaData.PdfUACompliant);
        }

        // The view's status filter box sets SelectedFilters to the statuses ticked in it. The rows are
        // put in the panel's full list as OnValidate's continuation puts them (it runs on the WPF
        // application's dispatcher).
        [Fact]
        public void StatusFilterBoxShowsOnlyTheRowsOfTheTickedStatus()
        {
            IModel model = ValidationModel.Load("clean", folder.Path + "result-filter.xml");
            TestDocument.Open(model.GetDoc());
            AppConfig.SetUserSettings("ColumnNames", "Result No.,Checkpoint,Test,Standard Name,Results"); // columns with no cell style, as above
            var result = new ResultViewModel();
            var all = (List<ResultObject>)typeof(ResultViewModel).GetField("_resultObjectslst", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(result);
            all.AddRange(Rows(model, Checks(NewPanel(), Resources.PDF_UA_1)));

            result.SelectedFilters = result.Filters.Where(f => f.Key == "Failed").ToDictionary(f => f.Key, f => f.Value);
            Assert.Equal(all.Where(r => r.ValidateResult.Result == ValidationResult.FAILED), result.GetResult);
            Assert.NotEmpty(result.GetResult);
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

            List<ResultObject> rows = Rows(model, root.MultipleSelectionService.SelectedItems.SelectMany(Tests).ToList());

            ResultObject title = rows.Single(r => r.ValidateResult.ValidatorId == "ACCESS_6" && r.ValidateResult.Result == ValidationResult.FAILED);
            Assert.Equal(Resources.PDF_UA_1, title.StandardName);
            Assert.False(string.IsNullOrEmpty(title.CheckpointName));
        }

        // An older panel collected while a newer one lives leaves the command that the newer one made.
        [Fact]
        public void SelectingAStandardAfterAnOlderPanelIsCollectedKeepsTheSharedCommand()
        {
            IModel model = ValidationModel.Load("title", folder.Path + "result-title.xml");
            TestDocument.Open(model.GetDoc());
            var older = new StandardsViewModel();
            var panel = NewPanel();
            typeof(StandardsViewModel).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(older, null);
            GC.SuppressFinalize(older);

            panel.GetStandards.Single().Children.SelectMany(c => c.Children).Single(s => s.Name == Resources.PDF_UA_1).IsSelected = true;

            Assert.True(StandardsViewModel.ExpandandCollapsedCommand.CanExecute(true));
        }
    }
}
