/*
 * Initialize configures the inherited other-annotation check once. It sets id Struct_96, uses
 * GetOtherAnnotations as the element source, sets the other-annotation messages, takes the
 * inherited allowedParents list, and adds an accessibility profile at WCAG_2_1_3 under the
 * OBNERIA_2021 key. After the first call, Initialize only writes its begin and finish log lines
 * and returns true.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Other annotation check inherited from the WCAG 2 version and registered under OBNERIA 2021 with
    /// its own id.
    /// </summary>
    class OBNERIA21_OtherAnnotationsStructural : WCAG2OtherAnnotationsStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_OtherAnnotationsStructural", "Initialize", "Begin");
            // Runs once; repeating it would re-add the OBNERIA_2021 key and throw.
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_96";

                getMethod = ValidationUtilities.GetOtherAnnotations;

                PassedMessage = Properties.Resources.OTHER_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.OTHER_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;

                // The allowed parents are the inherited allowedParents list, unchanged.
                _allowedParents = allowedParents;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST,
                    Description = Properties.Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_OtherAnnotationsStructural", "Initialize", "Finish");
            return true;
        }
    }
}
