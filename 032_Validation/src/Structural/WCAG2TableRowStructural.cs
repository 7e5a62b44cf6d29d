/*
 * Configures the table-row structural checkpoint for the Standards.WCAG2_1 profile by overriding
 * Initialize from WCAGTableRowStructural without a base call. The first call sets id Struct_84,
 * both messages, ValidationUtilities.GetTableRows as getMethod, the allowed children and parents
 * and the detailed-log flag, then registers one StandardProfile. WCAG22_TableRowStructural
 * overrides this method without calling it, so its instances never run this body through
 * Initialize.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Table row dimension checkpoint</summary>
    internal class WCAG2TableRowStructural : WCAGTableRowStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableRowStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // Set before the assignments, so a repeat call skips the block and the WCAG2_1 key
                // is added at most once.
                Initialized = true;
                _id = "Struct_84";
                PassedMessage = Resources.TABLE_ROW_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.TABLE_ROW_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetTableRows;
                _allowedChildren = allowedChildren;
                _allowedParents = allowedParents;
                GenerateDetailedLog = true;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW,
                    Description = Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW_DESC
                };
                // This is the only profile this method registers. The derived WCAG22 class
                // registers WCAG2_2 in its own override instead.
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableRowStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
