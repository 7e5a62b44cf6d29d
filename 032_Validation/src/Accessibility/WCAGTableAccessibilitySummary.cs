/*
 * Configures the inherited table-summary check for WCAG 2.0 checkpoint 2.1.3. The first Initialize
 * call sets the identifier, the table collector, the messages, a WARNING status for a missing
 * summary and a request for user verification of summaries, then records a StandardProfile. Repeat
 * calls just log and return true.
 */
namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that tables have summaries.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.TableAccessibilitySummary" />
    internal class WCAGTableAccessibilitySummary : TableAccessibilitySummary
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGTableAccessibilitySummary", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag is raised before the settings, so they and the profile are applied once
                // per instance.
                Initialized = true;
                _id = "ACCESS_79";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Properties.Resources.PASSED_SUMMARY;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_SUMMARY;
                // A missing summary is set to WARNING here, unlike the FAILED status the sibling
                // Scope job uses for a missing Scope.
                TreatMissingSummaryAs = ValidationResult.WARNING;

                RequireUserVerifyForSummary = true;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = ValidationUtilities.ResManager.GetString("WCAG2_0");
                stan.CheckpointName = Properties.Resources.WCAG_2_1_3;
                stan.TestName = Properties.Resources.WCAG_2_1_3_1_TABLE_SUMMARY;
                stan.Description = Properties.Resources.WCAG_2_1_3_1_TABLE_SUMMARY_DESC;
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGTableAccessibilitySummary", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
