/*
 * Configures the server-side image map check inherited from WCAGServerSideImageMapsAccessibility
 * as ACCESS_235 for WCAG 2.1. Link annotations come from ValidationUtilities.GetLinkAnnotations.
 * The check gets its pass and not-applicable texts and one profile under Standards.WCAG2_1, and
 * the base class does the checking.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2ServerSideImageMapsAccessibility : WCAGServerSideImageMapsAccessibility // 2.0
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2ServerSideImageMapsAccessibility", "Initialize", "Begin");
            // The first call does the set-up; later calls only log and return true, so the profile
            // is not added twice.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_235";
                // The base check inspects the link annotations this getter returns.
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Validation.Properties.Resources.PASSED_LINK_SERVER_SIDE_MAP;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_LINK_SERVER_SIDE_MAP;

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.WCAG2_1;
                profile.CheckpointName = Validation.Properties.Resources.WCAG_2_2_1;
                profile.TestName = Validation.Properties.Resources.WCAG_2_2_1_SERVER_SIDE_IMAGE_MAPS;
                profile.Description = Validation.Properties.Resources.WCAG_2_2_1_SERVER_SIDE_IMAGE_MAPS_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2ServerSideImageMapsAccessibility", "Initialize", "Finish");
            return true;
        }
    }
}
