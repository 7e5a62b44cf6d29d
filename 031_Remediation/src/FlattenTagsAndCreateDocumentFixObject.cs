/*
 * Fix object that needs no user input. Fix flattens the document's tags through the remediation
 * services, then asks them to create a document tag, and returns the result of that second call.
 * Each method logs a Begin and a Finish entry through the shared ActionLogger.
 */
using LoggerLibrary;
using Validation;

namespace Remediation
{
    class FlattenTagsAndCreateDocumentFixObject : FixObjImpl
    {
        public FlattenTagsAndCreateDocumentFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FlattenTagsAndCreateDocumentFixObject", "FlattenTagsAndCreateDocumentFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            ActionLogger.GetInstance.Log("Remediation", "FlattenTagsAndCreateDocumentFixObject", "FlattenTagsAndCreateDocumentFixObject", "Finish");
        }
        /// <summary>
        /// No input control is offered, so there is never a default value to report.
        /// </summary>
        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "FlattenTagsAndCreateDocumentFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "FlattenTagsAndCreateDocumentFixObject", "HasDefaultValue", "Finish");
            return false;
        }
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "FlattenTagsAndCreateDocumentFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.FLATTEN_TAGS_CREATE_DOCUMENT;
            ActionLogger.GetInstance.Log("Remediation", "FlattenTagsAndCreateDocumentFixObject", "GetDescription", "Finish");
            return ret;
        }
        /// <summary>
        /// Whatever FlattenTags reports is not used. The returned value comes from
        /// CreateDocumentTag alone, which runs after flattening.
        /// </summary>
        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "FlattenTagsAndCreateDocumentFixObject", "Fix", "Begin");
            RemediationServices.FlattenTags();
            bool ret = RemediationServices.CreateDocumentTag();
            ActionLogger.GetInstance.Log("Remediation", "FlattenTagsAndCreateDocumentFixObject", "Fix", "Finish");
            return ret;
        }
    }
}
