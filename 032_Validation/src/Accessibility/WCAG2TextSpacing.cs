/*
 * Registers WCAG 2.1 check ACCESS_254 with a fixed passing outcome. Initialize sets the id, the
 * pass text and one profile under Standards.WCAG2_1. Validate returns SKIPPED when the check is
 * disabled, or adds one passed entry and returns PASSED.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG2TextSpacing : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TextSpacing", "Initialize", "Begin");
            // The Initialized flag makes set-up run once, so the profile is added only once.
            // Unlike the not-applicable checks, this one sets PassedMessage, because Validate
            // reports a pass.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_254"; // Must be unique for each test! 
                getMethod = null;
                PassedMessage = Resources.TextSpacing_Passed;

                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_1_4,
                    TestName = Resources.WCAG_2_1_4_10_Text_Spacing,
                    Description = Validation.Properties.Resources.WCAG_2_1_4_10_Text_Spacing_DESC,
                };
                this._standardProfiles.Add(Standards.WCAG2_1, profile);
                
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2TextSpacing", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Enabled always means PASSED with one passed entry built from sID and PassedMessage.
        /// Disabled means SKIPPED, with nothing added to resList.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TextSpacing", "Validate", "Begin");

            var testResult = ValidationResult.PASSED;

            if (!Enabled)
            {
                // Finish is logged before the early return, so Begin and Finish stay paired.
                ActionLogger.GetInstance.Log("Validation", "WCAG2TextSpacing", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            var entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
            resList.Add(entry);
            ActionLogger.GetInstance.Log("Validation", "WCAG2TextSpacing", "Validate", "Finish");
            return testResult;
        }
    }
}
