/*
 * Removes a role map entry taken from the first element a validation result flags. Fix soft-casts
 * that element to IEntry and returns what RemoveRoleMapEntry reports. There is no GUI input, and
 * HasDefaultValue always answers false.
 */
using CyviDor.Model;
using System.Linq;
using Validation;

namespace Remediation
{
    class StandardTagRemappedFixObject : FixObjImpl
    {
        public StandardTagRemappedFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "StandardTagRemappedFixObject", "StandardTagRemappedFixObject", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "StandardTagRemappedFixObject", "StandardTagRemappedFixObject", "Finish");
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "StandardTagRemappedFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.REMOVE_ROLEMAP_ENTRY;
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "StandardTagRemappedFixObject", "GetDescription", "Finish");
            return ret;
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "StandardTagRemappedFixObject", "HasDefaultValue", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "StandardTagRemappedFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "StandardTagRemappedFixObject", "Fix", "Begin");

            var modelElements = ValidationResu.GetElementsWithIssues();
            if (modelElements != null)
            {
                // Any further flagged elements are ignored; a null or empty list falls through to
                // return false.
                var anElement = modelElements.FirstOrDefault();
                if (anElement != null)
                {
                    // The as-cast yields null when the element is not an IEntry, and that null is
                    // passed to the service rather than rejected here.
                    bool ret = RemediationServices.RemoveRoleMapEntry(anElement as IEntry);
                    LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "StandardTagRemappedFixObject", "Fix", "Finish");
                    return ret;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "StandardTagRemappedFixObject", "Fix", "Finish");
            return false;
        }
    }
}
