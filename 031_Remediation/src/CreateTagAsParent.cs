/*
 * Offers a fix that creates a new tag of a chosen type as the parent of the first flagged element.
 * The constructor builds one tag-type drop-down and seeds its parameter with "P", so
 * HasDefaultValue reports true. Fix reads the current TAG_TYPE value into _tagName. It then passes
 * the first flagged element, uncast, and that type to RemediationServices.CreateTagAsParent. Fix
 * returns false when the type is empty, the list is null, or its first element is null.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;
using Validation;

namespace Remediation
{
    internal class CreateTagAsParent : FixObjImpl
    {
        /// <summary>
        /// Type of the parent tag to create. It is refreshed from _fixParameters at the start of
        /// Fix.
        /// </summary>
        private string _tagName = string.Empty;

        public CreateTagAsParent(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "CreateTagAsParent", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;

            // Initialize fix parameters
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "CreateTagAsParent", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "InitializeFixObjectGUI", "Begin");
            FixObjectGUIElement fixObject = new FixObjectGUIElement()
            {
                Label = Properties.Resources.TAG_TYPE,
                GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN,
                GuiDropDownType = DropDownType.TAG_TYPE,
                DefaultValue = "P"
            };
            _fixObjectGuiElements.Add(fixObject);
            // Uses the same TAG_TYPE key the parameterless SetFixParameters reads, so an untouched
            // fix creates a "P" parent.
            SetFixParameters(Properties.Resources.TAG_TYPE, "P");
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "InitializeFixObjectGUI", "Finish");
        }
        // Implement abstract Methods To do the fix

        // Fix description
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "GetDescription", "Begin");
            string fixDescription = Properties.Resources.CREATE_TYPE_AS_PARENT;
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "GetDescription", "Finish");
            return fixDescription;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "SetFixParameters", "Begin");
            // An absent key leaves _tagName unchanged, which is empty unless a previous Fix
            // already read a value.
            if (_fixParameters.ContainsKey(Properties.Resources.TAG_TYPE))
            {
                _tagName = _fixParameters[Properties.Resources.TAG_TYPE].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "SetFixParameters", "Finish");
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "HasDefaultValue", "Finish");
            return true;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "Fix", "Begin");
            SetFixParameters();
            // An empty type stops the fix before the validation result is queried.
            if (string.IsNullOrEmpty(_tagName))
            {
                ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "Fix", "Finish");
                return false;
            }
            List<IModelElement> listElementWithIssues = ValidationResu.GetElementsWithIssues();


            if (listElementWithIssues != null)
            {
                IModelElement element = listElementWithIssues.FirstOrDefault();
                if (element != null)
                {
                    // The element is passed as a plain IModelElement, so no tag check or cast is
                    // needed here. Only the first flagged element gets a new parent.
                    bool result = RemediationServices.CreateTagAsParent(element, _tagName);

                    ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "Fix", "Finish");
                    return result;
                }
            }
            ActionLogger.GetInstance.Log("Remediation", "CreateTagAsParent", "Fix", "Finish");
            return false;
        }
    }
}
