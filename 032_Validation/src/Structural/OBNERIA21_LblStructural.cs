/*
 * Initialize configures the inherited label check once, with id Struct_90, the label messages,
 * GetLabels as the element source, the inherited allowedParents list, and an accessibility profile
 * at WCAG_2_1_3 under the OBNERIA_2021 key. On repeat calls the Initialized guard skips the setup,
 * so the profile is never added twice. Every call returns true.
 */
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Label check inherited from the WCAG 2 version and registered under OBNERIA 2021 with its own id.
    /// </summary>
    class OBNERIA21_LblStructural : WCAG2LblStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LblStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_90";

                getMethod = ValidationUtilities.GetLabels;

                PassedMessage = Properties.Resources.LABEL_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.LABEL_STRUCTURAL_NOT_APPLICABLE;

                // The parent rules are taken from the inherited allowedParents rather than defined
                // here.
                _allowedParents = allowedParents;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_LABEL_TEST,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_LABEL_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LblStructural", "Initialize", "Finish");
            return true;
        }
    }
}
