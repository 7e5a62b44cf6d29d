/*
 * Binds the link-annotation structural check to WCAG 2.0. On its first Initialize call it sets the
 * identifier Struct_35, the GetLinkAnnotations collector and both messages. It then reuses the
 * inherited allowedParents array, adds one WCAG2_0 profile and stores a fixed MatterhornIndex on
 * the validator. base.Initialize is not called, so none of the base class's setup in Initialize
 * runs here.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGLinkAnnotationsStructural : LinkAnnotationsStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGLinkAnnotationsStructural", "Initialize", "Begin");
            // Runs the block once per instance; a second call would otherwise add the same WCAG2_0
            // key again.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_35";
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Validation.Properties.Resources.LINK_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.LINK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                _allowedParents = allowedParents;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_LINK_ANNOTATIONS_CHECKPOINT,
                    Description = Validation.Properties.Resources.STRUCTURAL_LINK_ANNOTATIONS_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
                // Stored on the validator inside the guarded block, next to the profile, rather
                // than on individual results.
                MatterhornIndex = "28-011";
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGLinkAnnotationsStructural", "Initialize", "Finish");
            return true;
        }
    }
}
