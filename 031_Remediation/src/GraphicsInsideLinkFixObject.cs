/*
 * Alt-text fix for a graphic inside a link. It builds on ProvideAltTextFixObject, whose
 * constructor runs first with the same services and validation result, and replaces only the
 * description text.
 */
using LoggerLibrary;
using Validation;

namespace Remediation
{
    class GraphicsInsideLinkFixObject : ProvideAltTextFixObject
    {
        public GraphicsInsideLinkFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        : base(remediationServices, vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "GraphicsInsideLinkFixObject", "GraphicsInsideLinkFixObject", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "GraphicsInsideLinkFixObject", "GraphicsInsideLinkFixObject", "Finish");
        }

        /// <summary>
        /// The only override in this class; every other member is inherited from
        /// ProvideAltTextFixObject.
        /// </summary>
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "GraphicsInsideLinkFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.GRAPHICS_INSIDE_LINK_ALT_TEXT;
            ActionLogger.GetInstance.Log("Remediation", "GraphicsInsideLinkFixObject", "GetDescription", "Finish");
            return ret;
        }
    }
}
