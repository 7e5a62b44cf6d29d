/*
 * Sets up the WCAG images-of-text check by configuring the inherited OCR job on the first
 * Initialize call and registering one StandardProfile under the Standards.WCAG2_0 key. The
 * Initialized flag makes later calls return true without touching any state, so the profile is
 * added only once per instance.
 */
namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Images of text should be replaced with actual text.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.PDFUAOCRAccessibility" />
    internal class WCAGImagesOfTextOCR : PDFUAOCRAccessibility
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGImagesOfTextOCR", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // Initialized is set before the remaining assignments, so if any of them throws, a
                // later call still skips this block rather than retrying it.
                Initialized = true;
                _id = "ACCESS_155";
                // Both OCR tuning values are reset here to the inherited defaults; to give the
                // WCAG job thresholds of its own, change them at this point.
                MinimumAreaIntersectionPercentage = DefaultMinimumAreaIntersectionPercentage;
                OCRRenderMode = DefaultOCRRenderMode;
                getMethod = ValidationUtilities.GetDocuments;
                PassedMessage = Properties.Resources.OCR_PASSED;
                NotApplicableMessage = Properties.Resources.OCR_NOT_APPLICABLE;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = Properties.Resources.WCAG2_0;
                stan.CheckpointName = Properties.Resources.WCAG_2_1_4;
                stan.TestName = Properties.Resources.WCAG_2_1_4_5_IMAGES_OF_TEXT_OCR;
                stan.Description = Properties.Resources.WCAG_2_1_4_5_IMAGES_OF_TEXT_OCR_DESC;
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGImagesOfTextOCR", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
