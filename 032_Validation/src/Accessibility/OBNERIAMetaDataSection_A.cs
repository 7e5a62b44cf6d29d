using System.Collections.Generic;
using CyviDor;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;


namespace Validation.Accessibility
{
    //This class will verify if metadata Title field is missing and whether the document title is displayed
    //It will return result FAILED if the Title field is missing, USER_VERIFICATION otherwise
    //If the DisplayDocTitle viewer preference is missing or not set a result is FAILED
    internal class OBNERIAMetaDataSection_A : OBNERIAMetaData
    {       
        /// <summary>
        /// Registration runs only once per instance; a second call skips the block, so the OBNERIA_2018
        /// profile is not added to _standardProfiles twice.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaDataSection_A", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_205";
                getMethod = null;
                PassedMessage = Resources.METADATA_PASSED;
                NotApplicableMessage = "";

                StandardProfile profileWCAG2 = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_A,
                    TestName = Resources.OBNERIA_CHECKPOINT_A_2,
                    Description = Resources.OBNERIA_CHECKPOINT_A_2_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, profileWCAG2);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaDataSection_A", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// The title check and the DisplayDocTitle check both always run, so one document can add
        /// up to two entries to resList.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaDataSection_A", "Validate", "Begin");
            var validationResult = ValidationResult.PASSED;
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaDataSection_A", "Validate", "Finish");
            // The Enabled check comes after the start log, so a disabled check returns SKIPPED and
            // adds no entry.
            if (!Enabled)
            {
                return ValidationResult.SKIPPED;
            }

            IMetaData metaData = model.GetDoc().GetMetadata();
            string title = metaData.GetTitle();
            // A null title and an empty title are both treated as missing.
            if (string.IsNullOrEmpty(title))
            {
                ValidationResultObject ro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_FAILED_METADATA_TITLE), metaData);
                ro.FixObjectId = FixObjectIds.DOCUMENT_TITLE_MISSING;
                resList.Add(ro);
                validationResult = ValidationResult.FAILED;
            }
            else
            {
                // A title is present but its meaning cannot be judged automatically, so the title
                // text is put into the message for a person to confirm.
                ValidationResultObject ro = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_METADATA_TITLE, title), metaData, "06-004");
                resList.Add(ro);

                // At this point the result is still PASSED, so the result always becomes
                // USER_VERIFICATION in this branch.
                if (validationResult != ValidationResult.FAILED)
                {
                    validationResult = ValidationResult.USER_VERIFICATION;
                }
            }
            
            // The viewer-preference checks run last and set FAILED without a guard, so a failure
            // here overrides a USER_VERIFICATION from the title step.
            if (!metaData.HasDisplayDocTitle())
            {
                //"Viewer preferences does not have DisplayDocTitle key"
                ValidationResultObject ro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_METADATA_VIEWERPREFERENCES_NO_DISP_DOC_TITLE), metaData, "07-001");
                ro.FixObjectId = FixObjectIds.VIEWER_PREFERENCES_DISPLAY_DOC;
                resList.Add(ro);
                validationResult = ValidationResult.FAILED;
            }
            else if (!metaData.IsDisplayDocTitle())
            {
                //"Viewer preferences has DisplayDocTitle key not set to true"
                ValidationResultObject ro = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_METADATA_VIEWERPREFERENCES), metaData, "07-002");
                ro.FixObjectId = FixObjectIds.VIEWER_PREFERENCES_DISPLAY_DOC;
                resList.Add(ro);
                validationResult = ValidationResult.FAILED;
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaDataSection_A", "Validate", "Finish");
            return validationResult;
        }
    }
}
