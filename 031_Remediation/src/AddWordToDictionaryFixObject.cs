/*
 * Adds a word flagged by validation to the dictionary through the remediation services. The
 * constructor takes the TextIncorrectlyFormatted payload from the validation result's
 * AdditionalInfo. Fix passes that payload to RemediationServices.AddWordToDictionary, and with no
 * payload it reports failure without calling the service. The fix offers no GUI input and no
 * default value.
 */
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class AddWordToDictionaryFixObject : FixObjImpl
    {
        public TextIncorrectlyFormatted _textObj;
        public AddWordToDictionaryFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "AddWordToDictionaryFixObject", "AddWordToDictionaryFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            // The as-cast yields null when AdditionalInfo holds another type, so _textObj is null
            // both when no info was attached and when the info is of the wrong type.
            _textObj = ValidationResu.AdditionalInfo != null ? ValidationResu.AdditionalInfo as TextIncorrectlyFormatted : null;
            ActionLogger.GetInstance.Log("Remediation", "AddWordToDictionaryFixObject", "AddWordToDictionaryFixObject", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "AddWordToDictionaryFixObject", "GetDescription", "Begin");
            string strReturn = Resources.ADD_WORD_DICTIONARY;
            ActionLogger.GetInstance.Log("Remediation", "AddWordToDictionaryFixObject", "GetDescription", "Finish");
            return strReturn;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "AddWordToDictionaryFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "AddWordToDictionaryFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "AddWordToDictionaryFixObject", "Fix", "Begin");
            bool bReturn = true;

            // Without the formatted-text payload there is nothing to add, so the fix fails early
            // and the service is never called.
            if (_textObj == null)
            {
                ActionLogger.GetInstance.Log("Remediation", "AddWordToDictionaryFixObject", "Fix", "Finish");
                return false;
            }
            
            //Add word to dictionary
            if (_textObj != null)
            {
                // The service's result becomes the fix result, replacing the initial true of
                // bReturn.
                bReturn = RemediationServices.AddWordToDictionary(_textObj);
            }
            
            ActionLogger.GetInstance.Log("Remediation", "AddWordToDictionaryFixObject", "Fix", "Finish");
            return bReturn;
        }

    }
}
