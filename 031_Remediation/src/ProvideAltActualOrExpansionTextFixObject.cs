/*
 * Groups three alternative fixes for one issue: alt text, actual text and expansion text, each
 * built from the same services and validation result. Its own Fix changes nothing and returns
 * false; the work is done by whichever nested fix a caller runs. The actual-text child builds its
 * text area in its constructor, so that GUI element exists as soon as this object is created.
 */
namespace Remediation
{
    using System.Collections.Generic;

    using CyviDor.Model;

    using Validation;

    /// <summary>
    /// A fix object which consists of the alt text fix object, and actual text fix object, and a expansion text fix object
    /// </summary>
    internal class ProvideAltActualOrExpansionTextFixObject : FixObjImpl
    {
        /// <summary>
        /// Filled once in the constructor in the order alt, actual, expansion. GetNestedFixObjects
        /// returns this same list, not a copy, so callers see and share one set of children.
        /// </summary>
        private List<IFixObject> _nestedFixObjects = new List<IFixObject>();

        public ProvideAltActualOrExpansionTextFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideAltActualOrExpansionTextFixObject", "ProvideAltActualOrExpansionTextFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;
            _nestedFixObjects.Add(new ProvideAltTextFixObject(remediationServices, vObj));
            _nestedFixObjects.Add(new ProvideActualTextFixObject(remediationServices, vObj));
            _nestedFixObjects.Add(new ProvideExpansionTextFixObject(remediationServices, vObj));

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideAltActualOrExpansionTextFixObject", "ProvideAltActualOrExpansionTextFixObject", "Finish");

        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideAltActualOrExpansionTextFixObject", "Fix", "Begin");

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideAltActualOrExpansionTextFixObject", "Fix", "Finish");

            // Here false means this grouping object applied nothing itself; it says nothing about
            // the children.
            return false;
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideAltActualOrExpansionTextFixObject", "HasDefaultValue", "Begin");

            bool res = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideAltActualOrExpansionTextFixObject", "HasDefaultValue", "Finish");

            return res;
        }

        public override string GetDescription()
        {

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideAltActualOrExpansionTextFixObject",
                "GetDescription", "Begin");

            string desc = Properties.Resources.PROVIDE_ALT_ACTUAL_EXPANSION_DESC;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideAltActualOrExpansionTextFixObject",
                "GetDescription", "Finish");

            return desc;
        }

        public override List<IFixObject> GetNestedFixObjects()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideAltActualOrExpansionTextFixObject", 
                "GetNestedFixObjects", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideAltActualOrExpansionTextFixObject", 
                "GetNestedFixObjects", "Finish");
            return _nestedFixObjects;
        }
    }
}
