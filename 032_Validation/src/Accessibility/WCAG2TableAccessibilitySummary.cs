/*
 * Configures the table-summary check inherited from TableAccessibilitySummary as ACCESS_230 for
 * WCAG 2.1. It reads tables through ValidationUtilities.GetTables, sets how a missing summary is
 * graded and whether summaries need user verification, and registers one profile under
 * Standards.WCAG2_1.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2TableAccessibilitySummary : TableAccessibilitySummary // 2.0
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableAccessibilitySummary", "Initialize", "Begin");
            // The first call sets everything; later calls leave the fields and the profile list
            // alone.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_230";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Validation.Properties.Resources.PASSED_SUMMARY;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_SUMMARY;
                // A table without a summary is reported as a warning, not a failure. Summaries
                // that are present are also flagged for the user to verify.
                TreatMissingSummaryAs = ValidationResult.WARNING;
                RequireUserVerifyForSummary = true;

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.WCAG2_1;
                profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_3;
                profile.TestName = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_SUMMARY;
                profile.Description = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_SUMMARY_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableAccessibilitySummary", "Initialize", "Finish");
            return true;
        }
    }
}
