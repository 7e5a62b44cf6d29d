/*
 * Variant of the tooltip fix that writes the user's text as alternate text on the annotation's
 * parent tag instead. The base constructor builds the input control by calling GetDescription,
 * which resolves to this class's override. As a result, both the control label and the parameter
 * key are the PROVIDE_ALT_TEXT text.
 */
using LoggerLibrary;
using Validation;

namespace Remediation
{
    class FormFieldWithoutTUParentAltFixObject : FormFieldWithoutTUFixObject
    {
        public FormFieldWithoutTUParentAltFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        : base(remediationServices, vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUParentAltFixObject", "FormFieldWithoutTUParentAltFixObject", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUParentAltFixObject", "FormFieldWithoutTUParentAltFixObject", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUParentAltFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.PROVIDE_ALT_TEXT;
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUParentAltFixObject", "GetDescription", "Finish");
            return ret;
        }

        /// <summary>
        /// When the parent is not a tag, the cast gives null and the fix returns false without
        /// calling the services.
        /// </summary>
        protected override bool FixFormField(CyviDor.Model.IAnnotation annot)
        {
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUParentAltFixObject", "FixFormField", "Begin");
            bool ret = false;
            CyviDor.Model.ITag parentTag = annot.GetParent() as CyviDor.Model.ITag;
            if (parentTag != null)
            {
                ret = RemediationServices.SetAltTextForElement(parentTag, _userResult);
            }
            ActionLogger.GetInstance.Log("Remediation", "FormFieldWithoutTUParentAltFixObject", "FixFormField", "Finish");
            return ret;
        }
    }
}
