/*
 * Binds the headings structural check to WCAG 2.0. The first Initialize call sets the identifier
 * Struct_29, the two result messages and the GetHeadings collector, then adds one WCAG2_0 profile.
 * Unlike most sibling classes, it assigns no allowed-parent or allowed-child list here.
 * base.Initialize is not called, so the base class's own setup in Initialize does not run through
 * this override.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGHeadingsStructural : HeadingsStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGHeadingsStructural", "Initialize", "Begin");
            // Setting Initialized first means a second call skips the block, so the WCAG2_0
            // profile is added only once.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_29";
                PassedMessage = Validation.Properties.Resources.PASSED_HEADINGS_STRUCTURAL;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_HEADINGS_STRUCTURAL;
                getMethod = ValidationUtilities.GetHeadings;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_HEADINGS_TEST,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_HEADINGS_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGHeadingsStructural", "Initialize", "Finish");
            return true;
        }
    }
}
