/*
 * Offers a remediation that retags the direct parent of a flagged link annotation as a Link. The
 * constructor stores the services and validation result in inherited members that Fix reads. Fix
 * takes the first reported element, casts its parent to ITag, and passes it to ConvertTag with the
 * name Link, returning that result. GetDescription provides the option's resource text, and
 * HasDefaultValue reports that no value is asked of the user.
 */
using System.Linq;

using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class LinkAnnotationConvertParentToLink : FixObjImpl
    {
        public LinkAnnotationConvertParentToLink(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationConvertParentToLink", "LinkAnnotationConvertParentToLink",
                "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationConvertParentToLink", "LinkAnnotationConvertParentToLink",
                "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationConvertParentToLink", "Fix", "Begin");

            // With no reported elements, or a null list, the method returns false. Only the first
            // element is handled.
            var elements = ValidationResu.GetElementsWithIssues();
            if (elements != null)
            {
                var element = elements.FirstOrDefault();
                if (element != null)
                {
                    // No ancestors are walked here, unlike the image fixes: only the direct parent
                    // is converted. If that parent is not an ITag, the as-cast yields null, and
                    // that is what ConvertTag receives.
                    bool result = RemediationServices.ConvertTag(element.GetParent() as ITag, "Link");
                    ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationConvertParentToLink", "Fix", "Finish");
                    return result;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationConvertParentToLink", "Fix", "Finish");

            return false;
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationConvertParentToLink", "GetDescription", "Begin");

            string result = Resources.LINK_ANNOTATION_TO_LINK;

            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationConvertParentToLink", "GetDescription", "Finish");

            return result;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationConvertParentToLink", "HasDefaultValue", "Begin");
            //There's no default value needed, the parent tag of the annotation becomes a link tag
            ActionLogger.GetInstance.Log("Remediation", "LinkAnnotationConvertParentToLink", "HasDefaultValue", "Finish");

            return false;
        }
    }
}
