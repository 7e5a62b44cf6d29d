/*
 * Registers the motion-actuation check under id ACCESS_304 for WCAG 2.2 on top of the WCAG 2
 * validator, supplying only a not-applicable message and a standard profile.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_MotionActuationValidation : WCAG2MotionActuationValidation
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_MotionActuationValidation", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_304";

                // getMethod is set to null and no PassedMessage is assigned, so the inherited
                // validator gets only the not-applicable text from this setup.
                getMethod = null;
                NotApplicableMessage = Properties.Resources.Motion_Actuation_NOT_APPLICABLE;

                // The checkpoint key is WCAG_2_5_2, while the test and description keys are the
                // WCAG_2_5_4 motion-actuation ones.
                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_5_2,
                    TestName = Properties.Resources.WCAG_2_5_4_Motion_Actuation,
                    Description = Properties.Resources.WCAG_2_5_4_Motion_Actuation_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_MotionActuationValidation", "Initialize", "Finish");
            return true;
        }
    }
}
