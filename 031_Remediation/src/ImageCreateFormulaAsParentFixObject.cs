/*
 * Offers a remediation that puts a newly created Formula tag above a flagged image rather than
 * converting a tag that already exists. The constructor places the services and validation result
 * in the inherited members used by Fix. Fix sends the first reported element to CreateTagAsParent
 * with the name Formula and returns whatever that call reports, without looking at the element's
 * ancestors. GetDescription supplies the option's resource text, and HasDefaultValue says no value
 * is requested.
 */
using System.Linq;

using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class ImageCreateFormulaAsParentFixObject : FixObjImpl
    {
        public ImageCreateFormulaAsParentFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFormulaAsParentFixObject", "ImageCreateFormulaAsParentFixObject",
                "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFormulaAsParentFixObject", "ImageCreateFormulaAsParentFixObject",
                "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFormulaAsParentFixObject", "GetDescription", "Begin");

            string result = Resources.IMAGE_CREATE_FORMULA;

            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFormulaAsParentFixObject", "GetDescription", "Finish");

            return result;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFormulaAsParentFixObject", "HasDefaultValue", "Begin");
            //There's no default value needed here, the image will get a formula tag as parent
            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFormulaAsParentFixObject", "HasDefaultValue", "Finish");

            return false;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFormulaAsParentFixObject", "Fix", "Begin");

            // If the list is null or empty, no tag is created and the method returns false. If it
            // holds several elements, only the first is used.
            var elements = ValidationResu.GetElementsWithIssues();
            if (elements != null)
            {
                var element = elements.FirstOrDefault();
                if (element != null)
                {
                    // The tag name Formula is the only difference from the Figure variant. The
                    // returned flag is taken directly from the service.
                    bool result = RemediationServices.CreateTagAsParent(element, "Formula");
                    ActionLogger.GetInstance.Log("Remediation", "ImageCreateFormulaAsParentFixObject", "Fix", "Finish");
                    return result;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "ImageCreateFormulaAsParentFixObject", "Fix", "Finish");

            return false;
        }
    }
}
