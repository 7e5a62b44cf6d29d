/*
 * Sets up the inherited check for alternative text on other annotations under OBNERIA 2021. Its
 * element source is the ValidationUtilities getter for non-hidden other annotations. Setup runs
 * once behind Initialized, and Initialize returns true on each call.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
	/// <summary>
	/// Checks alternative text on annotations other than links and widgets, reporting under OBNERIA
	/// 2021.
	/// </summary>
	internal class OBNERIA21_OtherAnnotationsAlternativeText : WCAG2OtherAnnotationsAlternativeText
	{
		public override bool Initialize()
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_OtherAnnotationsAlternativeText", "Initialize", "Begin");
			if (!base.Initialized)
			{
				base.Initialized = true;
				_id = "ACCESS_319";
				getMethod = ValidationUtilities.GetNonHiddenOtherAnnotations;

				// The passed and not-applicable texts are the resources named for the hidden flag.
				PassedMessage = Validation.Properties.Resources.OTHER_ANNOTATIONS_HIDDEN_FLAG;
				NotApplicableMessage = Validation.Properties.Resources.OTHER_ANNOTATIONS_HIDDEN_FLAG_NOT_APPLICABLE;

				StandardProfile profile = new StandardProfile();
				profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
				profile.StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021;
				profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_1;
				profile.TestName = Validation.Properties.Resources.WCAG_2_1_1_OTHER_ANNOTATIONS;
				profile.Description = Validation.Properties.Resources.WCAG_2_1_1_OTHER_ANNOTATIONS_DESC;
				// Keyed by the standard; the guard keeps this key from being added twice.
				this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
			}
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_OtherAnnotationsAlternativeText", "Initialize", "Finish");

            return true;
		}
	}
}
