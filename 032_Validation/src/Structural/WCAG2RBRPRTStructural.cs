/*
 * Configures an inherited structural validator for WCAG 2. On the first Initialize call it sets
 * the id Struct_80, ValidationUtilities.GetRPsRTsRBs as the collector, the messages, and the
 * inherited allowed parent types. It also registers a StandardProfile under Standards.WCAG2_1.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if the RBRP RT type is contained within a Ruby element.
    /// </summary>
    internal class WCAG2RBRPRTStructural : WCAGRBRPRTStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2RBRPRTStructural),
                nameof(Initialize),
                "Begin");

            // The guard keeps setup to the first call, so the profile is not added again. The
            // method returns true on both paths.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_80";
                // One collector supplies every element type this check covers, so they are all
                // judged against the same parent list.
                getMethod = ValidationUtilities.GetRPsRTsRBs;
                NotApplicableMessage = Resources.RP_RB_RT_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Resources.RP_RB_RT_STRUCTURAL_PASSED;
                // The parent rules come from the inherited allowedParents member.
                _allowedParents = allowedParents;
                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST;
                prof.Description = Resources.STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, prof);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2RBRPRTStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
