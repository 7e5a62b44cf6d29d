/*
 * Configures the link-annotation structural checkpoint for the Standards.WCAG2_2 profile by
 * overriding Initialize on WCAG2LinkAnnotationsStructural, without a base call. The first call
 * sets the id, ValidationUtilities.GetLinkAnnotations as getMethod, the messages and the allowed
 * parents. It also registers one StandardProfile and stores a MatterhornIndex string.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Link Annotations Tag Examination Checkpoint</summary>
    internal class WCAG22_LinkAnnotationsStructural : WCAG2LinkAnnotationsStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2LinkAnnotationsStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // Because the flag is raised before the rest, an exception later in the block
                // leaves Initialized true and the unfinished steps are not retried.
                Initialized = true;
                _id = "Struct_109";
                getMethod = ValidationUtilities.GetLinkAnnotations;
                PassedMessage = Resources.LINK_ANNOTATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LINK_ANNOTATIONS_STRUCTURAL_NOT_APPLICABLE;
                _allowedParents = allowedParents;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_LINK_ANNOTATIONS_CHECKPOINT,
                    Description = Resources.STRUCTURAL_LINK_ANNOTATIONS_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
                // This index is stored only inside the guard, so it is assigned once, after the
                // profile entry.
                MatterhornIndex = "28-011";
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2LinkAnnotationsStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization
    }
}
