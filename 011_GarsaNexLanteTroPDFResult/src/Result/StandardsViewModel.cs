/*
 * Builds and drives a selectable tree of validation standards for a Prism view. The constructor
 * creates a root node and fills it through StandardViews and CheckpointsView. The tree runs from
 * validator-type groups to standards, then checkpoints, then single tests, and the constructor
 * listens to the root's multiple-selection service. Selection changes refresh the command states
 * and the StandardDescription text. The validation commands flatten the selection into test nodes
 * that carry a profile and publish them through the event aggregator. A static expand/collapse
 * command is shared across instances, and Dispose detaches handlers and releases the tree.
 */
namespace GarsaNex.LanteTro.PDF.Result.Result
{
    using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
    using Microsoft.Practices.Prism;
    using Microsoft.Practices.Prism.Commands;
    using Microsoft.Practices.Prism.Events;
    using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
    using Microsoft.Practices.Prism.ViewModel;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.ComponentModel.Composition;
    using System.ComponentModel;
    using System.Text;
    using Validation;
    using GarsaNex.LanteTro.PDF.Infrastructure;

    /// <summary>
    /// The standards view model.
    /// </summary>
    [Export(typeof(StandardsViewModel))]
    [PartCreationPolicy(CreationPolicy.NonShared)]
    public class StandardsViewModel : NotificationObject, IDisposable
    {
        #region Constants and Fields
        private const string STANDARDS = "Standards";
        private IStandardViewModel _standardsRoot;
        private IEventAggregator _eventAggregator;
        private ValidationManager _validationManager;
        /// <summary>
        /// Set from EmptyStandardResultsPresentationEvent; when true, a full validation starts
        /// without asking for confirmation.
        /// </summary>
        private bool isEmptyResult;
        /// <summary>
        /// Kept so Dispose can unsubscribe the very delegate instance that was subscribed.
        /// </summary>
        private Action<bool> _clearSelectionHandler;
        /// <summary>
        /// This instance's own reference to the static command, so Dispose clears the static one
        /// only while it still belongs to this instance.
        /// </summary>
        private DelegateCommand<object> _expandandCollapsedCommand;
        #endregion


        /// <summary>
        /// Initializes a new instance of the <see cref="StandardsViewModel"/> class.
        /// </summary>
        /// <param name="eventAggregator">
        /// The event aggregator.
        /// </param>
        /// <exception cref="ArgumentNullException">
        /// Throws if <paramref name="eventAggregator"/> is null.
        /// </exception>
        [ImportingConstructor]
        public StandardsViewModel(IEventAggregator eventAggregator)
        {
            if (eventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            this._eventAggregator = eventAggregator;
            _validationManager = ValidationManager.GetInstance(null);
            ConfirmationRequest=new InteractionRequest<Confirmation>();
            _eventAggregator.GetEvent<EmptyStandardResultsPresentationEvent>().Subscribe(CheckResult);
            eventAggregator.GetEvent<Infrastructure.Behaviors.FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl);


            //Standard units
            //First Level
            this._standardsRoot = new StandardViewModel(this._eventAggregator, null, null, null) { Name = STANDARDS };
            // Removing before adding keeps the handler attached exactly once even if it was
            // already attached.
            _standardsRoot.MultipleSelectionService.PropertyChanged -= this.OnMultipleSelectionServicePropertyChanged;
            _standardsRoot.MultipleSelectionService.PropertyChanged += this.OnMultipleSelectionServicePropertyChanged;
            // Clears the whole selection only when the bool event carries true; false does
            // nothing.
            _clearSelectionHandler = clear => { if (clear) _standardsRoot.MultipleSelectionService.Clear(); };
            this._eventAggregator.GetEvent<CompositePresentationEvent<bool>>().Subscribe(_clearSelectionHandler);

           
            GetStandards = new ObservableCollection<IStandardViewModel>();
            GetStandards.Add(_standardsRoot);            

            // Assigns the static command, so the most recently constructed instance replaces any
            // earlier one.
            _expandandCollapsedCommand = ExpandandCollapsedCommand = new DelegateCommand<object>(ExpandandCollapse,CanExpandandCollapse);
            FullValidatorCommand = new DelegateCommand(FullValidator, CanValidator);
            IncrementalValidatorCommand = new DelegateCommand(IncrementalValidator, CanValidator);

            // Runs last because tree building hangs new nodes under the root created above.
            this.StandardViews();
        }

        

        public void FocusOnTextControl(string regionName)
        {
            // Only a focus request for this region moves focus; other region names are ignored.
            if (regionName == "StandardRegion")
            {
                StandardsView.GetInstance.FocusOnControl();
            }
        }
        private void CheckResult(bool isEmpty)
        {
            isEmptyResult = isEmpty;
        }
        
        #region Public Properties

        public ObservableCollection<IStandardViewModel> GetStandards { get; private set; }

        public string StandardDescription
        {
            get
            {
                StringBuilder str = new StringBuilder();
                // One line per selected item that still reports IsSelected: the profile
                // description for test nodes, the node name for group nodes without a profile.
                _standardsRoot.MultipleSelectionService.SelectedItems.ForEach(s => { if (s.IsSelected) str.AppendLine(s.Profile != null ? s.Profile.Description : s.Name); });
                return str.ToString();
            }
        }
        #endregion
        #region Private Methods
        private void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Only a SelectedItems change matters; it drives the enablement of the three commands
            // and the description text.
            if (e.PropertyName == "SelectedItems" && _standardsRoot != null && _standardsRoot.MultipleSelectionService != null )
            {
                this.FullValidatorCommand.RaiseCanExecuteChanged();
                this.IncrementalValidatorCommand.RaiseCanExecuteChanged();
                ExpandandCollapsedCommand.RaiseCanExecuteChanged();
                RaisePropertyChanged(() => this.StandardDescription);
            }
        }
        #endregion

        #region Expand all and collapsed
        //ExpandandCollapsedCommand
        public static DelegateCommand<object> ExpandandCollapsedCommand { get; private set; }

        private bool CanExpandandCollapse(object obj)
        {
            // Stays false for an empty selection and becomes true as soon as one selected item has
            // at least one child.
            bool canExpandAndCollapsed = false;
            bool.Parse(obj.ToString());
            if (this._standardsRoot.MultipleSelectionService.SelectedItems.Count > 0)
            {
                foreach (IStandardViewModel item in this._standardsRoot.MultipleSelectionService.SelectedItems.ToList())
                {
                    canExpandAndCollapsed = item.Children != null && item.Children.Count > 0;
                    if (canExpandAndCollapsed)
                        break;
                }
            }
            return canExpandAndCollapsed;
        }

        private void ExpandandCollapse(object obj)
        {
            // The command parameter is parsed as a bool, so "True" expands and "False" collapses;
            // any other text throws FormatException.
            bool isExpanded = bool.Parse(obj.ToString());
            // Iterates over a copy of the selection, applying the state to each selected node and
            // its whole subtree.
            foreach (IStandardViewModel item in this._standardsRoot.MultipleSelectionService.SelectedItems.ToList())
            {
                item.IsExpanded = isExpanded;
                CheckElementChildrenIsExpanded(item, isExpanded);
            }

            // Re-evaluates the command's enablement after the tree state has changed.
            ExpandandCollapsedCommand.RaiseCanExecuteChanged();
        }

        private void CheckElementChildrenIsExpanded(IStandardViewModel element, bool isExpanded)
        {
            // Applies the same expanded state to every descendant, depth first; nodes without
            // children end the recursion.
            if (element.Children != null && element.Children.Count > 0)
            {
                foreach (IStandardViewModel child in element.Children)
                {
                    child.IsExpanded = isExpanded;
                    CheckElementChildrenIsExpanded(child, isExpanded);
                }
            }
        }

        #endregion


        /// <summary>
        /// Standards the views.
        /// </summary>
        private void StandardViews()
        {
            //get all standards
            Array allStandards = Enum.GetValues(typeof(Standards));

            // Two group nodes, one per validator type, named through the resource manager with the
            // enum name as key.
            StandardViewModel pdfViews = new StandardViewModel(this._eventAggregator, this._standardsRoot, null, null) { Name = ValidationUtilities.ResManager.GetString(ValidatorType.PDF_GATHERED_INFORMATION.ToString()) };
            StandardViewModel uaViews = new StandardViewModel(this._eventAggregator, this._standardsRoot, null, null) { Name = ValidationUtilities.ResManager.GetString(ValidatorType.PDF_UA.ToString()) };

            foreach (Standards standard in allStandards)
            {
                // None and PDF_UA are not listed as standards of their own.
                if (standard == Standards.None || standard == Standards.PDF_UA)
                    continue;

                StandardViewModel standardPDFView = new StandardViewModel(this._eventAggregator, pdfViews, null, null);
                StandardViewModel standardUAView = new StandardViewModel(this._eventAggregator, uaViews, null, null);

                CheckpointsView(standardPDFView, ValidatorType.PDF_GATHERED_INFORMATION, standard);
                CheckpointsView(standardUAView, ValidatorType.PDF_UA, standard);
                // A standard that no validator of a group supports gets no node in that group.
                if (standardUAView.Children.Count > 0)
                {
                    uaViews.Children.Add(standardUAView);
                }
                if (standardPDFView.Children.Count > 0)
                {
                    pdfViews.Children.Add(standardPDFView);
                }
            }

            // The UA group is added before the gathered-information group, so it comes first under
            // the root.
            this._standardsRoot.Children.Add(uaViews);
            this._standardsRoot.Children.Add(pdfViews);

        }

        /// <summary>
        /// This create the view for each validator.
        /// These would be the groups in the validators such as 
        /// WCAG 2.0 and 508 and so on
        /// </summary>
        /// <param name="view"></param>
        /// <param name="validatorType"> </param>
        /// <param name="standardType"></param>
        private void CheckpointsView(StandardViewModel view, ValidatorType validatorType, Standards standardType)
        {
            List<IValidator> validatorList = _validationManager.GetValidatorsForValidatorType(validatorType);
            List<IStandardViewModel> viewNames = new List<IStandardViewModel>();
            validatorList.ForEach(v =>
            {
                StandardProfile prof = v.GetProfileForStandard(standardType);
                // A profile is used only when its category name matches the validator type name,
                // compared case-insensitively.
                if (prof != null && prof.StandardCategory.ToString().ToUpper() == validatorType.ToString().ToUpper())
                {
                    // Tests sharing a checkpoint name go under one checkpoint node; for example,
                    // validators whose profiles name checkpoints A, A and B give two checkpoint
                    // nodes, A holding two tests.
                    var checkpoint = viewNames.Where(vv => vv.Name == prof.CheckpointName).FirstOrDefault();
                    if (checkpoint == null)
                    {
                        StandardViewModel checkView = new StandardViewModel(this._eventAggregator, view, null, null) { Name = prof.CheckpointName };
                        // Each newly created checkpoint sets the standard node's display name from
                        // its profile's standard name.
                        view.Name = prof.StandardName;

                        // Leaf nodes carry the validator and its profile; these are the nodes
                        // later sent for validation.
                        checkView.Children.Add(new StandardViewModel(this._eventAggregator, checkView, v, prof) { Name = prof.TestName });
                        viewNames.Add(checkView);
                    }
                    else
                    {
                        checkpoint.Children.Add(
                            new StandardViewModel(this._eventAggregator, checkpoint, v, prof) { Name = prof.TestName });
                    }
                }
            });
            // Checkpoints are attached only after every validator has been processed, in the order
            // CompareCheckpintNames gives.
            viewNames.OrderBy(v => v.Name, new CompareCheckpintNames()).ToList().ForEach(vv => { view.Children.Add(vv); });
        }       

        #region ValidationRequest
        public InteractionRequest<Confirmation> ConfirmationRequest { get; private set; }

        public DelegateCommand IncrementalValidatorCommand { get; private set; }
        public DelegateCommand FullValidatorCommand { get; private set; }

        private void IncrementalValidator()
        {
            Validator(false);
        }

        private void FullValidator()
        {
            bool isConfirmed = false;
            // When results already exist the user must confirm a full validation; with no results
            // it proceeds directly.
            if (!this.isEmptyResult)
            {
                this.ConfirmationRequest.Raise(new Confirmation { Content = SataLiteResources.Messages.FullValidateWarning, Title = SataLiteResources.Messages.Warning }, cb => { isConfirmed = cb.Confirmed; });
            }
            else
            {
                isConfirmed = true;
            }
            // isConfirmed is read right after Raise, so validation runs only if the callback set
            // it before Raise returned.
            if(isConfirmed )
            Validator(true);
        }

        private void Validator(bool fullValidator = true)
        {
            UiServices.SetBusyState();
            // Works on a copy, so expanding group nodes below leaves the selection service
            // untouched.
            var standards = this._standardsRoot.MultipleSelectionService.SelectedItems.ToList();
            // Replaces every node without a profile by its children until only test leaves remain;
            // for example, a selected standard node gives way to its checkpoints, and those to
            // their tests.
            while (standards.Where(s => s.Profile == null).Count()>0)
            {
                standards.Where(s => s.Profile == null).ToList().ForEach(s => { standards.AddRange(s.Children); standards.Remove(s); });
            }
            // Nothing is published when the selection expands to no test leaves.
            if (standards.Count > 0)
            {
                // The clear-result message goes out before the list of tests so listeners drop old
                // results first; both carry the full-or-incremental flag.
                _eventAggregator.GetEvent<CompositePresentationEvent<Tuple<string,bool>>>().Publish(new Tuple<string,bool>(SataLiteResources.UI.CLEARRESULT, fullValidator));
                _eventAggregator.GetEvent<CompositePresentationEvent<Tuple<List<IStandardViewModel>,bool>>>().Publish(new Tuple<List<IStandardViewModel>,bool>(standards,fullValidator));
            }
        }

        private bool CanValidator()
        {
            // Both validation commands are enabled whenever anything at all is selected.
            return _standardsRoot.MultipleSelectionService.SelectedItems.Count > 0;
        }
        #endregion
        ~StandardsViewModel()
        {           
            // The finalizer runs the same cleanup as Dispose.
            Dispose();
        }

        public void Dispose()
        {

            // Every step checks for null, so Dispose can run more than once, including again from
            // the finalizer, without throwing.
            if (_standardsRoot != null && _standardsRoot.MultipleSelectionService != null)
            {
                _standardsRoot.MultipleSelectionService.PropertyChanged -= this.OnMultipleSelectionServicePropertyChanged;
            }

            if (_eventAggregator != null && _clearSelectionHandler != null)
            {
                _eventAggregator.GetEvent<CompositePresentationEvent<bool>>().Unsubscribe(_clearSelectionHandler);
            }
            GetStandards = null;
            // Clears the static command only if no newer instance has replaced it.
            if (StandardsViewModel.ExpandandCollapsedCommand == _expandandCollapsedCommand)
                StandardsViewModel.ExpandandCollapsedCommand = null;
            _expandandCollapsedCommand = null;
            FullValidatorCommand = null;
            IncrementalValidatorCommand = null;
            _standardsRoot = null;
            _eventAggregator = null;
            _validationManager = null;


        }

    }
}
