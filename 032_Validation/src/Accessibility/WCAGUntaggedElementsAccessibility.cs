/*
 * Sets up the inherited untagged-elements check for WCAG 2.0 checkpoint 2.1.3. The first
 * Initialize call assigns the identifier, the collector ValidationUtilities.GetArtifacts and the
 * pass message, turns detailed untagged logging off and stores one StandardProfile. Later calls
 * return true unchanged.
 */
namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that the document has no untagged PDF elements.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.UntaggedElementsAccessibility" />
    internal class WCAGUntaggedElementsAccessibility : UntaggedElementsAccessibility
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGUntaggedElementsAccessibility", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag is set first, so a partial failure below is never retried by a second
                // call.
                Initialized = true;
                _id = "ACCESS_83";
                getMethod = ValidationUtilities.GetArtifacts;
                PassedMessage = Properties.Resources.UNTAGGED_PAGE_CONTENT_PASSED;
                NotApplicableMessage = "";
                // Detailed untagged logging is turned off for this WCAG job. Set it to true here
                // to switch that inherited option on for this job only.
                GenerateDetailedUntaggedLog = false;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = ValidationUtilities.ResManager.GetString("WCAG2_0");
                stan.CheckpointName = Properties.Resources.WCAG_2_1_3;
                stan.TestName = Properties.Resources.WCAG_2_1_3_2;
                stan.Description = Properties.Resources.WCAG_2_1_3_2_TAGGED_CONTENT_TEST_DESC;
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGUntaggedElementsAccessibility", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
