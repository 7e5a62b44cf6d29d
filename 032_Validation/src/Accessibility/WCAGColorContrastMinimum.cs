using System;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// The purpose of this control is to verify that the color of the text is legible by having a contrast
    /// to the background that exceeds the minimum defined.
    /// </summary>
    class WCAGColorContrastMinimum : WCAGColorContrast
    {
        #region Validator Methods

        /// <summary>
        /// Initialize all the values that are document-independent. These values do not need to be recalculated if the
        /// same validator is used to validate multiple documents.
        /// </summary>
        /// <returns>If successful in initializing all variables, then true is returned. Otherwise, false is returned.</returns>
        public override bool Initialize ()
        {
            ActionLogger.GetInstance.Log ("Validation", "WCAGColorContrastMinimum", "Initialize", "Begin");
            if (!Initialized)
            {
                // Marking the instance initialized here also stops the parent class's block from
                // running if its Initialize is ever called, so only this profile is registered.
                base.Initialized = true;
                _id = "ACCESS_154";

                // Same per-document user verification as the parent, with the minimum-contrast
                // wording.
                UserVerifyString = Properties.Resources.WCAG_USER_VERIFY_COLOR_CONTRAST_MINIMUM;
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = String.Empty;
                var profile = new StandardProfile
                {
                  StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Properties.Resources.WCAG2_0,
                  CheckpointName = Properties.Resources.WCAG_2_1_4,
                  TestName = Properties.Resources.WCAG_2_1_4_MINIMUM_CONTRAST,
                  Description = Properties.Resources.WCAG_2_1_4_MINIMUM_CONTRAST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }

            ActionLogger.GetInstance.Log ("Validation", "WCAGColorContrastMinimum", "Initialize", "Finish");
            return true;
        }
        #endregion Validator Methods
    }
}
