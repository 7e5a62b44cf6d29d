/*
 * Registers the inherited minimum-contrast check under the OBNERIA 2021 standard. It sets its own
 * identifier, its user-verification text, and a per-document status of USER_VERIFICATION, so the
 * result is left to the user. Initialize runs its setup once, guarded by the Initialized flag, and
 * returns true on every call.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
	/// <summary>
	/// Reports the inherited minimum-contrast check under the OBNERIA 2021 standard. Contrast is never
	/// measured here; the result is always left to the user.
	/// </summary>
	internal class OBNERIA21_ColorContrastMinimum : WCAG22_ColorContrastMinimum
    {
		public override bool Initialize()
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ColorContrastMinimum", "Initialize", "Begin");
			if (!base.Initialized)
			{
				// The flag is set before any other step, and a second call skips the block, so the
				// profile is added only once.
				base.Initialized = true;
                _id = "ACCESS_335";
				UserVerifyString = Validation.Properties.Resources.WCAG_USER_VERIFY_COLOR_CONTRAST_MINIMUM;
				PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
				CustomMessage = string.Empty;
				StandardProfile profile = new StandardProfile
				{
					StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
					StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
					CheckpointName = Validation.Properties.Resources.WCAG_2_1_4,
					TestName = Validation.Properties.Resources.WCAG_2_1_4_MINIMUM_CONTRAST,
					Description = Validation.Properties.Resources.WCAG_2_1_4_MINIMUM_CONTRAST_DESC
				};
				this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
			}
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ColorContrastMinimum", "Initialize", "Finish");
            return true;
		}
	}
}
