/*
 * Sets up the Section 508 check for other annotation types. Initialize runs once and sets the id,
 * the getter, the messages, the base class's allowed parents and an S508 profile. Unlike the form
 * and link variants, it sets no index. Validation itself comes from OtherAnnotationsStructural.
 */
using CyviDor.Model;


namespace Validation.Structural
{
	internal class Section508OtherAnnotationsStructural : OtherAnnotationsStructural
	{
		public override bool Initialize()
		{
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508OtherAnnotationsStructural", "Initialize", "Begin");
			// Only the first call configures the validator. Repeated calls fall through to the
			// final log and return true.
			if(!Initialized)
			{
				Initialized = true;
				this._id = "Struct_45";
				getMethod = ValidationUtilities.GetOtherAnnotations;
				#region messages
                PassedMessage = Properties.Resources.OTHER_ANNOTATIONS_STRUCTURAL_PASSED;
				NotApplicableMessage = Properties.Resources.OTHER_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
				#endregion

                // The allowed-parent list comes from OtherAnnotationsStructural. Only parents are
                // configured here, not children.
                this._allowedParents = allowedParents;

                #region Standard profiles
                StandardProfile _standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.S508,
                    CheckpointName = Properties.Resources.S508_D,
                    TestName = Properties.Resources.S508_D_OTHER_ANNOT_VALID_TAGGING,
                    Description = Properties.Resources.S508_D_OTHER_ANNOT_VALID_TAGGING_DESC
                };

                _standardProfiles.Add(Standards.S508, _standardProfile);
                #endregion
			}
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508OtherAnnotationsStructural", "Initialize", "Finish");
			return true;
		}
	}
}
