/*
 * Configures the warichu structural checkpoint for the Standards.WCAG2_1 profile by overriding
 * WCAGWarichuStructural's Initialize without a base call. The first call sets id Struct_86, both
 * messages, ValidationUtilities.GetWarichus, the allowed children and the detailed-log flag, then
 * registers one profile and appends a WT restriction. WCAG22_WarichuStructural overrides this
 * method without calling it, so its instances take Struct_120 and WCAG2_2 instead.
 */
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Warichu Tagging Checkpoint</summary>
    internal class WCAG2WarichuStructural : WCAGWarichuStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2WarichuStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // The guard keeps the keyed Add and the restriction append below to a single run
                // per instance.
                Initialized = true;
                _id = "Struct_86";
                PassedMessage = Resources.WARICHU_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.WARICHU_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetWarichus;
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST,
                    Description = Resources.PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST_DESC,
                };
                _standardProfiles.Add(Standards.WCAG2_1, profile);
                // The WT restriction is built with 1 and 1 and appended to _tagRestrictions. A
                // second call adds no further entry because the block is skipped.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.WT, 1, 1));
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2WarichuStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
