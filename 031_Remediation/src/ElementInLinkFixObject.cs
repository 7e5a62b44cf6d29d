/*
 * Fixes a link annotation by untagging it and then tagging it again in place through the
 * remediation services. The annotation comes from the validation result's payload and is kept in
 * _linkAnnotation. No GUI element is added, so the fix takes no user input.
 */
using Validation;
using CyviDor.Model;
using LoggerLibrary;
using Remediation.Properties;

namespace Remediation
{
    internal class ElementInLinkFixObject : FixObjImpl
    {
        IAnnotation _linkAnnotation;
        public ElementInLinkFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "ElementInLinkFixObject", "ElementInLinkFixObject", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;

            // vObj is read here without a null check, so callers must pass one; a payload that is
            // not an IAnnotation leaves _linkAnnotation null and makes Fix do nothing.
            if (vObj.AdditionalInfo is CyviDor.Model.IAnnotation)
            {
                _linkAnnotation = vObj.AdditionalInfo as CyviDor.Model.IAnnotation;
            }
            
            ActionLogger.GetInstance.Log("Remediation", "ElementInLinkFixObject", "ElementInLinkFixObject", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "ElementInLinkFixObject", "Fix", "Begin");
            if (_linkAnnotation != null)
            {
                // Untagging runs first, so the annotation is already untagged when
                // TagUntaggedAnnotationInPlace handles it.
                RemediationServices.UntagElement(_linkAnnotation);
                RemediationServices.TagUntaggedAnnotationInPlace(_linkAnnotation);
            }
            ActionLogger.GetInstance.Log("Remediation", "ElementInLinkFixObject", "Fix", "Finish");
            // Returns true whether or not an annotation was present, and no result from the two
            // service calls is used.
            return true;
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "ElementInLinkFixObject", "GetDescription", "Begin");
            var description = Resources.UNTAG_LINK_AND_TAG_IN_PLACE;
            ActionLogger.GetInstance.Log("Remediation", "ElementInLinkFixObject", "GetDescription", "Finish");
            return description;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "ElementInLinkFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "ElementInLinkFixObject", "HasDefaultValue", "Finish");
            return false;
        }
    }
}
