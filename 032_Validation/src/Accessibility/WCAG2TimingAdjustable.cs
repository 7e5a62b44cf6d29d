/*
 * Configures the timing check inherited from WCAGTimingAdjustable as ACCESS_236 for WCAG 2.1.
 * There is no element getter. It sets the pass, not-applicable and user-verify texts and marks
 * encountered scripts for user verification. It registers one profile under Standards.WCAG2_1.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2TimingAdjustable : WCAGTimingAdjustable // 2.0
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TimingAdjustable", "Initialize", "Begin");
            // An already initialized instance returns here after logging Finish, so the rest of
            // the set-up runs only once.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "WCAG2TimingAdjustable", "Initialize", "Finish");
                return true;
            }
            Initialized = true;
            _id = "ACCESS_236";
            getMethod = null;
            PassedMessage = Validation.Properties.Resources.TIMED_RESPONSE_PASSED;
            NotApplicableMessage = Validation.Properties.Resources.TIMED_RESPONSE_NOT_APPLICABLE;

            var profile = new StandardProfile();
            profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
            profile.StandardName = Validation.Properties.Resources.WCAG2_1;
            profile.CheckpointName = Validation.Properties.Resources.WCAG_2_2_2;
            profile.TestName = Validation.Properties.Resources.WCAG_2_2_2_1_TIMING_ADJUSTABLE;
            profile.Description = Validation.Properties.Resources.WCAG_2_2_2_1_TIMING_ADJUSTABLE_DESC;
            _standardProfiles.Add(Standards.WCAG2_1, profile);

            UserVerifyStatement = Validation.Properties.Resources.TIMED_RESPONSE_USER_VERIFY;
            // When the base check meets scripts, it asks the user to verify instead of passing or
            // failing. This is set after the profile but still only on the first call.
            WhenScriptsEncountered = ValidationResult.USER_VERIFICATION;
            ActionLogger.GetInstance.Log("Validation", "WCAG2TimingAdjustable", "Initialize", "Finish");
            return true;
        }
    }
}
