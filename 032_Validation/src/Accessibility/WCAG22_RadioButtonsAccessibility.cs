/*
 * Registers the name-role-value check under id ACCESS_308 for WCAG 2.2 on top of the WCAG 2
 * radio-button validator, feeding it the form widgets from GetFormWidgets along with its messages
 * and profile.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_RadioButtonsAccessibility : WCAG2RadioButtonsAccessibility
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_RadioButtonsAccessibility", "Initialize", "Begin");

            // Runs once per instance, and the first call also adds the WCAG2_2 profile.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_308";

                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Properties.Resources.USER_INTERFACE_COMPONENTS_PASSED;
                NotApplicableMessage = Properties.Resources.USER_INTERFACE_COMPONENTS__NOT_APPLICABLE;
                // Turns on the base-class flag WarnForNonRadioButtons. Its effect on widgets that
                // are not radio buttons belongs to the inherited validation, because nothing here
                // reads the flag.
                WarnForNonRadioButtons = true;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_4_1,
                    TestName = Properties.Resources.WCAG_2_4_1_2_NAME_ROLE_VALUE,
                    Description = Properties.Resources.WCAG_2_4_1_NAME_ROLE_VALUE_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_RadioButtonsAccessibility", "Initialize", "Finish");
            return true;
        }
    }
}
