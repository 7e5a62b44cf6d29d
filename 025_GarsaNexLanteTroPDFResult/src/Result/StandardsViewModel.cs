/*
 * Builds a tree of validation tests for a tree view and turns the user's selection in it into
 * validation requests. The constructor subscribes to the shared event aggregator, creates the root
 * node and calls StandardViews, which groups each validator's profile under a category node, a
 * standard node and a checkpoint node. Every node is built with a parent, so the whole tree shares
 * the root's MultipleSelectionService. Changes to that selection re-query the three commands and
 * refresh Description. Validator replaces each selected group node with its descendants until only
 * test nodes that carry a profile remain, then publishes a clear-result event followed by that
 * list.
 */
#region using

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Events;
using QProduct = CyviDor.Model;
using System.ComponentModel.Composition;
using Validation;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using ValidationRules = Validation.ValidationUtilities;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using LoggerLibrary;

#endregion

namespace GarsaNex.LanteTro.PDF.Result.Result {
	/// <summary>
	/// Standard view model to show in grid/tree view of standards
	/// </summary>
	[Export(typeof(StandardsViewModel))]
	[PartCreationPolicy(CreationPolicy.NonShared)]
	public class StandardsViewModel : NotificationObject, IFocused {
		#region Ctor

		/// <summary>
		/// Display name of the root node that heads the tree.
		/// </summary>
		const string STANDARDS = "Standards";
		IStandardViewModel _standardsRoot;
		ValidationManager _validationManager;
		/// <summary>
		/// Set by the empty-results event and read by FullValidator to decide whether to ask for
		/// confirmation; it starts false, so a confirmation is requested until that event reports
		/// empty results.
		/// </summary>
		bool isEmptyResult;
		DelegateCommand<object> _expandandCollapsedCommand;
		/// <summary>
		/// Ctor
		/// </summary>
		[ImportingConstructor]
		public StandardsViewModel() {
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "StandardsViewModel", "Begin");
			
			// The constructor reads the aggregator from a static factory rather than taking it as
			// a parameter, so a missing aggregator is reported here before any subscription is
			// made.
			if(DocumentFactory.TheEventAggregator == null)
				throw new ArgumentNullException("eventAggregator");

			_validationManager = ValidationManager.GetInstance();

			ConfirmationRequest = new InteractionRequest<Confirmation>();
			DocumentFactory.TheEventAggregator.GetEvent<EmptyStandardResultsPresentationEvent>().Subscribe(CheckResult, false);
			DocumentFactory.TheEventAggregator.GetEvent<GarsaNex.LanteTro.PDF.Infrastructure.Behaviors.FocusOnControlInFindAndSearch>().Subscribe(FocusOnTextControl, false);
			_standardsRoot = new StandardViewModel() { Name = STANDARDS };
			// Removing the handler before adding it keeps at most one copy of it attached to the
			// shared selection service.
			_standardsRoot.MultipleSelectionService.PropertyChanged -= new PropertyChangedEventHandler(OnMultipleSelectionServicePropertyChanged);
			_standardsRoot.MultipleSelectionService.PropertyChanged += new PropertyChangedEventHandler(OnMultipleSelectionServicePropertyChanged);
		
			// A true value on the plain bool event clears the selection for the whole tree; a
			// false value is ignored.
			DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().Subscribe((clear) =>
                {
                    if (clear) _standardsRoot.MultipleSelectionService.Clear();
                }, false
            );
			GetStandards = new ObservableCollection<IStandardViewModel>();
			GetStandards.Add(_standardsRoot);
		
			// The command property is static, so the instance also keeps its own reference; the
			// finalizer compares the two so it only clears the static property if no newer
			// instance has replaced it.
			ExpandandCollapsedCommand = _expandandCollapsedCommand = new DelegateCommand<object>(ExpandandCollapse, CanExpandandCollapse);
			FullValidatorCommand = new DelegateCommand(FullValidator, CanValidator);
			IncrementalValidatorCommand = new DelegateCommand(IncrementalValidator, CanValidator);
			// StandardViews must run after the root exists and after the selection handler is
			// attached, because every node it creates takes the root's selection service through
			// its parent.
			StandardViews();

			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "StandardsViewModel", "Finish");
		}

		public void FocusOnTextControl(string regionName)
		{
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "FocusOnTextControl", "Begin");
			// Focus requests for other regions are ignored.
			if (regionName == "StandardRegion")
				StandardsView.GetInstance.FocusOnControl();
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "FocusOnTextControl", "Finish");
		}
		private void CheckResult(bool isEmpty)
		{
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "CheckResult", "Begin");
			this.isEmptyResult = isEmpty;
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "CheckResult", "Finish");
		}
		#endregion

		#region Properties

		public ObservableCollection<IStandardViewModel> GetStandards {
			get;
			private set;
		}
		private void OnMultipleSelectionServicePropertyChanged(object sender, PropertyChangedEventArgs e) {
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "OnMultipleSelectionServicePropertyChanged", "Begin");
			// Only a change to the selection list matters; it enables or disables the validate and
			// expand commands and updates the selection summary.
			if (e.PropertyName == "SelectedItems") {
				if (_standardsRoot != null && _standardsRoot.MultipleSelectionService != null) {
					FullValidatorCommand.RaiseCanExecuteChanged();
					IncrementalValidatorCommand.RaiseCanExecuteChanged();
					ExpandandCollapsedCommand.RaiseCanExecuteChanged();
					RaisePropertyChanged(() => Description);
				}
			}
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "OnMultipleSelectionServicePropertyChanged", "Finish");
		}

		public void SelectionChange()
		{
			RaisePropertyChanged(() => Description);
		}
		#endregion

		#region Expand/Collapse
		/// <summary>
		/// Command to Expand and collapse selected Standards
		/// </summary>
		public static DelegateCommand<object> ExpandandCollapsedCommand {
			get;
			private set;
		}

		bool CanExpandandCollapse(object obj) {
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "CanExpandandCollapse", "Begin");
			bool selectedItemHasChildren = false;
			// The parameter must be a value whose text parses as "True" or "False", or bool.Parse
			// throws.
			bool flag = bool.Parse(obj.ToString());
			if (_standardsRoot.MultipleSelectionService.SelectedItems.Count > 0) {
				foreach (IStandardViewModel item in _standardsRoot.MultipleSelectionService.SelectedItems.ToList<IStandardViewModel>()) {
					// The command is enabled as soon as any selected node has at least one child,
					// for example a checkpoint node with its tests; a selection made only of test
					// nodes disables it.
					selectedItemHasChildren = item.Children != null && item.Children.Count > 0;
					if (selectedItemHasChildren) {
						break;
					}
				}
			}
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "CanExpandandCollapse", "Finish");
			return selectedItemHasChildren;
		}

		/// <summary>
		/// Expand or collapse selected children
		/// </summary>

		void ExpandandCollapse(object obj) {
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "ExpandandCollapse", "Begin");
			bool isExpanded = bool.Parse(obj.ToString());
			foreach (IStandardViewModel student in _standardsRoot.MultipleSelectionService.SelectedItems.ToList<IStandardViewModel>()) {
				// Setting IsExpanded to true on a node also expands its parent chain, so the
				// selected node becomes visible before its subtree is expanded below.
				student.IsExpanded = isExpanded;
				CheckElementChildrenIsExpanded(student, isExpanded);
			}
			ExpandandCollapsedCommand.RaiseCanExecuteChanged();
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "ExpandandCollapse", "Finish");
		}
		/// <summary>
		/// Check element children and also do Expand or collapse for those
		/// </summary>
		/// <param name="element">Source element</param>
		/// <param name="isExpanded">Expand or collapse</param>
		/// 

		void CheckElementChildrenIsExpanded(IStandardViewModel element, bool isExpanded) {
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "CheckElementChildrenIsExpanded", "Begin");
			// Recurses depth-first through every descendant, giving each one the same expanded
			// state as the selected node.
			if (element.Children != null && element.Children.Count > 0) {
				foreach (IStandardViewModel node in element.Children) {
					node.IsExpanded = isExpanded;
					CheckElementChildrenIsExpanded(node, isExpanded);
				}
			}
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "CheckElementChildrenIsExpanded", "Finish");
		}
		#endregion

		#region Standards/Checkpoints View
		/// <summary>
		/// Initialize the standard and checkpoints in views. create the main tree view
		/// </summary>

		void StandardViews() {
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "StandardViews", "Begin");
			Array genericStandards = Enum.GetValues(typeof(Standards));

			// Category captions come from the validation resource manager, keyed by the validator
			// type name.
			StandardViewModel userDefineNode = new StandardViewModel(_standardsRoot) { Name = ValidationRules.ResManager.GetString(ValidatorType.ACCESSIBILITY.ToString()) };
			StandardViewModel nativeDefineNode = new StandardViewModel(_standardsRoot){ Name = ValidationRules.ResManager.GetString(ValidatorType.STRUCTURAL.ToString()) };
			foreach (Standards standardType in genericStandards) {
				StandardViewModel userDefineSubNode = new StandardViewModel(userDefineNode);
				StandardViewModel nativeSubNode = new StandardViewModel(nativeDefineNode);
				CheckpointsView(userDefineSubNode, ValidatorType.ACCESSIBILITY, standardType);
				CheckpointsView(nativeSubNode, ValidatorType.STRUCTURAL, standardType);
				// A standard node is attached only if CheckpointsView found at least one matching
				// profile for it, so a standard with no tests of this category does not appear.
				if (nativeSubNode.Children.Count > 0)
					nativeDefineNode.Children.Add(nativeSubNode);
				if (userDefineSubNode.Children.Count > 0)
					userDefineNode.Children.Add(userDefineSubNode);
			}

			// Structural tests are listed before accessibility ones.
			_standardsRoot.Children.Add(nativeDefineNode);
			_standardsRoot.Children.Add(userDefineNode);

			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "StandardViews", "Finish");
		}
		/// <summary>
		/// create checkpoints tree view
		/// </summary>
		/// <param name="view">parent valiadator view model</param>
		/// <param name="validatorType">User_defined or Native</param>
		/// <param name="standardType">one of the standards</param>

		void CheckpointsView(StandardViewModel view, ValidatorType validatorType, Standards standardType) {
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "CheckpointsView", "Begin");
			// The list holds checkpoint nodes found so far for this standard and is used to group
			// tests by checkpoint name.
			List<IValidator> l = _validationManager.GetValidatorsForValidatorType(validatorType);
			List<IStandardViewModel> lst = new List<IStandardViewModel>();
			l.ForEach(v => {
				StandardProfile prof = v.GetProfileForStandard(standardType);
				// A profile is used only if the validator has one for this standard and its
				// category name matches the validator type name, compared without case.
				if(prof != null && validatorType.ToString().ToUpper() == prof.StandardCategory.ToString().ToUpper()) {
					// For example, two validators whose profiles both name checkpoint "1.2"
					// produce one checkpoint node "1.2" with two test children.
					IStandardViewModel chknd = lst.Where(vv => vv.Name == prof.CheckpointName).FirstOrDefault();
					if(chknd == null) {
						StandardViewModel chkndView = new StandardViewModel(view) { Name = prof.CheckpointName };
						// The standard node has no name of its own, so it takes the standard name
						// from the profile that creates its first checkpoint.
						view.Name = prof.StandardName;
						// Test leaves are the only nodes given a validator and a profile; group
						// nodes keep a null Profile, which Validator uses to tell them apart.
						chkndView.Children.Add(new StandardViewModel(chkndView, v, prof) { Name = prof.TestName });
						lst.Add(chkndView);
					} else {
						chknd.Children.Add(new StandardViewModel(chknd, v, prof) { Name = prof.TestName });
					}					
				}
			});
			// Checkpoints are added to the standard node only after all profiles are read, sorted
			// by name with the custom comparer.
			lst.OrderBy(v => v.Name , new CompareCheckpintNames()).ToList().ForEach(vv => view.Children.Add(vv));
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "CheckpointsView", "Finish");
		}
		#endregion

		#region Confirmation Request - Full/Incremental Validation

		/// <summary>
		/// Interaction Request - show up full validation confirmation request
		/// </summary>
		public InteractionRequest<Confirmation> ConfirmationRequest {
			get;
			private set;
		}
		/// <summary>
		/// Request for incremental validation
		/// </summary>
		public DelegateCommand IncrementalValidatorCommand {
			get;
			private set;
		}
		/// <summary>
		/// Request for full validation
		/// </summary>
		public DelegateCommand FullValidatorCommand {
			get;
			private set;
		}

		/// <summary>
		/// Incremental validation skips the confirmation and passes false as the flag published
		/// with the request.
		/// </summary>
		void IncrementalValidator() {
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "IncrementalValidator", "Begin");
			Validator(false);
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "IncrementalValidator", "Finish");
		}

		void FullValidator() {
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "FullValidator", "Begin");
			bool isConfirmed = false;
			// When earlier results may exist, the user must confirm before they are replaced; the
			// callback records the answer in the local flag.
			if (!isEmptyResult) {
				ConfirmationRequest.Raise(new Confirmation() { Content = Messages.FullValidateWarning, Title = Messages.Warning }, cb => { isConfirmed = cb.Confirmed; });
			} else
				isConfirmed = true;
			// Validation runs only if the callback has set the flag to true by the time Raise
			// returns, or if the results were already empty.
			if (isConfirmed) {
				Validator();
			}
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "FullValidator", "Finish");
		}
		/// <summary>
		/// Validate standards
		/// </summary>
		/// <param name="fullValidator">full or incremental validator</param>

		void Validator(bool fullValidator = true) {
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "Validator", "Begin");
			UiServices.SetBusyState();
			List<IStandardViewModel> standards = _standardsRoot.MultipleSelectionService.SelectedItems.ToList<IStandardViewModel>();
			// Each pass replaces every node without a profile by its children, so selecting the
			// root descends through category, standard and checkpoint down to the tests; a group
			// node with no children simply disappears. Duplicates are not removed, so a checkpoint
			// selected together with one of its tests lists that test twice.
			while (standards.Where(s => s.Profile == null).Count() > 0) {
				standards.Where(s => s.Profile == null).ToList().ForEach(s => { standards.AddRange(s.Children); standards.Remove(s); });
			}
			// If nothing is left after the expansion, no event is published; otherwise the
			// clear-result message is published before the list of tests, each with the full or
			// incremental flag.
			if (standards.Count > 0) {
				DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Tuple<string, bool>>>().Publish(new Tuple<string, bool>(UI.CLEARRESULT, fullValidator));
				DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<Tuple<List<IStandardViewModel>, bool>>>().Publish(new Tuple<List<IStandardViewModel>, bool>(standards, fullValidator));
			}
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "Validator", "Finish");
		}

		bool CanValidator() {
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "CanValidator", "Begin");
			// Both validate commands are enabled whenever anything is selected, including group
			// nodes that may expand to no tests.
			bool selectedStdntsCount = _standardsRoot.MultipleSelectionService.SelectedItems.Count > 0;
			ActionLogger.GetInstance.Log("Result", "StandardsViewModel", "CanValidator", "Finish");
			return selectedStdntsCount;
		}
		#endregion

		bool _isFocused;
		public bool IsFocused {
			get { return _isFocused; }
			set	{
				// Raises the change notification on every set, even when the value is the same.
				_isFocused = value	;
				RaisePropertyChanged(() => IsFocused);
			}
		}
		public string Description {
			get {
				StringBuilder str = new StringBuilder();
				// Lists one line for each selected item whose own IsSelected flag is true, using
				// the profile description for test nodes and the name for group nodes.
				_standardsRoot.MultipleSelectionService.SelectedItems.ForEach(s => { if (s.IsSelected) { str.AppendLine(s.Profile != null ? s.Profile.Description : s.Name); } });
				return str.ToString();
			}
		}
		/// <summary>
		/// The finalizer detaches the selection handler and drops its references; it leaves the
		/// static expand command alone if another instance now owns it.
		/// </summary>
		~StandardsViewModel(){
			if (_standardsRoot != null && _standardsRoot.MultipleSelectionService != null) {
				_standardsRoot.MultipleSelectionService.PropertyChanged -= new PropertyChangedEventHandler(OnMultipleSelectionServicePropertyChanged);
			}
			GetStandards = null;
			if (ExpandandCollapsedCommand == _expandandCollapsedCommand)
				ExpandandCollapsedCommand = null;
            FullValidatorCommand = null;
            IncrementalValidatorCommand = null;
			_standardsRoot = null;
			_validationManager = null;
		}
	}
}
