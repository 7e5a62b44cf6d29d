/*
 * Configures the tab-order check inherited from WCAGTabOrder as ACCESS_260 for WCAG 2.1. It reads
 * annotations through ValidationUtilities.GetAnnotations, sets its pass and not-applicable texts,
 * and registers one profile under Standards.WCAG2_1 on the first Initialize only.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2TabOrder : WCAGTabOrder // 2.0
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TabOrder", "Initialize", "Begin");
            // Only the first call configures the check. Setting _id after the other fields is
            // harmless, because nothing in between reads it.
            if (!Initialized)
            {
                Initialized = true;
                getMethod = ValidationUtilities.GetAnnotations;
                PassedMessage = Validation.Properties.Resources.TAB_ORDER_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.TAB_ORDER_NOT_APPLICABLE;
                _id = "ACCESS_260";

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.WCAG2_1;
                profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_3;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_18_3_TAB_ORDER_TEST;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_18_3_TAB_ORDER_TEST_DESC;
                // The profile is added once, inside the guard.
                this._standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2TabOrder", "Initialize", "Finish");
            return true;
        }
    }
}
