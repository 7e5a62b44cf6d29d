/*
 * Fix object that retags the first flagged element as a heading of a computed level. The
 * constructor derives the target name once from the validation result's extra information, read as
 * a tag, through ValidationUtilities.GetHeadingLevel. Both the description and Fix use that stored
 * name. A default always exists, so no user input is needed.
 */
using LoggerLibrary;
using System.Linq;
using Validation;

namespace Remediation
{
    class HeadingNestingIncorrectFixObject : FixObjImpl
    {
        public HeadingNestingIncorrectFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "HeadingNestingIncorrectFixObject", "HeadingNestingIncorrectFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            // With no extra information, the level falls back to 1. For example, a level of 3
            // gives "H3", and the fallback gives "H1".
            long headingLevel = vObj.AdditionalInfo != null ? ValidationUtilities.GetHeadingLevel(vObj.AdditionalInfo as CyviDor.Model.ITag) : 1;
            _tagName = "H" + headingLevel;
            ActionLogger.GetInstance.Log("Remediation", "HeadingNestingIncorrectFixObject", "HeadingNestingIncorrectFixObject", "Finish");
        }

        string _tagName = string.Empty;

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "HeadingNestingIncorrectFixObject", "GetDescription", "Begin");
            // The computed name, such as "H2", is inserted into the CONVERT_TAG_TO format text.
            string ret = string.Format(Properties.Resources.CONVERT_TAG_TO, _tagName);
            ActionLogger.GetInstance.Log("Remediation", "HeadingNestingIncorrectFixObject", "GetDescription", "Finish");
            return ret;
        }
        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "HeadingNestingIncorrectFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "HeadingNestingIncorrectFixObject", "HasDefaultValue", "Finish");
            return true;
        }
        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "HeadingNestingIncorrectFixObject", "Fix", "Begin");
            var modelObjs = ValidationResu.GetElementsWithIssues();
            if (modelObjs != null)
            {
                var tag = modelObjs.FirstOrDefault();
                if (tag != null)
                {
                    // The first flagged element is cast to ITag, becoming null if it is not one,
                    // and converted to the stored name. A null or empty list returns false.
                    bool ret = RemediationServices.ConvertTag((tag as CyviDor.Model.ITag), _tagName);
                    ActionLogger.GetInstance.Log("Remediation", "HeadingNestingIncorrectFixObject", "Fix", "Finish");
                    return ret;
                }
            }
            ActionLogger.GetInstance.Log("Remediation", "HeadingNestingIncorrectFixObject", "Fix", "Finish");
            return false;
        }
    }
}
