/*
 * Registers the table summary check under WCAG 2.2 as ACCESS_278. It reuses the validation
 * inherited from WCAG2TableAccessibilitySummary and sets the table collector, the messages and two
 * summary settings.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_TableAccessibilitySummary : WCAG2TableAccessibilitySummary
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_TableAccessibilitySummary", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_278";
                // The inherited check receives the tables from this delegate.
                getMethod = new GetTagList(ValidationUtilities.GetTables);
                PassedMessage = Validation.Properties.Resources.PASSED_SUMMARY;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_SUMMARY;
                // The inherited check reads these two settings. Here a missing summary is set to
                // WARNING, and summaries are marked as needing user verification.
                TreatMissingSummaryAs = ValidationResult.WARNING;
                RequireUserVerifyForSummary = true;

                StandardProfile wcag2Profile = new StandardProfile();
                wcag2Profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                wcag2Profile.StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2;
                wcag2Profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_3;
                wcag2Profile.TestName = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_SUMMARY;
                wcag2Profile.Description = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_SUMMARY_DESC;
                _standardProfiles.Add(Standards.WCAG2_2, wcag2Profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_TableAccessibilitySummary", "Initialize", "Finish");
            return true;
        }
    }
}
