/*
 * The first Initialize prepares the inherited ruby part check. It sets id Struct_97, uses
 * GetRPsRTsRBs as the element source, sets the RP/RB/RT messages, takes the inherited
 * allowedParents list, and adds an accessibility profile at WCAG_2_1_3 under the OBNERIA_2021 key.
 * Later calls find Initialized already set and only log. Every call returns true.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Ruby part check inherited from the WCAG 2 version and registered under OBNERIA 2021, covering
    /// the elements GetRPsRTsRBs returns.
    /// </summary>
    class OBNERIA21_RBRPRTStructural : WCAG2RBRPRTStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RBRPRTStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_97";

                getMethod = ValidationUtilities.GetRPsRTsRBs;

                NotApplicableMessage = Properties.Resources.RP_RB_RT_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Properties.Resources.RP_RB_RT_STRUCTURAL_PASSED;

                // The parent rules for these elements come from the inherited allowedParents list.
                _allowedParents = allowedParents;

                StandardProfile p = new StandardProfile
                    {
                        StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                        StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                        CheckpointName = Properties.Resources.WCAG_2_1_3,
                        TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST,
                        Description = Properties.Resources.STRUCTURAL_CHECKPOINT_RP_RB_RT_TEST_DESC
                    };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_RBRPRTStructural", "Initialize", "Finish");
            return true;
        }
    }
}
