/*
 * Sets up the WCAG 2.1 flicker check on top of WCAGFlickerFlash. It picks annotations as the
 * elements to inspect, sets the messages, and registers one profile under Standards.WCAG2_1.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2FlickerFlash : WCAGFlickerFlash
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FlickerFlash", "Initialize", "Begin");

            // The Initialized guard keeps this block to the first call, so the profile is added
            // under its key once however often Initialize runs.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_237";

                getMethod = ValidationUtilities.GetAnnotations;
                PassedMessage = Properties.Resources.FLICKER_PASSED_WCAG;
                NotApplicableMessage = Properties.Resources.FLICKER_NOT_APPLICABLE_S508;
                // Of all the setups in these files, this is the only one that changes
                // TreatFoundElementsAs; it is set to USER_VERIFICATION.
                TreatFoundElementsAs = ValidationResult.USER_VERIFICATION;
                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_2_3,
                    TestName = Properties.Resources.WCAG_FLICKER_NO_FLICKER,
                    Description = Properties.Resources.WCAG_FLICKER_NO_FLICKER_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FlickerFlash", "Initialize", "Finish");
            return true;
        }
        #endregion

    }


}
