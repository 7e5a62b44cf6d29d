/*
 * Sets up the WCAG 2.2 form of the inherited timing-adjustable check. On the first Initialize it
 * stores the identifier, messages and a WCAG 2.2 profile, and it sets a user-verification
 * statement with USER_VERIFICATION as the result when scripts are encountered.
 */
#region header

using CyviDor.Model;
using LoggerLibrary;

#endregion //header

namespace Validation.Accessibility
{
    /// <summary>
    /// Description of WCAG22_TimingAdjustable.
    /// </summary>
    internal class WCAG22_TimingAdjustable : WCAG2TimingAdjustable
    {
        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TimingAdjustable", "Initialize", "Begin");



            // An already initialized instance logs and returns true at once, so the setup below
            // runs only on the first call and the profile is added once.
            if (Initialized)
            {

                ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TimingAdjustable", "Initialize", "Finish");
                return true;
            }
            Initialized = true;
            _id = "ACCESS_312";
            // No element source is set for this check.
            getMethod = null;
            PassedMessage = Validation.Properties.Resources.TIMED_RESPONSE_PASSED;  
            NotApplicableMessage = Validation.Properties.Resources.TIMED_RESPONSE_NOT_APPLICABLE;
            StandardProfile profile = new StandardProfile
            {
                StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2,
                CheckpointName = Properties.Resources.WCAG_2_2_2,
                TestName = Properties.Resources.WCAG_2_2_2_1_TIMING_ADJUSTABLE,
                Description = Properties.Resources.WCAG_2_2_2_1_TIMING_ADJUSTABLE_DESC
            };
            _standardProfiles.Add(Standards.WCAG2_2, profile);
            
            // Unlike the other WCAG 2.2 checks in this document, this one also configures its
            // script handling and verification statement.
            UserVerifyStatement = Validation.Properties.Resources.TIMED_RESPONSE_USER_VERIFY;
            WhenScriptsEncountered = ValidationResult.USER_VERIFICATION;

            ActionLogger.GetInstance.Log(ActionLogger.Category.Validation, "WCAG22_TimingAdjustable", "Initialize", "Finish");
            return true;
        }
        #endregion //Methods
    }
}
