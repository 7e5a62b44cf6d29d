using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// Timing-adjustable check for OBNERIA 2021. It has no element getter, so the result depends on
    /// whether scripts are found.
    /// </summary>
    class OBNERIA21_TimingAdjustable : WCAG2TimingAdjustable
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TimingAdjustable", "Initialize", "Begin");
            // An early return on repeat calls still logs Finish, keeping Begin/Finish pairs
            // balanced in the action log.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TimingAdjustable", "Initialize", "Finish");
                return true;
            }
            Initialized = true;
            _id = "ACCESS_342";
            // There is no simple method for detection of whether this requirement is met.
            getMethod = null;
            PassedMessage = Resources.TIMED_RESPONSE_PASSED;
            NotApplicableMessage = Resources.TIMED_RESPONSE_NOT_APPLICABLE;
            StandardProfile standardProfile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = OBNERIA21_Resources.OBNERIA_2021, CheckpointName = Resources.WCAG_2_2_2, TestName = Resources.WCAG_2_2_2_1_TIMING_ADJUSTABLE, Description = Resources.WCAG_2_2_2_1_TIMING_ADJUSTABLE_DESC };
            this._standardProfiles.Add(Standards.OBNERIA_2021, standardProfile);
            UserVerifyStatement = Resources.TIMED_RESPONSE_USER_VERIFY;
            // A document with scripts gets USER_VERIFICATION, because timing behaviour cannot be
            // decided automatically.
            WhenScriptsEncountered = ValidationResult.USER_VERIFICATION;
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TimingAdjustable", "Initialize", "Finish");
            return true;
        }
        public OBNERIA21_TimingAdjustable() : base()
        {
        }
    }
}
