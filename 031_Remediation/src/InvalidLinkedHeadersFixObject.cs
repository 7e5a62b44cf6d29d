/*
 * Offers a remediation that removes one invalid header ID from the linked headers of a flagged
 * table cell. The ID comes from the validation result's AdditionalInfo and is captured once in the
 * constructor, alongside the services and validation result stored in inherited members. Fix reads
 * the cell's extended attributes as table-cell attributes, filters that ID out of the header list,
 * and hands the result to SetLinkedHeadersForCell. After a fix it returns REEVALUATE_ALL_NODES,
 * and it supplies no passed description.
 */
using System.Collections.Generic;
using System.Linq;

using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class InvalidLinkedHeadersFixObject : FixObjImpl
    {
        /// <summary>
        /// Holds the header ID to strip. It becomes null when AdditionalInfo is not a string, and
        /// in that case the filter in Fix drops only null entries.
        /// </summary>
        private string _invalidID = string.Empty;

        public InvalidLinkedHeadersFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "InvalidLinkedHeadersFixObject",
                "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;
            // The ID is read once here, so later changes to AdditionalInfo do not affect which
            // header Fix removes.
            _invalidID = vObj.AdditionalInfo as string;

            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "InvalidLinkedHeadersFixObject", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "GetDescription", "Begin");

            string result = Resources.REMOVE_INVALID_LINKED_HEADERS;

            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "GetDescription", "Finish");

            return result;
        }

        public override ActionAfterFix GetActionAfterFix()
        {
            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "GetActionAfterFix", "Begin");

            // The value REEVALUATE_ALL_NODES asks the caller for a reevaluation of every node, not
            // just this cell, once the fix has run.
            var result = ActionAfterFix.REEVALUATE_ALL_NODES;

            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "GetActionAfterFix", "Finish");

            return result;
        }

        public override string GetPassedDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "GetPassedDescription", "Begin");

            //The error is no longer applicable if it was fixed, no need to provide a passing description

            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "GetPassedDescription", "Finish");

            return null;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "HasDefaultValue", "Finish");

            // No value is requested from the user, because the ID to remove is already known from
            // the validation result.
            return false;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "Fix", "Begin");

            // A null or empty list returns false without touching any cell. Only the first
            // reported element is handled.
            var elements = ValidationResu.GetElementsWithIssues();
            if (elements != null)
            {
                var element = elements.FirstOrDefault();
                if (element != null)
                {
                    // The first flagged element is expected to be a table cell tag whose extended
                    // attributes are table-cell attributes.
                    var tag = element as ITag;
                    var att = tag.GetExtendedAttributes() as ITableCellTagExtendedAttributes;

                    // The cell's current linked headers, without the invalid ID, are handed to the service as a fresh list,
                    // so the service never works on the attribute object's own list.
                    List<string> lh = att.GetLinkedHeaders();
                    // Every occurrence of the invalid ID is removed, and the remaining headers
                    // keep their order. With headers [H1, H2, H1] and invalid ID H1, the cell is
                    // set to [H2].
                    bool result = RemediationServices.SetLinkedHeadersForCell(tag, lh.Where(h => h != _invalidID).ToList());

                    ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "Fix", "Finish");
                    return result;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "InvalidLinkedHeadersFixObject", "Fix", "Finish");

            return false;
        }
    }
}
