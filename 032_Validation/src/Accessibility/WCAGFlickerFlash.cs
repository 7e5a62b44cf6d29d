using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// Warn user that annotations may have flickers.
    /// </summary>
    class WCAGFlickerFlash : FlickerAccessibility
    {
        #region Validator Methods
        /// <summary>
        /// Initialize all the values that are document-independent. These values do not need to be recalculated if the
        /// same validator is used to validate multiple documents.
        /// </summary>
        /// <returns>If successful in initializing all variables, then true is returned. Otherwise, false is returned.</returns>
        public override bool Initialize ()
        {
            ActionLogger.GetInstance.Log ("Validation", "WCAGFlickerFlash", "Initialize", "Begin");
            if (!Initialized)
            {
                // Runs once so the WCAG profile key is not added twice.
                base.Initialized = true;
                _id = "ACCESS_157";

                // Every annotation is a candidate, since any of them may hold flashing content.
                getMethod = new GetTagList (ValidationUtilities.GetAnnotations);
                PassedMessage = Properties.Resources.FLICKER_PASSED_WCAG;
                NotApplicableMessage = Properties.Resources.FLICKER_NOT_APPLICABLE_S508;
                // Annotations found are not failed outright; each is passed to the user to verify.
                TreatFoundElementsAs = ValidationResult.USER_VERIFICATION;
                var profile = new StandardProfile
                {
                  StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Properties.Resources.WCAG2_0,
                  CheckpointName = Properties.Resources.WCAG_2_2_3,
                  TestName = Properties.Resources.WCAG_FLICKER_NO_FLICKER,
                  Description = Properties.Resources.WCAG_FLICKER_NO_FLICKER_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }

            ActionLogger.GetInstance.Log ("Validation", "WCAGFlickerFlash", "Initialize", "Finish");
            return true;
        }
        #endregion Validator Methods
    }
}
