/*
 * Groups two alternative fixes for a presentation-only table: linearizing it horizontally or
 * vertically. The constructor builds both children from the same services and validation result,
 * and GetNestedFixObjects hands them out. This object's own Fix does nothing and returns false, so
 * a change is made only when a caller runs one of the children. The same list instance is returned
 * on each call, so any changes a caller makes to it persist in this object.
 */
namespace Remediation
{
    using System.Collections.Generic;

    using CyviDor.Model;

    using Validation;

    /// <summary>
    /// A fix object representing a table that is for presentation only.
    /// </summary>
    internal class PresentationTableFixObject : FixObjImpl
    {
        /// <summary>
        /// Filled once in the constructor, horizontal first and vertical second; callers receive
        /// the children in that order.
        /// </summary>
        private List<IFixObject> _nestedFixObjects = new List<IFixObject>();
        
        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationTableFixObject"/> class.
        /// </summary>
        public PresentationTableFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableFixObject", "PresentationTableFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;
            // Both children share vObj, so each acts on the same first element with issues.
            _nestedFixObjects.Add(new PresentationTableLinearizeHorizontallyFixObject(remediationServices, vObj));
            _nestedFixObjects.Add(new PresentationTableLinearizeVerticallyFixObject(remediationServices, vObj));
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableFixObject", "PresentationTableFixObject", "Finish");
        }

        /// <summary>
        /// Applies no change itself; the nested fix objects do the work.
        /// </summary>
        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableFixObject", "Fix", "Begin");

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableFixObject", "Fix", "Finish");

            // Here false means this object applied nothing itself, not that a child failed.
            return false;
        }
        
        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableFixObject", "GetDescription", "Begin");

            string desc = Properties.Resources.PRESENTATION_TABLE;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableFixObject", "GetDescription", "Finish");
            return desc;
        }

        /// <summary>
        /// Whether or not the fix object has a default value.
        /// </summary>
        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableFixObject", "HasDefaultValue", "Begin");

            bool res = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableFixObject", "HasDefaultValue", "Finish");

            return res;
        }

        public override List<IFixObject> GetNestedFixObjects()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableFixObject", "GetNestedFixObjects", "Begin");

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableFixObject", "GetNestedFixObjects", "Finish");
            return _nestedFixObjects;
        }

    }
}
