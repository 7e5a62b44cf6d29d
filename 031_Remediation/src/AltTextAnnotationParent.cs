/*
 * Applies alternative text to the structure tag that encloses the first element a validation
 * result flags. It extends ProvideAltTextFixObject and has no input of its own: Fix reads the
 * inherited _altText field as it stands at call time and passes it, with the parent tag, to the
 * remediation services. When the flagged list is null or empty, or the parent is not an ITag, Fix
 * changes nothing and returns false.
 */
using CyviDor.Model;
using System.Linq;
using Validation;

namespace Remediation
{
    class AltTextAnnotationParent : ProvideAltTextFixObject
    {
        public AltTextAnnotationParent(IRemediationServices remediationServices, ValidationResultObject vObj)
            : base(remediationServices, vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "AltTextAnnotationParent", "AltTextAnnotationParent", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;
 
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "AltTextAnnotationParent", "AltTextAnnotationParent", "Finish");
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "AltTextAnnotationParent", "GetDescription", "Begin");
            string ret = Properties.Resources.PROVIDE_ALT_ANNOTATION_PARENT;
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "AltTextAnnotationParent", "GetDescription", "Finish");
            return ret;
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "AltTextAnnotationParent", "Fix", "Begin");

            var modelElements = ValidationResu.GetElementsWithIssues();
            if (modelElements != null)
            {
                var anElement = modelElements.FirstOrDefault();
                if (anElement != null)
                {
                    // Only the first flagged element is used, and the text goes on its parent
                    // rather than on the element itself.
                    var currElement = anElement.GetParent();
                    if (currElement is ITag)
                    {
                        // The service result is returned as is, so a false from
                        // SetAltTextForElement also reports failure.
                        bool ret = RemediationServices.SetAltTextForElement(currElement as ITag, _altText);
                        LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "AltTextAnnotationParent", "Fix", "Finish");
                        return ret;
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "AltTextAnnotationParent", "Fix", "Finish");
            return false;
        }
    }
}
