using System.Text;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Form-widget tooltip and alternate-text check for OBNERIA 2021, built on the WCAG 2 logic. Its
    /// strings are looked up by key through ResManager, not through typed Resources.
    /// </summary>
    class OBNERIA21_WidgetAnnotationsTooltipOrAlt : WCAG2WidgetAnnotationsTooltipOrAlt
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_WidgetAnnotationsTooltipOrAlt", "Initialize", "Begin");
            // Initialization runs once, so the OBNERIA_2021 profile key is added a single time.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_320";
                // choose method for getting widget annotations
                getMethod = ValidationUtilities.GetFormWidgets;

                // The text is looked up by name at run time, so a renamed resource key gives no
                // compile error.
                PassedMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_PASSED");
                NotApplicableMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE");

                StandardProfile standardProfile = new StandardProfile();
                standardProfile.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                standardProfile.StandardName = OBNERIA21_Resources.OBNERIA_2021;
                standardProfile.CheckpointName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1");
                standardProfile.TestName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_FORM");
                standardProfile.Description = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_FORM_DESC");
                this._standardProfiles.Add(Standards.OBNERIA_2021, standardProfile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_WidgetAnnotationsTooltipOrAlt", "Initialize", "Finish");
            return true;
        }
        public OBNERIA21_WidgetAnnotationsTooltipOrAlt() : base()
        {

        }
    }
}
