/*
 * Configures the inherited timed-response check for WCAG 2.0 checkpoint 2.2.2 on the first
 * Initialize call. It sets getMethod to null, sets the messages and registers the StandardProfile.
 * It then sets the user-verify statement and a USER_VERIFICATION status for when scripts are
 * encountered. The early return for an already-initialized job keeps all of this to one run per
 * instance.
 */
namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that timed response feature allows for adjustment/removal.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.TimedResponseAccessibility" />
    internal class WCAGTimingAdjustable : TimedResponseAccessibility
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGTimingAdjustable", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "WCAGTimingAdjustable", "Initialize", "Finish");
                return true;
            }

            Initialized = true;
            _id = "ACCESS_156";
            // Any collector set earlier on this instance is replaced by null, unlike the sibling
            // jobs, which each assign a ValidationUtilities method.
            getMethod = null;
            PassedMessage = Properties.Resources.TIMED_RESPONSE_PASSED;
            NotApplicableMessage = Properties.Resources.TIMED_RESPONSE_NOT_APPLICABLE;

            StandardProfile stan = new StandardProfile();
            stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
            stan.StandardName = Properties.Resources.WCAG2_0;
            stan.CheckpointName = Properties.Resources.WCAG_2_2_2;
            stan.TestName = Properties.Resources.WCAG_2_2_2_1_TIMING_ADJUSTABLE;
            stan.Description = Properties.Resources.WCAG_2_2_2_1_TIMING_ADJUSTABLE_DESC;
            _standardProfiles.Add(Standards.WCAG2_0, stan);

            // These two settings come after the profile Add, so they stay unset if that Add
            // throws.
            UserVerifyStatement = Properties.Resources.TIMED_RESPONSE_USER_VERIFY;
            WhenScriptsEncountered = ValidationResult.USER_VERIFICATION;

            ActionLogger.GetInstance.Log("Validation", "WCAGTimingAdjustable", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
