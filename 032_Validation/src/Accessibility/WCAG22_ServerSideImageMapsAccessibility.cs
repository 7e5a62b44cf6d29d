/*
 * Registers the server-side image map check under WCAG 2.2 as ACCESS_310. It keeps the validation
 * inherited from WCAG2ServerSideImageMapsAccessibility and only supplies the identity, the element
 * collector, the messages and a WCAG2_2 profile.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_ServerSideImageMapsAccessibility : WCAG2ServerSideImageMapsAccessibility
    {
       
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_ServerSideImageMapsAccessibility", "Initialize", "Begin");
            // The guard makes setup run once, so the WCAG2_2 profile is added a single time.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_310";
                // The inherited check receives the elements from this delegate, here the link
                // annotations.
                getMethod = new GetTagList(ValidationUtilities.GetLinkAnnotations);
                PassedMessage = Validation.Properties.Resources.PASSED_LINK_SERVER_SIDE_MAP;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_LINK_SERVER_SIDE_MAP;

                StandardProfile wcag2Profile = new StandardProfile();
                wcag2Profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                wcag2Profile.StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2;
                wcag2Profile.CheckpointName = Validation.Properties.Resources.WCAG_2_2_1;
                wcag2Profile.TestName = Validation.Properties.Resources.WCAG_2_2_1_SERVER_SIDE_IMAGE_MAPS;
                wcag2Profile.Description = Validation.Properties.Resources.WCAG_2_2_1_SERVER_SIDE_IMAGE_MAPS_DESC;
                _standardProfiles.Add(Standards.WCAG2_2, wcag2Profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_ServerSideImageMapsAccessibility", "Initialize", "Finish");
            return true;
        }
    }
}
