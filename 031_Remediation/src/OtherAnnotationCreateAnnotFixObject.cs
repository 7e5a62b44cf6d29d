/*
 * Fixes an issue by wrapping the first element with issues in a new Annot tag, which the
 * remediation services create as its parent. The flow matches the convert-parent fix, except that
 * the element itself is passed and a new tag is made rather than an existing parent being retyped.
 * Fix returns the service's result, or false when no element is available.
 */
namespace Remediation
{
    using System.Collections.Generic;
    using System.Linq;

    using CyviDor.Model;

    using Validation;

    internal class OtherAnnotationCreateAnnotFixObject : FixObjImpl
    {
        public OtherAnnotationCreateAnnotFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationCreateAnnotFixObject", "OtherAnnotationCreateAnnotFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationCreateAnnotFixObject", "OtherAnnotationCreateAnnotFixObject", "Finish");

        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationCreateAnnotFixObject", "GetDescription", "Begin");

            string desc = Properties.Resources.OTHER_ANNOTATION_CREATE_ANNOT;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationCreateAnnotFixObject", "GetDescription", "Finish");

            return desc;
        }


        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationCreateAnnotFixObject", "HasDefaultValue", "Begin");

            bool res = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationCreateAnnotFixObject", "HasDefaultValue", "Finish");

            return res;
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationCreateAnnotFixObject", "Fix", "Begin");

            // Anything other than a List<IModelElement>, including null, falls through to the
            // false return.
            if (ValidationResu.GetElementsWithIssues() is List<IModelElement> elements)
            {
                if (elements.FirstOrDefault() is IModelElement element)
                {
                    // The element goes to the service as an IModelElement with no cast to ITag, so
                    // an element of any kind is passed on unchanged.
                    var retVal = RemediationServices.CreateTagAsParent(element, "Annot");
                    LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationCreateAnnotFixObject", "Fix", "Finish");
                    return retVal;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OtherAnnotationCreateAnnotFixObject", "Fix", "Finish");

            return false;
        }
    }
}
