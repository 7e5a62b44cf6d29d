/*
 * On its first call, Initialize fills in what the inherited list body check needs: id Struct_91,
 * the LBODY messages, GetListBodies as the element source, the inherited allowedParents list, and
 * an accessibility profile at WCAG_2_1_3 under the OBNERIA_2021 key. Later calls skip all of this,
 * log, and still return true.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// List body check inherited from the WCAG 2 version and registered under OBNERIA 2021.
    /// </summary>
    class OBNERIA21_LBodyStructural : WCAG2LBodyStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LBodyStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_91";

                getMethod = ValidationUtilities.GetListBodies;

                PassedMessage = Properties.Resources.LBODY_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.LBODY_STRUCTURAL_NOT_APPLICABLE;
                // _allowedParents is given the inherited allowedParents list, so the parent rules
                // here are those of the WCAG 2 version.
                _allowedParents = allowedParents;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_LBODY,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_LBODY_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LBodyStructural", "Initialize", "Finish");
            return true;
        }
    }
}
