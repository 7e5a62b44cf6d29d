/*
 * Places the form-field value-validation check under WCAG 2.2. The validation comes from
 * WCAG2FormFieldValueValidation, and this subclass only configures it.
 */
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_FormFieldValueValidation : WCAG2FormFieldValueValidation
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // First call only: sets the id, the passed and not-applicable texts, and adds one
            // profile keyed by Standards.WCAG2_2. Repeat calls change nothing.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_300";
                // No GetTagList delegate is supplied to the inherited check here.
                getMethod = null;
                PassedMessage = Validation.Properties.Resources.FORM_VALIDATION_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FORM_VALIDATION_NOT_APPLICABLE;

                // Checkpoint WCAG_2_3_3 is paired with the WCAG_2_3_3 form-validation test name
                // and description, under the accessibility category.
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_3_3,
                    TestName = Validation.Properties.Resources.WCAG_2_3_3_FORM_VALIDATION,
                    Description = Validation.Properties.Resources.WCAG_2_3_3_FORM_VALIDATION_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
