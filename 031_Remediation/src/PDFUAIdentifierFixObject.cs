/*
 * Fixes a document-level issue by using the remediation services to mark the document as PDF/UA
 * compliant. ValidationResu is stored, but Fix never reads it or any element. Fix returns whatever
 * SetPDFUACompliant reports, and the object needs no user input.
 */
namespace Remediation
{
    using Validation;

    internal class PDFUAIdentifierFixObject : FixObjImpl
    {

        public PDFUAIdentifierFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PDFUAIdentifierFixObject",
                "PDFUAIdentifierFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PDFUAIdentifierFixObject",
                "PDFUAIdentifierFixObject", "Finish");
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PDFUAIdentifierFixObject",
                "Fix", "Begin");

            // Always passes true, so running this fix can only set the flag, never clear it.
            bool retVal = RemediationServices.SetPDFUACompliant(true);

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PDFUAIdentifierFixObject",
                "Fix", "Finish");

            return retVal;
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PDFUAIdentifierFixObject",
                "HasDefaultValue", "Begin");

            bool res = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PDFUAIdentifierFixObject",
                "HasDefaultValue", "Finish");
            return res;
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PDFUAIdentifierFixObject",
                "GetDescription", "Begin");

            string desc = Properties.Resources.PDF_UA_IDENTIFIER_DESC;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "PDFUAIdentifierFixObject",
                "GetDescription", "Finish");
            return desc;
        }
    }
}
