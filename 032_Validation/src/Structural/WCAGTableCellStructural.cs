/*
 * Binds the table-cell structural check to WCAG 2.0. The first Initialize call sets the identifier
 * Struct_52, both messages and the GetTableCells collector. It then copies the inherited
 * allowedParents array into _allowedParents and adds one WCAG2_0 profile. Because base.Initialize
 * is not called, the base class's setup in Initialize does not run through this override.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGTableCellStructural : TableCellStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGTableCellStructural", "Initialize", "Begin");
            // Initialized is set before the assignments, so later calls skip the block and leave
            // the single WCAG2_0 profile in place.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_52";
                NotApplicableMessage = Validation.Properties.Resources.TABLE_CELL_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Validation.Properties.Resources.TABLE_CELL_STRUCTURAL_PASSED;
                getMethod = ValidationUtilities.GetTableCells;
                _allowedParents = allowedParents;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGTableCellStructural", "Initialize", "Finish");
            return true;
        }
    }
}
