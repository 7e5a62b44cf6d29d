/*
 * Gives the inherited tagged-document check the OBNERIA 2021 identifier, passed message and
 * standard profile, reusing the checkpoint and test text of the tagging rule. Setup runs once
 * behind the Initialized flag, and Initialize returns true on each call.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
	/// <summary>
	/// Reports the inherited tagged-document check under the OBNERIA 2021 standard, with its own
	/// identifier and passed message.
	/// </summary>
	internal class OBNERIA21_DocumentIsTagged : WCAG2_1DocumentIsTagged
	{
		public override bool Initialize()
		{
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_DocumentIsTagged", "Initialize", "Begin");
			if (!base.Initialized)
			{
				base.Initialized = true;
				_id = "ACCESS_323";
                PassedMessage = Validation.Properties.Resources.OBNERIA_PASSED_TAGGING;
				StandardProfile profile = new StandardProfile
				{
					StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
					StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
					CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
					TestName = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT,
					Description = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT_DESC
				};
				// Keyed by Standards.OBNERIA_2021; the guard above keeps a repeat call from adding
				// this key again.
				this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
			}
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_DocumentIsTagged", "Initialize", "Finish");
            return true;
		}
	}
}
