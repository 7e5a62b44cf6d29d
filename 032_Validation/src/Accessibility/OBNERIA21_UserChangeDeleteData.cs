/*
 * Reports a fixed not-applicable result for one OBNERIA 2021 checkpoint without inspecting the
 * model. Initialize sets the id and message and registers the profile. Validate, when enabled,
 * appends one not-applicable entry to the caller's list and returns NOT_APPLICABLE. When disabled,
 * it returns SKIPPED and adds no entry.
 */
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// Per-document check that always reports not-applicable for OBNERIA 2021. It inspects nothing in
    /// the model.
    /// </summary>
    class OBNERIA21_UserChangeDeleteData : AccessibilityValidatorImpl, IAccessibilityValidator, IValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_UserChangeDeleteData", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_353";
                // No element getter is set, and Validate here never calls getMethod.
                getMethod = null;
                // The not-applicable entry created in Validate carries this message.
                NotApplicableMessage = Resources.Orientation_Passed;
                StandardProfile standardProfile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = OBNERIA21_Resources.OBNERIA_2021, CheckpointName = Resources.WCAG_2_1_3, TestName = Resources.WCAG_2_1_3_4_Orientation, Description = Resources.WCAG_2_1_3_4_Orientation_DESC };
                this._standardProfiles.Add(Standards.OBNERIA_2021, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_UserChangeDeleteData", "Initialize", "Finish");
            return true;
        }
        override public ValidationResult Validate(CyviDor.Model.IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_UserChangeDeleteData", "Validate", "Begin");
            ValidationResult ret = ValidationResult.NOT_APPLICABLE;

            // A disabled check returns before touching resList, so it adds nothing.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_UserChangeDeleteData", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Exactly one entry is added per enabled call, tagged with sID.
            ValidationResultObject svEntry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
            resList.Add(svEntry);

            
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_UserChangeDeleteData", "Validate", "Finish");
            return ret;
        }
    }
}
