/*
 * Binds the other-annotations structural check to WCAG 2.0. On its first Initialize call it sets
 * the identifier Struct_44, the GetOtherAnnotations collector and both messages. It then reuses
 * the inherited allowedParents array as _allowedParents and adds one WCAG2_0 profile. Because
 * base.Initialize is not called, this method is the only source of these settings for this class.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGOtherAnnotationsStructural : OtherAnnotationsStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGOtherAnnotationsStructural", "Initialize", "Begin");
            // Running the block once keeps the single WCAG2_0 entry from being duplicated; repeat
            // calls return true without changes.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_44";
                getMethod = ValidationUtilities.GetOtherAnnotations;
                PassedMessage = Validation.Properties.Resources.OTHER_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.OTHER_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                _allowedParents = allowedParents;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST,
                    Description = Validation.Properties.Resources.STRUCTURAL_OTHER_ANNOTATIONS_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGOtherAnnotationsStructural", "Initialize", "Finish");
            return true;
        }
    }
}
