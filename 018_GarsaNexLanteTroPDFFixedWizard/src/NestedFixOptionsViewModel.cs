/*
 * Wizard step that lists the descriptions of a set of nested fix objects and lets the user pick
 * one. The option list is built on the first read of FixOptions and then cached. SelectedOption
 * defaults to the first option on its first read. Each change finds the fix object with that
 * description, stores it in FixElement.FixObject and asks FixElement to recheck IsValid. Unlike
 * the top-level options step, it has no result object and shows no checkpoint texts.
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
    public class NestedFixOptionsViewModel : FixedWizardViewModelBase
    {
        #region Private Members

        private int _pageCounter;
        private List<IFixObject> _fixObjects;
        private ObservableCollection<String> _fixOptions;
        private String _selectedOption = string.Empty;

        #endregion

        public NestedFixOptionsViewModel(List<IFixObject> fixObjects, FixElement element, int pageCounter) : base(element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "NestedFixOptionsViewModel", "NestedFixOptionsViewModel", "Begin");
            this._fixObjects = fixObjects;
            this._pageCounter = pageCounter;
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "NestedFixOptionsViewModel", "NestedFixOptionsViewModel", "Finish");
        }

        #region Public Members

        public override string DisplayName
        {
            // The title is the Step resource text, a space and the step number; a counter of 2
            // gives the step text followed by " 2".
            get { return PDF.SataLiteResources.UI.Step + " " + _pageCounter; }
        }

        public ObservableCollection<string> FixOptions
        {
            get
            {
                // Built on the first read and cached, so later changes to the fix object list do
                // not appear here.
                if (_fixOptions == null)
                {
                    return CreateAvailableFixOptions();
                }

                return _fixOptions;
            }
        }

        private ObservableCollection<string> CreateAvailableFixOptions()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "NestedFixOptionsViewModel", "CreateAvailableFixOptions", "Begin");
            ObservableCollection<String> options = new ObservableCollection<String>();

            // A null or empty fix object list gives an empty option list, which leaves
            // SelectedOption null and the step invalid.
            if (_fixObjects != null && _fixObjects.Count > 0)
            {
                foreach (IFixObject item in _fixObjects)
                {
                    options.Add(item.GetDescription());
                }

            }
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "NestedFixOptionsViewModel", "CreateAvailableFixOptions", "Finish");
            return _fixOptions = options;
        }

        public String SelectedOption
        {
            get
            {
                // The first read selects the first option through the setter, which also stores
                // its fix object; with options X and Y, X becomes selected. With no options, the
                // value stays null.
                if (string.IsNullOrEmpty(_selectedOption))
                {
                    return SelectedOption = FixOptions.FirstOrDefault();
                }
                return _selectedOption;
            }
            set
            {
                // Assigning the same value again is ignored, so no lookup or notification runs.
                if (_selectedOption != value)
                {
                    _selectedOption = value;
                    GetSelectedFixObjectFromDescrption(value);
                    RaisePropertyChanged(() => SelectedOption);
                    FixElement.FixedPropertyChanged("IsValid");
                }
            }
        }


        private void GetSelectedFixObjectFromDescrption(string value)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "NestedFixOptionsViewModel", "GetSelectedFixObjectFromDescrption", "Begin");
            // Matching is by description text, so of two fix objects with equal descriptions the
            // first in the list wins; a value with no match stores null.
            var fixObject = _fixObjects.Where(c => c.GetDescription() == value);
            FixElement.FixObject = fixObject.FirstOrDefault();
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "NestedFixOptionsViewModel", "GetSelectedFixObjectFromDescrption", "Finish");
        }

        #endregion Public Members

        #region FixedWizardViewModelBase

        internal override bool IsValid()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "NestedFixOptionsViewModel", "IsValid", "Begin");
            // Reading SelectedOption may apply the default selection, so this check can itself set
            // FixElement.FixObject.
            bool res = !string.IsNullOrEmpty(SelectedOption);
            LoggerLibrary.ActionLogger.GetInstance.Log("FixedWizard", "NestedFixOptionsViewModel", "IsValid", "Finish");
            return res;

        }

        #endregion
    }
}
