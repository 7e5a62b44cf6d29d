/*
 * Offers a fix that edits an existing role-map entry so it maps to a tag name carried in the
 * validation result. The constructor captures both inputs once: the first flagged element as an
 * IEntry and AdditionalInfo as a string. GetDescription and Fix then reuse those cached values. No
 * GUI elements are built and HasDefaultValue returns false, so no user parameter feeds this fix.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;
using Validation;

namespace Remediation
{
    internal class ConvertRoleMapFixObject : FixObjImpl
    {
        /// <summary>
        /// Entry to edit, taken from the first flagged element when the object is built.
        /// </summary>
        private IEntry _roleMap;
        private string _tagName = string.Empty;

        public ConvertRoleMapFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertRoleMapFixObject", "ConvertRoleMapFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            // The as casts give null rather than throwing when the first element is not an IEntry
            // or AdditionalInfo is not a string.
            _roleMap = ValidationResu.GetElementsWithIssues().FirstOrDefault() as IEntry;
            _tagName = ValidationResu.AdditionalInfo as string;
            ActionLogger.GetInstance.Log("Remediation", "ConvertRoleMapFixObject", "ConvertRoleMapFixObject", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertRoleMapFixObject", "GetDescription", "Begin");
            // Fills the resource format in this order: the entry's custom tag, its current
            // mapping, and the target tag name.
            string fixDescription = string.Format(Properties.Resources.CONVERT_ROLEMAP, _roleMap.GetCustomTag(), _roleMap.GetMappedTo(), _tagName);
            ActionLogger.GetInstance.Log("Remediation", "ConvertRoleMapFixObject", "GetDescription", "Finish");
            return fixDescription;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertRoleMapFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "ConvertRoleMapFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "ConvertRoleMapFixObject", "Fix", "Begin");
            List<IModelElement> listElementWithIssues = ValidationResu.GetElementsWithIssues();

            // The list is re-read only to confirm that a first element still exists. The entry
            // actually edited is the one cached by the constructor.
            if (listElementWithIssues != null && listElementWithIssues.FirstOrDefault() != null)
            {
                bool result = RemediationServices.EditRoleMap(_roleMap, _tagName);
                ActionLogger.GetInstance.Log("Remediation", "ConvertRoleMapFixObject", "Fix", "Finish");
                return result;
            }
            ActionLogger.GetInstance.Log("Remediation", "ConvertRoleMapFixObject", "Fix", "Finish");
            return false;
        }
    }
}
