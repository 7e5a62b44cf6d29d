/*
 * Sets up the Section 508 link-annotation check. Initialize runs once and sets the id, the
 * link-annotation getter, the messages, the allowed parents from the base class, an S508 profile
 * and a validator-level index. Validation is inherited from LinkAnnotationsStructural.
 */
using CyviDor.Model;


namespace Validation.Structural
{
	internal class Section508LinkAnnotationsStructural : LinkAnnotationsStructural
    {
		public override bool Initialize()
		{
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508LinkAnnotationsStructural", "Initialize", "Begin");
			// Setup happens only on the first call. Later calls log and return true without adding
			// the S508 profile again.
			if (!Initialized)
			{
				Initialized = true;
				this._id = "Struct_36";
				getMethod = ValidationUtilities.GetLinkAnnotations;
				#region messages
                PassedMessage = Properties.Resources.LINK_ANNOTATIONS_STRUCTURAL_PASSED;
				NotApplicableMessage = Properties.Resources.LINK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
				#endregion

                // Uses the parent list declared in LinkAnnotationsStructural as the allowed
                // parents for this check.
                this._allowedParents = allowedParents;

                #region Standard profiles
                StandardProfile _standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.S508,
                    CheckpointName = Properties.Resources.S508_D,
                    TestName = Properties.Resources.S508_D_LINK_ANNOT_VALID_TAGGING,
                    Description = Properties.Resources.S508_D_LINK_ANNOT_VALID_TAGGING_DESC
                };

                _standardProfiles.Add(Standards.S508, _standardProfile);
                #endregion
                // Validator-level index. Every result is tied to this one value.
                MatterhornIndex = "28-011";
			}
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "Section508LinkAnnotationsStructural", "Initialize", "Finish");

			return true;
		}
	}
}
