/*
 * Sets up the structural checkpoint whose elements come from ValidationUtilities.GetWTsWPs, for
 * the Standards.WCAG2_1 profile. It overrides Initialize from WCAGWPWTStructural without calling
 * the base. The first call assigns id Struct_87, both messages and the inherited allowedParents,
 * then registers one StandardProfile. Later calls only log and return true.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>WPWT Correct Tagging Checkpoint</summary>
    internal class WCAG2WPWTStructural : WCAGWPWTStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2WPWTStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // Because the flag is raised first, an exception later in the block leaves it
                // true, and the unfinished steps are not retried on the next call.
                Initialized = true;
                _id = "Struct_87";
                getMethod = ValidationUtilities.GetWTsWPs;
                NotApplicableMessage = Resources.WP_WT_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Resources.WP_WT_STRUCTURAL_PASSED;
                // Only parents are constrained. This method neither assigns allowed children nor
                // adds tag restrictions.
                _allowedParents = allowedParents;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST,
                    Description = Resources.PDF_UA_7_1_CORRECT_TAGGING_WP_WT_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2WPWTStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
