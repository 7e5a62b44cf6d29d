/*
 * Registers the identify-input-purpose check under WCAG 2.2. WCAG2IdentifyInputPurpose does the
 * checking, and Initialize sets the id, the form-widget delegate, the not-applicable text and the
 * profile, once.
 */
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_IdentifyInputPurpose : WCAG2IdentifyInputPurpose
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // The guard keeps the body to the first call. No PassedMessage is assigned in this
            // class, so it stays whatever the base class set.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_274";
                // GetFormWidgets is the GetTagList delegate, the same one the form-label check
                // uses.
                getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetFormWidgets);
                NotApplicableMessage = Validation.Properties.Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;

                // Filed under checkpoint WCAG_2_1_3 with the WCAG_2_1_3_5 input-purpose test name
                // and description.
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.WCAG_2_1_3_5_Identify_Input_Purpose,
                    Description = Validation.Properties.Resources.WCAG_2_1_3_5_Identify_Input_Purpose_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
