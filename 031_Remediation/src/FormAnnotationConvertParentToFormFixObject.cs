/*
 * Fix object that converts the parent of a flagged element into a Form tag. Fix takes the first
 * element the validation result lists with issues and looks up its parent. It passes that parent,
 * as a tag, to the remediation services' ConvertTag with the tag name "Form". It needs no user
 * input and reports no default value.
 */
using LoggerLibrary;
using System.Linq;
using Validation;

namespace Remediation
{
    class FormAnnotationConvertParentToFormFixObject : FixObjImpl
    {
        public FormAnnotationConvertParentToFormFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationConvertParentToFormFixObject", "FormAnnotationConvertParentToFormFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationConvertParentToFormFixObject", "FormAnnotationConvertParentToFormFixObject", "Finish");
        }
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationConvertParentToFormFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.FORM_ANNOTATION_TO_FORM;
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationConvertParentToFormFixObject", "GetDescription", "Finish");
            return ret;
        }
        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationConvertParentToFormFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationConvertParentToFormFixObject", "HasDefaultValue", "Finish");
            return false;
        }
        /// <summary>
        /// Only the first flagged element is handled. A null or empty list makes Fix return false
        /// without calling the services.
        /// </summary>
        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationConvertParentToFormFixObject", "Fix", "Begin");
            var modelObjs = ValidationResu.GetElementsWithIssues();
            if (modelObjs != null)
            {
                var formModelElem = modelObjs.FirstOrDefault();
                if (formModelElem != null)
                {
                    // The as cast yields null when the parent is not an ITag, and that null is
                    // passed on to ConvertTag as is.
                    bool ret = RemediationServices.ConvertTag((formModelElem.GetParent() as CyviDor.Model.ITag), "Form");
                    ActionLogger.GetInstance.Log("Remediation", "FormAnnotationConvertParentToFormFixObject", "Fix", "Finish");
                    return ret;
                }
            }
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationConvertParentToFormFixObject", "Fix", "Finish");
            return false;
        }
    }
}
