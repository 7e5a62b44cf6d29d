/*
 * Backs one wizard step that lists the descriptions of the supplied fix objects and lets the user
 * choose one of them. The option list is built on the first read of FixOptions and then cached.
 * SelectedOption defaults to the first option on its first read. Each change maps the chosen
 * description back to its fix object, stores it in FixElement.FixObject and asks FixElement to
 * recheck IsValid. The checkpoint, standard and description texts come from the result object.
 */
using GarsaNex.LanteTro.PDF.SataLiteResources;
using Remediation;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using GarsaNex.LanteTro.PDF.Infrastructure;

namespace GarsaNex.LanteTro.PDF.FixedWizard
{
    public class FixOptionsViewModel : FixedWizardViewModelBase
    {
        #region Private Members

        private int _pageCounter;

        /// <summary>
        /// Source of the checkpoint, standard and description texts; when it is null, the option
        /// list stays empty.
        /// </summary>
        private ResultObject _resultObject;
        /// <summary>
        /// Fix objects offered in this step, in the same order as their descriptions appear in
        /// FixOptions.
        /// </summary>
        private List<IFixObject> _fixObjects;

        private String _checkpointName;
        private String _standardName;
        private String _description;
        private ObservableCollection<String> _fixOptions;
        private String _selectedOption = string.Empty;

        #endregion

        public FixOptionsViewModel(ResultObject resultObject, FixElement element, int pageCounter, List<IFixObject> fixObjects) : base(element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsViewModel", "FixOptionsViewModel", "Begin");
            this._resultObject = resultObject;
            this._pageCounter = pageCounter;
            this._fixObjects = fixObjects;
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsViewModel", "FixOptionsViewModel", "Finish");
        }

        #region Public Members

        public override string DisplayName
        {
            // The title is the Step resource text, a space and the step number; with a counter of
            // 3 it ends in " 3".
            get { return PDF.SataLiteResources.UI.Step + " " + _pageCounter; }
        }

        public string CheckpointName
        {
            // Each read reloads the field from the result object, so a value stored by the setter
            // lasts only until the next read.
            get { return _checkpointName = _resultObject.CheckpointName; }
            set
            {
                _checkpointName = value;
                RaisePropertyChanged(() => CheckpointName);
            }
        }

        public string StandardName
        {
            get { return _standardName = _resultObject.StandardName; }
            set
            {
                _standardName = value;
                RaisePropertyChanged(() => StandardName);
            }
        }

        public string Description
        {
            get { return _description = _resultObject.ValidateResult.Description; }
            set
            {
                _description = value;
                RaisePropertyChanged(() => Description);
            }
        }

        public ObservableCollection<String> FixOptions
        {
            get
            {
                // The list is built once and cached in _fixOptions by CreateAvailableFixOptions,
                // so later changes to the fix object list do not show up here.
                if (_fixOptions == null)
                {
                    return CreateAvailableFixOptions();
                }

                return _fixOptions;
            }
        }

        private ObservableCollection<string> CreateAvailableFixOptions()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsViewModel", "CreateAvailableFixOptions", "Begin");
            ObservableCollection<String> options = new ObservableCollection<String>();
             RemediationServices remediationService = new RemediationServices();

            // A null result object yields an empty list, which leaves SelectedOption null and
            // IsValid false.
            if (_resultObject != null)
            {
                // One entry per fix object in list order; two objects with the same description
                // give two equal entries.
                foreach (IFixObject item in _fixObjects)
                {
                    options.Add(item.GetDescription());
                }

            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsViewModel", "CreateAvailableFixOptions", "Finish");
            return _fixOptions = options;
        }

        public String SelectedOption
        {
            get
            {
                // On the first read, the first option is assigned through the setter, so the
                // matching fix object is stored as a side effect. With options A and B, the first
                // read selects A. With no options, FirstOrDefault gives null and the value stays
                // null.
                if (string.IsNullOrEmpty(_selectedOption))
                {
                    return SelectedOption = FixOptions.FirstOrDefault();
                }
                return _selectedOption;
            }
            set
            {
                // Reassigning the current value is ignored, so no lookup or notification runs.
                if (_selectedOption != value)
                {
                    _selectedOption = value;
                    GetSelectedFixObjectFromDescrption(value);
                    RaisePropertyChanged(() => SelectedOption);
                    // Lets the FixElement re-evaluate this step's validity after its fix object
                    // has changed.
                    FixElement.FixedPropertyChanged("IsValid");
                }
            }
        }

        private void GetSelectedFixObjectFromDescrption(string value)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsViewModel", "GetSelectedFixObjectFromDescrption", "Begin");
            // Matches by description text, so when two fix objects share a description the first
            // in the list is chosen; a value with no match stores null.
            var fixObject = _fixObjects.Where(c => c.GetDescription() == value);
            FixElement.FixObject = fixObject.FirstOrDefault();
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsViewModel", "GetSelectedFixObjectFromDescrption", "Finish");
        }

        #endregion Public Members

        #region FixedWizardViewModelBase

        internal override bool IsValid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsViewModel", "IsValid", "Begin");
            // Reading SelectedOption here can perform the default selection, so validation alone
            // can store the first fix object in FixElement.
            bool res = !string.IsNullOrEmpty(SelectedOption);
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "FixOptionsViewModel", "IsValid", "Finish");
            return res;
        }

        #endregion
    }
}
