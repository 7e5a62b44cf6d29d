/*
 * Sets up the list-body structural checkpoint for the Standards.WCAG2_2 profile, replacing
 * WCAG2LBodyStructural's Initialize without calling it. On the first call it assigns the id,
 * ValidationUtilities.GetListBodies as getMethod, the messages and the allowed parents, then
 * registers one StandardProfile. Repeat calls only log and return true.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>LBody checkpoint</summary>
    internal class WCAG22_LBodyStructural : WCAG2LBodyStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2LBodyStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // Raising the flag before the assignments makes the whole block run at most once
                // per instance.
                Initialized = true;
                _id = "Struct_108";
                getMethod = ValidationUtilities.GetListBodies;
                PassedMessage = Resources.LBODY_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LBODY_STRUCTURAL_NOT_APPLICABLE;
                // _allowedParents is pointed at the inherited allowedParents member. No new
                // collection is built here.
                _allowedParents = allowedParents;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_LBODY,
                    Description = Resources.STRUCTURAL_CHECKPOINT_LBODY_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2LBodyStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization
    }
}
