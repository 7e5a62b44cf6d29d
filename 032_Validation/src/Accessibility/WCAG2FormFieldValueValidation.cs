/*
 * Configures the WCAG 2.1 form-validation check inherited from WCAGFormFieldValueValidation.
 * Initialize gives it an identifier, passed and not-applicable messages, and a single profile, and
 * supplies no element lookup.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2FormFieldValueValidation : WCAGFormFieldValueValidation
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormFieldValueValidation", "Initialize", "Begin");

            // The guard makes this setup happen once; the WCAG2_1 profile is never added twice.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_245";

                // getMethod is set to null, so no element lookup is provided for this check.
                getMethod = null;
                PassedMessage = Properties.Resources.FORM_VALIDATION_PASSED;
                NotApplicableMessage = Properties.Resources.FORM_VALIDATION_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_3_3,
                    TestName = Properties.Resources.WCAG_2_3_3_FORM_VALIDATION,
                    Description = Properties.Resources.WCAG_2_3_3_FORM_VALIDATION_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormFieldValueValidation", "Initialize", "Finish");
            return true;
        }
        #endregion

    }
}
