/*
 * Adapts the inherited WCAG2ColorContrast check to OBNERIA 2021. It sets the ID ACCESS_334, a
 * user-verify text, a per-document status of USER_VERIFICATION, an empty custom message and the
 * standard profile. All of these are set once, and validation is left to the base class.
 */
using LoggerLibrary;
using CyviDor.Model;
using Validation.Properties;
using System;

namespace Validation.Accessibility
{
    [Version(version = "1.0.0.0")]
    [Standards(platform = new[] { Standards.OBNERIA_2021 })]
    class OBNERIA21_ColorContrast : WCAG2ColorContrast
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ColorContrast", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_334";
                UserVerifyString = Validation.Properties.Resources.PDFUA_USER_VERIFY_COLOR_CONTRAST;
                // The whole-document status is USER_VERIFICATION rather than a pass or fail.
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = String.Empty;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_4,
                    TestName = Validation.Properties.Resources.PDF_UA_7_1_COLOR_CONTRAST_TEST,
                    Description = Validation.Properties.Resources.PDF_UA_7_1_COLOR_CONTRAST_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }

            // This line sits outside the guard, so MatterhornIndex is reassigned to 04-001 on
            // every call to Initialize, even after the profile has been registered.
            MatterhornIndex = "04-001";
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ColorContrast", "Initialize", "Finish");
            return true;
        }

    }
}
