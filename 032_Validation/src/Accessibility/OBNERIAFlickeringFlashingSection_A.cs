/*
 * Runs the inherited flicker check under OBNERIA_2018 section A with its own id. Its Initialize
 * replaces the parent's and does not call it, so only the OBNERIA_2018 profile is registered. The
 * OBNERIA profile from the parent is never added to this instance.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /*
     * Based on S508 guide:3
     */
    internal class OBNERIAFlickeringFlashingSection_A : OBNERIAFlickeringFlashing
    {
        #region Validation Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFlickeringFlashingSection_A", "Initialize", "Begin");

            // Setting Initialized here means a later call to the parent's Initialize on this
            // instance would also skip its setup.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_197";

                getMethod = ValidationUtilities.GetAnnotations;
                PassedMessage = Resources.FLICKER_PASSED_S508;
                NotApplicableMessage = Resources.FLICKER_NOT_APPLICABLE_S508;
                TreatFoundElementsAs = ValidationResult.USER_VERIFICATION;

                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_A,
                    TestName = Resources.OBNERIA_CHECKPOINT_A_5,
                    Description = Resources.OBNERIA_CHECKPOINT_A_5_DESC

                };
                _standardProfiles.Add(Standards.OBNERIA_2018, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAFlickeringFlashingSection_A", "Initialize", "Finish");

            return true;
        }

        #endregion
    }
}
