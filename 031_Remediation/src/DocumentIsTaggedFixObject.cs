/*
 * Offers a parameterless fix that marks the document as tagged by calling
 * RemediationServices.SetMarked, with no GUI elements and no action logging.
 */
using Validation;

namespace Remediation
{
    internal class DocumentIsTaggedFixObject : FixObjImpl
    {
        public DocumentIsTaggedFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            RemediationServices = remediationServices;
            ValidationResu = vObj;
        }

        public override bool HasDefaultValue()
        {
            return false;
        }

        public override bool Fix()
        {
            // Only the service's result is returned. The validation result stored in
            // ValidationResu is not read.
            return RemediationServices.SetMarked();
        }

        public override string GetDescription()
        {
            return Properties.Resources.MARKED_DESC;
        }
    }
}
