/*
 * Fix object that sets the tooltip of an annotation from text the user supplies. The constructor
 * pre-fills the tooltip from the validation result's extra information when that is a non-empty
 * string. It stores that text as a fix parameter under the TOOLTIP label, marks a default as
 * available, and adds one text-area control showing it. The caller may overwrite the parameter
 * under that label before Fix runs. Fix copies the parameter back, refuses an empty value, and
 * applies it to the first flagged element; afterwards the caller is asked to prompt for
 * confirmation.
 */
using LoggerLibrary;
using System.Linq;
using Validation;

namespace Remediation
{
    class FormAnnotationNoTooltipFixObject : FixObjImpl
    {
        public FormAnnotationNoTooltipFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "FormAnnotationNoTooltipFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;

            // The as cast leaves _toolTip null when the extra information is not a string. Only a
            // non-empty string counts as a default; otherwise the parameter table gets no entry
            // for this label.
            if (ValidationResu.AdditionalInfo != null)
            {
                _toolTip = ValidationResu.AdditionalInfo as string;
                if (!string.IsNullOrEmpty(_toolTip))
                {
                    _hasDefaultValue = true;
                    SetFixParameters(Properties.Resources.TOOLTIP, _toolTip);
                }
            }

            // Runs after the pre-fill, so the control's default shows the pre-filled text, or the
            // empty or null value otherwise.
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "FormAnnotationNoTooltipFixObject", "Finish");
        }
        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "InitializeFixObjectGUI", "Begin");
            FixObjectGUIElement tooltip = new FixObjectGUIElement();
            tooltip.Label = Properties.Resources.TOOLTIP;
            tooltip.GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA;
            tooltip.DefaultValue = _toolTip;
            _fixObjectGuiElements.Add(tooltip);
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "InitializeFixObjectGUI", "Finish");
        }

        /// <summary>
        /// Field initializers run before the constructor body, so these values stand when no usable
        /// extra information exists.
        /// </summary>
        bool _hasDefaultValue = false;

        string _toolTip = string.Empty;

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "HasDefaultValue", "Finish");
            return _hasDefaultValue;
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.PROVIDE_TOOLTIP;
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "GetDescription", "Finish");
            return ret;
        }

        public override ActionAfterFix GetActionAfterFix()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "GetActionAfterFix", "Begin");
            // The round trip through int leaves the value unchanged, so ACTION_PROMPT_CONFIRM is
            // always returned.
            int ret = (int)ActionAfterFix.ACTION_PROMPT_CONFIRM;
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "GetActionAfterFix", "Finish");
            return (ActionAfterFix)ret;
        }

        public override string GetPassedDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "GetPassedDescription", "Begin");
            string ret = Validation.ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_PASSED");
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "GetPassedDescription", "Finish");
            return ret;
        }

        /// <summary>
        /// Parameterless overload beside the base SetFixParameters(label, value). It pulls a
        /// caller-set TOOLTIP value into _toolTip and keeps the pre-filled text when the key is
        /// absent.
        /// </summary>
        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "SetFixParameters", "Begin");
            if (_fixParameters.ContainsKey(Properties.Resources.TOOLTIP))
            {
                _toolTip = _fixParameters[Properties.Resources.TOOLTIP].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "SetFixParameters", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "Fix", "Begin");
            SetFixParameters();
            // An empty tooltip, whether never supplied or set empty by the caller, fails the fix
            // before any element is looked up.
            if (string.IsNullOrEmpty(_toolTip))
            {
                ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "Fix", "Finish");
                return false;
            }
            var modelObjs = ValidationResu.GetElementsWithIssues();
            if (modelObjs != null)
            {
                var link = modelObjs.FirstOrDefault();
                if (link != null)
                {
                    // A first element that is not an IAnnotation becomes null through the cast and
                    // is still handed to the services.
                    bool ret = RemediationServices.SetToolTipForFormField((link as CyviDor.Model.IAnnotation), _toolTip);
                    ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "Fix", "Finish");
                    return ret;
                }
            }
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationNoTooltipFixObject", "Fix", "Finish");
            return false;
        }
    }
}
