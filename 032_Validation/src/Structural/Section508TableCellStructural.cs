/*
 * Sets up the Section 508 table-cell check. Initialize runs once and sets the id, the messages,
 * the table-cell getter, the allowed parents from TableCellStructural and an S508 profile. Only
 * parent placement is configured; no children, detailed log or index are set.
 */
using CyviDor.Model;


namespace Validation.Structural
{
	internal class Section508TableCellStructural : TableCellStructural
	{
		public override bool Initialize()
		{
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508TableCellStructural", "Initialize", "Begin");
			// Guards one-time setup, so a second call cannot add the S508 profile again.
			if (!Initialized)
			{
                Initialized = true;
                this._id = "Struct_51";
				NotApplicableMessage = Properties.Resources.TABLE_CELL_STRUCTURAL_NOT_APPLICABLE;
				PassedMessage = Properties.Resources.TABLE_CELL_STRUCTURAL_PASSED;
				getMethod = ValidationUtilities.GetTableCells;

                // Cells are checked against the parent list declared in TableCellStructural.
                this._allowedParents = allowedParents;

                #region Standard profiles
                StandardProfile _standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.S508,
                    CheckpointName = Properties.Resources.S508_D,
                    TestName = Properties.Resources.S508_D_TABLE_CELL_STRUCTURAL,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_DESC
                };

                _standardProfiles.Add(Standards.S508, _standardProfile);
                #endregion
			}
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508TableCellStructural", "Initialize", "Finish");
			return true;
        }
    }
}
