/*
 * Binds the WP/WT parent check to WCAG 2.0. The first Initialize call sets the identifier
 * Struct_67, the GetWTsWPs collector and both messages. It then assigns the Warichu-only
 * allowedParents array from WPWTStructural and registers one WCAG2_0 profile. Validate and Type
 * are inherited unchanged, so results still receive the MatterhornIndex stamp applied there.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGWPWTStructural : WPWTStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGWPWTStructural", "Initialize", "Begin");
            // WPWTStructural's constructor sets Initialized to false, so the first call here runs
            // the block. Because base.Initialize is not called, Struct_24 and the STRUCTURAL
            // profile are not set up by this class.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_67";
                getMethod = ValidationUtilities.GetWTsWPs;
                NotApplicableMessage = Validation.Properties.Resources.WP_WT_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Validation.Properties.Resources.WP_WT_STRUCTURAL_PASSED;
                _allowedParents = allowedParents;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST,
                    Description = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGWPWTStructural", "Initialize", "Finish");
            return true;
        }
    }
}
