/*
 * Sets up the list structural checkpoint for Standards.WCAG2_2 by overriding Initialize from
 * WCAG2ListStructural without calling it. The first call assigns the id, both messages,
 * ValidationUtilities.GetLists as getMethod and the inherited allowedChildren. It also turns on
 * GenerateDetailedLog and registers one StandardProfile.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>List Tagging Checkpoint</summary>
    internal class WCAG22_ListStructural : WCAG2ListStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2ListStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // The guard and this early flag keep every assignment and the keyed Add to one run
                // per instance.
                Initialized = true;
                _id = "Struct_112";
                PassedMessage = Resources.LIST_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LIST_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetLists;
                // Unlike the list-item and list-body checkpoints, this one sets allowed children
                // rather than allowed parents.
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_LIST,
                    Description = Resources.STRUCTURAL_CHECKPOINT_LIST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2ListStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
