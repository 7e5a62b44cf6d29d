/*
 * Registers an OBNERIA 2021 check with the ID ACCESS_314 that never looks at the model. Initialize
 * stores the ID, the passed message and the profile on the first call only. When the check is
 * enabled, Validate appends one passed entry to the shared list and returns PASSED. When it is
 * disabled, Validate returns SKIPPED.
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
    class OBNERIA21_ContentCopyingAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ContentCopyingAccessibility", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_314";

                // Leaving getMethod null is harmless here, because Validate never calls it.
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

                // The profile is keyed by OBNERIA 2021, and the guard makes sure it is added once
                // per instance.
                _standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ContentCopyingAccessibility", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ContentCopyingAccessibility", "Validate", "Begin");
            var res = ValidationResult.PASSED;

            // The Enabled check comes before any entry is built, so a disabled check leaves
            // resList untouched.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ContentCopyingAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Create the passed entry in the results report
            var entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
            resList.Add(entry);
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ContentCopyingAccessibility", "Validate", "Finish");
            // When enabled, the result is always PASSED, because nothing between its assignment
            // and this return changes res.
            return res;
        }
    }
}
