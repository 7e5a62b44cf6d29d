/*
 * Offers a fix that converts the first flagged element itself to a chosen tag type. The
 * constructor builds one tag-type drop-down and seeds its parameter with "P", so HasDefaultValue
 * reports true and the fix can run without user input. Fix refreshes _tagName from _fixParameters
 * through the parameterless SetFixParameters. It then passes the first flagged element and that
 * value to RemediationServices.ConvertTag and returns the service's result. It returns false early
 * when the tag type is empty, the list is null, or the first element is null.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;
using Validation;

namespace Remediation
{
    internal class ConvertTagFixObject : FixObjImpl
    {
        /// <summary>
        /// Target tag type. It is read from _fixParameters at the start of each Fix, so a value
        /// changed after construction is picked up.
        /// </summary>
        private string _tagName = string.Empty;

        public ConvertTagFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "ConvertTagFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;

            // Initialize fix parameters
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "ConvertTagFixObject", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "InitializeFixObjectGUI", "Begin");
            FixObjectGUIElement fixObject = new FixObjectGUIElement()
            {
                Label = Properties.Resources.TAG_TYPE,
                GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN,
                GuiDropDownType = DropDownType.TAG_TYPE,
                DefaultValue = "P"
            };

            _fixObjectGuiElements.Add(fixObject);
            // Seeds the TAG_TYPE key with "P", matching the drop-down's DefaultValue, so that key
            // exists before Fix reads it.
            SetFixParameters(Properties.Resources.TAG_TYPE, "P");            
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "InitializeFixObjectGUI", "Finish");
        }

        // Fix description
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "GetDescription", "Begin");
            string fixDescription = Properties.Resources.CONVERT_TAG_TO_TYPE;
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "GetDescription", "Finish");
            return fixDescription;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "SetFixParameters", "Begin");
            // When the key is absent, the previous value stays in place. It starts as the empty
            // string, which makes Fix return false.
            if (_fixParameters.ContainsKey(Properties.Resources.TAG_TYPE))
            {
                _tagName = _fixParameters[Properties.Resources.TAG_TYPE].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "SetFixParameters", "Finish");
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "HasDefaultValue", "Finish");
            return true;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "Fix", "Begin");
            SetFixParameters();
            // Checked after the refresh, so an empty or cleared tag type stops the fix before the
            // model is read.
            if (string.IsNullOrEmpty(_tagName))
            {
                ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "Fix", "Finish");
                return false;
            }
            List<IModelElement> listElementWithIssues = ValidationResu.GetElementsWithIssues();

            if (listElementWithIssues != null)
            {
                IModelElement element = listElementWithIssues.FirstOrDefault();
                if (element != null)
                {
                    // Unlike the parent variant, the flagged element itself is converted. The as
                    // cast yields null for a non-ITag element, and the call is made with whatever
                    // the cast gives.
                    bool result = RemediationServices.ConvertTag(element as ITag, _tagName);
                    ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "Fix", "Finish");
                    return result;
                }
            }
            // Reached when the list is null or its first entry is null, after a Finish log that
            // keeps the Begin/Finish pairs balanced.
            ActionLogger.GetInstance.Log("Remediation", "ConvertTagFixObject", "Fix", "Finish");
            return false;
        }
    }
}
