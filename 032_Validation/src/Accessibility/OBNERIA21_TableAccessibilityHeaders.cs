/*
 * Sets up the inherited table header check for OBNERIA 2021, with tables as its elements, its own
 * messages and a profile under the 2_1_3 checkpoint. Setup runs once behind Initialized, and
 * Initialize returns true on each call.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
	/// <summary>
	/// Checks that table cells have headers under OBNERIA 2021.
	/// </summary>
	internal class OBNERIA21_TableAccessibilityHeaders : WCAG2TableAccessibilityHeaders
	{
		public override bool Initialize()
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableAccessibilityHeaders", "Initialize", "Begin");
			if (!base.Initialized)
			{
				base.Initialized = true;
				_id = "ACCESS_327";
				getMethod = ValidationUtilities.GetTables;
				PassedMessage = Validation.Properties.Resources.PASSED_CELLS_HAVE_HEADERS;
				NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_CELLS_HAVE_HEADERS;
				StandardProfile profile = new StandardProfile
				{
					StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
					StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
					CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
					TestName = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_CELLS_HEADERS,
					Description = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_CELLS_HEADERS_DESC
				};
				this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
				// Only column headers are asked for: the column flag is on and the row flag off,
				// both set after the profile inside the same guarded block.
				CheckForColHeaders = true;
				CheckForRowHeaders = false;
			}
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableAccessibilityHeaders", "Initialize", "Finish");
            return true;
		}
	}
}
