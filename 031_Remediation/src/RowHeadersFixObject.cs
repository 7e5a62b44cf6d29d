/*
 * Reuses ColumnHeadersFixObject's header conversion, but after the base constructor has set Scope
 * to TableUtilities.Row it replaces it with TableUtilities.Column.
 */
using Validation;

namespace Remediation
{
    class RowHeadersFixObject : ColumnHeadersFixObject
    {
        public RowHeadersFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
            : base(remediationServices, vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RowHeadersFixObject", "RowHeadersFixObject", "Begin");
            Scope = TableUtilities.Column;
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "RowHeadersFixObject", "RowHeadersFixObject", "Finish");
        }
    }
}
