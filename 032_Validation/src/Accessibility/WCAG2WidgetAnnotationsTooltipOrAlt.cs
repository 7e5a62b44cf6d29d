/*
 * Configures the form-widget tooltip-or-alt check inherited from WCAGWidgetAnnotationsTooltipOrAlt
 * as ACCESS_224 for WCAG 2.1. It reads widgets through ValidationUtilities.GetFormWidgets. Its
 * texts and most profile fields are looked up by key through ValidationUtilities.ResManager, and
 * one profile is registered under Standards.WCAG2_1.
 */
using System.Resources;
using System.Text;
using CyviDor;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2WidgetAnnotationsTooltipOrAlt : WCAGWidgetAnnotationsTooltipOrAlt // 2.0
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2WidgetAnnotationsTooltipOrAlt", "Initialize", "Begin");
            // Only the first call configures the check and adds the profile.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_224";
                getMethod = ValidationUtilities.GetFormWidgets;
                // These texts are fetched by string key at run time, so a misspelled key is not
                // caught when compiling, unlike the typed Resources properties.
                PassedMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_PASSED");
                NotApplicableMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE");

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.WCAG2_1;
                profile.CheckpointName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1");
                profile.TestName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_FORM");
                profile.Description = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_FORM_DESC");
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2WidgetAnnotationsTooltipOrAlt", "Initialize", "Finish");
            return true;
        }
    }
}
