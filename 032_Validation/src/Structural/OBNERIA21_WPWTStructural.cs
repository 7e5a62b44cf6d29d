/*
 * Configures a structural check with id Struct_104 by filling in inherited settings on the first
 * Initialize call. These settings are the element getter GetWTsWPs, the passed and not-applicable
 * messages, the allowed parents, and one accessibility profile keyed under the OBNERIA 2021
 * standard. Later calls skip the setup, log, and return true.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Structural
{
    internal class OBNERIA21_WPWTStructural : WCAG2WPWTStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_WPWTStructural", "Initialize", "Begin");

            // Initialized is set first and guards the whole block, so Add on _standardProfiles
            // runs once however often Initialize is called.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_104";
                getMethod = ValidationUtilities.GetWTsWPs;
                NotApplicableMessage = Properties.Resources.WP_WT_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Properties.Resources.WP_WT_STRUCTURAL_PASSED;
                _allowedParents = allowedParents;

                StandardProfile pdfUa2Profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST,
                    Description = Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA_2021, pdfUa2Profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIA21_WPWTStructural", "Initialize", "Finish");
            return true;
        }
    }
}
