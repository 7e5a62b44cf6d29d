/*
 * Registers the form-label check under WCAG 2.2. It keeps the logic of WCAG2FormLabelValidation
 * and sets the id, the form-widget delegate, the messages and the profile.
 */
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_FormLabelValidation : WCAG2FormLabelValidation
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // The Initialized flag limits setup to the first call, so the profile is added once
            // per instance.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_301";
                // ValidationUtilities.GetFormWidgets becomes the GetTagList delegate of the
                // inherited check.
                getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetFormWidgets);
                PassedMessage = Validation.Properties.Resources.FORM_LABEL_VALIDATION_PASSED;
                // The not-applicable text is the shared FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE
                // resource, which the input-purpose check also uses.
                NotApplicableMessage = Validation.Properties.Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;

                // The checkpoint resource is WCAG_2_5_2, while the test name and description are
                // the WCAG_2_5_3 form-label resources.
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_5_2,
                    TestName = Validation.Properties.Resources.WCAG_2_5_3_FORM_LABEL_VALIDATION,
                    Description = Validation.Properties.Resources.WCAG_2_5_3_FORM_LABEL_VALIDATION_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
