/*
 * Calls SetNoSuspects on the remediation services as a single action that needs no user input. Fix
 * ignores the flagged elements and returns the service's result unchanged. No GUI elements or fix
 * parameters are created, and HasDefaultValue always answers false.
 */
using Validation;

namespace Remediation
{
    class SuspectsFixObject : FixObjImpl
    {
        public SuspectsFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SuspectsFixObject", "SuspectsFixObject", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SuspectsFixObject", "SuspectsFixObject", "Finish");
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SuspectsFixObject", "HasDefaultValue", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SuspectsFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SuspectsFixObject", "Fix", "Begin");

            // No element from ValidationResu is passed, so the outcome is the same whichever
            // elements were flagged.
            bool ret = RemediationServices.SetNoSuspects();
           
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SuspectsFixObject", "Fix", "Finish");

            return ret;
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SuspectsFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.SUSPECTS_DESC;
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SuspectsFixObject", "GetDescription", "Finish");
            return ret;
        }
    }
}
