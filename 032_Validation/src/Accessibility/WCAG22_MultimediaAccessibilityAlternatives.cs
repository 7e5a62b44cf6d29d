/*
 * Registers the multimedia-alternatives check under id ACCESS_270 for WCAG 2.2 on top of the WCAG
 * 2 validator, pointing it at the model's annotations and attaching a captions profile.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_MultimediaAccessibilityAlternatives : WCAG2MultimediaAccessibilityAlternatives
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_MultimediaAccessibilityAlternatives", "Initialize", "Begin");

            // Only the first call fills in the fields and adds the WCAG2_2 profile; later calls go
            // straight to the Finish log.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_270";

                // getMethod hands the inherited validation whatever GetAnnotations returns, and
                // the passed text reuses the S508-suffixed resource instead of a WCAG-specific
                // one.
                getMethod = ValidationUtilities.GetAnnotations;
                PassedMessage = Properties.Resources.MULTIMEDIA_ALT_PASSED_S508;
                NotApplicableMessage = Properties.Resources.MULTIMEDIA_ALT_NOT_APPLICABLE;

                StandardProfile standardProfile = new StandardProfile();
                standardProfile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                standardProfile.StandardName = Properties.WCAG22_Resources.WCAG2_2;
                standardProfile.CheckpointName = Properties.Resources.WCAG_2_1_2;
                standardProfile.TestName = Properties.Resources.WCAG_2_1_2_1_CAPTIONS;
                standardProfile.Description = Properties.Resources.WCAG_2_1_2_1_CAPTIONS_DESC;
                _standardProfiles.Add(Standards.WCAG2_2, standardProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAG22_MultimediaAccessibilityAlternatives", "Initialize", "Finish");
            return true;
        }
    }
}
