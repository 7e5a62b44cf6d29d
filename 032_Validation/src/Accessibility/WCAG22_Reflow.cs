/*
 * Registers the reflow check under WCAG 2.2 as ACCESS_293, building on WCAG2Reflow. Its Validate
 * inspects nothing in the model. When enabled, it adds one passed entry and returns PASSED. When
 * disabled, it returns SKIPPED and adds no entry.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_Reflow : WCAG2Reflow
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_Reflow", "Initialize", "Begin");
            // The guard stops repeated calls from re-running setup or re-adding the WCAG2_2
            // profile.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_293";
                // Only a passed message is set: no collector and no not-applicable message. The
                // Validate below reads neither.
                PassedMessage = Properties.Resources.Reflow_Passed;   

                StandardProfile wcag2ProfileReflow = new StandardProfile();
                wcag2ProfileReflow.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                wcag2ProfileReflow.StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2;
                wcag2ProfileReflow.CheckpointName = Validation.Properties.Resources.WCAG_2_1_4;
                wcag2ProfileReflow.TestName = Validation.Properties.Resources.WCAG_2_1_4_10_Reflow;
                wcag2ProfileReflow.Description = Validation.Properties.Resources.WCAG_2_1_4_10_Reflow_DESC;
                _standardProfiles.Add(Standards.WCAG2_2, wcag2ProfileReflow);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_Reflow", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// This override takes the place of the base class's Validate, so the model argument is not
        /// read.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_Reflow", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "WCAG22_Reflow", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // sID and PassedMessage come from the setup in Initialize, so Initialize should run
            // first.
            ValidationResultObject passedValidationResultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
            resList.Add(passedValidationResultObject);

            ActionLogger.GetInstance.Log("Validation", "WCAG22_Reflow", "Validate", "Finish");
            return result;
        }
    }
}
