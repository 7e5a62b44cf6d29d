/*
 * Represents one node of a tree of standards whose selection and expansion state reach bound views
 * through property-change notifications. Nodes built with a parent share that parent's
 * multiple-selection service, so one tree uses the single service created by its root. Selection
 * requests from the view publish a user-selection event and go to that service, while the stored
 * state changes only through SetSelected. Expanding a node expands each of its ancestors in turn.
 */
#pragma warning disable CS1591, CS0693, CS0219

using Validation;

using System.Collections.ObjectModel;


using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using GarsaNex.LanteTro.PDF.Infrastructure;
using System.Collections;
using System.Collections.Generic;

namespace GarsaNex.LanteTro.PDF.Result.Result
{
    public class StandardViewModel : NotificationObject, IStandardViewModel, IMultipleSelection<IStandardViewModel>
    {
        #region Class Fields ...
        private IEventAggregator _eventAggregator;
        private bool _isSelected;
        private bool _isExpanded;
        #endregion

        #region ToString() override...
        public override string ToString()
        {
            // Adds "collapse" only for a collapsed node that has children, e.g. "Chapter 2
            // collapse"; an expanded or childless node gives "Chapter 2 " with a trailing space.
            return string.Format("{0} {1}", Description, IsExpanded || Children == null || (Children != null && Children.Count == 0) ? string.Empty : "collapse");
        }
        #endregion

        #region Constructor(s) ...
        public StandardViewModel(IEventAggregator eventAggregator, IStandardViewModel parent = null, IValidator validator = null, 
            StandardProfile profile = null)
        {
            _eventAggregator = eventAggregator;
            // A root node (null parent) creates the shared service, and every descendant reuses
            // its parent's.
            MultipleSelectionService = parent == null ? new MultipleSelection<IStandardViewModel>() : parent.MultipleSelectionService;
            Parent = parent;
            Validator = validator;
            Profile = profile;
            Children = new ObservableCollection<IStandardViewModel>();
        }
        #endregion
        
        #region Validator ...
        public IValidator Validator { get; private set; }
        #endregion

        #region Profile ...
        public StandardProfile Profile { get; private set; }

        #endregion
        #region Name ...

        public string Name { get; set; }

        #endregion

        #region Description ...

        /// <summary>
        /// Falls back to Name when no profile was supplied.
        /// </summary>
        public string Description { get { return Profile != null ? Profile.Description : Name; } }


        #endregion

        #region IsSelected ...

        public bool IsSelected
        {
            get { return _isSelected; }

            // Leaves _isSelected unchanged; it publishes UserSelected and hands this node to the
            // shared selection service.
            set
            {
                if (value != _isSelected)
                {
                    _eventAggregator.GetEvent<CompositePresentationEvent<SelectionType>>().Publish(SelectionType.UserSelected);
                    MultipleSelectionService.AddOrRemoveFromSelectedItems(this, true);
                }
            }
        }

        /// <summary>
        /// Write-only path that actually updates the stored state and notifies the view.
        /// </summary>
        public bool SetSelected
        {
            set
            {
                if (value != _isSelected)
                {
                    _isSelected = value;
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }
        #endregion

        #region Parent ...

        public IStandardViewModel Parent { get; set; }

        #endregion

        #region MultipleSelectionService ...
        public MultipleSelection<IStandardViewModel> MultipleSelectionService { get; private set; }
        #endregion

        #region Children ...
        public ObservableCollection<IStandardViewModel> Children { get; set; }
        #endregion

        #region IsExpanded ...
        public bool IsExpanded
        {
            get { return _isExpanded; }

            set
            {
                if (value != _isExpanded)
                {
                    _isExpanded = value;
                    RaisePropertyChanged(() => IsExpanded);
                }

                // Runs even when the value did not change, so setting true again still walks up
                // the chain to the root.
                if (_isExpanded && Parent != null)
                {
                    Parent.IsExpanded = true;
                }
            }
        }
        #endregion

        #region IsUserSelected ...
        public bool IsUserSelected { get; set; }
        #endregion

        public IList GetPageElements()
        {
            // Returns a new empty list on each call.
            return new List<CyviDor.Model.IPageElement>();
        }

        public void BringIntoView()
        {
            // No property has this name; the notification lets listening views react by scrolling
            // the node into view.
            RaisePropertyChanged("BringIntoView");
        }
    }
}
