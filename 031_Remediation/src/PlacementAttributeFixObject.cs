/*
 * Fixes an issue by setting the placement attribute of the first element with issues, using the
 * value that validation stored in AdditionalInfo. Fix needs no user input. It returns what the
 * service reports, or false if there is no element list or the list is empty.
 */
namespace Remediation
{
    using System.Collections.Generic;
    using System.Linq;

    using CyviDor.Model;

    using Validation;

    internal class PlacementAttributeFixObject : FixObjImpl
    {
        public PlacementAttributeFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PlacementAttributeFixObject", "PlacementAttributeFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PlacementAttributeFixObject", "PlacementAttributeFixObject", "Finish");
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PlacementAttributeFixObject", "Fix", "Begin");

            // Null or a collection of another type fails this pattern and leads to the false
            // return.
            if (ValidationResu.GetElementsWithIssues() is List<IModelElement> elements)
            {
                if (elements.FirstOrDefault() is IModelElement element)
                {
                    // AdditionalInfo is turned into text with ToString, so whatever object
                    // validation stored there must render as the placement value; a null
                    // AdditionalInfo throws here. The element is cast with as, so a non-ITag
                    // element reaches the service as null.
                    var retVal = RemediationServices.SetPlacementAttributeForElement(element as ITag, ValidationResu.AdditionalInfo.ToString());
                    LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PlacementAttributeFixObject", "Fix", "Finish");
                    return retVal;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PlacementAttributeFixObject", "Fix", "Finish");

            return false;
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PlacementAttributeFixObject", "HasDefaultValue", "Begin");

            bool res = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PlacementAttributeFixObject", "HasDefaultValue", "Finish");

            return res;
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PlacementAttributeFixObject", "GetDescription", "Begin");

            string desc = Properties.Resources.SET_PLACEMENT_TO_CORRECT_VALUE;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PlacementAttributeFixObject", "GetDescription", "Finish");
            return desc;
        }
    }
}
