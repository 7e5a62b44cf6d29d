using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Form widget check reused from the WCAG 2 version and filed under the OBNERIA 2021 standard. Only
    /// identity, messages and profile are set here; the rule itself is inherited.
    /// </summary>
    class OBNERIA21_FormAnnotationsStructural : WCAG2FormAnnotationsStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormAnnotationsStructural", "Initialize", "Begin");
            // The guard keeps repeat calls from adding the OBNERIA_2021 profile key twice, which would
            // make Dictionary Add throw.
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_88";

                getMethod = ValidationUtilities.GetFormWidgets;

                PassedMessage = Properties.Resources.FORM_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;

                // Copies the base class's allowed-parent list into the field the inherited check
                // reads.
                _allowedParents = allowedParents;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_FORM_ANNOTATIONS_TEST,
                    Description = Properties.Resources.STRUCTURAL_FORM_ANNOTATIONS_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);

                MatterhornIndex = "28-010";
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormAnnotationsStructural", "Initialize", "Finish");
            return true;
        }
    }
}
