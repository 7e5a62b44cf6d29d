/*
 * Configures the table-header scope check inherited from WCAGTHAccessibilityScope as ACCESS_231
 * for WCAG 2.1. It reads headers through ValidationUtilities.GetTableHeaders and decides that a
 * missing scope counts as FAILED. It registers one profile under Standards.WCAG2_1 on the first
 * Initialize.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2THAccessibilityScope : WCAGTHAccessibilityScope // 2.0
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2THAccessibilityScope", "Initialize", "Begin");
            // Guarded so the settings and the profile are applied once per instance.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_231";
                getMethod = ValidationUtilities.GetTableHeaders;
                PassedMessage = Validation.Properties.Resources.PASSED_SCOPE;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_SCOPE;
                // A header cell without a scope makes the base check report FAILED, not a warning.
                TreatMissingScopeAs = ValidationResult.FAILED;

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.WCAG2_1;
                profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_3;
                profile.TestName = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_SCOPE;
                profile.Description = Validation.Properties.Resources.WCAG_2_1_3_1_TABLE_SCOPE_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2THAccessibilityScope", "Initialize", "Finish");
            return true;
        }
    }
}
