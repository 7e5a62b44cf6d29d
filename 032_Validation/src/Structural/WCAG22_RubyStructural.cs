/*
 * Sets up the ruby structural checkpoint for Standards.WCAG2_2 by overriding Initialize from
 * WCAG2RubyStructural without a base call. The first call assigns the id, both messages,
 * ValidationUtilities.GetRubies as getMethod and the allowed children, and turns on
 * GenerateDetailedLog. It then registers one StandardProfile and appends two TagCountRestriction
 * entries.
 */
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Structural
{
    /// <summary>Ruby Tagging Checkpoint</summary>
    internal class WCAG22_RubyStructural : WCAG2RubyStructural
    {
        #region Initialization

        /// <summary>initialize the properties needed for the checkpoint </summary>
        /// <returns>false if initialization failed, true if it succeeds</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2RubyStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                // Everything after this line, including the restriction appends, runs once per
                // instance.
                Initialized = true;
                _id = "Struct_115";
                PassedMessage = Resources.RUBY_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.RUBY_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetRubies;
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;
                var profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Resources.WCAG_2_1_3,
                    TestName = Resources.PDF_UA_7_1_CORRECT_TAGGING_RUBY_TEST,
                    Description = Resources.STRUCTURAL_CHECKPOINT_RUBY_DESC,
                };
                _standardProfiles.Add(Standards.WCAG2_2, profile);
                // The RB and RT restrictions are built with the same arguments, 1 and 1, and both
                // are appended to _tagRestrictions. Because the appends sit inside the guard, a
                // repeat call does not add duplicates.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.RB, 1, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.RT, 1, 1));
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2RubyStructural", "Initialize", "Finish");
            return true;
        }
        #endregion Initialization

    }
}
