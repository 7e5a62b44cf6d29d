/*
 * Registers the meaningful-file-name check again, as a checkpoint in the additional-checks section
 * of the 2018 OBNERIA standard. It inherits the base class's Validate, settings and property keys
 * unchanged.
 */
using Validation.Properties;

namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Same file-name check as OBNERIAMeaningfulFileName, registered under ID ACCESS_204 and the
    /// OBNERIA_2018 profile. It sets its own defaults rather than calling the base Initialize.
    /// </summary>
    internal class OBNERIAMeaningfulFileNameAdditional_Checks : OBNERIAMeaningfulFileName
    {
        /// <summary>
        /// Sets the same defaults as the base class: long names fail and the user-verification
        /// prompt is on. Because of the Initialized guard, any later call returns true without
        /// resetting settings a caller changed.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMeaningfulFileNameAdditional_Checks", "Initialize", "Begin");
            if (!this.Initialized)
            {
                this.Initialized = true;
                this._id = "ACCESS_204";
                this.getMethod = new GetTagList(ValidationUtilities.GetFonts);
                this.PassedMessage = Resources.OBNERIA_PASSED_MEANINGFUL_FILE_NAME;
                this.NotApplicableMessage = Resources.OBNERIA_NOT_APPLICABLE_MEANINGFUL_FILE_NAME;
                this.TreatFileNamesLongerThan20To30 = ValidationResult.FAILED;
                this.WarnUserToVerifyMeaningfulFileName = true;
                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_ADDITIONAL_CHECKS,
                    TestName = Resources.OBNERIA_CHECKPOINT_2,
                    Description = Resources.OBNERIA_CHECKPOINT_2_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMeaningfulFileNameAdditional_Checks", "Initialize", "Finish");
            return true;
        }

    }
}
