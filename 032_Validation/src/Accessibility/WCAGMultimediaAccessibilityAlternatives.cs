namespace Validation.Accessibility
{
    using CyviDor.Model;
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that multimedia objects have accessibility text or alternative text.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.MultimediaAccessibilityAlternatives" />
    internal class WCAGMultimediaAccessibilityAlternatives : MultimediaAccessibilityAlternatives
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGMultimediaAccessibilityAlternatives", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag guards the single Add of the WCAG 2.0 profile.
                Initialized = true;
                _id = "ACCESS_72";
                // All annotations are gathered; the base job decides which ones are multimedia.
                getMethod = ValidationUtilities.GetAnnotations;
                // The passed message is shared with the Section 508 variant of this check.
                PassedMessage = Properties.Resources.MULTIMEDIA_ALT_PASSED_S508;
                NotApplicableMessage = Properties.Resources.MULTIMEDIA_ALT_NOT_APPLICABLE;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = Properties.Resources.WCAG2_0;
                stan.CheckpointName = Properties.Resources.WCAG_2_1_2;
                stan.TestName = Properties.Resources.WCAG_2_1_2_1_CAPTIONS;
                stan.Description = Properties.Resources.WCAG_2_1_2_1_CAPTIONS_DESC;
                // This registers the job under the WCAG 2.0 captions test.
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGMultimediaAccessibilityAlternatives", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
