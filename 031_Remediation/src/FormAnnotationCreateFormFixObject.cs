/*
 * Fix object that asks the remediation services to create a new Form tag as the parent of the
 * first element the validation result flags. The element is passed as the model object it is,
 * without a cast. Fix returns whatever CreateTagAsParent returns, and no user input or default
 * value is involved.
 */
using LoggerLibrary;
using System.Linq;
using Validation;

namespace Remediation
{
    class FormAnnotationCreateFormFixObject : FixObjImpl
    {
        public FormAnnotationCreateFormFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationCreateFormFixObject", "FormAnnotationCreateFormFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationCreateFormFixObject", "FormAnnotationCreateFormFixObject", "Finish");
        }
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationCreateFormFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.FORM_ANNOTATION_CREATE_FORM_TAG;
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationCreateFormFixObject", "GetDescription", "Finish");
            return ret;
        }
        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationCreateFormFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationCreateFormFixObject", "HasDefaultValue", "Finish");
            return false;
        }
        /// <summary>
        /// A null or empty issue list returns false without any call to the services. Flagged
        /// elements after the first are ignored.
        /// </summary>
        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationCreateFormFixObject", "Fix", "Begin");
            var modelObjs = ValidationResu.GetElementsWithIssues();
            if (modelObjs != null)
            {
                var formModelElem = modelObjs.FirstOrDefault();
                if (formModelElem != null)
                {
                    // The tag name is fixed to "Form", unlike the heading fix, which derives its
                    // name at construction.
                    bool ret = RemediationServices.CreateTagAsParent(formModelElem, "Form");
                    ActionLogger.GetInstance.Log("Remediation", "FormAnnotationCreateFormFixObject", "Fix", "Finish");
                    return ret;
                }
            }
            ActionLogger.GetInstance.Log("Remediation", "FormAnnotationCreateFormFixObject", "Fix", "Finish");
            return false;
        }
    }
}
