/*
 * Sets up the Section 508 form-annotation check. Initialize runs once and sets the id, the
 * form-widget getter, the messages, the allowed parents from the base class, an S508 standard
 * profile and a validator-level index. Validation is inherited unchanged.
 */
using CyviDor.Model;


namespace Validation.Structural
{
	internal class Section508FormAnnotationsStructural : FormAnnotationsStructural
	{
		public override bool Initialize()
		{
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508FormAnnotationsStructural", "Initialize", "Begin");
			// Later calls skip setup and only log and return true, so the S508 profile is not
			// added twice.
			if (!Initialized)
			{
				Initialized = true;
				this._id = "Struct_28";
				getMethod = ValidationUtilities.GetFormWidgets;				
				#region messages
                PassedMessage = Properties.Resources.FORM_ANNOTATIONS_STRUCTURAL_PASSED;
				NotApplicableMessage = Properties.Resources.FORM_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
				#endregion

                // allowedParents is declared in the base class. Copying it here makes the parent
                // check use the base list.
                this._allowedParents = allowedParents;

                #region Standard profiles
                StandardProfile _standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.S508,
                    CheckpointName = Properties.Resources.S508_D,
                    TestName = Properties.Resources.S508_D_FORM_ANNOT_VALID_TAGGING,
                    Description = Properties.Resources.S508_D_FORM_ANNOT_VALID_TAGGING_DESC
                };

                _standardProfiles.Add(Standards.S508, _standardProfile);
                #endregion

                // Set on the validator itself, whereas RubyStructural stamps its index onto each
                // result entry.
                this.MatterhornIndex = "28-010";
			}
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508FormAnnotationsStructural", "Initialize", "Finish");

			return true;
		}
	}

}
