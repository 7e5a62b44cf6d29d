using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// This Class implements WCAG 2.1  1.4.10: Reflow
    /// </summary>
    class WCAG2Reflow : AccessibilityValidatorImpl
    {
        /// <summary>
        /// The Initialize
        /// </summary>
        /// <returns>bool</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2Reflow), nameof(Initialize), "Begin");

            if (!Initialized)
            {
                Initialized = true;

                //Set default values:
                _id = "ACCESS_253";
                
                PassedMessage = Resources.Reflow_Passed;

                var p = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_1_4,
                    TestName = Resources.WCAG_2_1_4_10_Reflow,
                    Description = Resources.WCAG_2_1_4_10_Reflow_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, p);


            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2Reflow), nameof(Initialize), "Finish");

            return true;
        }

        /// <summary>
        /// This Validate Method implements the actual validation logic.
        /// </summary>
        /// <param name="model">Represents the PDF Document Model</param>
        /// <param name="resList">Reference parameter List of ValidationResult</param>
        /// <returns>returns ValidationResult</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2Reflow), nameof(Validate), "Begin");

            // SKIPPED is returned only when the check is disabled. Otherwise the result is always
            // PASSED.
            ValidationResult result = ValidationResult.PASSED;

            if (!Enabled) //dependency property of WCAG 2.1 Profile
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2Reflow), nameof(Validate), "Finish");
                return ValidationResult.SKIPPED;
            }

            //Because this Validator cannot be checked by Acrobat DC, we will pass this and let the user know.
            ValidationResultObject r = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
            resList.Add(r);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2Reflow), nameof(Validate), "Finish");
            return result;
        }
    }
}
