/*
 * Sets up the inherited minimum color-contrast check for WCAG 2.1. On the first Initialize call it
 * assigns the ID, the minimum-contrast user-verify message, a USER_VERIFICATION status, an empty
 * CustomMessage and a WCAG 2.1 profile. Unlike WCAG2ColorContrast, this class assigns no
 * MatterhornIndex, and it does not override Validate.
 */
using System;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG2ColorContrastMinimum : WCAGColorContrastMinimum
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_233";
                UserVerifyString = Resources.WCAG_USER_VERIFY_COLOR_CONTRAST_MINIMUM;
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = String.Empty;
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_1,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_4,
                    TestName = Validation.Properties.Resources.WCAG_2_1_4_MINIMUM_CONTRAST,
                    Description = Validation.Properties.Resources.WCAG_2_1_4_MINIMUM_CONTRAST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Finish");
            return true;
        }
    }
}
