/*
 * Registers WCAG 2.1 check ACCESS_251 with a fixed outcome. Initialize sets the id, the
 * not-applicable text and one profile under Standards.WCAG2_1. Validate reports SKIPPED when the
 * check is disabled, or adds one NOT_APPLICABLE entry. Validate uses the sID and
 * NotApplicableMessage set up by Initialize, so Initialize must run first.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG2StatusMessageValidation : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2StatusMessageValidation", "Initialize", "Begin");
            // The Initialized flag limits set-up to the first call, so this._standardProfiles gets
            // the profile only once. Every call returns true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_251"; // Must be unique for each test! 
                getMethod = null;
                NotApplicableMessage = Resources.Status_Message_NOT_APPLICABLE;

                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_4_1,
                    TestName = Resources.WCAG_2_4_1_3_Status_Message,
                    Description = Validation.Properties.Resources.WCAG_2_4_1_3_Stauts_Message_DESC,
                };
                this._standardProfiles.Add(Standards.WCAG2_1, profile);

            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2StatusMessageValidation", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// When disabled, this returns SKIPPED and adds nothing to resList. When enabled, it
        /// appends exactly one not-applicable entry and returns NOT_APPLICABLE.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2StatusMessageValidation", "Validate", "Begin");

            var testResult = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                // Finish is logged on the early exit too, so the log always closes the Begin
                // entry.
                ActionLogger.GetInstance.Log("Validation", "WCAG2StatusMessageValidation", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            var notApplicableResult = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
            resList.Add(notApplicableResult);
            ActionLogger.GetInstance.Log("Validation", "WCAG2StatusMessageValidation", "Validate", "Finish");
            return testResult;
        }
    }
}
