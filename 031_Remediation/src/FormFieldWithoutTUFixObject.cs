/*
 * Fix object that asks the user for one line of text and writes it onto the first flagged
 * annotation. Here the text becomes the annotation's tooltip, and subclasses redirect it through
 * FixFormField. Both the control label and the parameter key come from GetDescription, so a caller
 * must store the answer under exactly the description text. Fix first copies the stored answer
 * into _userResult, then checks the text and the element type before calling FixFormField.
 */
using LoggerLibrary;
using System.Linq;
using Validation;

namespace Remediation
{
    class FormFieldWithoutTUFixObject : FixObjImpl
    {
        /// <summary>
        /// Holds the caller's answer once Fix has read it. It stays null until then, or when no
        /// answer was stored.
        /// </summary>
        protected string _userResult;

        public FormFieldWithoutTUFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "FormFieldWithoutTUFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "FormFieldWithoutTUFixObject", "Finish");
        }

        /// <summary>
        /// Called from the constructor, so GetDescription resolves to the most derived override; in
        /// a subclass, the label is that subclass's description. No default value is set on the
        /// control.
        /// </summary>
        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "InitializeFixObjectGUI", "Begin");
            string label = GetDescription();
            FixObjectGUIElement tooltip = new FixObjectGUIElement();
            tooltip.Label = label;
            tooltip.GUIType = GUIElementType.GUI_ELEMENT_TEXT_FIELD;
            _fixObjectGuiElements.Add(tooltip);
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "InitializeFixObjectGUI", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.FORM_FIELD_TOOLTIP;
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "GetDescription", "Finish");
            return ret;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        /// <summary>
        /// Looks the answer up under the same description text used as the control label. With no
        /// entry, _userResult keeps its earlier value.
        /// </summary>
        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "SetFixParameters", "Begin");
            string label = GetDescription();
            if (_fixParameters.ContainsKey(label))
            {
                _userResult = _fixParameters[label].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "SetFixParameters", "Finish");
        }

        override public bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "Fix", "Begin");
            bool success = false;
            SetFixParameters();
            // Null, empty or whitespace-only text, such as "   ", fails the fix before any element
            // is looked up.
            if (string.IsNullOrWhiteSpace(_userResult))
            {
                success = false;
            }
            else
            {
                var modelObjs = ValidationResu.GetElementsWithIssues();
                if (modelObjs != null)
                {
                    var model = modelObjs.FirstOrDefault();
                    // Only an annotation can be fixed. Any other first element, or an empty list,
                    // leaves success false.
                    if (model != null && model is CyviDor.Model.IAnnotation)
                    {
                        CyviDor.Model.IAnnotation annot = model as CyviDor.Model.IAnnotation;
                        success = FixFormField(annot);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "Fix", "Finish");
            return success;
        }

        /// <summary>
        /// Override point: this version sets the annotation's tooltip and returns the services'
        /// result.
        /// </summary>
        protected virtual bool FixFormField(CyviDor.Model.IAnnotation annot)
        {
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "FixFormField", "Begin");
            bool ret = RemediationServices.SetAnnotationToolTip(annot, _userResult);
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUFixObject", "FixFormField", "Finish");
            return ret;
        }
    }
}
