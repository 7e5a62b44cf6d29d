/*
 * Configures the list-item structural checkpoint for the Standards.WCAG2_2 profile, replacing
 * WCAG2ListItemStructural's Initialize without a base call. On the first call it stores the id,
 * ValidationUtilities.GetListItems as getMethod, both messages and the inherited allowedParents,
 * then adds one StandardProfile. Repeat calls just log and return true.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>List Item Tagging Checkpoint</summary>
    internal class WCAG22_ListItemStructural : WCAG2ListItemStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2ListItemStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // Raised before the assignments, so a second call finds it true and skips the
                // whole block.
                Initialized = true;
                _id = "Struct_111";
                getMethod = ValidationUtilities.GetListItems;
                NotApplicableMessage = Resources.LIST_ITEM_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Resources.LIST_ITEM_STRUCTURAL_PASSED;
                // The inherited allowedParents member is assigned by reference into
                // _allowedParents; this method builds no new set.
                _allowedParents = allowedParents;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM,
                    Description = Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2ListItemStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
