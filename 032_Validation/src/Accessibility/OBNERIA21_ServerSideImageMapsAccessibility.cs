/*
 * Sets up the inherited server-side image map check for OBNERIA 2021, reading link annotations as
 * its elements and reporting under the 2_2_1 checkpoint. Setup runs once behind Initialized, and
 * Initialize returns true on each call.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
	/// <summary>
	/// Checks for server-side image maps on links and reports under OBNERIA 2021.
	/// </summary>
	internal class OBNERIA21_ServerSideImageMapsAccessibility : WCAG2ServerSideImageMapsAccessibility
	{
		public override bool Initialize()
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ServerSideImageMapsAccessibility", "Initialize", "Begin");
			if (!base.Initialized)
			{
				base.Initialized = true;
				_id = "ACCESS_341";
				// The same link-annotation getter also feeds the link alternative-text check in
				// this folder; here the inherited rule reads it for image maps.
				getMethod = ValidationUtilities.GetLinkAnnotations;

				PassedMessage = Validation.Properties.Resources.PASSED_LINK_SERVER_SIDE_MAP;
				NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_LINK_SERVER_SIDE_MAP;

				StandardProfile profile = new StandardProfile();
				profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
				profile.StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021;
				profile.CheckpointName = Validation.Properties.Resources.WCAG_2_2_1;
				profile.TestName = Validation.Properties.Resources.WCAG_2_2_1_SERVER_SIDE_IMAGE_MAPS;
				profile.Description = Validation.Properties.Resources.WCAG_2_2_1_SERVER_SIDE_IMAGE_MAPS_DESC;
				// Added only on the first call.
				this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
			}
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ServerSideImageMapsAccessibility", "Initialize", "Finish");
            return true;
		}
	}
}
