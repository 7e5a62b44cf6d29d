/*
 * Offers a remediation that asks the remediation services to level up a flagged element itself
 * through LevelUpElement. The constructor places the services and validation result in inherited
 * members that Fix relies on. Fix passes the first reported element straight to the service
 * without any cast and returns its success flag. GetDescription returns the resource text for the
 * option, and HasDefaultValue reports that no user value is involved.
 */
using System.Linq;

using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class LevelUpElementFixObject : FixObjImpl
    {
        public LevelUpElementFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "LevelUpElementFixObject", "LevelUpElementFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            ActionLogger.GetInstance.Log("Remediation", "LevelUpElementFixObject", "LevelUpElementFixObject", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "LevelUpElementFixObject", "Fix", "Begin");

            // A null or empty issue list means false is returned and nothing is moved. Any
            // elements after the first are ignored.
            var elements = ValidationResu.GetElementsWithIssues();
            if (elements != null)
            {
                var element = elements.FirstOrDefault();
                if (element != null)
                {
                    // Unlike the children variant, the element is passed as a plain model element,
                    // so it need not be a tag.
                    bool result = RemediationServices.LevelUpElement(element);
                    ActionLogger.GetInstance.Log("Remediation", "LevelUpElementFixObject", "Fix", "Finish");
                    return result;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "LevelUpElementFixObject", "Fix", "Finish");

            return false;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "LevelUpElementFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "LevelUpElementFixObject", "HasDefaultValue", "Finish");

            // The fix needs no input from the user.
            return false;
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "LevelUpElementFixObject", "GetDescription", "Begin");

            string result = Resources.LEVEL_UP_TAG;

            ActionLogger.GetInstance.Log("Remediation", "LevelUpElementFixObject", "GetDescription", "Finish");

            return result;
        }
    }
}
