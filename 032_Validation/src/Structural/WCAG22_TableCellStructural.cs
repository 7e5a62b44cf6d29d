/*
 * Configures the table-cell structural checkpoint for the Standards.WCAG2_2 profile, replacing
 * WCAG2TableCellStructural's Initialize without calling it. The first call sets the id, both
 * messages, ValidationUtilities.GetTableCells as getMethod and the inherited allowedParents, then
 * registers one StandardProfile. Later calls only log and return true.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Table cells parentage test checkpoint</summary>
    internal class WCAG22_TableCellStructural : WCAG2TableCellStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableCellStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // Setting the flag first means an exception partway through leaves the checkpoint
                // marked initialized, and the remaining steps are not retried.
                Initialized = true;
                _id = "Struct_116";
                NotApplicableMessage = Resources.TABLE_CELL_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Resources.TABLE_CELL_STRUCTURAL_PASSED; 
                getMethod = ValidationUtilities.GetTableCells;
                // Only parents are constrained here. _allowedChildren is not assigned by this
                // method.
                _allowedParents = allowedParents;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL,
                    Description = Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableCellStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
