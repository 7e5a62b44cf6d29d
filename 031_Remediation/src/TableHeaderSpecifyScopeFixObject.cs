/*
 * Sets the scope of one table header cell. The constructor reads a proposed scope from the
 * validation result's AdditionalInfo, shows it as the default of a scope drop-down and seeds it as
 * a fix parameter. Fix first refreshes _scope from the fix parameters under the SCOPE key, so a
 * value chosen in the drop-down replaces the proposed one. It then applies the scope to the first
 * element with issues. HasDefaultValue reports whether a proposal was found.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation;

namespace Remediation
{
    class TableHeaderSpecifyScopeFixObject : FixObjImpl
    {
        /// <summary>
        /// Scope to apply; holds the proposal from AdditionalInfo until the parameterless
        /// SetFixParameters() overwrites it with the parameter value.
        /// </summary>
        string _scope = string.Empty;
        /// <summary>
        /// Set only when the proposal is a non-empty string; stays false otherwise.
        /// </summary>
        bool _defaultValueProvided;

        public TableHeaderSpecifyScopeFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "TableHeaderSpecifyScopeFixObject", "Begin");

            this.RemediationServices = remediationServices;

            this.ValidationResu = vObj;

            // A non-string AdditionalInfo makes the as cast yield null, so a missing value and a
            // non-string value both leave _scope null.
            _scope = this.ValidationResu.AdditionalInfo != null ? this.ValidationResu.AdditionalInfo as string : null;

            if (!string.IsNullOrEmpty(_scope))
            {
                _defaultValueProvided = true;
            }
          
            InitializeFixObjectGUI();

            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "TableHeaderSpecifyScopeFixObject", "Finish");
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "HasDefaultValue", "Begin");

            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "HasDefaultValue", "Finish");
            return _defaultValueProvided;
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "InitializeFixObjectGUI", "Begin");

            // The drop-down starts on the proposed scope, which may be null or empty.
            FixObjectGUIElement element = new FixObjectGUIElement() { Label = Remediation.Properties.Resources.SCOPE, GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN, GuiDropDownType = DropDownType.SCOPE, DefaultValue = _scope };
            _fixObjectGuiElements.Add(element);

            // Seeds the scope under the same SCOPE key that the parameterless SetFixParameters()
            // later looks up in _fixParameters.
            SetFixParameters(Remediation.Properties.Resources.SCOPE, _scope);

            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "InitializeFixObjectGUI", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "GetDescription", "Begin");

            string strDescRetVal = Remediation.Properties.Resources.PROVIDE_SCOPE;

            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "GetDescription", "Finish");

            return strDescRetVal;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "SetFixParameters", "Begin");

            // If the key is absent, _scope keeps its constructor value instead of being cleared.
            if (_fixParameters.ContainsKey(Remediation.Properties.Resources.SCOPE))
            {
                _scope = _fixParameters[Remediation.Properties.Resources.SCOPE].ToString();
            }

            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "SetFixParameters", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "Fix", "Begin");

            // This must run before the service call, so that the parameter value, not only the
            // constructor proposal, is what gets applied.
            SetFixParameters();
 
            List<IModelElement> elements = ValidationResu.GetElementsWithIssues();

            if (elements != null)
            {
                IModelElement element = elements.FirstOrDefault();
                if (element != null)
                {
                    // Only the first element with issues is targeted; it is cast to ITag before
                    // being passed along with the scope.
                    bool fixSuccessful = RemediationServices.SetHeaderCellScope(element as ITag, _scope);

                    ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "Fix", "Finish");

                    return fixSuccessful;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "TableHeaderSpecifyScopeFixObject", "Fix", "Finish");
            return false;
        }
    }
}
