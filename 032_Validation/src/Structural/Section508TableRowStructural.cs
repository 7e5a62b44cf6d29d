/*
 * Sets up the Section 508 table-row check. Initialize runs once and sets the id, the messages, the
 * table-row getter, both the allowed children and the allowed parents from TableRowStructural,
 * detailed logging and an S508 profile. The row checks themselves are inherited.
 */
using CyviDor.Model;


namespace Validation.Structural
{
	internal class Section508TableRowStructural : TableRowStructural
	{
		public override bool Initialize()
		{
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508TableRowStructural", "Initialize", "Begin");
			// Setup is guarded, so repeated Initialize calls leave the configuration and the
			// profile dictionary unchanged.
			if (!Initialized)
			{
				Initialized = true;
				this._id = "Struct_58";
				#region messages
                PassedMessage = Properties.Resources.TABLE_ROW_STRUCTURAL_PASSED;
				NotApplicableMessage = Properties.Resources.TABLE_ROW_STRUCTURAL_NOT_APPLICABLE;
				#endregion
				getMethod = ValidationUtilities.GetTableRows;

				// Rows are checked for both what they contain and where they sit, using the lists
				// declared in TableRowStructural.
				this._allowedChildren = allowedChildren;
                this._allowedParents = allowedParents;

				// Enables the detailed log output used by the inherited validation.
				GenerateDetailedLog = true;

                #region Standard profiles
                StandardProfile _standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.S508,
                    CheckpointName = Properties.Resources.S508_D,
                    TestName = Properties.Resources.S508_D_TABLE_ROW_STRUCTURAL,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW_DESC
                };

                _standardProfiles.Add(Standards.S508, _standardProfile);
                #endregion
			}
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508TableRowStructural", "Initialize", "Finish");
			return true;
		}
	}
}
