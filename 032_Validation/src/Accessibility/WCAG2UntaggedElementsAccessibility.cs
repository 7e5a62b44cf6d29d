/*
 * Configures the untagged-content check inherited from UntaggedElementsAccessibility as ACCESS_232
 * for WCAG 2.1. It reads artifacts through ValidationUtilities.GetArtifacts, sets the pass text
 * and turns off the detailed untagged log. It registers one profile under Standards.WCAG2_1.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2UntaggedElementsAccessibility : UntaggedElementsAccessibility // 2.0
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2UntaggedElementsAccessibility", "Initialize", "Begin");
            // Set-up happens on the first call only, so the profile is not added twice.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_232";
                getMethod = ValidationUtilities.GetArtifacts;
                PassedMessage = Validation.Properties.Resources.UNTAGGED_PAGE_CONTENT_PASSED;
                NotApplicableMessage = "";
                // The base class is told not to produce its detailed untagged log for this check.
                GenerateDetailedUntaggedLog = false;

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.WCAG2_1;
                profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_3;
                profile.TestName = Validation.Properties.Resources.WCAG_2_1_3_2;
                profile.Description = Validation.Properties.Resources.WCAG_2_1_3_2_TAGGED_CONTENT_TEST_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2UntaggedElementsAccessibility", "Initialize", "Finish");
            return true;
        }
    }
}
