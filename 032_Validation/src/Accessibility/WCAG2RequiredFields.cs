/*
 * Configures the required-fields check inherited from WCAGRequiredFields as ACCESS_244 for WCAG
 * 2.1. It takes form widgets from ValidationUtilities.GetFormWidgets and gets its pass and
 * not-applicable texts. It registers one profile under Standards.WCAG2_1 on the first Initialize
 * only.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2RequiredFields : WCAGRequiredFields // 2.0
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2RequiredFields", "Initialize", "Begin");
            // Set-up happens once per instance, so repeated calls do not register the WCAG 2.1
            // profile again.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_244";
                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Validation.Properties.Resources.WIDGET_ANNOTATIONS_REQUIRED_PASSED;
                // This reuses the not-applicable resource named for widget alt text, the same key
                // that WCAG2WidgetAnnotationsTooltipOrAlt looks up by name.
                NotApplicableMessage = Validation.Properties.Resources.WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE;

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.WCAG2_1;
                profile.CheckpointName = Validation.Properties.Resources.WCAG_2_3_3;
                profile.TestName = Validation.Properties.Resources.WCAG_2_3_3_REQUIRED_FIELDS;
                profile.Description = Validation.Properties.Resources.WCAG_2_3_3_REQUIRED_FIELDS_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2RequiredFields", "Initialize", "Finish");
            return true;
        }
    }
}
