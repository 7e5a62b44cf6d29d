using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Table Structure Arrangement Checkpoint</summary>
    internal class WCAG2TableStructural : WCAGTableStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2TableStructural", "Initialize", "Begin");
            // The setup runs only on the first call; calling again leaves the restrictions list as
            // it is instead of adding a second copy.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_85";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Resources.TABLE_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.TABLE_STRUCTURAL_NOT_APPLICABLE;
                // Only allowed children are set, so this checkpoint does not check the parents of
                // a table.
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.WCAG2_1,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.STRUCTURAL_CHECKPOINT_TABLE,
                    Description = Resources.STRUCTURAL_CHECKPOINT_TABLE_DESC,
                };
                _standardProfiles.Add(Standards.WCAG2_1, profile);
                // Each of the THead, TFoot and TBody restrictions is built with a single count
                // argument (1, or no limit for TBody), unlike the warichu and ruby rules, which pass two.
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
