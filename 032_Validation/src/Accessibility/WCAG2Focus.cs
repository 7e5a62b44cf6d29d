/*
 * Gives the WCAGFocus check its WCAG 2.1 identity. Initialize sets the identifier, the messages
 * and one profile for the change-of-context checkpoint, and supplies no element lookup.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2Focus : WCAGFocus
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2Focus", "Initialize", "Begin");

            // Runs once; later calls skip straight to the closing log and still return true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_242";

                // getMethod is explicitly null here, so this setup supplies no element lookup.
                getMethod = null;
                PassedMessage = Properties.Resources.FOCUS_PASSED;
                NotApplicableMessage = Properties.Resources.FOCUS_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_3_2,
                    TestName = Properties.Resources.WCAG_2_3_2_CHANGE_OF_CONTEXT,
                    Description = Properties.Resources.WCAG_2_3_2_CHANGE_OF_CONTEXT_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2Focus", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
