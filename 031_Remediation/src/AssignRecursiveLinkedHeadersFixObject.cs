/*
 * Applies a linked-header fix to one table, taking the table from the validation result's
 * AdditionalInfo rather than from its list of elements with issues. The constructor stores the
 * services and result and casts that info to a tag. Fix hands the tag to the remediation service
 * and returns the service's success flag. No input is collected, so HasDefaultValue is false.
 */
using CyviDor.Model;
using LoggerLibrary;
using Validation;

namespace Remediation
{
    internal class AssignRecursiveLinkedHeadersFixObject : FixObjImpl
    {
        /// <summary>
        /// Table tag captured once at construction; the as cast leaves it null when AdditionalInfo
        /// is not an ITag, and Fix passes it on unchanged.
        /// </summary>
        ITag _table;     

        public AssignRecursiveLinkedHeadersFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "AssignRecursiveLinkedHeadersFixObject", "AssignRecursiveLinkedHeadersFixObject", "Begin");

            this.RemediationServices = remediationServices;

            this.ValidationResu = vObj;

            _table = vObj.AdditionalInfo as ITag;

            ActionLogger.GetInstance.Log("Remediation", "AssignRecursiveLinkedHeadersFixObject", "AssignRecursiveLinkedHeadersFixObject", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "AssignRecursiveLinkedHeadersFixObject", "GetDescription", "Begin");

            string strDescRetVal = Remediation.Properties.Resources.ASSIGN_RECURSIVE_LINKED_HEADERS;

            ActionLogger.GetInstance.Log("Remediation", "AssignRecursiveLinkedHeadersFixObject", "GetDescription", "Finish");

            return strDescRetVal;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "AssignRecursiveLinkedHeadersFixObject", "HasDefaultValue", "Begin");

            ActionLogger.GetInstance.Log("Remediation", "AssignRecursiveLinkedHeadersFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "AssignRecursiveLinkedHeadersFixObject", "Fix", "Begin");

            // The service's result is the result of the fix; the literal false is passed as the
            // service's second argument.
            bool fixSuccessful = RemediationServices.AssignLinkedHeadersFromScope(_table, false);

            ActionLogger.GetInstance.Log("Remediation", "AssignRecursiveLinkedHeadersFixObject", "Fix", "Finish");

            return fixSuccessful;
        }
    }
}
