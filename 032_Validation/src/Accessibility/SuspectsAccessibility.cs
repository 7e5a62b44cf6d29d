/*
 * Fails the document when its metadata reports suspects and passes it otherwise, filed under the
 * PDF/UA-1 profile. Unlike the element validators, it sets getMethod to null and reads the model's
 * document metadata directly in Validate. Each enabled run therefore adds exactly one entry,
 * failed or passed, and never a not-applicable one. Initialize must run before Validate to set the
 * id and the messages.
 */
using System.Collections.Generic;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class SuspectsAccessibility : AccessibilityValidatorImpl
    {
        public SuspectsAccessibility()
            : base()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "SuspectsAccessibility", "SuspectsAccessibility", "Begin");
            // Left false so that the setup in Initialize runs once, on the first call.
            Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "SuspectsAccessibility", "SuspectsAccessibility", "Finish");
        }


        /// <summary>
        /// init... then set the standard profiles set here
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "SuspectsAccessibility", "Initialize", "Begin");
            //  if already initialized then return true
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "SuspectsAccessibility", "Initialize", "Finish");
                return true;
            }

            Initialized = true;

            _id = "ACCESS_7";
            // No element gathering is needed, because Validate(IModel) here never calls getMethod.
            getMethod = null;
            PassedMessage = Properties.Resources.SUSPECTS_PASSED;
            // Left empty because this check has no not-applicable outcome.
            NotApplicableMessage = "";

            StandardProfile profile = new StandardProfile();
            profile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
            profile.StandardName = Properties.Resources.PDF_UA_1;
            profile.CheckpointName = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING;
            profile.TestName = Properties.Resources.PDF_UA_7_1_SUSPECTS_COMPLETE;
            profile.Description = Properties.Resources.PDF_UA_7_1_SUSPECTS_COMPLETE_DESC;

            _standardProfiles.Add(Standards.PDF_UA_1, profile);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "SuspectsAccessibility", "Initialize", "Finish");
            return true;
        }

        override public ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "SuspectsAccessibility", "Validate", "Begin");
            ValidationResult ret = ValidationResult.PASSED;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "SuspectsAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // The metadata is used without a null check, so the model must supply a document that
            // has metadata.
            IMetaData data = model.GetDoc().GetMetadata();

            if (data.HasSuspects())
            {
                ValidationResultObject resultObject = ValidationUtilities.CreateFailedEntry(sID, 
                    string.Format(Properties.Resources.FAILED_METADATA_SUSPECTS), data, "01-007");
                // The fix id is set only on the failed entry; the passed entry below carries none.
                resultObject.FixObjectId = FixObjectIds.SUSPECTS_SET_TO_TRUE;
                resList.Add(resultObject);
                ret = ValidationResult.FAILED;
            }
            else
            {
                // return a pass result object
                ValidationResultObject resultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObject);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "SuspectsAccessibility", "Validate", "Finish");
            return ret;
        }
    }
}
