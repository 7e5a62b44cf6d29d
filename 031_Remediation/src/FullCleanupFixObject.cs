/*
 * Fix object with no user input that hands the whole job to the remediation services' FullCleanup
 * and returns its result unchanged. It reports no default value, and its description comes from
 * the FULL_CLEANUP resource. The validation result is stored, but Fix neither reads it nor passes
 * any element to the services.
 */
using LoggerLibrary;
using Validation;

namespace Remediation
{
    class FullCleanupFixObject : FixObjImpl
    {
        public FullCleanupFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FullCleanupFixObject", "FullCleanupFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            ActionLogger.GetInstance.Log("Remediation", "FullCleanupFixObject", "FullCleanupFixObject", "Finish");
        }
        override public bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "FullCleanupFixObject", "Fix", "Begin");
            bool ret = RemediationServices.FullCleanup();
            ActionLogger.GetInstance.Log("Remediation", "FullCleanupFixObject", "Fix", "Finish");
            return ret;
        }
        /// <summary>
        /// Returns false because there is no control whose value could be pre-filled.
        /// </summary>
        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "FullCleanupFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "FullCleanupFixObject", "HasDefaultValue", "Finish");
            return false;
        }
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "FullCleanupFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.FULL_CLEANUP;
            ActionLogger.GetInstance.Log("Remediation", "FullCleanupFixObject", "GetDescription", "Finish");
            return ret;
        }
    }
}
