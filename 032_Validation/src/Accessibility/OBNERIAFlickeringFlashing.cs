/*
 * Registers a flashing and flickering check under the OBNERIA standard. Detection is inherited
 * unchanged from FlickerAccessibility. Initialize only sets the id, the messages, the annotation
 * getter, the treatment of found elements and the profile, and it does this once per instance.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /*
     * Based on S508 guide:3
     */
    internal class OBNERIAFlickeringFlashing : FlickerAccessibility
    {
        #region Validation Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFlickeringFlashing", "Initialize", "Begin");

            // Repeat calls skip this block, so the profile is added only once and later changes to
            // the settings are kept.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_37";

                getMethod = ValidationUtilities.GetAnnotations;
                PassedMessage = Resources.FLICKER_PASSED_S508;
                NotApplicableMessage = Resources.FLICKER_NOT_APPLICABLE_S508;
                // The default treatment for found elements is USER_VERIFICATION rather than
                // FAILED.
                TreatFoundElementsAs = ValidationResult.USER_VERIFICATION;

                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_1_MASTER_REQUIREMENTS,
                    TestName = Resources.OBNERIA_1_7_FLASHING_FLICKERING,
                    Description = Resources.OBNERIA_1_7_FLASHING_FLICKERING_DESC

                };
                _standardProfiles.Add(Standards.OBNERIA, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFlickeringFlashing", "Initialize", "Finish");

            return true;
        }

        #endregion
    }
}
