/*
 * Offers a remediation meant to leave a flagged link annotation tagged as a link. Fix chooses
 * among three outcomes from the first reported element's parent. With no parent, it creates a Link
 * tag as parent. With a parent not of type Link, it calls TagAnnotation. With a Link parent, it
 * does nothing and returns false. The constructor stores the services and validation result in
 * inherited members that Fix reads, and GetDescription and HasDefaultValue supply the option text
 * and state that no user value is needed.
 */
using System.Linq;

using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class LinkAnnotationCreateLinkFixObject : FixObjImpl
    {
        public LinkAnnotationCreateLinkFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateLinkFixObject", "LinkAnnotationCreateLinkFixObject",
                "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateLinkFixObject", "LinkAnnotationCreateLinkFixObject",
                "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateLinkFixObject", "Fix", "Begin");

            // A null or empty list falls through to the final false. Only the first element is
            // examined.
            var elements = ValidationResu.GetElementsWithIssues();
            if (elements != null)
            {
                var element = elements.FirstOrDefault();
                if (element != null)
                {
                    if (element.GetParent() != null)
                    {
                        // The element type is compared by its enum name as text, so only a type
                        // whose name is exactly Link takes the else branch.
                        if (element.GetParent().GetElementType().ToString() != "Link")
                        {
                            // An annotation under any other parent is handed to TagAnnotation
                            // rather than CreateTagAsParent, and the result is whatever that
                            // service returns.
                            var result = RemediationServices.TagAnnotation(element);
                            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateLinkFixObject", "Fix", "Finish");
                            return result;
                        }
                        else
                        {
                            // A parent already of type Link leaves nothing to change, and the fix
                            // reports false.
                            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateLinkFixObject", "Fix", "Finish");
                            return false;
                        }
                    }
                    else
                    {
                        // An annotation with no parent at all gets a new Link tag created above
                        // it.
                        bool result = RemediationServices.CreateTagAsParent(element, "Link");
                        ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateLinkFixObject", "Fix", "Finish");
                        return result;
                    }
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateLinkFixObject", "Fix", "Finish");

            return false;
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateLinkFixObject", "GetDescription", "Begin");

            string result = Resources.LINK_ANNOTATION_CREATE_LINK_TAG;

            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateLinkFixObject", "GetDescription", "Finish");

            return result;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateLinkFixObject", "HasDefaultValue", "Begin");
            //There's no default value needed, the link tag is created for the annotation
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationCreateLinkFixObject", "HasDefaultValue", "Finish");

            return false;
        }
    }
}
