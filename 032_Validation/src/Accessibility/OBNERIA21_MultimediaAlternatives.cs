/*
 * Sets up the inherited multimedia-alternatives check for OBNERIA 2021. It uses the general
 * annotation getter as its element source and the captions checkpoint for its profile. Setup is
 * done once behind the Initialized flag, and Initialize returns true on each call.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
	/// <summary>
	/// Checks that multimedia has alternatives such as captions, reporting under OBNERIA 2021.
	/// </summary>
	internal class OBNERIA21_MultimediaAlternatives : WCAG2MultimediaAccessibilityAlternatives
	{
		public override bool Initialize()
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_MultimediaAlternatives", "Initialize", "Begin");
			if (!base.Initialized)
			{
				base.Initialized = true;
				_id = "ACCESS_321";
				getMethod = ValidationUtilities.GetAnnotations;

				// The passed text is the resource named with the S508 suffix, while the profile
				// below uses WCAG entries.
				PassedMessage = Validation.Properties.Resources.MULTIMEDIA_ALT_PASSED_S508;
				NotApplicableMessage = Validation.Properties.Resources.MULTIMEDIA_ALT_NOT_APPLICABLE;

				StandardProfile profile = new StandardProfile();
				profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
				profile.StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021;
				profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_2;
				profile.TestName = Validation.Properties.Resources.WCAG_2_1_2_1_CAPTIONS;
				profile.Description = Validation.Properties.Resources.WCAG_2_1_2_1_CAPTIONS_DESC;
				this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
			}
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_MultimediaAlternatives", "Initialize", "Finish");
            return true;
		}
	}
}
