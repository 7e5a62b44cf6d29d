/*
 * Binds the form-annotation structural check to WCAG 2.0. On its first Initialize call it sets the
 * identifier Struct_27 and uses GetFormWidgets as the collector. It then reuses the inherited
 * allowed-parent array, registers one WCAG2_0 profile and records a MatterhornIndex. The override
 * replaces the base Initialize rather than extending it, since base.Initialize is not called.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGFormAnnotationsStructural : FormAnnotationsStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGFormAnnotationsStructural", "Initialize", "Begin");
            // The guard makes the setup run once per instance; repeat calls only log and return
            // true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_27";
                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Validation.Properties.Resources.FORM_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                // Points the inherited _allowedParents field at the inherited allowedParents
                // array, so the parent rule itself is not redefined in this class.
                _allowedParents = allowedParents;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_FORM_ANNOTATIONS_TEST,
                    Description = Validation.Properties.Resources.STRUCTURAL_FORM_ANNOTATIONS_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
                // Assigned inside the guarded block, so it is set once together with the profile.
                MatterhornIndex = "28-010";
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGFormAnnotationsStructural", "Initialize", "Finish");
            return true;
        }
    }
}
