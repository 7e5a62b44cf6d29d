/*
 * Configures the table-row structural checkpoint for Standards.WCAG2_2, overriding
 * WCAG2TableRowStructural's Initialize without calling it. Because of that, the parent body does
 * not run through this method: it would set id Struct_84 and a Standards.WCAG2_1 profile. Instead,
 * the first call sets id Struct_118 and the same messages, getMethod, children, parents and
 * detailed-log flag, then registers the WCAG2_2 profile.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Table row dimension checkpoint</summary>
    internal class WCAG22_TableRowStructural : WCAG2TableRowStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableRowStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // Both this override and the parent read the same Initialized member, so whichever
                // body runs first on an instance blocks the other's block.
                Initialized = true;
                _id = "Struct_118";
                PassedMessage = Resources.TABLE_ROW_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.TABLE_ROW_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetTableRows;
                _allowedChildren = allowedChildren;
                _allowedParents = allowedParents;
                GenerateDetailedLog = true;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW,
                    Description = Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW_DESC
                };
                // The only profile key added by this method is WCAG2_2. The parent's WCAG2_1 Add
                // is not reached from here.
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableRowStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
