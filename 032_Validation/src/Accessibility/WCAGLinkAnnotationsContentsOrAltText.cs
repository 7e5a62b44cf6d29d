/*
 * Adapts the inherited link-annotation alternative-text check to WCAG 2.0. The first Initialize
 * call sets the job identifier, the link-annotation collector and the pass and not-applicable
 * messages, then records one StandardProfile. Later calls only log and return true.
 */
namespace Validation.Accessibility
{
    using LoggerLibrary;
    using Validation.Properties;

    /// <summary>
    /// Validation Job: Ensure that link annotations have accessibility text or alternative text. (WCAG)
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.LinkAnnotationsContentsOrAltText" />
    internal class WCAGLinkAnnotationsContentsOrAltText : LinkAnnotationsContentsOrAltText
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGLinkAnnotationsContentsOrAltText", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // Setting the flag before the body means a step that fails is not retried by a
                // later call.
                Initialized = true;
                _id = "ACCESS_69";
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Properties.Resources.LINK_ANNOTATIONS_ALT_PASSED;
                NotApplicableMessage = Properties.Resources.LINK_ANNOTATIONS_ALT_NOT_APPLICABLE;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                // These four strings are fetched through ResManager by key name rather than
                // through typed Properties.Resources members, so a misspelled key would surface
                // only at run time, not at compile time.
                stan.StandardName = ValidationUtilities.ResManager.GetString("WCAG2_0");
                stan.CheckpointName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1");
                stan.TestName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_LINK");
                stan.Description = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_LINK_DESC");
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGLinkAnnotationsContentsOrAltText", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
