/*
 * Configures the inherited radio-button accessibility check for the WCAG 2.0 name, role, value
 * checkpoint 2.4.1. On the first Initialize call it points the job at
 * ValidationUtilities.GetFormWidgets, sets its messages, turns on WarnForNonRadioButtons and
 * records a StandardProfile. Later calls only log and return true.
 */
namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that radio button form widgets have accessibility text.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.RadioButtonsAccessibility" />
    internal class WCAGRadioButtonsAccessibility : RadioButtonsAccessibility
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGRadioButtonsAccessibility", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag is raised first, so a failure in a later step is not retried on the
                // next call.
                Initialized = true;
                _id = "ACCESS_74";
                // The collector is the general form-widget method, and this class itself does no
                // filtering down to radio buttons.
                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Properties.Resources.USER_INTERFACE_COMPONENTS_PASSED;
                NotApplicableMessage = Properties.Resources.USER_INTERFACE_COMPONENTS__NOT_APPLICABLE;
                WarnForNonRadioButtons = true;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = Properties.Resources.WCAG2_0;
                stan.CheckpointName = Properties.Resources.WCAG_2_4_1;
                stan.TestName = Properties.Resources.WCAG_2_4_1_2_NAME_ROLE_VALUE;
                stan.Description = Properties.Resources.WCAG_2_4_1_NAME_ROLE_VALUE_DESC;
                _standardProfiles.Add(Standards.WCAG2_0, stan);
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGRadioButtonsAccessibility", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
