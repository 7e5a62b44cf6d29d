/*
 * The view model behind a validation results grid. It receives a validation request through the
 * event aggregator and runs each distinct validator over the open document's model on a background
 * task, behind a cancellable progress dialog. Each raw result becomes one ResultObject per
 * matching checkpoint in the master list _resultObjectslst. FilterResults rebuilds the bound
 * GetResult collection from that list according to SelectedFilters, and every change to GetResult
 * re-evaluates the print, clear and status commands. The selection drives element highlighting and
 * enables Fix and Revalidate. Fix runs a guided wizard inside one undo batch and then revalidates
 * with the stored checkpoints, while status edits, HTML report output with compliance flags, and
 * persisted grid column choices complete the class.
 */
using MonitoredUndo;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel.Composition;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Threading;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.ViewModel;
using CyviDor.Model;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.FixedWizard;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.InteractionRequests;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.ProgressBar;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using Remediation;
using Validation;
using ValidationResult = Validation.ValidationResult;

namespace GarsaNex.LanteTro.PDF.Result
{
    /// <summary>
    /// MEF exports this with a NonShared policy, so each import gets its own instance, and each
    /// instance subscribes to the shared event aggregator in its constructor.
    /// </summary>
    [Export(typeof(ResultViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class ResultViewModel : NotificationObject
    {
        /// <summary>
        /// These hold the number of validators registered for each standard, read once in the
        /// constructor and left at zero when no ValidationManager instance exists.
        /// DocumentCompliantFlag compares them with the number of distinct validators that actually
        /// produced rows.
        /// </summary>
        private readonly int PDF_UA_1;
        private readonly int WCAG2_0;
        private readonly int OBNERIA_2018;
        private readonly int WCAG2_1;

        private readonly int WCAG2_2;
        /// <summary>
        /// The unfiltered results of the last validation run. GetResult is only ever a filtered,
        /// sorted copy of this list, so edits and fixes look here to find every result.
        /// </summary>
        private List<ResultObject> _resultObjectslst;
        /// <summary>
        /// The checkpoint list from the last completed validation. Revalidate reuses it, and it
        /// stays null until a run's continuation has finished.
        /// </summary>
        private List<IStandardViewModel> _standards = null;
        private Dictionary<string, object> statuslst;

        /// <summary>
        /// Item2 of the validation tuple, passed straight to ValidateModel. Revalidate always sets
        /// it to false.
        /// </summary>
        private bool _fullValidator;
        /// <summary>
        /// The collection the grid binds to. Only FilterResults and ClearResult change it, and each
        /// add or clear raises OnResultCollectionChanged.
        /// </summary>
        public ObservableCollection<ResultObject> GetResult { get; private set; }

        private DelegateCommand _openStatusCommand;
        private DelegateCommand _columnOptionsCommand;
        private DelegateCommand<string> _changeStatusCommand;
        /// <summary>
        /// The number of selectable statuses, meaning every description except "Not Tested". The
        /// Filters getter sets it, and DocumentCompliantFlag uses it to tell a partial filter from
        /// a full one.
        /// </summary>
        private int _filtersCount;
        /// <summary>
        /// Keys are status descriptions and values are the matching ValidationResult values. The
        /// only other form is a single "All" key with an empty-string value, meaning no filtering.
        /// </summary>
        private Dictionary<string, object> _selectedFilters;

        public List<string> StatusLst
        {
            get
            {
                // The dictionary is rebuilt on every read, keyed by description, so two enum
                // values with the same description would collapse into the later one. Only the key
                // list is returned.
                if (statuslst == null)
                    statuslst = new Dictionary<string, object>();
                statuslst.Clear();
                Enum.GetValues(typeof(ValidationResult)).Cast<ValidationResult>().ToList()
                    .ForEach(num => { statuslst[num.GetDescription()] = num; });
                // "Not Tested" is removed so it can never be offered as a choice.
                statuslst.Remove("Not Tested");
                return statuslst.Keys.ToList();
            }
        }

        public InteractionRequest<StatusWindowAction> StatusWindowRequest { get; private set; }
        public InteractionRequest<ColumnOptionsPanel> ColumnOptionsRequest { get; private set; }

        public InteractionRequest<ProgressDialogViewModel> ProgressDialogRequest { get; private set; }

        #region Construtor

        [ImportingConstructor]
        public ResultViewModel()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ResultViewModel", "Begin");

            // The constructor depends on the static aggregator being set before composition.
            // Without it, construction fails instead of leaving the instance half-subscribed.
            if (DocumentFactory.TheEventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            // Passing false lets Prism hold only a weak reference to this subscriber. The payload
            // is the checkpoint list plus the flag that ends up in _fullValidator.
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Tuple<List<IStandardViewModel>, bool>>>().Subscribe(OnValidate, false);
            GetResult = new ObservableCollection<ResultObject>();
            _resultObjectslst = new List<ResultObject>();
            PrintCommand = new DelegateCommand(Print, CanPrint);

            SelectionChangedCommand = new DelegateCommand<IList>(SelectedResultObjects);

            FixCommand = new DelegateCommand(Fix, CanFixRevalidate);

            RevalidateCommand = new DelegateCommand(Revalidate, CanFixRevalidate);

            HelpCommand = new DelegateCommand(Help, () => true);

            ClearResultCommand = new DelegateCommand(ClearResult, CanClearResult);
            StatusWindowRequest = new InteractionRequest<StatusWindowAction>();
            ColumnOptionsRequest = new InteractionRequest<ColumnOptionsPanel>();
            ProgressDialogRequest = new InteractionRequest<ProgressDialogViewModel>();
            // ColumnNames is a comma-separated list. On first use the full default list is stored,
            // so later reads always find a value.
            string columnsVisible = AppConfig.GetUserSettings("ColumnNames");
            if (string.IsNullOrWhiteSpace(columnsVisible))
            {
                AppConfig.SetUserSettings("ColumnNames", string.Join(",", GetColumnList()));
                // GetDataGridColumns clears the collection currently held in ColumnCollection,
                // which here is the empty one created with the field.
                ColumnCollection = GetDataGridColumns(GetColumnList());
            }
            else
            {
                // The stored names are matched by substring in GetDataGridColumns, so the split
                // pieces only need to contain a column header.
                List<string> names = columnsVisible.Split(',').ToList();
                ColumnCollection = GetDataGridColumns(names);
            }

            // All five counts are taken here, before any validation runs, and never change
            // afterwards.
            ValidationManager validationManager = ValidationManager.GetInstance(null);
            if (validationManager != null)
            {
                OBNERIA_2018 = validationManager.GetValidatorsForStandard(Standards.OBNERIA_2018).Count();
                PDF_UA_1 = validationManager.GetValidatorsForStandard(Standards.PDF_UA_1).Count();
                WCAG2_0 = validationManager.GetValidatorsForStandard(Standards.WCAG2_0).Count();
                WCAG2_1 = validationManager.GetValidatorsForStandard(Standards.WCAG2_1).Count();
                WCAG2_2 = validationManager.GetValidatorsForStandard(Standards.WCAG2_2).Count();
            }

            // The handler is attached after GetResult exists. From then on every add or clear
            // publishes the empty or non-empty state and refreshes command availability.
            GetResult.CollectionChanged += OnResultCollectionChanged;

            DocumentFactory.TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>()
                .Subscribe(FocusOnTextControl, false);
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ResultViewModel", "Finish");
        }

        #endregion Construtor

        /// <summary>
        /// Assigning this property persists the keys joined by ';' under UserReportFilter and
        /// refilters the grid immediately. The value must not be null, because its Keys are read
        /// before anything else.
        /// </summary>
        public Dictionary<string, object> SelectedFilters
        {
            get { return _selectedFilters; }
            set
            {
                _selectedFilters = value;
                string filter = string.Join(";", value.Keys);
                AppConfig.SetUserSettings("UserReportFilter", filter);
                FilterResults();
                RaisePropertyChanged(() => SelectedFilters);
            }
        }

        /// <summary>
        /// Reading this getter has side effects: it assigns SelectedFilters, which persists the
        /// filter and refilters, and it sets _filtersCount. With KeepReportFilter "True" and a
        /// stored "Failed;Warning", only those two entries stay selected. With none or all of them
        /// matching, the selection becomes "All".
        /// </summary>
        public Dictionary<string, object> Filters
        {
            get
            {
                string filter = string.Empty;
                bool keepfilter;
                // A missing or unparsable setting leaves keepfilter false, so the saved filter is
                // ignored and everything counts as selected.
                bool.TryParse(AppConfig.GetUserSettings("KeepReportFilter"), out keepfilter);
                if (keepfilter)
                {
                    filter = AppConfig.GetUserSettings("UserReportFilter");
                }
                Dictionary<string, object> lst = new Dictionary<string, object>();
                List<ValidationResult> vrLst =
                    Enum.GetValues(typeof(ValidationResult)).Cast<ValidationResult>().ToList();

                foreach (ValidationResult vr in vrLst)
                {
                    string description = vr.GetDescription();
                    lst[description] = vr;
                }

                lst.Remove("Not Tested");

                Dictionary<string, object> selectedValue = lst.ToDictionary(kv => kv.Key, kv => kv.Value);

                if (!string.IsNullOrWhiteSpace(filter))
                {
                    // The match is a substring test against the whole stored string. A status is
                    // kept if its description appears anywhere in it, separators included or not.
                    selectedValue = selectedValue.Where(kv => filter.Contains(kv.Key)).ToDictionary(kv => kv.Key, kv => kv.Value);
                }
                // An empty match and a full match both collapse to the single "All" entry, which
                // FilterResults treats as showing everything.
                if (selectedValue.Count == 0 || selectedValue.Count == lst.Count)
                {
                    selectedValue.Clear();
                    selectedValue["All"] = string.Empty;
                }
                // Because of this assignment, each read of Filters writes the user setting again
                // and rebuilds GetResult.
                SelectedFilters = selectedValue;
                _filtersCount = lst.Count;
                return lst;
            }
        }

        /// <summary>
        /// True after any non-empty selection. SelectedResultObjects raises the change, because an
        /// empty selection leaves _selectedItems as it was.
        /// </summary>
        public bool IsButtonEnabled
        {
            get { return _selectedItems != null && _selectedItems.Count > 0; }
        }

        /// <summary>
        /// These flags are plain auto-properties with no change notification. ColumnOptions only
        /// resets them to false.
        /// </summary>
        public bool CheckpointVisability { get; set; }

        public bool TestNameVisability { get; set; }

        public bool ResultVisability { get; set; }

        public bool DescriptionVisability { get; set; }

        public bool CommentVisability { get; set; }

        /// <summary>
        /// Item1 is the checkpoint list and Item2 is the flag stored in _fullValidator. With no
        /// open document the method returns at once, leaving the current results in place.
        /// Otherwise it publishes "ResultRegion" to activate that region before the work starts.
        /// </summary>
        private void OnValidate(Tuple<List<IStandardViewModel>, bool> standards)
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "OnValidate", "Begin");
            List<IValidator> validators = null;
            ValidationManager validationManager = null;
            try
            {
                if (DocumentFactory.GetDocument() == null)
                {
                    ActionLogger.GetInstance.Log("Result", "ResultViewModel", "OnValidate", "Finish");
                    return;
                }

                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<object>>()
                    .Publish("ResultRegion");

                _fullValidator = standards.Item2;
                validationManager = ValidationManager.GetInstance(null);
                //Collect Validators based on Standard
                validators = standards.Item1.GroupBy(a => a.Validator.sID).Select(g => g.First().Validator).ToList();
                // Without a structure tree nothing runs, no dialog is shown, and the previous
                // results stay visible.
                if (DocumentFactory.GetDocument().Structure != null)
                {
                    StructureRoot structure = DocumentFactory.GetDocument().Structure;
                    List<ValidationResultObject> results = new List<ValidationResultObject>();
                    //Create Progress
                    CancellationTokenSource tokenSource = new CancellationTokenSource();
                    CancellationToken token = tokenSource.Token;
                    ProgressDialogViewModel modal = new ProgressDialogViewModel(DocumentFactory.TheEventAggregator)
                    {
                        Title = UI.VALIDATE,
                        ProgressMax = validators.Count,
                        ProgressMessage = UI.VALIDATE,
                        TokenSource = tokenSource
                    };

                    // The dialog receives the token source, so cancelling it signals the same
                    // token the background task and ValidateModel observe.
                    ProgressDialogRequest.Raise(modal);
                    //Invoke the validation
                    Dispatcher disp = System.Windows.Application.Current.Dispatcher;
                    // StartNew is given the token. If cancellation comes before the task starts,
                    // the body never runs, but the continuation still fires because its options
                    // are None. In that case `results` is still the empty list, so the grid is
                    // emptied.
                    Task task1 = Task.Factory.StartNew(() =>
                    {
                        // The busy flag covers only the validation call, and the finally clears it
                        // even when ValidateModel throws.
                        DocumentFactory.GetDocument().IsBussy = true;
                        try
                        {
                            // The call replaces the captured `results` variable. The continuation
                            // reads it only after this task has finished, so it sees the new list.
                            results = validationManager.ValidateModel(structure.ModelElement.GetModel(),
                                validators, DocumentFactory.TheEventAggregator, disp, token,
                                _fullValidator);
                        }
                        finally
                        {
                            DocumentFactory.GetDocument().IsBussy = false;
                        }
                    }, token);

                    // The running number becomes ResultNo. It starts at 1 and grows by one for
                    // each result-and-checkpoint pair, including pairs later dropped for a blank
                    // StandardName, so gaps can appear in the numbering.
                    int counter = 0;
                    task1.ContinueWith(t =>
                    {
                        // The rebuild is marshalled to the UI dispatcher because GetResult is
                        // bound to the grid and raises collection events.
                        disp.Invoke(() =>
                        {
                            //Empty the List whenever the validation happens
                            _resultObjectslst.Clear();
                            // Each validator's action cache is reset after every run, including a
                            // cancelled or faulted one.
                            validators.ForEach(v => v.ActionUtilitiesObj.ResetCache());
                            results.ForEach(r =>
                            {
                                // Each raw result is fanned out to every checkpoint sharing its
                                // validator. A result whose validator backs two checkpoints
                                // therefore yields two rows, numbered consecutively.
                                List<IStandardViewModel> checkpoints =
                                    standards.Item1.Where(s => s.Validator.sID == r.ValidatorId).ToList();
                                checkpoints.ForEach(result =>
                                {
                                    ResultObject obj = new ResultObject(++counter, r, result);
                                    //Populate the List
                                    if(!string.IsNullOrWhiteSpace(obj.StandardName))
                                        _resultObjectslst.Add(obj);                               
                                });
                            });

                            FilterResults();                            
                            // The checkpoints are stored only here, after a completed run, so
                            // Revalidate repeats the last validation that actually reached this
                            // point.
                            _standards = standards.Item1;
                        });
                    }, TaskContinuationOptions.None);
                }
            }
            catch (Exception ex)
            {
                // Only failures in the synchronous setup land here. Exceptions inside the
                // background task do not reach this handler.
                if (validators != null)
                {
                    validators.ForEach(v => v.ActionUtilitiesObj.ResetCache());
                    validators.Clear();
                }

                validationManager = null;
                validators = null;

                LogManager.WriteMessage(ex, true);
            }
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "OnValidate", "Finish");
        }

        /// <summary>
        /// This runs for every single add and clear, so during FilterResults it fires once per row.
        /// The last call leaves the empty-results event and the three commands in the correct final
        /// state.
        /// </summary>
        private void OnResultCollectionChanged(object obj, NotifyCollectionChangedEventArgs args)
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "OnResultCollectionChanged", "Begin");

            if (GetResult.Count > 0)
                DocumentFactory.TheEventAggregator.GetEvent<EmptyStandardResultsPresentationEvent>().Publish(false);
            else
                DocumentFactory.TheEventAggregator.GetEvent<EmptyStandardResultsPresentationEvent>().Publish(true);
            PrintCommand.RaiseCanExecuteChanged();
            ClearResultCommand.RaiseCanExecuteChanged();
            StatusCommand.RaiseCanExecuteChanged();

            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "OnResultCollectionChanged", "Finish");
        }

        

        /// <summary>
        /// Only the "ResultRegion" name moves focus. Other region names are ignored.
        /// </summary>
        public void FocusOnTextControl(string regionName)
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "FocusOnTextControl", "Begin");
            if (regionName == "ResultRegion")
                ResultView.GetInstance.FocusOnControl();
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "FocusOnTextControl", "Finish");
        }

        /// <summary>
        /// The grid is always cleared first. A null or empty SelectedFilters leaves it empty. With
        /// specific filters, rows are added one status group at a time in the dictionary's order,
        /// each group sorted by StandardName, so "Failed" rows come before "Warning" rows only if
        /// that key was added first.
        /// </summary>
        private void FilterResults()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "FilterResults", "Begin");
            GetResult.Clear();
            if (SelectedFilters != null && SelectedFilters.Count > 0)
            {
                if (!SelectedFilters.Keys.Contains("All"))
                {
                    // Every value must be a ValidationResult. The "All" entry, whose value is a
                    // string, is handled by the else branch and never reaches this cast.
                    foreach (ValidationResult result in SelectedFilters.Values)
                    {
                        _resultObjectslst.Where(r => r.ValidateResult.Result == result)
                            .OrderBy(r => r.StandardName)
                            .ToList()
                            .ForEach(o => GetResult.Add(o));
                    }
                }
                else
                {
                    _resultObjectslst.OrderBy(r => r.StandardName).ToList().ForEach(o => GetResult.Add(o));
                }
            }

            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "FilterResults", "Finish");
        }

        /// <summary>
        /// This walks up from the element until it reaches a Document or Tags element, which is
        /// included, or runs out of parents. The list comes back root first: element E under P
        /// under Tags T gives T, P, E.
        /// </summary>
        private List<IModelElement> ParentsListOfModelElement(IModelElement element)
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ParentsListOfModelElement", "Begin");
            List<IModelElement> parentList = new List<IModelElement>();

            while (element != null && element.GetElementType() != ElementType.Document && element.GetElementType() != ElementType.Tags)
            {
                parentList.Add(element);
                element = element.GetParent();
            }

            if (element != null)
                parentList.Add(element);

            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ParentsListOfModelElement", "Finish");
            return  parentList.AsEnumerable().Reverse().ToList();
        }

        #region Clear Result

        public DelegateCommand ClearResultCommand { get; private set; }

        /// <summary>
        /// The verification status each result had set on its elements is reset to null for that
        /// result's validator, and then both the filtered and the master lists are emptied.
        /// _standards is kept, so Revalidate can still run.
        /// </summary>
        private void ClearResult()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ClearResult", "Begin");
            if (_resultObjectslst != null && _resultObjectslst.Count > 0)
            {
                _resultObjectslst.ForEach(result =>
                {
                    result.ValidateResult.GetElementsWithIssues()
                        .ForEach(ele => ele.SetVerificationStatus(result.ValidateResult.ValidatorId, null));
                });
            }
            GetResult.Clear();
            _resultObjectslst.Clear();
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ClearResult", "Finish");
            
        }

        /// <summary>
        /// Clearing is allowed only while the grid shows at least one row.
        /// OnResultCollectionChanged re-evaluates this condition.
        /// </summary>
        private bool CanClearResult()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "CanClearResult", "Begin");
            bool resultCount = GetResult != null && GetResult.Count > 0;
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "CanClearResult", "Finish");
            return resultCount;
        }

        /// <summary>
        /// Resets all five compliance flags on the document metadata to false.
        /// </summary>
        private void ClearDocumentCompliantFlag()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ClearDocumentCompliantFlag", "Begin");
            DocumentFactory.GetDocument().MetaData.WCAG2Compliant = false;
            DocumentFactory.GetDocument().MetaData.PdfUACompliant = false;
            DocumentFactory.GetDocument().MetaData.OBNERIA2018Compliant = false;
            DocumentFactory.GetDocument().MetaData.WCAG2_1Compliant = false;
            DocumentFactory.GetDocument().MetaData.WCAG2_2Compliant = false;
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ClearDocumentCompliantFlag", "Finish");
        }

        /// <summary>
        /// StandardCompliant must hold "True" or "False", because bool.Parse throws otherwise. When
        /// it is true, Warning rows also count as compliant. Only the rows in GetResult, grouped by
        /// standard name, are considered.
        /// </summary>
        private void DocumentCompliantFlag()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "DocumentCompliantFlag", "Begin");

            bool isStandardCompliant = bool.Parse(AppConfig.GetUserSettings("StandardCompliant"));
            PDFDocument document = DocumentFactory.GetDocument();

            foreach (var item in GetResult.GroupBy(r => r.StandardName))
            {
                // A group counts as compliant only when every row is Passed, Not Applicable, or,
                // if the setting allows it, Warning.
                bool isCompliant = item.All(r => r.ValidationResultString != "Failed" &&
                    (r.ValidationResultString == "Passed" || r.ValidationResultString == "Not Applicable" ||
                            (isStandardCompliant && r.ValidationResultString == "Warning")));
                // With a partial filter active, hidden rows could still fail, so a group that
                // looks compliant is skipped and its flag is left untouched. A non-compliant group
                // still writes false.
                if (isCompliant && (!SelectedFilters.Keys.Contains("All") && SelectedFilters.Count != _filtersCount))
                    continue;
                // A standard is marked compliant only if its visible rows cover as many distinct
                // validators as are registered for it. For example, 38 passing validators out of
                // 40 registered still yields false.
                int numOfAppliedTests = item.GroupBy(r => r.ValidateResult.ValidatorId).Count();
                string standardName = item.Key;
                if (standardName == Validation.Properties.Resources.WCAG2_0)
                    document.MetaData.WCAG2Compliant = isCompliant && WCAG2_0 == numOfAppliedTests;
                else if (standardName == Validation.Properties.Resources.PDF_UA_1)
                    document.MetaData.PdfUACompliant = isCompliant && PDF_UA_1 == numOfAppliedTests;
                else if (standardName == Validation.Properties.Resources.OBNERIA_2018)
                    document.MetaData.OBNERIA2018Compliant = isCompliant && OBNERIA_2018 == numOfAppliedTests;
                else if (standardName == Validation.Properties.Resources.WCAG2_1)
                    UpdateWCAG2_1Compliance(document, isCompliant, numOfAppliedTests);
                else if (standardName == Validation.Properties.WCAG22_Resources.WCAG2_2)
                    document.MetaData.WCAG2_2Compliant = isCompliant && WCAG2_2 == numOfAppliedTests;
            }

            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "DocumentCompliantFlag", "Finish");
        }

        // WCAG2.1 numbers are currently including WCAG2.0 results
        private void UpdateWCAG2_1Compliance(PDFDocument document, bool isCompliant, int numOfAppliedTests)
        {
            // Both the WCAG 2.0 and 2.1 flags get the 2.1 outcome. Since groups come in order of
            // first appearance in GetResult, this can overwrite a WCAG2Compliant value set earlier
            // in the same loop.
            bool isWCAG2_1Compliant = isCompliant && WCAG2_1 == numOfAppliedTests;
            document.MetaData.WCAG2Compliant = document.MetaData.WCAG2_1Compliant = isWCAG2_1Compliant;
        }

        #endregion Clear Result

        #region Print, Fix, Revalidate, Help With Additional Properties

        #region Print

        public DelegateCommand PrintCommand { get; private set; }

        /// <summary>
        /// The report is built from the rows currently in GetResult, so an active filter limits
        /// what it contains. If the save dialog is cancelled, nothing is written and the compliance
        /// flags are left alone.
        /// </summary>
        private void Print()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Print", "Begin");
            if (GetResult != null && GetResult.Count > 0)
            {
                ValidationManager validationManager = ValidationManager.GetInstance(null);

                var resultObjs = GetResult.Select(r => r.ValidateResult);

                ReportGeneratorFactory factory = new ReportGeneratorFactory(
                    DocumentFactory.GetDocument().ModelDocument.GetModel(), validationManager,
                    resultObjs.ToList());

                System.Windows.Forms.SaveFileDialog saveDialog = new System.Windows.Forms.SaveFileDialog();

                string fileName = string.Empty;
                var pdfDocument = DocumentFactory.GetDocument();
                if (pdfDocument != null && pdfDocument.ModelDocument != null)
                {
                    IModel theModel = pdfDocument.ModelDocument.GetModel();
                    if (theModel != null)
                        fileName = theModel.GetAcrobatFilePath();
                }

                FileInfo fInfo = new FileInfo(fileName);

                // The extension is cut off and ".html" appended, so "C:\docs\report.pdf" suggests
                // "report.html" in the folder "C:\docs".
                string suggestedName = fInfo.Name.Remove(fInfo.Name.Length - fInfo.Extension.Length) + ".html";
                // The fallback name is used only when the stripped name comes out blank.
                saveDialog.FileName = string.IsNullOrWhiteSpace(suggestedName) ? "Results.html" : suggestedName;
                saveDialog.Filter = "html files|*.html";
                saveDialog.InitialDirectory = fInfo.DirectoryName;
                System.Windows.Forms.DialogResult result = saveDialog.ShowDialog();

                string reportFileName = string.Empty;

                if (result == System.Windows.Forms.DialogResult.OK)
                    reportFileName = saveDialog.FileName;

                if (string.IsNullOrWhiteSpace(reportFileName))
                {
                    ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Print", "Finish");
                    return;
                }

                // The busy state is set right before the report generation, which runs
                // synchronously on this thread.
                UiServices.SetBusyState();

                factory.getReportGenerator().GenerateReport(reportFileName);

                // The compliance flags are recomputed from the same visible rows after the report
                // file has been generated.
                DocumentCompliantFlag();
            }
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Print", "Finish");
        }

        private bool CanPrint()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "CanPrint", "Begin");
            bool resultCount = GetResult != null && GetResult.Count > 0;
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "CanPrint", "Finish");
            return resultCount;
        }

        #endregion Print

        #region Fix

        public DelegateCommand FixCommand { get; private set; }

        /// <summary>
        /// This list is non-null only while a Fix batch is running. ChangeOccured ignores events
        /// outside that window.
        /// </summary>
        private List<IStructureViewModel> affectedElements;
        /// <summary>
        /// Adds each changed element that is not already in the list, so the later republish
        /// carries every element just once.
        /// </summary>
        private void ChangeOccured(IList<IStructureViewModel> changedElements)
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ChangeOccured", "Begin");
            if (affectedElements != null)
            {
                changedElements.ToList().ForEach(e => {
                    if (!affectedElements.Contains(e))
                        affectedElements.Add(e);
                });
            }
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ChangeOccured", "Finish");
        }

        /// <summary>
        /// Only the first selected row drives the wizard. Its fix object list must come back with a
        /// true first key and a non-empty first list. Cancelling the wizard ends the method, and
        /// choosing Skip clears the work list, so nothing is fixed or revalidated.
        /// </summary>
        private void Fix()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Fix", "Begin");
            try
            {
                ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Fix", "Finish");
                if (DocumentFactory.GetDocument() == null)
                    return;
                int index = 0;
                List<ResultObject> _resultslst = _selectedItems.ToList();
                ResultObject selectedResult = _resultslst.FirstOrDefault();
                // The work list starts as the selected rows whose FixObjectId matches that of the
                // first selected row.
                List<ResultObject> itemsToRemove = _resultslst.Where(c => c.ValidateResult.FixObjectId == selectedResult.ValidateResult.FixObjectId).ToList();
                if (selectedResult == null)
                {
                    ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Fix", "Finish");
                    return;
                }
                index = _resultObjectslst.IndexOf(selectedResult);               
                IRemediationServices help = new RemediationServices();
                var fixObjects = FixObjectFactory.GetFixObjects(selectedResult.ValidateResult, help);

                // The first key of the returned dictionary signals whether a guided fix exists,
                // and its first value holds the candidate fixes shown in the wizard.
                if (fixObjects != null && fixObjects.Count > 0 && fixObjects.Keys.FirstOrDefault() && fixObjects.Values.FirstOrDefault() != null && fixObjects.Values.FirstOrDefault().Count > 0)
                {
                    FixedWizardView f = new FixedWizardView(selectedResult, fixObjects.Values.FirstOrDefault());
                    FixElement fixElement = new FixElement();
                    if (f.ShowDialog().GetValueOrDefault())
                    {
                        fixElement = f.Result;
                        if (fixElement.commandType == "Skip")
                        {
                            _resultslst.RemoveRange(0, itemsToRemove.Count());
                            itemsToRemove.Clear();
                        }
                    }
                    else
                    {
                        ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Fix", "Finish");
                        return;
                    }

                    if (itemsToRemove != null && itemsToRemove.Count > 0)
                    {
                        // With ApplyChangesToAll, the selection is replaced by every result in the
                        // master list that has the chosen fix id, visible in the grid or not.
                        if (fixElement.ApplyChangesToAll)
                        {
                            itemsToRemove.Clear();
                            IEnumerable<ResultObject> fixedItemsToRemove;
                            if (fixElement.ID == FixObjectIds.TEXT_INCORRECTLY_FORMATTED && fixElement.FixObject is TextInCorrectlyFormattedFixObject)
                            {
                                // The word is padded with spaces, so a description matches only
                                // when the word stands alone. " teh " matches "use teh word" but
                                // not "tehx".
                                string word = string.Format(" {0} ", (fixElement.FixObject as TextInCorrectlyFormattedFixObject)._textObj.Word);
                                fixedItemsToRemove = _resultObjectslst.Where(c => c.ValidateResult.FixObjectId == fixElement.ID && c.ValidateResult.Description.Contains(word));
                            }
                            else
                                fixedItemsToRemove = _resultObjectslst.Where(c => c.ValidateResult.FixObjectId == fixElement.ID);
                            itemsToRemove.AddRange(fixedItemsToRemove.ToList());
                        }

                        //Subscribe to the affected elements.
                        affectedElements = new List<IStructureViewModel>();
                        // The subscription starts before the batch so that element changes raised
                        // by each fix are collected into affectedElements.
                        DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().Subscribe(ChangeOccured, false);
                        // The UndoBatch from MonitoredUndo groups every fix in this loop into one
                        // undo step on the document metadata. Disposing it at the end of the using
                        // block closes the step.
                        using (new UndoBatch(DocumentFactory
                                    .GetDocument().MetaData, GarsaNex.LanteTro.PDF.SataLiteResources.Operations.FixedWizard, false))
                        {
                            foreach (ResultObject item in itemsToRemove.ToList())
                            {
                                // The success value is not checked. Each row is removed from the
                                // work list whether its fix worked or not.
                                GetFixObjectsforSelectedResultObjects(item, fixElement);
                                if (itemsToRemove.Contains(item))
                                    itemsToRemove.Remove(item);
                            }

                        }
                        DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().Unsubscribe(ChangeOccured);
                        // The collected elements are republished as one batch only when more than
                        // one element changed.
                        if (affectedElements != null && affectedElements.Count > 1)
                            DocumentFactory.TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().Publish(affectedElements);
                        affectedElements = null;

                        // A fix changes the document, so the last set of checkpoints is run again
                        // to refresh every row.
                        Revalidate();
                    }
                }
                else if (fixObjects != null && fixObjects.Count > 0 && !fixObjects.Keys.FirstOrDefault() && fixObjects.Values.FirstOrDefault().Count == 0)
                {
                    LogManager.WriteMessage(Messages.ResultsChanged, EventLogEntryType.Information, true, false);
                }
                else
                {
                    _resultslst.RemoveRange(0, itemsToRemove.Count());
                    itemsToRemove.Clear();
                    LogManager.WriteMessage(Messages.NO_GUIDED_FIXING_AVAILABLE, EventLogEntryType.Information, true, false);
                }
            }
            catch (Exception ex)
            {
                // Any exception during fixing is shown to the user in a message box rather than
                // passed on to the command.
                System.Windows.MessageBox.Show(ex.Message);
            }
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Fix", "Finish");
        }

        /// <summary>
        /// The factory builds a fix object for this particular result from the one chosen in the
        /// wizard, using the chosen user option or None. The method returns false when no fix
        /// object is built or when Fix reports failure.
        /// </summary>
        private bool GetFixObjectsforSelectedResultObjects(ResultObject item, FixElement fixElement)
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "GetFixObjectsforSelectedResultObjects", "Begin");
            bool isFixed = false;
            IFixObject f = fixElement.FixObject as IFixObject;

            var userOption = UserFixOptions.None;
            if (fixElement.UserFixOptions != null)
                userOption = (UserFixOptions)fixElement.UserFixOptions;

            IFixObject replaceFixObject = FixObjectFactory
                .GetFixObject(f, item.ValidateResult, userOption);
            if (replaceFixObject != null)
            {
                if (replaceFixObject.Fix())
                {
                    isFixed = true;
                }
            }
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "GetFixObjectsforSelectedResultObjects", "Finish");
            return isFixed;
        }

        private bool CanFixRevalidate()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "CanFixRevalidate", "Begin");
            bool res = false;
            // Enabled only for a single selection. Failed and user verification always qualify,
            // and a warning qualifies only when a fix list exists. This also gates RevalidateCommand.
            if (_selectedItems != null && _selectedItems.Count() == 1)
            {
                ResultObject objectResult = _selectedItems.FirstOrDefault();
                if (objectResult.ValidateResult.Result == ValidationResult.FAILED ||
                    objectResult.ValidateResult.Result == ValidationResult.USER_VERIFICATION)
                    res = true;
                else if (objectResult.ValidateResult.Result == ValidationResult.WARNING)
                {
                    IRemediationServices help = new RemediationServices();
                    var fixObjects = FixObjectFactory.GetFixObjects(objectResult.ValidateResult, help);

                    if (fixObjects != null && fixObjects.Count > 0 && fixObjects.Values != null && fixObjects.Values.FirstOrDefault() != null && fixObjects.Values.Count > 0 )
                    {
                        res = true;
                    }
                    else
                        res = false;
                }
            }
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "CanFixRevalidate", "Finish");
            return res;
        }

        #endregion Fix

        #region Revalidate

        public DelegateCommand RevalidateCommand { get; private set; }

        //Revalidate called from the wizard.
        private void Revalidate()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Revalidate", "Begin");
            OnValidate(new Tuple<List<IStandardViewModel>, bool>(_standards, false));
            FilterResults();
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Revalidate", "Finish");
        }

        #endregion Revalidate

        #region Help

        public DelegateCommand HelpCommand { get; private set; }

        /// <summary>
        /// Publishes "HelpRegion" on the same region event that OnValidate uses for "ResultRegion".
        /// </summary>
        private void Help()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Help", "Begin");
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<object>>()
                .Publish("HelpRegion");
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Help", "Finish");
        }

        #endregion Help

        #region Status

        /// <summary>
        /// The command is created on first read. OnResultCollectionChanged reads it, so it exists
        /// once the grid has changed.
        /// </summary>
        public DelegateCommand StatusCommand
        {
            get { return _openStatusCommand ?? (_openStatusCommand = new DelegateCommand(Status, CanCheckStatus)); }
        }
        private bool CanCheckStatus()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "CanCheckStatus", "Begin");
            bool res = GetResult.Count > 0;
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "CanCheckStatus", "Finish");
            return res;
        }

        /// <summary>
        /// When the selection shares one status, that status is preselected; description and
        /// comment are kept only if all rows share them too. Mixed statuses blank all three. After
        /// confirmation, each selected row takes the new values. Rows with flagged elements stamp
        /// them with the new status, and rows without such elements are marked as user-modified.
        /// </summary>
        private void Status()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Status", "Begin");
            string comment = string.Empty;
            string status = string.Empty;
            string description = string.Empty;
            bool isConfirmed = false;

            Dictionary<string, object> lst = new Dictionary<string, object>();
            Enum.GetValues(typeof(ValidationResult)).Cast<ValidationResult>().ToList()
                    .ForEach(num => { lst[num.GetDescription()] = num; });

            if (_selectedItems != null && _selectedItems.Count > 0)
            {
                foreach (ResultObject result in _selectedItems)
                {
                    object validationResult = result.ValidateResult.Result;

                    // A reverse lookup from the enum value to its description. It runs over the
                    // full map, so rows with status "Not Tested" still resolve.
                    string resultStatus = lst.Where(s => s.Value.Equals(validationResult))
                            .Select(s => s.Key).FirstOrDefault();
                    if (string.IsNullOrEmpty(status))
                    {
                        status = resultStatus;
                        description = result.ValidateResult.Description;
                        comment = result.ValidateResult.Comment;
                    }

                    if (status.Equals(resultStatus))
                    {
                        if (!comment.Equals(result.ValidateResult.Comment))
                            comment = string.Empty;

                        if (!description.Equals(result.ValidateResult.Description))
                            description = string.Empty;
                    }
                    else
                    {
                        comment = string.Empty;
                        description = string.Empty;
                        status = string.Empty;
                        break;
                    }
                }
            }

            // "Not Tested" is removed only after the lookups above, so it is never offered in the
            // dialog but can still be read.
            lst.Remove("Not Tested");

            // The callback writes back the dialog's values. They are read right after Raise, so
            // they take effect only if the callback has run by then.
            StatusWindowRequest.Raise(new StatusWindowAction { Content = lst.Keys, Status = status, Comments = comment, Description = description },
                                                    cb =>
                                                    {
                                                        comment = cb.Comments;
                                                        status = cb.Status;
                                                        description = cb.Description;
                                                        isConfirmed = cb.Confirmed;
                                                    });

            if (isConfirmed && _selectedItems != null && _selectedItems.Count > 0)
            {
                if (string.IsNullOrEmpty(status))
                {
                    LogManager.WriteMessage(Properties.Resources.StatusCannotbeNull, EventLogEntryType.Information, true, false);
                }
                else
                {
                    foreach (ResultObject result in _selectedItems)
                    {
                        result.ValidateResult.Comment = comment;

                        // A blank comment is replaced by the default user-verification text, so an
                        // edited row always carries a comment.
                        if (string.IsNullOrWhiteSpace(result.ValidateResult.Comment))
                            result.ValidateResult.Comment = Properties.Resources.VERIFICATION_BY_USER;

                        result.ValidateResult.Description = description;
                        result.ValidateResult.Result = (ValidationResult)lst[status];
                        // The stored verification string is the enum name and the comment joined
                        // by "~|~". A FAILED row with comment "ok" stores "FAILED~|~ok".
                        if (result.ValidateResult.GetElementsWithIssues() != null && result.ValidateResult.GetElementsWithIssues().Count > 0)
                            result.ValidateResult.GetElementsWithIssues()
                              .ForEach(ele => ele.SetVerificationStatus(result.ValidateResult.ValidatorId, $"{result.ValidateResult.Result}~|~{result.ValidateResult.Comment}"));
                        else
                            result.ValidateResult.ModifiedByUser = true;

                    }
                    // Refiltering can hide rows whose new status falls outside the active filter.
                    // The last selected row is then reselected by its ResultNo.
                    FilterResults();
                    if (_selectedItems != null && _selectedItems.Count > 0)
                    {
                        ResultView.GetInstance.SelectRowByResultNo(_selectedItems.LastOrDefault().ResultNo);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "Status", "Finish");
        }

        #endregion Status

        #region ColumOptions

        public DelegateCommand ColumnOptionsCommand
        {
            get { return _columnOptionsCommand ?? (_columnOptionsCommand = new DelegateCommand(ColumnOptions)); }
        }

        public DelegateCommand<string> ChangeStatusCmd
        {
            get
            {
                return _changeStatusCommand ??
                       (_changeStatusCommand = new DelegateCommand<string>(ChangeStatus));
            }
        }

        /// <summary>
        /// A one-step version of Status. The parameter must be one of the descriptions other than
        /// "Not Tested", because any other string makes the dictionary lookup throw
        /// KeyNotFoundException. Comments are kept, with blank ones replaced by the default, and
        /// descriptions are not changed.
        /// </summary>
        private void ChangeStatus(string selectedStatus)
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ChangeStatus", "Begin");

            Dictionary<string, object> lst = new Dictionary<string, object>();
            Enum.GetValues(typeof(ValidationResult)).Cast<ValidationResult>().ToList()
                    .ForEach(num => { lst[num.GetDescription()] = num; });
            
            lst.Remove("Not Tested");

            if (_selectedItems != null && _selectedItems.Count > 0)
            {
                if (string.IsNullOrEmpty(selectedStatus))
                {
                    LogManager.WriteMessage(Properties.Resources.StatusCannotbeNull, EventLogEntryType.Information, true, false);
                }
                else
                {
                    foreach (ResultObject result in _selectedItems)
                    {
                        
                        if (string.IsNullOrWhiteSpace(result.ValidateResult.Comment))
                            result.ValidateResult.Comment = Properties.Resources.VERIFICATION_BY_USER;

                        result.ValidateResult.Result = (ValidationResult)lst[selectedStatus];
                        result.ValidateResult.GetElementsWithIssues()
                            .ForEach(ele => ele.SetVerificationStatus(result.ValidateResult.ValidatorId, $"{result.ValidateResult.Result}~|~{result.ValidateResult.Comment}"));
                    }
                    FilterResults();
                    if (_selectedItems != null && _selectedItems.Count > 0)
                    {
                        ResultView.GetInstance.SelectRowByResultNo(_selectedItems.LastOrDefault().ResultNo);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ChangeStatus", "Finish");
        }

        /// <summary>
        /// The Available list is the default column list minus the saved selection, in default
        /// order. A confirmed but empty selection is ignored, so at least one column always stays
        /// in the grid.
        /// </summary>
        private void ColumnOptions()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ColumnOptions", "Begin");
            bool isConfirmed = false;

            ResultVisability = false;
            CheckpointVisability = false;
            TestNameVisability = false;
            DescriptionVisability = false;
            CommentVisability = false;
            string columnsVisible = AppConfig.GetUserSettings("ColumnNames");
            List<string> SelectedColumns = new List<string>();
            if (string.IsNullOrWhiteSpace(columnsVisible))
                SelectedColumns = GetColumnList();
            else
            {
                SelectedColumns = columnsVisible.Split(',').ToList();
            }
            List<string> lstAvailableColums = GetColumnList().Except(SelectedColumns).ToList();
            ColumnOptionsRequest.Raise(new ColumnOptionsPanel()
            {
                AvailableColumnsName = new ObservableCollection<string>(lstAvailableColums),
                SelectedColumnsName = new ObservableCollection<string>(SelectedColumns)
            },
                                                    cb =>
                                                    {
                                                        SelectedColumns = cb.SelectedColumnsName.ToList();
                                                        isConfirmed = cb.Confirmed;
                                                    });
            if (isConfirmed && SelectedColumns != null && SelectedColumns.Count > 0)
            {
                AppConfig.SetUserSettings("ColumnNames", string.Join(",", SelectedColumns));
                ColumnCollection = GetDataGridColumns(SelectedColumns);
            }
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "ColumnOptions", "Finish");
        }

        /// <summary>
        /// The previous ColumnCollection is cleared and a new collection is built in the order of
        /// the names given. Each name is tested by substring against the headers in a fixed order,
        /// the first match wins, and unknown names are skipped. With all seven columns the star
        /// widths add up to 11, so Description gets 2/11 of the width.
        /// </summary>
        private ObservableCollection<DataGridColumn> GetDataGridColumns(List<string> names)
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "GetDataGridColumns", "Begin");
            ColumnCollection.Clear();
            ObservableCollection<DataGridColumn> newCollection = new ObservableCollection<DataGridColumn>();
            foreach (string name in names)
            {
                if (name.Contains(UI.ResultNo))
                {
                    DataGridTextColumn c0 = new DataGridTextColumn
                    {
                        Header = UI.ResultNo,
                        Width = new DataGridLength(1, DataGridLengthUnitType.Star),
                        Binding = new Binding("ResultNo")
                    };
                    newCollection.Add(c0);
                }
                else if (name.Contains(UI.CHECKPOINT))
                {
                    DataGridTextColumn c1 = new DataGridTextColumn
                    {
                        Header = UI.CHECKPOINT,
                        Width = new DataGridLength(2, DataGridLengthUnitType.Star),
                        Binding = new Binding("CheckpointName")
                    };
                    newCollection.Add(c1);
                }
                else if (name.Contains(UI.TESTNAME))
                {
                    DataGridTextColumn c1 = new DataGridTextColumn
                    {
                        Header = UI.TESTNAME,
                        Width = new DataGridLength(2, DataGridLengthUnitType.Star),
                        Binding = new Binding("TestName")
                    };
                    newCollection.Add(c1);
                }
                else if (name.Contains(UI.STANDARDNAME))
                {
                    DataGridTextColumn c2 = new DataGridTextColumn
                    {
                        Header = UI.STANDARDNAME,
                        Width = new DataGridLength(1, DataGridLengthUnitType.Star),
                        Binding = new Binding("StandardName")
                    };
                    newCollection.Add(c2);
                }
                else if (name.Contains(UI.RESULT))
                {
                    DataGridTextColumn c3 = new DataGridTextColumn
                    {
                        Header = UI.RESULT,
                        Width = new DataGridLength(1.5, DataGridLengthUnitType.Star),
                        Binding = new Binding("ValidationResultString")
                    };
                    newCollection.Add(c3);
                }
                else if (name.Contains(UI.DESCRIPTION))
                {
                    DataGridTextColumn c4 = new DataGridTextColumn
                    {
                        Header = UI.DESCRIPTION,
                        Width = new DataGridLength(2, DataGridLengthUnitType.Star),
                        Binding = new Binding("ValidateResult.Description")
                    };
                    // A freshly built column has no cell style, so a new one is always created
                    // here with an automation Name of a single space.
                    if (c4.CellStyle == null)
                    {
                        c4.CellStyle = new Style(typeof(DataGridCell));

                        c4.CellStyle.Setters.Add(new Setter(System.Windows.Automation.AutomationProperties.NameProperty, " "));
                    }

                    // The tooltip reuses the column's own binding, so hovering over a cell shows
                    // its full description text.
                    c4.CellStyle.Setters.Add(
                        new Setter(FrameworkElement.ToolTipProperty, c4.Binding));
                    newCollection.Add(c4);
                }
                else if (name.Contains(UI.COMMENT))
                {
                    DataGridTextColumn c5 = new DataGridTextColumn
                    {
                        Header = UI.COMMENT,
                        Width = new DataGridLength(1.5, DataGridLengthUnitType.Star),
                        Binding = new Binding("ValidateResult.Comment")
                    };
                    if (c5.CellStyle == null)
                    {
                        c5.CellStyle = new Style(typeof(DataGridCell));

                        c5.CellStyle.Setters.Add(new Setter(System.Windows.Automation.AutomationProperties.NameProperty, " "));
                    }

                    c5.CellStyle.Setters.Add(
                        new Setter(FrameworkElement.ToolTipProperty, c5.Binding));
                    newCollection.Add(c5);
                }
            }
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "GetDataGridColumns", "Finish");
            return newCollection;
        }

        /// <summary>
        /// The default columns in their default order. The constructor stores this list when no
        /// setting exists yet, and ColumnOptions uses it to work out the available columns.
        /// </summary>
        private List<string> GetColumnList()
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "GetColumnList", "Begin");
            List<string> columnNames = new List<string>();
            columnNames.Add(UI.ResultNo);
            columnNames.Add(UI.CHECKPOINT);
            columnNames.Add(UI.TESTNAME);
            columnNames.Add(UI.STANDARDNAME);
            columnNames.Add(UI.RESULT);
            columnNames.Add(UI.DESCRIPTION);
            columnNames.Add(UI.COMMENT);
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "GetColumnList", "Finish");
            return columnNames;
        }
        #endregion ColumOptions

        #endregion Print, Fix, Revalidate, Help With Additional Properties

        #region DataGridManipulations

        /// <summary>
        /// The field starts as an empty collection so that the constructor's first
        /// GetDataGridColumns call has something to clear.
        /// </summary>
        private ObservableCollection<DataGridColumn> _columnCollection = new ObservableCollection<DataGridColumn>();
        public ObservableCollection<DataGridColumn> ColumnCollection
        {
            get
            {
                return _columnCollection;
            }
            set
            {
                _columnCollection = value;
                RaisePropertyChanged(() => ColumnCollection);
            }
        }

        #endregion DataGridManipulations

        /// <summary>
        /// This keeps the last non-empty selection. An empty selection event does not reset it.
        /// </summary>
        private List<ResultObject> _selectedItems;

        public DelegateCommand<IList> SelectionChangedCommand { get; private set; }

        /// <summary>
        /// After storing the selection and refreshing the commands that depend on it, every element
        /// with an issue is sorted into one of three groups: tagged, untagged, or neither. Elements
        /// in the third group are paired with their parent chain, and each group is then handed on
        /// for highlighting or published.
        /// </summary>
        private void SelectedResultObjects(IList items)
        {
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "SelectedResultObjects", "Begin");

            if (items == null || items.Count == 0)
            {
                ActionLogger.GetInstance.Log("Result", "ResultViewModel", "SelectedResultObjects", "Finish");
                return;
            }

            _selectedItems = items.Cast<ResultObject>().ToList();
            FixCommand.RaiseCanExecuteChanged();
            RevalidateCommand.RaiseCanExecuteChanged();
            RaisePropertyChanged(() => IsButtonEnabled);

            HashSet<IModelElement> ConvertCollection = new HashSet<IModelElement>();
            HashSet<IModelElement> unTaggedCollection = new HashSet<IModelElement>();
            Dictionary<IModelElement, List<IModelElement>> ParentCollection = new Dictionary<IModelElement, List<IModelElement>>();
            FilterHelper filterHelper = DocumentFactory.GetDocument() != null ? DocumentFactory.GetDocument().SelectionFilterHelper : null;

            foreach (ResultObject result in items)
            {
                List<IModelElement> elemntsWithIssues = result.ValidateResult.GetElementsWithIssues();
                foreach (IModelElement element in elemntsWithIssues)
                {
                    if (filterHelper.IsModelElementTagged(element))
                        ConvertCollection.Add(element);
                    else if (filterHelper.IsModelElementUnTagged(element))
                        unTaggedCollection.Add(element);
                    else
                        ParentCollection[element] = ParentsListOfModelElement(element);
                }
            }

            // Tagged and untagged elements are highlighted together through the active selection
            // handler.
            if (ConvertCollection.Count > 0 || unTaggedCollection.Count > 0)
            {
                ModelElementSelectionHandler service = ModelElementSelectionHandler.GetActiveInstance();
                service.SelectedAndHighlightElements(unTaggedCollection, ConvertCollection, filterHelper);
            }

            // When nothing can be highlighted directly, true is published on the bool event.
            if (ConvertCollection.Count == 0 && unTaggedCollection.Count == 0)
            {
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>()
                    .Publish(true);
            }

            // Elements outside both groups are published together with their root-first parent
            // chains, keyed by element.
            if (ParentCollection.Count > 0)
            {
                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Dictionary<IModelElement, List<IModelElement>>>>()
                    .Publish(ParentCollection);
            }

            ResultView.GetInstance.FocusOnControl();
            ActionLogger.GetInstance.Log("Result", "ResultViewModel", "SelectedResultObjects", "Finish");
        }

        /// <summary>
        /// The finalizer detaches the collection handler and drops references to the commands,
        /// requests and lists.
        /// </summary>
        ~ResultViewModel()
        {
            if (GetResult != null)
            {
                GetResult.CollectionChanged -= OnResultCollectionChanged;
            }

            GetResult = null;
            GetResult = null;
            ClearResultCommand = null;
            PrintCommand = null;
            statuslst = null;
            SelectionChangedCommand = null;
            FixCommand = null;
            RevalidateCommand = null;
            HelpCommand = null;
            StatusWindowRequest = null;
            ColumnOptionsRequest = null;
            ProgressDialogRequest = null;

            _openStatusCommand = null;
            _columnOptionsCommand = null;
            _changeStatusCommand = null;
            _standards = null;
            _resultObjectslst = null;
        }
    }
}
