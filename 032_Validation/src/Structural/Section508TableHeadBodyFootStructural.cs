/*
 * Sets up the Section 508 check for table head, body and foot groups. Initialize runs once and
 * sets the id, the messages, the getter, both the allowed children and the allowed parents from
 * the base class, detailed logging and an S508 profile. Validation is inherited from
 * TableHeadBodyFootStructural.
 */
using CyviDor.Model;


namespace Validation.Structural
{
	internal class Section508TableHeadBodyFootStructural : TableHeadBodyFootStructural
	{
		public override bool Initialize()
		{
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508TableHeadBodyFootStructural", "Initialize", "Begin");
			// Setup runs only on the first call. Later calls just log and return true.
			if (!Initialized)
			{
				Initialized = true;
				this._id = "Struct_55";
				#region messages
				NotApplicableMessage = Properties.Resources.THEAD_FOOT_BODY_NOT_APPLICABLE;
				PassedMessage = Properties.Resources.THEAD_FOOT_BODY_PASSED;
				#endregion
				getMethod = ValidationUtilities.GetTableHeadFootBody;

				// Both lists come from TableHeadBodyFootStructural, so each group is checked for
				// its contents and its placement.
				this._allowedChildren = allowedChildren;
                this._allowedParents = allowedParents;

				// Asks the inherited validation for detailed log output, as the Ruby and table
				// variants do.
				GenerateDetailedLog = true;

                #region Standard profiles
                StandardProfile _standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.S508,
                    CheckpointName = Properties.Resources.S508_D,
                    TestName = Properties.Resources.S508_D_THEAD_TFOOT_TBODY_STRUCTURAL,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_DESC
                };

                _standardProfiles.Add(Standards.S508, _standardProfile);
                #endregion
			}
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508TableHeadBodyFootStructural", "Initialize", "Finish");
			return true;
		}
	}
}
