/*
 * Asks the remediation services to linearize a presentation table horizontally, acting on the
 * first element with issues in its validation result. The presentation-table fix creates it as one
 * of two alternatives, and it needs no user input. Fix returns the service's result, or false when
 * the validation result has no element list or the list is empty.
 */
namespace Remediation
{
    using System.Collections.Generic;
    using System.Linq;

    using CyviDor.Model;

    using Validation;

    /// <summary>
    /// A fix object that linearizes a presentation table horizontally.
    /// </summary>
    internal class PresentationTableLinearizeHorizontallyFixObject : FixObjImpl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="PresentationTableLinearizeHorizontallyFixObject"/> class.
        /// </summary>
        public PresentationTableLinearizeHorizontallyFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeHorizontallyFixObject", 
                "PresentationTableLinearizeHorizontallyFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeHorizontallyFixObject", 
                "PresentationTableLinearizeHorizontallyFixObject", "Finish");
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeHorizontallyFixObject",
                "GetDescription", "Begin");

            string desc = Properties.Resources.PRESENTATION_TABLE_LINEARIZE_HORIZONTALLY;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeHorizontallyFixObject",
                "GetDescription", "Finish");

            return desc;
        }

        /// <summary>
        /// Whether or not the fix object has a default value.
        /// </summary>
        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeHorizontallyFixObject",
                "HasDefaultValue", "Begin");

            bool res = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeHorizontallyFixObject",
                "HasDefaultValue", "Finish");

            return res;
        }

        public override bool Fix()
        {

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeHorizontallyFixObject",
                "Fix", "Begin");
            // Null or a collection of another type fails this pattern and leads to the false
            // return.
            if (ValidationResu.GetElementsWithIssues() is List<IModelElement> elements)
            {
                // Only the first element is passed on. With an empty list, FirstOrDefault yields
                // null, the pattern fails, and the method returns false.
                if (elements.FirstOrDefault() is IModelElement element)
                {
                    // If the element is not an ITag, the as-cast passes null to the service.
                    var retVal =  RemediationServices.LinearizeTableHorizontally(element as ITag);
                    LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeHorizontallyFixObject", "Fix", "Finish");
                    return retVal;
                }
            }

            // Both exits log Finish, so each Begin entry in the log is paired with a Finish on
            // either path.
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PresentationTableLinearizeHorizontallyFixObject", "Fix", "Finish");

            return false;
        }
    }
}
