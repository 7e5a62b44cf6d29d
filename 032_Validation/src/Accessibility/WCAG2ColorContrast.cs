/*
 * Sets up the inherited color-contrast check for WCAG 2.1. On the first Initialize call it assigns
 * the ID, the user-verify message, a USER_VERIFICATION status, an empty CustomMessage and a WCAG
 * 2.1 profile. MatterhornIndex is set outside the guard, so every Initialize call reassigns it to
 * 04-001.
 */
using System;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2ColorContrast : WCAGColorContrast
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_223";
                UserVerifyString = Validation.Properties.Resources.PDFUA_USER_VERIFY_COLOR_CONTRAST;
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = String.Empty;
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_1,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_4,
                    TestName = Validation.Properties.Resources.PDF_UA_7_1_COLOR_CONTRAST_TEST,
                    Description = Validation.Properties.Resources.PDF_UA_7_1_COLOR_CONTRAST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            // Placed after the guard, so this value is written again even on calls where the setup
            // block is skipped.
            MatterhornIndex = "04-001";
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Finish");
            return true;
        }
    }
}
