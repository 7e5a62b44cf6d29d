/*
 * The first Initialize gives the inherited table cell check id Struct_99, the table cell messages,
 * GetTableCells as the element source, the inherited allowedParents list, and an accessibility
 * profile at WCAG_2_1_3 under the OBNERIA_2021 key. The profile description is the cell-parent
 * description text. Later calls only log and return true.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Table cell check inherited from the WCAG 2 version and registered under OBNERIA 2021.
    /// </summary>
    class OBNERIA21_TableCellStructural : WCAG2TableCellStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableCellStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_99";
                NotApplicableMessage = Properties.Resources.TABLE_CELL_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Properties.Resources.TABLE_CELL_STRUCTURAL_PASSED;
                getMethod = ValidationUtilities.GetTableCells;

                // Which parents a cell may have comes from the inherited allowedParents list.
                _allowedParents = allowedParents;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA_2021, p);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableCellStructural", "Initialize", "Finish");
            return true;
        }
    }
}
