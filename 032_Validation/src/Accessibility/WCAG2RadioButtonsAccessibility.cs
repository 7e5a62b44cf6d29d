using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// This class validates whether form widget radio buttons are provided proper names and values at the document level for WCAG2.1 4.1.2
    /// </summary>
    class WCAG2RadioButtonsAccessibility : WCAGRadioButtonsAccessibility
    {
        /// <summary>
        /// Implements the functionality to be applied upon Validation.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2RadioButtonsAccessibility), nameof(Initialize), "Begin");

            // Setup runs only once. The name and value checks themselves live in
            // WCAGRadioButtonsAccessibility.
            if (!Initialized)
            {
                Initialized = true;

                //Set default values:
                _id = "ACCESS_246";

                //Cast the list.
                getMethod = ValidationUtilities.GetFormWidgets;

                //Set passed message.
                PassedMessage = Resources.USER_INTERFACE_COMPONENTS_PASSED;

                //Set NA message.
                NotApplicableMessage = Resources.USER_INTERFACE_COMPONENTS__NOT_APPLICABLE;
                // When this is set, form widgets that are not radio buttons are reported as
                // warnings by the base check.
                WarnForNonRadioButtons = true;

                //Standard Profile Information:
                var p = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_4_1,
                    TestName = Resources.WCAG_2_4_1_2_NAME_ROLE_VALUE,
                    Description = Resources.WCAG_2_4_1_NAME_ROLE_VALUE_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, p);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2RadioButtonsAccessibility), nameof(Initialize), "Finish");

            return true;
        }
    }
}
