using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Table-summary check for the OBNERIA 2021 checklist. It reuses the WCAG 2 table-summary logic and
    /// changes only the id, messages, severity and checkpoint profile.
    /// </summary>
    class OBNERIA21_TableAccessibilitySummary : WCAG2TableAccessibilitySummary
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableAccessibilitySummary", "Initialize", "Begin");
            // This guard makes repeated calls harmless. Without it, a second call would add the
            // OBNERIA_2021 key to _standardProfiles again.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_328";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Resources.PASSED_SUMMARY;
                NotApplicableMessage = Resources.NOT_APPLICABLE_SUMMARY;
                // A table with no summary is reported as a warning here, not a failure.
                TreatMissingSummaryAs = ValidationResult.WARNING;
                // Even when a summary exists, the result asks the user to confirm it.
                RequireUserVerifyForSummary = true;
                StandardProfile sp = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = OBNERIA21_Resources.OBNERIA_2021, CheckpointName = Resources.WCAG_2_1_3, TestName = Resources.WCAG_2_1_3_1_TABLE_SUMMARY, Description = Resources.WCAG_2_1_3_1_TABLE_SUMMARY_DESC };
                this._standardProfiles.Add(Standards.OBNERIA_2021, sp);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableAccessibilitySummary", "Initialize", "Finish");
            return true;
        }
        public OBNERIA21_TableAccessibilitySummary() : base()
        {

        }
    }
}
