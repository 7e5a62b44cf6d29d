/*
 * Registers the status message check under WCAG 2.2 as ACCESS_311. Its Validate does not look at
 * the model: when enabled, it adds one not-applicable entry and returns NOT_APPLICABLE. When
 * disabled, it returns SKIPPED and adds no entry.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_StatusMessageValidation : WCAG2StatusMessageValidation
    {
       
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_StatusMessageValidation", "Initialize", "Begin");
            // The guard makes setup run once, so repeated calls do not add the WCAG2_2 profile
            // again.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_311";
                // The collector is cleared because the Validate below never gathers elements. No
                // passed message is set either, since that Validate never reports a pass.
                getMethod = null;
                NotApplicableMessage = Validation.Properties.Resources.Status_Message_NOT_APPLICABLE;

                StandardProfile wcag2StatusMessage = new StandardProfile();
                wcag2StatusMessage.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                wcag2StatusMessage.StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2;
                wcag2StatusMessage.CheckpointName = Validation.Properties.Resources.WCAG_2_4_1;
                wcag2StatusMessage.TestName = Validation.Properties.Resources.WCAG_2_4_1_3_Status_Message;
                wcag2StatusMessage.Description = Validation.Properties.Resources.WCAG_2_4_1_3_Stauts_Message_DESC;
                _standardProfiles.Add(Standards.WCAG2_2, wcag2StatusMessage);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_StatusMessageValidation", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// This override takes the place of the base class's Validate, so the model argument is not
        /// read.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref System.Collections.Generic.List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_StatusMessageValidation", "Validate", "Begin");
            ValidationResult result = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "WCAG22_StatusMessageValidation", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // sID and NotApplicableMessage are set in Initialize, so Initialize should run before
            // this.
            ValidationResultObject notApplicableValidationResultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
            resList.Add(notApplicableValidationResultObject);

            ActionLogger.GetInstance.Log("Validation", "WCAG22_StatusMessageValidation", "Validate", "Finish");
            return result;
        }
    }
}
