/*
 * Sets up the table structural checkpoint for Standards.WCAG2_2 by overriding
 * WCAG2TableStructural's Initialize without a base call. The parent's body would register a
 * WCAG2_1 profile and id Struct_85; this one instead sets Struct_119. The first call assigns
 * ValidationUtilities.GetTables, both messages, the allowed children and the detailed-log flag,
 * registers one profile and appends three TagCountRestriction entries.
 */
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Table Structure Arrangement Checkpoint</summary>
    internal class WCAG22_TableStructural : WCAG2TableStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // Raised first, so the three appends below happen once per instance and cannot
                // stack up on repeat calls.
                Initialized = true;
                _id = "Struct_119";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Resources.TABLE_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.TABLE_STRUCTURAL_NOT_APPLICABLE;
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_TABLE,
                    Description = Resources.STRUCTURAL_CHECKPOINT_TABLE_DESC,
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
                // THead and TFoot are each built with the count argument 1. TBody gets
                // int.MaxValue, the largest int value. These are the same three restrictions the
                // parent's Initialize builds.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.THead, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.TFoot, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.TBody, int.MaxValue));
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
