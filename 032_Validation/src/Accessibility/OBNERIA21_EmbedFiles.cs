/*
 * Registers an OBNERIA 2021 check with the ID ACCESS_350 that does not read the document.
 * Initialize stores the ID, the passed message and a standard profile on its first call. Validate
 * then adds one passed entry to the shared result list and returns PASSED when the check is
 * enabled, or returns SKIPPED without an entry when it is disabled.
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
    class OBNERIA21_EmbedFiles : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        // The guard keeps the profile from being registered twice under the OBNERIA 2021 key.
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_EmbedFiles", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_350";

                // Validate never calls a collector, so none is set.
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

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_EmbedFiles", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_EmbedFiles", "Validate", "Begin");
            // Nothing below changes res, so an enabled run always ends in PASSED.
            var res = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_EmbedFiles", "Validate", "Finish");
                // Returning here adds nothing to resList for a disabled check.
                return ValidationResult.SKIPPED;
            }

            // Create the passed entry in the results report
            var entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
            // This appends to the caller's list, which is passed by ref and shared with other
            // checks.
            resList.Add(entry);
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_EmbedFiles", "Validate", "Finish");
            return res;
        }
    }
}
