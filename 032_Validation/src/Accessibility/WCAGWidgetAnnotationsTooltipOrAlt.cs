/*
 * Reuses the widget tooltip-or-Alt check unchanged and reports it under the WCAG2_0 standard. Its
 * Initialize does not call the base one, so this instance gets the id ACCESS_85 and registers only
 * the WCAG2_0 profile. The parent Alt fallback stays on, because AcceptsParentAlt is not
 * overridden.
 */
using Logger = LoggerLibrary.ActionLogger;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <seealso cref="IAccessibilityValidator" />
    [ValidatorAttribute]
    class WCAGWidgetAnnotationsTooltipOrAlt : WidgetAnnotationsTooltipOrAlt
    {
        /// <summary>
        /// Follows the base's guarded one-time pattern. The standard texts come from
        /// ValidationUtilities.ResManager lookups by key, and the result messages reuse the base
        /// check's keys.
        /// </summary>
        public override bool Initialize()
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "WCAGWidgetAnnotationsTooltipOrAlt", "Initialize", Constants.LOG_BEGIN);
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_85";
                getMethod  = ValidationUtilities.GetFormWidgets;
                PassedMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_PASSED");
                NotApplicableMessage = ValidationUtilities.ResManager.GetString("WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE");
                StandardProfile accessibilityProfile = new StandardProfile();
                accessibilityProfile.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                accessibilityProfile.StandardName = ValidationUtilities.ResManager.GetString("WCAG2_0");
                accessibilityProfile.CheckpointName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1");
                accessibilityProfile.TestName = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_FORM");
                accessibilityProfile.Description = ValidationUtilities.ResManager.GetString("WCAG_2_1_1_ALT_FORM_DESC");
                _standardProfiles.Add(Standards.WCAG2_0, accessibilityProfile);
            }
            Logger.GetInstance.Log(Constants.APP_NAME, "WCAGWidgetAnnotationsTooltipOrAlt", "Initialize", Constants.LOG_FINISH);
            return true;
        }
    }
}
