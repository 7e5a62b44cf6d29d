/*
 * Sets up the checkpoint whose elements come from ValidationUtilities.GetTableHeadFootBody, for
 * the Standards.WCAG2_2 profile. It overrides WCAG2TableHeadBodyFootStructural's Initialize
 * without calling it. The first call stores the id and both messages, assigns both allowed
 * children and allowed parents, turns on GenerateDetailedLog and registers one StandardProfile.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Checks THead, TFoot tags properties checkpoint</summary>
    internal class WCAG22_TableHeadBodyFootStructural : WCAG2TableHeadBodyFootStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableHeadBodyFootStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // The early flag keeps the block, and with it the keyed Add, to a single run per
                // instance.
                Initialized = true;
                _id = "Struct_117";
                NotApplicableMessage = Resources.THEAD_FOOT_BODY_NOT_APPLICABLE;
                PassedMessage = Resources.THEAD_FOOT_BODY_PASSED;
                getMethod = ValidationUtilities.GetTableHeadFootBody;
                // This is one of the few checkpoints here that assigns both the children and the
                // parents sets, each taken from the inherited member of the same name.
                _allowedChildren = allowedChildren;
                _allowedParents = allowedParents;
                GenerateDetailedLog = true;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY,
                    Description = Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableHeadBodyFootStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
