/*
 * Registers an OBNERIA 2021 check with the ID ACCESS_349 that always hands the decision to a
 * person. On the first call, Initialize records the ID, a passed message and the profile. When the
 * check is enabled, Validate adds one user-verify entry with no element to the result list and
 * returns USER_VERIFICATION. When it is disabled, Validate returns SKIPPED.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    [Version(version = "1.0.0.0")]
    [Standards(platform = new[] { Standards.OBNERIA_2021 })]
    class OBNERIA21_CorrectContents : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_CorrectContents", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_349";

                // No collector is needed, because Validate does not gather elements from the
                // model.
                getMethod = null;

                PassedMessage = Validation.Properties.Resources.Orientation_Passed;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.WCAG_2_1_3_4_Orientation,
                    Description = Validation.Properties.Resources.WCAG_2_1_3_4_Orientation_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_CorrectContents", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_CorrectContents", "Validate", "Begin");
            // The default result is USER_VERIFICATION, not PASSED, and no code path changes it
            // except the SKIPPED early return.
            var res = ValidationResult.USER_VERIFICATION;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_CorrectContents", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // The entry uses the generic USER_VERIFICATION text and passes null as the element,
            // because no element of the model is examined.
            var entry = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.USER_VERIFICATION, null);
            resList.Add(entry);
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_CorrectContents", "Validate", "Finish");
            return res;
        }
    }
}
