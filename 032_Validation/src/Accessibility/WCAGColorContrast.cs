using System;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// The purpose of this control is to verify that the color of the text differs significantly from the background in which
    /// it is applied, thus maintaining sufficient color contrast for accessibility purposes.
    /// </summary>
    class WCAGColorContrast : PDFUAColorContrast
    {
        #region Validator Methods

        /// <summary>
        /// Initialize all the values that are document-independent. These values do not need to be recalculated if the
        /// same validator is used to validate multiple documents.
        /// </summary>
        /// <returns>If successful in initializing all variables, then true is returned. Otherwise, false is returned.</returns>
        public override bool Initialize ()
        {
            ActionLogger.GetInstance.Log ("Validation", "WCAGColorContrast", "Initialize", "Begin");
            if (!Initialized)
            {
                // Guarded block runs once, so the profile key is added only on the first call.
                base.Initialized = true;
                _id = "ACCESS_153";

                UserVerifyString = Properties.Resources.PDFUA_USER_VERIFY_COLOR_CONTRAST;
                // Contrast is not measured here; the whole document is handed to the user to
                // verify.
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = String.Empty;
                var profile = new StandardProfile
                {
                  StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Properties.Resources.WCAG2_0,
                  CheckpointName = Properties.Resources.WCAG_2_1_4,
                  TestName = Properties.Resources.PDF_UA_7_1_COLOR_CONTRAST_TEST,
                  Description = Properties.Resources.PDF_UA_7_1_COLOR_CONTRAST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            // Set on every call, outside the once-only block, so it is applied even when the block
            // is skipped.
            MatterhornIndex = "04-001";

            ActionLogger.GetInstance.Log ("Validation", "WCAGColorContrast", "Initialize", "Finish");
            return true;
        }


        #endregion Validator Methods
    }
}
