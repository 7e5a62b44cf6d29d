/*
 * Sets up the inherited figure alternative-text check for OBNERIA 2021. It supplies the
 * identifier, the element source the check reads, its messages and the standard profile. All of
 * this happens in one guarded pass of Initialize, which returns true on each call.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
	/// <summary>
	/// Checks figure alternative text for the OBNERIA 2021 standard, reusing the inherited rule and
	/// swapping in its own identifier and messages.
	/// </summary>
	internal class OBNERIA21_FigureAlternativeText : WCAG2FigureAccessibilityAlternativeText
	{
		public override bool Initialize()
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FigureAlternativeText", "Initialize", "Begin");

			if (!base.Initialized)
			{
				base.Initialized = true;
				_id = "ACCESS_316";
				// getMethod is the element source the inherited check reads; here it is the figure
				// getter from ValidationUtilities.
				getMethod = ValidationUtilities.GetFigures;

				PassedMessage = Validation.Properties.Resources.FIGURES_ALT_PASSED;
				NotApplicableMessage = Validation.Properties.Resources.FIGURES_ALT_NOT_APPLICABLE;

				StandardProfile profile = new StandardProfile
				{
					StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
					StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
					CheckpointName = Validation.Properties.Resources.WCAG_2_1_1,
					TestName = Validation.Properties.Resources.WCAG_2_1_1_ALT_FIGURES,
					Description = Validation.Properties.Resources.WCAG_2_1_1_ALT_FIGURES_DESC
				};
				this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
			}
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FigureAlternativeText", "Initialize", "Finish");
            return true;
		}
	}
}
