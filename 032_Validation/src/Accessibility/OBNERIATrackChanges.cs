/*
 * Turns a track-changes requirement into a manual check. When the validator is enabled, Validate
 * adds one user-verification entry for the whole model and returns USER_VERIFICATION without
 * inspecting any content. Initialize sets the id and registers one profile once per instance.
 * OBNERIATrackChangesSection_A inherits Validate and UserVerifyString and changes only that setup.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIATrackChanges : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Text of the user-verification entry. It is protected so that subclasses report with the
        /// same wording.
        /// </summary>
        protected string UserVerifyString = Resources.OBNERIA_1_5_TRACK_CHANGES_DESC;

        public OBNERIATrackChanges()
            : base()
        {
        }

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATrackChanges", "Initialize", "Begin");

            // If validator has never been initialized
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_168";

                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_1_MASTER_REQUIREMENTS,
                    TestName = Resources.OBNERIA_1_5_TRACK_CHANGES,
                    Description = Resources.OBNERIA_1_5_TRACK_CHANGES_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA, sProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIATrackChanges", "Initialize", "Finish");

            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATrackChanges", "Validate", "Begin");

            // The result of an enabled run is fixed: this check never passes or fails by itself.
            ValidationResult res = ValidationResult.USER_VERIFICATION;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIATrackChanges", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // The entry refers to the model as a whole, not to any single element.
            ValidationResultObject newResObj = ValidationUtilities.CreateUserVerifyEntry(sID, UserVerifyString, model);
            resList.Add(newResObj);

            ActionLogger.GetInstance.Log("Validation", "OBNERIATrackChanges", "Validate", "Finish");

            return res;
        }
    }
}
