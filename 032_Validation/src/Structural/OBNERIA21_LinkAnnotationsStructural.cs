/*
 * The first Initialize gives the inherited link annotation check its id Struct_92,
 * GetLinkAnnotations as the element source, the link annotation messages, and the inherited
 * allowedParents list. It also adds an accessibility profile at WCAG_2_1_3 under the OBNERIA_2021
 * key and sets a MatterhornIndex. Later calls only log and return true.
 */
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Link annotation check inherited from the WCAG 2 version and registered under OBNERIA 2021 with
    /// its own id.
    /// </summary>
    internal class OBNERIA21_LinkAnnotationsStructural : WCAG2LinkAnnotationsStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LinkAnnotationsStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_92";

                getMethod = ValidationUtilities.GetLinkAnnotations;

                PassedMessage = Properties.Resources.LINK_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.LINK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;

                // Parent rules come from the inherited allowedParents list.
                _allowedParents = allowedParents;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_LINK_ANNOTATIONS_CHECKPOINT,
                    Description = Properties.Resources.STRUCTURAL_LINK_ANNOTATIONS_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);

                // The MatterhornIndex is set inside the guard with everything else, so only the
                // first call assigns it.
                MatterhornIndex = "28-011";
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_LinkAnnotationsStructural", "Initialize", "Finish");
            return true;
        }
    }
}
