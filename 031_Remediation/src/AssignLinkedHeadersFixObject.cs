/*
 * Asks the remediation services to assign linked headers to a table from its scope information.
 * The table tag is taken from the validation result's AdditionalInfo at construction. Fix passes
 * it with a true flag to AssignLinkedHeadersFromScope and returns the service's result unchanged.
 * The fix offers no GUI input and no default value.
 */
using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class AssignLinkedHeadersFixObject : FixObjImpl
    {
        /// <summary>
        /// Null when AdditionalInfo is absent or is not an ITag. Fix passes the value on either
        /// way.
        /// </summary>
        private ITag _table;
        public AssignLinkedHeadersFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "AssignLinkedHeadersFixObject", "AssignLinkedHeadersFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            _table = vObj.AdditionalInfo as ITag;
            ActionLogger.GetInstance.Log("Remediation", "AssignLinkedHeadersFixObject", "AssignLinkedHeadersFixObject", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "AssignLinkedHeadersFixObject", "GetDescription", "Begin");
            string strReturn = Resources.ASSIGN_LINKED_HEADERS;
            ActionLogger.GetInstance.Log("Remediation", "AssignLinkedHeadersFixObject", "GetDescription", "Finish");
            return strReturn;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "AssignLinkedHeadersFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "AssignLinkedHeadersFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "AssignLinkedHeadersFixObject", "Fix", "Begin");
            // The second argument is fixed at true for every call from this class.
            bool bReturn = RemediationServices.AssignLinkedHeadersFromScope(_table, true);
            ActionLogger.GetInstance.Log("Remediation", "AssignLinkedHeadersFixObject", "Fix", "Finish");
            return bReturn;
        }

    }
}
