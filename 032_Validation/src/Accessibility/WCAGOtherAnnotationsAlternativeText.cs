/*
 * Configures the inherited annotation-description check for WCAG 2.0 on its first Initialize call
 * and returns true every time. It assigns ValidationUtilities.GetNonHiddenOtherAnnotations as the
 * job's element collector and records one StandardProfile under checkpoint 2.1.1.
 */
namespace Validation.Accessibility
{
    using CyviDor.Model;
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that annotations have descriptions
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.AnnotationsAlternativeDescription" />
    internal class WCAGOtherAnnotationsAlternativeText : AnnotationsAlternativeDescription
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGOtherAnnotationsAlternativeText", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag is set before the rest, so a repeat call, even after a failed setup,
                // skips the block and cannot add a second profile.
                Initialized = true;
                _id = "ACCESS_150";
                getMethod = ValidationUtilities.GetNonHiddenOtherAnnotations;
                // The pass and not-applicable messages are the hidden-flag resources, so the text
                // shown to the user comes from those entries and not from this class.
                PassedMessage = Properties.Resources.OTHER_ANNOTATIONS_HIDDEN_FLAG;
                NotApplicableMessage = Properties.Resources.OTHER_ANNOTATIONS_HIDDEN_FLAG_NOT_APPLICABLE;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = Properties.Resources.WCAG2_0;
                stan.CheckpointName = Properties.Resources.WCAG_2_1_1;
                stan.TestName = Properties.Resources.WCAG_2_1_1_OTHER_ANNOTATIONS;
                stan.Description = Properties.Resources.WCAG_2_1_1_OTHER_ANNOTATIONS_DESC;
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGOtherAnnotationsAlternativeText", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
