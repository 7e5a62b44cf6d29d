/*
 * Sets up the inherited required-fields check for OBNERIA 2021, with form widgets as the elements
 * it reads and a profile under the 2_3_3 checkpoint. Setup runs once behind Initialized, and
 * Initialize returns true on each call.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
	/// <summary>
	/// Checks that required form fields are marked as required, reporting under OBNERIA 2021.
	/// </summary>
	internal class OBNERIA21_RequiredFields : WCAG2RequiredFields
	{
		public override bool Initialize()
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RequiredFields", "Initialize", "Begin");
			if (!base.Initialized)
			{
				base.Initialized = true;
				_id = "ACCESS_340";
				getMethod = ValidationUtilities.GetFormWidgets;
				PassedMessage = Validation.Properties.Resources.WIDGET_ANNOTATIONS_REQUIRED_PASSED;
				// The not-applicable message is the widget alternative-text resource, while the
				// passed message is the required-fields one.
				NotApplicableMessage = Validation.Properties.Resources.WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE;
				StandardProfile profile = new StandardProfile();
				profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
				profile.StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021;
				profile.CheckpointName = Validation.Properties.Resources.WCAG_2_3_3;
				profile.TestName = Validation.Properties.Resources.WCAG_2_3_3_REQUIRED_FIELDS;
				profile.Description = Validation.Properties.Resources.WCAG_2_3_3_REQUIRED_FIELDS_DESC;
				// Added only on the first call.
				this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
			}
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RequiredFields", "Initialize", "Finish");
            return true;
		}
	}
}
