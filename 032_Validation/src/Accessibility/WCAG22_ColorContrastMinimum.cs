/*
 * Configures the inherited minimum-contrast check as ACCESS_285 for WCAG 2.2. Like the plain
 * contrast check, it reports USER_VERIFICATION for the document with its own verify text and
 * clears the custom message. It registers one profile under Standards.WCAG2_2.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_ColorContrastMinimum : WCAG2ColorContrastMinimum
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_ColorContrastMinimum", "Initialize", "Begin");
            // The guard gives set-up once per instance and stops the profile from being registered
            // again.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_285";
                UserVerifyString = Validation.Properties.Resources.WCAG_USER_VERIFY_COLOR_CONTRAST_MINIMUM;
                // The base WCAG2ColorContrastMinimum reports this status, so the result asks the
                // user to check contrast instead of passing or failing it.
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = string.Empty;

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Properties.WCAG22_Resources.WCAG2_2;
                profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_4;
                profile.TestName = Validation.Properties.Resources.WCAG_2_1_4_MINIMUM_CONTRAST;
                profile.Description = Validation.Properties.Resources.WCAG_2_1_4_MINIMUM_CONTRAST_DESC;
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_ColorContrastMinimum", "Initialize", "Finish");
            return true;
        }

    }
}
