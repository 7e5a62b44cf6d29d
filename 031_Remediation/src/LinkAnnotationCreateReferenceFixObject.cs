/*
 * Offers a remediation that places a newly created Reference tag above a flagged link annotation.
 * The constructor stores the services and validation result in inherited members that Fix reads.
 * Fix passes the first reported element to CreateTagAsParent with the tag name Reference and
 * returns that call's outcome. Unlike the Link variant, it does not inspect the element's existing
 * parent. GetDescription gives the resource text for the option, and HasDefaultValue reports that
 * no user value is needed.
 */
using System.Linq;

using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class LinkAnnotationCreateReferenceFixObject : FixObjImpl
    {
        public LinkAnnotationCreateReferenceFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateReferenceFixObject",
                "LinkAnnotationCreateReferenceFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateReferenceFixObject",
                "LinkAnnotationCreateReferenceFixObject", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateReferenceFixObject", "Fix", "Begin");

            // With a null or empty list, no tag is created and false is returned. Only the first
            // reported element is wrapped.
            var elements = ValidationResu.GetElementsWithIssues();
            if (elements != null)
            {
                var element = elements.FirstOrDefault();
                if (element != null)
                {
                    // The element is wrapped whatever parent it already has. The returned flag
                    // comes straight from the service.
                    bool result = RemediationServices.CreateTagAsParent(element, "Reference");
                    ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateReferenceFixObject", "Fix", "Finish");
                    return result;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateReferenceFixObject", "Fix", "Finish");

            return false;
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateReferenceFixObject", "GetDescription", "Begin");

            string result = Resources.LINK_ANNOTATION_CREATE_REFERENCE_TAG;

            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateReferenceFixObject", "GetDescription", "Finish");

            return result;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateReferenceFixObject", "HasDefaultValue", "Begin");
            //There's no default value needed, the annotation gets a reference tag as parent
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateReferenceFixObject", "HasDefaultValue", "Finish");

            return false;
        }
    }
}
