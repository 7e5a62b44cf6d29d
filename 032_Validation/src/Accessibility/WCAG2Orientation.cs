using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// This Class implements WCAG 2.1  1.3.4: Orientation
    /// </summary>
    class WCAG2Orientation : AccessibilityValidatorImpl
    {
        /// <summary>
        /// The Initialize
        /// </summary>
        /// <returns>bool</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2Orientation), nameof(Initialize), "Begin");

            // Initialization runs once; later calls only log and return true.
            if (!Initialized)
            {
                Initialized = true;

                //Set default values:
                _id = "ACCESS_252";

                // getMethod stays null because Validate never gathers elements and reports a fixed
                // passed note.
                getMethod = null;

                PassedMessage = Resources.Orientation_Passed;


                var p = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.WCAG_2_1_3_4_Orientation,
                    Description = Resources.WCAG_2_1_3_4_Orientation_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, p);


            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2Orientation), nameof(Initialize), "Finish");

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
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2Orientation), nameof(Validate), "Begin");

            ValidationResult result = ValidationResult.PASSED;

            if (!Enabled) //dependency property of WCAG 2.1 Profile
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2Orientation), nameof(Validate), "Finish");
                return ValidationResult.SKIPPED;
            }

            //Since this check is impossible to complete in Acrobat DC, the validation will simply pass and a note will be returned.
            ValidationResultObject r = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
            resList.Add(r);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", nameof(WCAG2Orientation), nameof(Validate), "Finish");
            return result;
        }
    }
}
