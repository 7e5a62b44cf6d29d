/*
 * Prepares the label structural checkpoint for the Standards.WCAG2_2 profile through an Initialize
 * override on WCAG2LblStructural that skips the base body. The first call stores the id,
 * ValidationUtilities.GetLabels as getMethod, the passed and not-applicable messages and the
 * inherited allowedParents, and it adds one StandardProfile.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Label checkpoint</summary>
    internal class WCAG22_LblStructural : WCAG2LblStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2LblStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // Set first so that any repeat call skips straight to the finish log and cannot
                // add the WCAG2_2 profile twice.
                Initialized = true;
                _id = "Struct_107";
                getMethod = ValidationUtilities.GetLabels;
                PassedMessage = Resources.LABEL_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LABEL_STRUCTURAL_NOT_APPLICABLE;
                _allowedParents = allowedParents;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_LABEL_TEST,
                    Description = Resources.STRUCTURAL_CHECKPOINT_LABEL_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2LblStructural", "Initialize", "Finish");
            // The result is true whether or not setup ran on this call.
            return true;
        }
        #endregion Initialization
    }
}
