/*
 * Offers a remediation that wraps a flagged image in a newly created Figure tag instead of
 * retagging an existing ancestor. The constructor stores the services and validation result in the
 * inherited members that Fix reads. Fix passes the first reported element, unchanged, to
 * CreateTagAsParent with the tag name Figure and returns that call's outcome. No ancestor is
 * inspected. GetDescription gives the resource text for the option, and HasDefaultValue reports
 * that no user value is needed.
 */
using System.Linq;

using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class ImageCreateFigureAsParentFixObject : FixObjImpl
    {
        public ImageCreateFigureAsParentFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFigureAsParentFixObject", "ImageCreateFigureAsParentFixObject",
                "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFigureAsParentFixObject", "ImageCreateFigureAsParentFixObject",
                "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFigureAsParentFixObject", "GetDescription", "Begin");

            string result = Resources.IMAGE_CREATE_FIGURE;

            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFigureAsParentFixObject", "GetDescription", "Finish");

            return result;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFigureAsParentFixObject", "HasDefaultValue", "Begin");
            //There's no default value needed here, the image will get a figure tag as parent
            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFigureAsParentFixObject", "HasDefaultValue", "Finish");

            return false;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFigureAsParentFixObject", "Fix", "Begin");

            // A null or empty issue list skips the service call and yields false. Of several
            // reported elements, only the first is wrapped.
            var elements = ValidationResu.GetElementsWithIssues();
            if (elements != null)
            {
                var element = elements.FirstOrDefault();
                if (element != null)
                {
                    // The string Figure is passed as the tag name, and the success flag comes
                    // wholly from the service.
                    bool result = RemediationServices.CreateTagAsParent(element, "Figure");
                    ActionLogger.GetInstance.Log("Remediation", "ImageCreateFigureAsParentFixObject", "Fix", "Finish");
                    return result;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFigureAsParentFixObject", "Fix", "Finish");

            return false;
        }
    }
}
