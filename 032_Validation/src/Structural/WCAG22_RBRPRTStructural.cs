/*
 * Prepares the structural checkpoint whose elements come from ValidationUtilities.GetRPsRTsRBs,
 * for the Standards.WCAG2_2 profile. It overrides WCAG2RBRPRTStructural's Initialize without
 * calling it. The first call sets the id, both messages and the allowed parents, then registers
 * one StandardProfile, and later calls only log.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>RBRPRT Correct Tagging Checkpoint</summary>
    internal class WCAG22_RBRPRTStructural : WCAG2RBRPRTStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2RBRPRTStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // The flag is set ahead of the assignments so the keyed Add below cannot run twice
                // on one instance.
                Initialized = true;
                _id = "Struct_114";
                getMethod = ValidationUtilities.GetRPsRTsRBs;
                NotApplicableMessage = Resources.RP_RB_RT_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Resources.RP_RB_RT_STRUCTURAL_PASSED;
                // Allowed parents are assigned here, not allowed children, and the value is the
                // inherited allowedParents member.
                _allowedParents = allowedParents;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST,
                    Description = Resources.STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2RBRPRTStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
