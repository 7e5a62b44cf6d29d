/*
 * Removes the document's role maps as a single action that needs no user input. Fix ignores the
 * flagged elements of the validation result and returns whatever
 * RemediationServices.RemoveRoleMaps reports. No GUI elements or fix parameters are created, and
 * HasDefaultValue always answers false.
 */
using Validation;

namespace Remediation
{
    class RemoveRoleMapsFixObject : FixObjImpl
    {
        public RemoveRoleMapsFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RemoveRoleMapsFixObject", "RemoveRoleMapsFixObject", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RemoveRoleMapsFixObject", "RemoveRoleMapsFixObject", "Finish");
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RemoveRoleMapsFixObject", "HasDefaultValue", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RemoveRoleMapsFixObject", "HasDefaultValue", "Finish");
            // Nothing is preset because this fix has no input to preset.
            return false;
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RemoveRoleMapsFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.REMOVE_ROLE_MAPS;
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RemoveRoleMapsFixObject", "GetDescription", "Finish");
            return ret;
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RemoveRoleMapsFixObject", "Fix", "Begin");

            // No element is passed, so the outcome does not depend on which elements
            // ValidationResu flags.
            bool ret = RemediationServices.RemoveRoleMaps();

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RemoveRoleMapsFixObject", "Fix", "Finish");
            
            return ret;
        }
    }
}
