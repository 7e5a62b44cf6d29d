/*
 * Registers the flicker check under WCAG 2.2 using the logic of WCAG2FlickerFlash. Initialize sets
 * the id, the annotation delegate, the messages and how found elements are treated, then adds the
 * WCAG 2.2 profile.
 */
using System.Reflection;
using Validation.Properties;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG22_FlickerFlash : WCAG2FlickerFlash
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // The body runs once per instance; the Initialized flag keeps a repeat call from
            // adding the profile again.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_298";
                // The inherited check is handed ValidationUtilities.GetAnnotations as its
                // GetTagList delegate.
                getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetAnnotations);
                PassedMessage = Validation.Properties.Resources.FLICKER_PASSED_WCAG;
                // The passed text is the WCAG flicker resource, while the not-applicable text
                // reuses FLICKER_NOT_APPLICABLE_S508.
                NotApplicableMessage = Validation.Properties.Resources.FLICKER_NOT_APPLICABLE_S508;
                // Found elements are set to be treated as USER_VERIFICATION results.
                TreatFoundElementsAs = ValidationResult.USER_VERIFICATION;

                // Filed under checkpoint WCAG_2_2_3 with the no-flicker test name and description.
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_2_3,
                    TestName = Validation.Properties.Resources.WCAG_FLICKER_NO_FLICKER,
                    Description = Validation.Properties.Resources.WCAG_FLICKER_NO_FLICKER_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
