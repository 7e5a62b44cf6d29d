/*
 * Runs the remediation services' full cleanup as a fix. It needs no input: the constructor only
 * stores the services and the validation result, and Fix returns whatever FullCleanup reports. The
 * description shown for the fix comes from the SKIP_EMPTY_CELLS_CLEANUP resource, and
 * HasDefaultValue reports false.
 */
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class CleanupSkipEmptyCellsFixObject : FixObjImpl
    {
        public CleanupSkipEmptyCellsFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "CleanupSkipEmptyCellsFixObject", "CleanupSkipEmptyCellsFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            ActionLogger.GetInstance.Log("Remediation", "CleanupSkipEmptyCellsFixObject", "CleanupSkipEmptyCellsFixObject", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "CleanupSkipEmptyCellsFixObject", "Fix", "Begin");
            // FullCleanup takes no arguments, so the stored validation result plays no part in
            // what is cleaned. Fix reports only the service's success flag.
            bool bReturn = RemediationServices.FullCleanup();
            ActionLogger.GetInstance.Log("Remediation", "CleanupSkipEmptyCellsFixObject", "Fix", "Finish");
            return bReturn;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "CleanupSkipEmptyCellsFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "CleanupSkipEmptyCellsFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "CleanupSkipEmptyCellsFixObject", "GetDescription", "Begin");
            string strReturn = Resources.SKIP_EMPTY_CELLS_CLEANUP;
            ActionLogger.GetInstance.Log("Remediation", "CleanupSkipEmptyCellsFixObject", "GetDescription", "Finish");
            return strReturn;
        }

    }
}
