using System.Collections.Generic;
using System.Collections;
using System.Collections.ObjectModel;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Validation;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using LoggerLibrary;

namespace GarsaNex.LanteTro.PDF.Result.Result{
	/// <summary>
	/// View model class to show standards and checkpoints in treeview
	/// </summary>
	   public class StandardViewModel : NotificationObject, IStandardViewModel {
		bool _isSelected;
		bool _isExpanded;
		/// <summary>
		/// Override To string method
		/// </summary>
		/// <returns>Description of method.</returns>
		public override string ToString() {
			ActionLogger.GetInstance.Log("Result", "StandardViewModel", "ToString", "Begin");
			// A collapsed node with children gets "collapse" appended. Leaves and expanded nodes
			// get an empty second part, leaving a trailing space.
			string str = string.Format("{0} {1}", Description, IsExpanded || Children == null || Children.Count == 0 ? string.Empty : "collapse");
			ActionLogger.GetInstance.Log("Result", "StandardViewModel", "ToString", "Finish");
			return str;
		}

		/// <summary>
		/// Ctor
		/// </summary>
		/// <param name="parent">Parent Standard View model</param>
		/// <param name="validator">Validator</param>
		/// <param name="profile">Standard Profile</param>

		public StandardViewModel(IStandardViewModel parent = null, IValidator validator = null, StandardProfile profile = null) {
			ActionLogger.GetInstance.Log("Result", "StandardViewModel", "StandardViewModel", "Begin");
			// Child nodes reuse the parent's service, so the whole tree shares one selection.
			MultipleSelectionService = parent == null ? new MultipleSelection<IStandardViewModel>() : parent.MultipleSelectionService;
			// The constructor does not add this node to the parent's Children; the caller must.
			Parent = parent;
			Validator = validator;
			Profile = profile;
			Children = new ObservableCollection<IStandardViewModel>();
			ActionLogger.GetInstance.Log("Result", "StandardViewModel", "StandardViewModel", "Finish");
		}
		/// <summary>
		/// Validator Interface
		/// </summary>
		public IValidator Validator {
			get;
			private set;
		}
		/// <summary>
		/// Standard Profiles
		/// </summary>
		public StandardProfile Profile {
			get;
			private set;
		}
		/// <summary>
		/// Name of standard view model
		/// </summary>
		public string Name {
			get; set;
		}
		/// <summary>
		/// Description Of View Model
		/// </summary>
		public string Description {
			get {
				// Test leaves show their profile text; group nodes show their name.
				return Profile != null ? Profile.Description : Name;
			}
		}
		
		/// <summary>
		/// Selection of standard view model
		/// </summary>
		public bool IsSelected {
			get {
				return _isSelected;
			}
			set {
				// The setter never stores the value. It publishes CHECK and toggles membership in
				// the selection service; _isSelected changes only through SetSelected.
				if (value != _isSelected) {
					DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<SelectionType>>().Publish(SelectionType.CHECK);
					MultipleSelectionService.AddOrRemoveFromSelectedItems(this, true);
				}
			}
		}
		/// <summary>
		/// Write-only. It updates the field and notifies IsSelected without touching the selection
		/// service or publishing an event.
		/// </summary>
		public bool SetSelected {
			set {
				if (value != _isSelected) {
					_isSelected = value;
					RaisePropertyChanged(() => IsSelected);
				}
			}
		}
		/// <summary>
		/// Return parent of current model
		/// </summary>
		public IStandardViewModel Parent {
			get;
			set;
		}
		/// <summary>
		/// Multiple selection service
		/// </summary>
		public MultipleSelection<IStandardViewModel> MultipleSelectionService {
			get;
			private set;
		}
		/// <summary>
		/// Returns children standard view models
		/// </summary>
		public ObservableCollection<IStandardViewModel> Children {
			get;
			set;
		}
		/// <summary>
		/// Determines whether the current item is expanded.
		/// </summary>
		/// <returns>
		/// true if the item is expanded; otherwise, false.
		/// </returns>
		public bool IsExpanded {
			get {
				return _isExpanded;
			}
			set {
				if (value != _isExpanded) {
					_isExpanded = value;
					RaisePropertyChanged(() => IsExpanded);
				}
				// Expanding a node also expands every ancestor, so the node becomes visible.
				// Collapsing does not propagate upward.
				if (_isExpanded && Parent != null)
					Parent.IsExpanded = true;
			}
		}
		/// <summary>
		/// IsSelected raize by user
		/// </summary>
		public bool IsUserSelected {
			get; set;
		}
		/// <summary>
		/// To get current page elements
		/// </summary>
		/// <returns>List IpageElement.</returns>
		public IList GetPageElements() {
			ActionLogger.GetInstance.Log("Result", "StandardViewModel", "GetPageElements", "Begin");
			List<IPageElement> _pagElement = new List<IPageElement>();
			ActionLogger.GetInstance.Log("Result", "StandardViewModel", "GetPageElements", "Finish");
			return _pagElement;
		}
		/// <summary>
		/// bring palne into view
		/// </summary>
		public void BringIntoView() {
			ActionLogger.GetInstance.Log("Result", "StandardViewModel", "BringIntoView", "Begin");
			// No property has this name; the notification is only a signal to listeners.
			RaisePropertyChanged("BringIntoView");
			ActionLogger.GetInstance.Log("Result", "StandardViewModel", "BringIntoView", "Finish");
		}
	}
}
