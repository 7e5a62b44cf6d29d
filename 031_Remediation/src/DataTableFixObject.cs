/*
 * Groups four table-related fixes under one entry. The constructor builds the column-header,
 * row-header, combined-header and table-editor fix objects, each with the same services and
 * validation result. GetNestedFixObjects exposes them in that order. The group's own Fix does
 * nothing and returns false. GetActionAfterFix asks for a message to be displayed.
 */
using LoggerLibrary;
using System.Collections.Generic;
using Validation;

namespace Remediation
{
    internal class DataTableFixObject : FixObjImpl
    {
        /// <summary>
        /// Initialised at declaration, so the list exists before the constructor body adds to it.
        /// </summary>
        private List<IFixObject> _nestedFixObjects = new List<IFixObject>();

        public DataTableFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "DataTableFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;

            // The order of these additions is the order in which GetNestedFixObjects returns the
            // choices.
            _nestedFixObjects.Add(new TableHeadersColumnsFixObject(remediationServices, vObj));
            _nestedFixObjects.Add(new TableHeadersRowsFixObject(remediationServices, vObj));
            _nestedFixObjects.Add(new TableHeadersColumnsAndRowsFixObject(remediationServices, vObj));
            _nestedFixObjects.Add(new TableEditorFixObject(remediationServices, vObj));
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "DataTableFixObject", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "Fix", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "Fix", "Finish");
            // The group itself performs no change and always reports failure. The work lies in the
            // nested fix objects.
            return false;
        }
        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "HasDefaultValue", "Finish");
        return false;
        }

        // Fix description
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "GetDescription", "Begin");
        string fixDescription = Properties.Resources.DATA_TABLE;
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "GetDescription", "Finish");
        return fixDescription;
        }
        public override ActionAfterFix GetActionAfterFix()
        {
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "GetActionAfterFix", "Begin");
            // DISPLAY_MESSAGE is returned unconditionally, whatever the outcome of any nested fix.
            ActionAfterFix result = ActionAfterFix.DISPLAY_MESSAGE;
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "GetActionAfterFix", "Finish");
            return result;
        }

        public override List<IFixObject> GetNestedFixObjects()
        {
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "GetNestedFixObjects", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "DataTableFixObject", "GetNestedFixObjects", "Finish");
            // Returns the field itself, not a copy, so a caller that changes the list changes this
            // object's nested fixes.
            return _nestedFixObjects;
        }
    }
}
