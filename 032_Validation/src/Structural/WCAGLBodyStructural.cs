/*
 * Binds the list-body (LBody) structural check to WCAG 2.0. On its first Initialize call it sets
 * the identifier Struct_33 and the GetListBodies collector, along with both result messages. It
 * then hands the inherited allowedParents array to _allowedParents and adds one WCAG2_0 profile.
 * Because base.Initialize is not called, this override defines the validator's identity instead of
 * the base class's.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGLBodyStructural : LBodyStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGLBodyStructural", "Initialize", "Begin");
            // Guarded so a repeat call neither resets the fields nor adds a second WCAG2_0 entry;
            // the method always returns true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_33";
                getMethod = ValidationUtilities.GetListBodies;
                PassedMessage = Validation.Properties.Resources.LBODY_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.LBODY_STRUCTURAL_NOT_APPLICABLE;
                _allowedParents = allowedParents;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_LBODY,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_LBODY_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGLBodyStructural", "Initialize", "Finish");
            return true;
        }
    }
}
