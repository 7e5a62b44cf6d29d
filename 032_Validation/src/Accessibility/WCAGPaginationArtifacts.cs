namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that artifact lineart that indicates a page header or footer is tagged as artifacts.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.PaginationArtifactsAccessibility" />
    internal class WCAGPaginationArtifacts : PaginationArtifactsAccessibility
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGPaginationArtifacts", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag guards the single Add of the WCAG 2.0 profile.
                Initialized = true;
                // The check runs per page, looking for header and footer content.
                getMethod = ValidationUtilities.GetPages;
                PassedMessage = Properties.Resources.PAGE_HEADERS_FOOTERS_PASSED;
                NotApplicableMessage = Properties.Resources.PAGE_HEADERS_FOOTERS_NOT_APPLICABLE;
                _id = "ACCESS_162";

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = Properties.Resources.WCAG2_0;
                stan.CheckpointName = Properties.Resources.WCAG_2_3_2;
                // The test name and description reuse the PDF/UA page header and footer strings.
                stan.TestName = Properties.Resources.PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST;
                stan.Description = Properties.Resources.PDF_UA_7_8_PAGE_HEADERS_FOOTERS_TEST_DESC;
                // This registers the job for WCAG 2.0 only.
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGPaginationArtifacts", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
