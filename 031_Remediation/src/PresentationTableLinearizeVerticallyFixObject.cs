/*
 * Asks the remediation services to linearize a presentation table vertically, acting on the first
 * element with issues in its validation result. It is the second of the two alternatives that the
 * presentation-table fix builds, and it takes no user input. Fix returns what the service reports,
 * or false when there is no element list or the list is empty.
 */
namespace Remediation
{
    using System.Collections.Generic;
    using System.Linq;

    using CyviDor.Model;

    using Validation;

    /// <summary>
    /// A fix object that linearizes a presentation table vertically.
    /// </summary>
    internal class PresentationTableLinearizeVerticallyFixObject : FixObjImpl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationTableLinearizeVerticallyFixObject"/> class.
        /// </summary>
        public PresentationTableLinearizeVerticallyFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeVerticallyFixObject",
                "PresentationTableLinearizeVerticallyFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeVerticallyFixObject",
                "PresentationTableLinearizeVerticallyFixObject", "Finish");
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeVerticallyFixObject",
                "GetDescription", "Begin");

            string desc = Properties.Resources.PRESENTATION_TABLE_LINEARIZE_VERTICALLY;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeVerticallyFixObject",
                "GetDescription", "Finish");
            return desc;
        }

        /// <summary>
        /// Whether or not the fix object has a default value.
        /// </summary>
        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeVerticallyFixObject",
                "HasDefaultValue", "Begin");

            bool res = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeVerticallyFixObject",
                "HasDefaultValue", "Finish");
            return res;
        }

        /// <summary>
        /// Linearizes the table vertically.
        /// </summary>
        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeVerticallyFixObject",
                "Fix", "Begin");
            // The pattern fails for null or for any type other than List<IModelElement>, and
            // control goes to the false return.
            if (ValidationResu.GetElementsWithIssues() is List<IModelElement> elements)
            {
                // Elements after the first are ignored. An empty list makes FirstOrDefault return
                // null, which fails the pattern.
                if (elements.FirstOrDefault() is IModelElement element)
                {
                    // The as-cast turns a non-ITag element into null before it reaches the
                    // service.
                    var retVal = RemediationServices.LinearizeTableVertically(element as ITag);
                    LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeVerticallyFixObject",
                        "Fix", "Finish");
                    return retVal;
                }
            }

            // Reached only when no element was found. It logs Finish so the log stays paired with
            // the Begin entry.
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeVerticallyFixObject", "Fix", "Finish");

            return false;
        }


    }
}
