/*
 * Offers a fix that adds a role-map entry linking a custom tag to a standard tag type. The custom
 * tag comes from the validation result's AdditionalInfo and is shown read-only. The mapped-to type
 * is a drop-down seeded with "P", which is why HasDefaultValue reports true. Fix refreshes only
 * the mapped-to value from _fixParameters. It calls RemediationServices.CreateRoleMapEntry only
 * when both values are non-empty and returns the service's result.
 */
using CyviDor.Model;
using LoggerLibrary;
using Validation;

namespace Remediation
{
    internal class CreateRoleMapFixObject : FixObjImpl
    {
        /// <summary>
        /// Custom tag from AdditionalInfo. It is set once in the constructor and never re-read from
        /// the parameters.
        /// </summary>
        private string _customTag = string.Empty;
        /// <summary>
        /// Target type from the MAPPED_TO parameter, refreshed on each Fix.
        /// </summary>
        private string _mappedTo = string.Empty;

        public CreateRoleMapFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "CreateRoleMapFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            // Must be assigned before InitializeFixObjectGUI, because both the read-only field's
            // DefaultValue and the seeded CUSTOM_TAG parameter use it. The as cast gives null when
            // AdditionalInfo is not a string.
            _customTag = vObj.AdditionalInfo as string;

            // Initialize fix parameters
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "CreateRoleMapFixObject", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "InitializeFixObjectGUI", "Begin");
            // Read-only display of the custom tag. Edits cannot change it, and Fix takes the value
            // from _customTag rather than from this element.
            FixObjectGUIElement fixObject1 = new FixObjectGUIElement()
            {
                Label = Properties.Resources.CUSTOM_TAG,
                GUIType = GUIElementType.GUI_ELEMENT_TEXT_FIELD,
                GuiDropDownType = DropDownType.TAG_TYPE,
                DefaultValue = _customTag,
                IsReadOnly = true
            };

            _fixObjectGuiElements.Add(fixObject1);

            FixObjectGUIElement fixObject2 = new FixObjectGUIElement()
            {
                Label = Properties.Resources.MAPPED_TO,
                GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN,
                GuiDropDownType = DropDownType.TAG_TYPE,
                DefaultValue = "P"
            };

            _fixObjectGuiElements.Add(fixObject2);

            // Seeds both keys so the GUI defaults and the parameters agree. Only MAPPED_TO is read
            // back later.
            SetFixParameters(Properties.Resources.CUSTOM_TAG, _customTag);
            SetFixParameters(Properties.Resources.MAPPED_TO, "P");            
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "InitializeFixObjectGUI", "Finish");
        }

        // Implement abstract Methods To do the fix

        // Fix description
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "GetDescription", "Begin");
            string fixDescription = Properties.Resources.CREATE_ROLEMAP_ENTRY;
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "GetDescription", "Finish");
            return fixDescription;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "SetFixParameters", "Begin");
            // A missing MAPPED_TO key keeps the previous value, which starts empty and causes Fix
            // to return false.
            if (_fixParameters.ContainsKey(Properties.Resources.MAPPED_TO))
            {
                _mappedTo = _fixParameters[Properties.Resources.MAPPED_TO].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "SetFixParameters", "Finish");
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "HasDefaultValue", "Finish");
            return true;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "Fix", "Begin");
            SetFixParameters();
            // Both parts are required. A null AdditionalInfo, or an empty mapping, stops the fix
            // before any entry is created.
            if (string.IsNullOrEmpty(_customTag) || string.IsNullOrEmpty(_mappedTo))
            {
                ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "Fix", "Finish");
                return false;
            }

            bool result = RemediationServices.CreateRoleMapEntry(_customTag, _mappedTo);
            ActionLogger.GetInstance.Log("Remediation", "CreateRoleMapFixObject", "Fix", "Finish");
            return result;
        }
    }
}
