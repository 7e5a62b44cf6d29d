using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility {
    /// <summary>
    /// Validate article threads
    /// Article threads must be accurate and logical in both their reading order and structure.
    /// </summary>
    class WCAGArticleThreads : PDFUAArticleThreads {
        #region Validator Methods

        /// <summary>
        /// Initialize all the values that are document-independent. These values do not need to be recalculated if the
        /// same validator is used to validate multiple documents.
        /// </summary>
        /// <returns>If successful in initializing all variables, then true is returned. Otherwise, false is returned.</returns>
        public override bool Initialize() {
            ActionLogger.GetInstance.Log ("Validation", "WCAGArticleThreads", "Initialize", "Begin");
            if (!Initialized) {
                // The flag is set before the fields are filled, so a second call skips the whole
                // block and never adds the WCAG profile twice, which Add on a dictionary would
                // reject.
                base.Initialized = true;
                _id = "ACCESS_151";

                // The base check walks whatever list this delegate returns, so swapping the
                // delegate changes which elements are tested.
                getMethod = new GetTagList (ValidationUtilities.GetTags);

                PassedMessage = Properties.Resources.ARTICLE_THREADS_PASSED;

                NotApplicableMessage = Properties.Resources.ARTICLE_THREADS_NOT_APPLICABLE;

                // Index into the Matterhorn Protocol failure-condition table for this check.
                MatterhornIndex = "22-001";

                var profile = new StandardProfile {
                StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Properties.Resources.WCAG2_0,
                  CheckpointName = Properties.Resources.WCAG_2_1_3,
                  TestName = Properties.Resources.PDF_UA_7_12_ARTICLE_THREADS_TEST,
                  Description = Properties.Resources.PDF_UA_7_12_ARTICLE_THREADS_DESC
                };
                _standardProfiles.Add (Standards.WCAG2_0, profile);
            }

            ActionLogger.GetInstance.Log ("Validation", "WCAGArticleThreads", "Initialize", "Finish");
            // Always true, even when the block was skipped on a repeat call.
            return true;

        }
        #endregion Validator Methods
    }
}
