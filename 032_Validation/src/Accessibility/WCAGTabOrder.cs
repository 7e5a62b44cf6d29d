namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that page widgets annotations are ordered using the document structure.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.PageAccessibilityTabOrder" />
    internal class WCAGTabOrder : PageAccessibilityTabOrder
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGTabOrder", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag guards the single Add of the WCAG 2.0 profile.
                Initialized = true;
                // All annotations are gathered so that page tab order can be judged against them.
                getMethod = ValidationUtilities.GetAnnotations;
                PassedMessage = Properties.Resources.TAB_ORDER_PASSED;
                NotApplicableMessage = Properties.Resources.TAB_ORDER_NOT_APPLICABLE;
                _id = "ACCESS_152";

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = Properties.Resources.WCAG2_0;
                stan.CheckpointName = Properties.Resources.WCAG_2_1_3;
                // The test name and description reuse the PDF/UA tab-order strings.
                stan.TestName = Properties.Resources.PDF_UA_7_18_3_TAB_ORDER_TEST;
                stan.Description = Properties.Resources.PDF_UA_7_18_3_TAB_ORDER_TEST_DESC;
                // This registers the job for WCAG 2.0 only.
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGTabOrder", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
