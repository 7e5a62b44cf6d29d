/*
 * Registers the WP/WT parent check under the WCAG 2.2 standard. On the first call, Initialize sets
 * the identifier Struct_121, the ValidationUtilities.GetWTsWPs collector, and the pass and
 * not-applicable messages. It also copies the inherited allowedParents array into _allowedParents
 * and adds a single profile keyed by Standards.WCAG2_2. Because base.Initialize is never called,
 * only the values set here come from this method.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAG22_WPWTStructural : WCAG2WPWTStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG22_WPWTStructural", "Initialize", "Begin");
            // Initialized is set before any other step, so a later call skips the block and does
            // not add the WCAG2_2 profile again; the method returns true either way.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_121";
                getMethod = ValidationUtilities.GetWTsWPs;
                NotApplicableMessage = Validation.Properties.Resources.WP_WT_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Validation.Properties.Resources.WP_WT_STRUCTURAL_PASSED;
                _allowedParents = allowedParents;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST,
                    Description = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG22_WPWTStructural", "Initialize", "Finish");
            return true;
        }
    }
}
