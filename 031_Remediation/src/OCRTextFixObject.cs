/*
 * Shows the same confirmation checkbox as its base class, but labelled with the OCR-generated-text
 * resource instead of the tagged-correctly one. The base constructor and SetFixParameters both
 * call GetDescription, so this override changes both the checkbox label and the key the answer is
 * read from.
 */
namespace Remediation
{
    internal class OCRTextFixObject : OCRTagFixObject
    {
        public OCRTextFixObject(IRemediationServices remediationServices, Validation.ValidationResultObject vObj) :
            base(remediationServices,vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTextFixObject", 
                "OCRTextFixObject", "Begin");
         

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTextFixObject",
                "OCRTextFixObject", "Finish");

        }

        public override string GetDescription()
        {

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTextFixObject",
                "GetDescription", "Begin");

            string desc = "";

            desc = string.Format(Properties.Resources.OCR_GENERATED_TEXT, GetPageNumber());
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTextFixObject",
                "GetDescription", "Finish");
            return desc;
        }
    }
}
