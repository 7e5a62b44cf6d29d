/*
 * Configures the warichu structural checkpoint for Standards.WCAG2_2 by overriding
 * WCAG2WarichuStructural's Initialize without calling it. The parent's body, which would set
 * Struct_86 and a WCAG2_1 profile, is not run from here. The first call sets Struct_120, both
 * messages, ValidationUtilities.GetWarichus, the allowed children and the detailed-log flag,
 * registers one profile and appends a WT restriction.
 */
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Warichu Tagging Checkpoint</summary>
    internal class WCAG22_WarichuStructural : WCAG2WarichuStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2WarichuStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // The parent reads this same Initialized member, so only one of the two bodies can
                // populate a given instance.
                Initialized = true;
                _id = "Struct_120";
                PassedMessage = Resources.WARICHU_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.WARICHU_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetWarichus;
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST,
                    Description = Resources.PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST_DESC,
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
                // The WT restriction uses the same arguments, 1 and 1, as the parent's. Because it
                // sits inside the guard, it is appended once.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.WT, 1, 1));
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2WarichuStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
