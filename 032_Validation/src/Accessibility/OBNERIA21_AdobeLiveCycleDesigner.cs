/*
 * Registers an OBNERIA 2021 accessibility check with the ID ACCESS_313 that does not inspect the
 * document. Initialize sets the ID, the passed message and a standard profile once per instance.
 * Validate, when the check is enabled, adds one passed entry to the caller's result list and
 * returns PASSED. Initialize has to run first, because Validate reads the ID and the message that
 * Initialize sets.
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
    class OBNERIA21_AdobeLiveCycleDesigner : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AdobeLiveCycleDesigner", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_313";

                // No element collector is set, and Validate does not call getMethod, so the model
                // is never queried.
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

                // This runs only inside the Initialized guard, so calling Initialize again does
                // not add a second OBNERIA 2021 profile.
                _standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AdobeLiveCycleDesigner", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AdobeLiveCycleDesigner", "Validate", "Begin");
            var res = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AdobeLiveCycleDesigner", "Validate", "Finish");
                // A disabled check adds no entry to resList and reports SKIPPED instead of PASSED.
                return ValidationResult.SKIPPED;
            }

            // Create the passed entry in the results report
            var entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
            // The entry is appended to the caller's list, so any entries other checks have already
            // added stay in place.
            resList.Add(entry);
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_AdobeLiveCycleDesigner", "Validate", "Finish");
            return res;
        }
    }
}
