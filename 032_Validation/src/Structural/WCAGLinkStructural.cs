/*
 * Binds the link structural check to WCAG 2.0. The first Initialize call sets the identifier
 * Struct_38, the GetLinks collector and the pass and not-applicable messages, then registers one
 * WCAG2_0 profile. No allowed-parent or allowed-child list is assigned in this class.
 * base.Initialize is not called, so this override alone determines what the method sets up.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGLinkStructural : LinkStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGLinkStructural", "Initialize", "Begin");
            // The Initialized check keeps the profile from being added twice when Initialize is
            // called repeatedly; the return value is true in every case.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_38";
                getMethod = ValidationUtilities.GetLinks;
                PassedMessage = Validation.Properties.Resources.LINK_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.LINK_STRUCTURAL_NOT_APPLICABLE;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_LINK_CHECKPOINT,
                    Description = Validation.Properties.Resources.STRUCTURAL_LINK_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGLinkStructural", "Initialize", "Finish");
            return true;
        }
    }
}
