/*
 * Offers a fix that changes the tag type of the parent of the first flagged element. The
 * constructor stores the services and the validation result, then builds one tag-type drop-down
 * and seeds its parameter with "P", which is why HasDefaultValue can report true. Fix first copies
 * the chosen value from _fixParameters into _tagName. It then reads the flagged elements and
 * passes the parent tag and that value to RemediationServices.ConvertTag. Fix returns false
 * without calling the service when the tag type is empty, no element is flagged, or the parent is
 * not an ITag.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;
using Validation;

namespace Remediation
{
    internal class ConvertParentFixObject : FixObjImpl
    {
        /// <summary>
        /// Target tag type for the parent. It is filled from _fixParameters only when Fix calls
        /// SetFixParameters, so it stays empty until then.
        /// </summary>
        private string _tagName = string.Empty;

        public ConvertParentFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "ConvertParentFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;

            // Initialize fix parameters
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "ConvertParentFixObject", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "InitializeFixObjectGUI", "Begin");
            FixObjectGUIElement fixObject = new FixObjectGUIElement()
            {
                Label = Properties.Resources.TAG_TYPE,
                GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN,
                GuiDropDownType = DropDownType.TAG_TYPE,
                DefaultValue = "P"
            };
            _fixObjectGuiElements.Add(fixObject);
            // Seeds the same TAG_TYPE key that the parameterless SetFixParameters reads back, so a
            // Fix run with no user change still converts the parent to "P".
            SetFixParameters(Properties.Resources.TAG_TYPE, "P");
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "InitializeFixObjectGUI", "Finish");
        }
        // Implement abstract Methods To do the fix

        // Fix description
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "GetDescription", "Begin");
            string fixDescription = Properties.Resources.CONVERT_PARENT_TO_TYPE;
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "GetDescription", "Finish");
            return fixDescription;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "SetFixParameters", "Begin");
            // A missing key leaves _tagName unchanged, which before any successful read is the
            // empty string, and Fix then stops with false.
            if (_fixParameters.ContainsKey(Properties.Resources.TAG_TYPE))
            {
                _tagName = _fixParameters[Properties.Resources.TAG_TYPE].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "SetFixParameters", "Finish");
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "HasDefaultValue", "Finish");
            return true;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "Fix", "Begin");
            SetFixParameters();
            // An empty tag type is rejected before the model is touched, so ConvertTag never
            // receives an empty name.
            if (string.IsNullOrEmpty(_tagName))
            {
                ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "Fix", "Finish");
                return false;
            }
            List<IModelElement> listElementWithIssues = ValidationResu.GetElementsWithIssues();


            if (listElementWithIssues != null)
            {
                IModelElement element = listElementWithIssues.FirstOrDefault();
                if (element != null)
                {
                    // Only the first flagged element is used. A parent that is not an ITag,
                    // including a null parent, leaves parentTag null, and Fix falls through to
                    // return false.
                    ITag parentTag = (element.GetParent() is ITag) ? (element.GetParent() as ITag) : null;
                    if (parentTag != null)
                    {
                        // The service's own success flag becomes the result of Fix.
                        bool result = RemediationServices.ConvertTag(parentTag, _tagName);

                        ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "Fix", "Finish");
                        return result;
                    }
                }
            }
            // Every exit path logs Finish before returning, so each Begin entry in the action log
            // has a matching Finish.
            ActionLogger.GetInstance.Log("Remediation", "ConvertParentFixObject", "Fix", "Finish");
            return false;
        }
    }
}
