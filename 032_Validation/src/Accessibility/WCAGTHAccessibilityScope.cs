/*
 * Sets up the inherited table-header Scope check for WCAG 2.0 checkpoint 2.1.3. The first
 * Initialize call sets the identifier, the table-header collector, the messages and the status for
 * a missing Scope, then records one StandardProfile. Every call returns true.
 */
namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that table headers provide the Scope property.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.THAccessibilityScope" />
    internal class WCAGTHAccessibilityScope : THAccessibilityScope
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGTHAccessibilityScope", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag is marked before configuring, so a repeated call never adds the WCAG2_0
                // profile twice, even if this block threw part way through.
                Initialized = true;
                _id = "ACCESS_81";
                getMethod = ValidationUtilities.GetTableHeaders;
                PassedMessage = Properties.Resources.PASSED_SCOPE;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_SCOPE;
                // This WCAG job reports a header with no Scope as FAILED. The value is an
                // inherited setting, so changing it here changes only this job.
                TreatMissingScopeAs = ValidationResult.FAILED;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = ValidationUtilities.ResManager.GetString("WCAG2_0");
                stan.CheckpointName = Properties.Resources.WCAG_2_1_3;
                stan.TestName = Properties.Resources.WCAG_2_1_3_1_TABLE_SCOPE;
                stan.Description = Properties.Resources.WCAG_2_1_3_1_TABLE_SCOPE_DESC;
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGTHAccessibilityScope", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
