/*
 * Binds the ruby-part (RB, RP, RT) structural check to WCAG 2.0. The first Initialize call sets
 * the identifier Struct_47, the GetRPsRTsRBs collector and both messages. It then copies the
 * inherited allowedParents array into _allowedParents and adds one WCAG2_0 profile.
 * base.Initialize is not called, so this override replaces the base class's setup.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGRBRPRTStructural : RBRPRTStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGRBRPRTStructural", "Initialize", "Begin");
            // Initialized is flipped first, so only the first call configures the validator and
            // adds its profile.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_47";
                getMethod = ValidationUtilities.GetRPsRTsRBs;
                NotApplicableMessage = Validation.Properties.Resources.RP_RB_RT_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Validation.Properties.Resources.RP_RB_RT_STRUCTURAL_PASSED;
                _allowedParents = allowedParents;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGRBRPRTStructural", "Initialize", "Finish");
            return true;
        }
    }
}
