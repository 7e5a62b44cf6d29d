/*
 * Fixes an issue by using the remediation services to change the tag that contains the first
 * element with issues into an Annot tag. It takes no user input: HasDefaultValue is false, and Fix
 * reads only the validation result. Fix returns whatever ConvertTag reports, or false when there
 * is no element to work on.
 */
namespace Remediation
{
    using System.Collections.Generic;
    using System.Linq;

    using CyviDor.Model;

    using Validation;

    internal class OtherAnnotationConvertParentToAnnotFixObject : FixObjImpl
    {

        public OtherAnnotationConvertParentToAnnotFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationConvertParentToAnnotFixObject", "OtherAnnotationConvertParentToAnnotFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationConvertParentToAnnotFixObject", "OtherAnnotationConvertParentToAnnotFixObject", "Finish");
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationConvertParentToAnnotFixObject", "GetDescription", "Begin");

            string desc = Properties.Resources.OTHER_ANNOTATION_TO_ANNOT;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationConvertParentToAnnotFixObject", "GetDescription", "Finish");

            return desc;
        }


        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationConvertParentToAnnotFixObject", 
                "HasDefaultValue", "Begin");

            bool res = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationConvertParentToAnnotFixObject", 
                "HasDefaultValue", "Finish");

            return res;
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationConvertParentToAnnotFixObject", "Fix", "Begin");
            // Only a List<IModelElement> passes this test. Null or any other collection type skips
            // straight to the final false return.
            if (ValidationResu.GetElementsWithIssues() is List<IModelElement> elements)
            {
                // Only the first element is handled, even if several have issues. An empty list or
                // a null first entry ends in false.
                if (elements.FirstOrDefault() is IModelElement element)
                {
                    // The parent is converted, not the element itself. If the parent is not an
                    // ITag, the as-cast passes null to ConvertTag.
                    var retVal = RemediationServices.ConvertTag(element.GetParent() as ITag, "Annot");
                    LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationConvertParentToAnnotFixObject", "Fix", "Finish");
                    return retVal;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationConvertParentToAnnotFixObject", "Fix", "Finish");

            return false;
        }
    }
}
