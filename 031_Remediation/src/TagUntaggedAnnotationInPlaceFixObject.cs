/*
 * Tags one untagged annotation where it stands. Fix takes the first element from the validation
 * result's elements with issues, casts it to IAnnotation and asks the remediation service to tag
 * it, returning that call's outcome. No input fields are built and HasDefaultValue is false, so
 * nothing needs to be supplied before Fix.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation;

namespace Remediation
{
    class TagUntaggedAnnotationInPlaceFixObject : FixObjImpl
    {
        public TagUntaggedAnnotationInPlaceFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "TagUntaggedAnnotationInPlaceFixObject", "TagUntaggedAnnotationInPlaceFixObject", "Begin");

            this.RemediationServices = remediationServices;

            this.ValidationResu = vObj;

            ActionLogger.GetInstance.Log("Remediation", "TagUntaggedAnnotationInPlaceFixObject", "TagUntaggedAnnotationInPlaceFixObject", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "TagUntaggedAnnotationInPlaceFixObject", "GetDescription", "Begin");

            string strDescRetVal = Remediation.Properties.Resources.DETECT_TAG_ANNOTATION;

            ActionLogger.GetInstance.Log("Remediation", "TagUntaggedAnnotationInPlaceFixObject", "GetDescription", "Finish");

            return strDescRetVal;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "TagUntaggedAnnotationInPlaceFixObject", "HasDefaultValue", "Begin");

            ActionLogger.GetInstance.Log("Remediation", "TagUntaggedAnnotationInPlaceFixObject", "HasDefaultValue", "Finish");
            // This fix has no parameters, so there is no default to report.
            return false;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "TagUntaggedAnnotationInPlaceFixObject", "Fix", "Begin");

            List<IModelElement> elements = ValidationResu.GetElementsWithIssues();

            if (elements != null)
            {
                IModelElement element = elements.FirstOrDefault();
                if (element != null)
                {
                    // Only the first element is handled; one that is not an IAnnotation reaches
                    // the service as null.
                    bool fixSuccessful = RemediationServices.TagUntaggedAnnotationInPlace(element as IAnnotation);

                    ActionLogger.GetInstance.Log("Remediation", "TagUntaggedAnnotationInPlaceFixObject", "Fix", "Finish");

                    return fixSuccessful;
                }
            }

            // Reached for a null or empty list; Finish is logged on this path too before returning
            // false.
            ActionLogger.GetInstance.Log("Remediation", "TagUntaggedAnnotationInPlaceFixObject", "Fix", "Finish");

            return false;
        }
    }
}
