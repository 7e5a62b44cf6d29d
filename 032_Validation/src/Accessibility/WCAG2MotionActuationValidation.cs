/*
 * Reports the motion-actuation check as not applicable for every model. When enabled, Validate
 * adds one not-applicable entry and returns NOT_APPLICABLE without looking at the model. When
 * disabled, it adds nothing and returns SKIPPED.
 */
using System.Collections.Generic;
using CyviDor.Model;
using CyviDor;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG2MotionActuationValidation : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2MotionActuationValidation", "Initialize", "Begin");

            // Runs on the first call only, so the profile is registered once.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_250";

                // getMethod stays null, and Validate never calls it.
                getMethod = null;
                NotApplicableMessage = Resources.Motion_Actuation_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_5_2,
                    TestName = Properties.Resources.WCAG_2_5_4_Motion_Actuation,
                    Description = Properties.Resources.WCAG_2_5_4_Motion_Actuation_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2MotionActuationValidation", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2MotionActuationValidation", "Validate", "Begin");

            // This value is never reassigned, so every enabled run returns NOT_APPLICABLE.
            ValidationResult result = ValidationResult.NOT_APPLICABLE;
            
            //skip if not enabled
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2MotionActuationValidation", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

                // Exactly one entry is added per enabled run. It uses the NotApplicableMessage set
                // in Initialize, so Initialize must run before Validate.
                ValidationResultObject curRes = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(curRes);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2MotionActuationValidation", "Validate", "Finish");
            return result;
        }

        #endregion
    }
}
