/*
 * Configures the WCAG 2.1 multimedia captions check inherited from
 * WCAGMultimediaAccessibilityAlternatives. It selects annotations as the elements to inspect, sets
 * the passed and not-applicable messages, and registers one profile under the WCAG_2_1_2
 * checkpoint.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2MultimediaAccessibilityAlternatives : WCAGMultimediaAccessibilityAlternatives
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2MultimediaAccessibilityAlternatives", "Initialize", "Begin");

            // Guarded so the setup and the profile registration happen once.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_225";

                // Selects the document's annotations as the elements to inspect.
                getMethod = ValidationUtilities.GetAnnotations;
                PassedMessage = Properties.Resources.MULTIMEDIA_ALT_PASSED_S508;
                NotApplicableMessage = Properties.Resources.MULTIMEDIA_ALT_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_1_2,
                    TestName = Properties.Resources.WCAG_2_1_2_1_CAPTIONS,
                    Description = Properties.Resources.WCAG_2_1_2_1_CAPTIONS_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2MultimediaAccessibilityAlternatives", "Initialize", "Finish");
            return true;
        }
        #endregion

    }
}
