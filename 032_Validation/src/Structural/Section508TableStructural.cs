/*
 * Sets up the Section 508 table check. Initialize runs once and sets the id, the table getter, the
 * messages, the allowed children from TableStructural, detailed logging, an S508 profile and count
 * restrictions on THead, TFoot and Caption. No allowed parents are set, so only a table's contents
 * are checked.
 */
using CyviDor.Model;

namespace Validation.Structural
{
	internal class Section508TableStructural : TableStructural
	{
		public override bool Initialize()
		{
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508TableStructural", "Initialize", "Begin");
			// Only the first call configures the validator. Without this guard, the restrictions
			// would be appended again on every call.
			if (!Initialized)
			{
				Initialized = true;
				this._id = "Struct_60";
				getMethod = ValidationUtilities.GetTables;
				#region messages
                PassedMessage = Properties.Resources.TABLE_STRUCTURAL_PASSED;
				NotApplicableMessage = Properties.Resources.TABLE_STRUCTURAL_NOT_APPLICABLE;
				#endregion
				// Only children are configured. A table's own parent is not checked here.
				this._allowedChildren = allowedChildren;

				GenerateDetailedLog = true;

                #region Standard profiles
                StandardProfile _standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.S508,
                    CheckpointName = Properties.Resources.S508_D,
                    TestName = Properties.Resources.S508_D_TABLE_STRUCTURAL,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_DESC
                };

                _standardProfiles.Add(Standards.S508, _standardProfile);
                #endregion

                // Each restriction gets the single argument 1, unlike the two-argument form in
                // RubyStructural. That form bounds THead, TFoot and Caption in a table.
                this._tagRestrictions.Add(new TagCountRestriction(ElementType.THead, 1));
                this._tagRestrictions.Add(new TagCountRestriction(ElementType.TFoot, 1));
                this._tagRestrictions.Add(new TagCountRestriction(ElementType.Caption, 1));
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508TableStructural", "Initialize", "Finish");
			return true;
		}
	}
}
