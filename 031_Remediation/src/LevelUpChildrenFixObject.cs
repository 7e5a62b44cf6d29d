/*
 * Offers a remediation that asks the remediation services to level up the children of a flagged
 * tag through LevelUpChildrenOfTag. The constructor stores the services and validation result in
 * inherited members that Fix reads. Fix acts on the first reported element only, cast to ITag, and
 * returns the service's success flag. GetDescription and HasDefaultValue supply the option text
 * and state that no user value is needed.
 */
using System.Linq;

using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class LevelUpChildrenFixObject : FixObjImpl
    {
        public LevelUpChildrenFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "LevelUpChildrenFixObject", "LevelUpChildrenFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            ActionLogger.GetInstance.Log("Remediation", "LevelUpChildrenFixObject", "LevelUpChildrenFixObject", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "LevelUpChildrenFixObject", "Fix", "Begin");

            // When the list is null or empty, no service call is made and the method returns
            // false. Of several elements, only the first is used.
            var elements = ValidationResu.GetElementsWithIssues();
            if (elements != null)
            {
                var element = elements.FirstOrDefault();
                if (element != null)
                {
                    // The as-cast gives null for an element that is not an ITag, and that null
                    // value is what the service receives.
                    bool result = RemediationServices.LevelUpChildrenOfTag(element as ITag);
                    ActionLogger.GetInstance.Log("Remediation", "LevelUpChildrenFixObject", "Fix", "Finish");
                    return result;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "LevelUpChildrenFixObject", "Fix", "Finish");

            return false;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "LevelUpChildrenFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "LevelUpChildrenFixObject", "HasDefaultValue", "Finish");

            // No value is requested from the user for this fix.
            return false;
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "LevelUpChildrenFixObject", "GetDescription", "Begin");

            string result = Resources.LEVEL_UP_TAG_CHILDREN;

            ActionLogger.GetInstance.Log("Remediation", "LevelUpChildrenFixObject", "GetDescription", "Finish");

            return result;
        }
    }
}
