/*
 * Binds the Ruby structural check to WCAG 2.0 as a child-based rule. On the first Initialize call
 * it sets the identifier Struct_49, the messages and the GetRubies collector. It then assigns the
 * inherited allowedChildren array, enables GenerateDetailedLog and registers one WCAG2_0 profile.
 * Finally it adds count restrictions for RB and RT. base.Initialize is not called.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGRubyStructural : RubyStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGRubyStructural", "Initialize", "Begin");
            // Guarded so the restrictions are appended once; without it, each call would add
            // another RB and RT entry to _tagRestrictions.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_49";
                PassedMessage = Validation.Properties.Resources.RUBY_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.RUBY_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetRubies;
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_RUBY_TEST,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_RUBY_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
                // The three-argument constructor gives MaxCount 1 and MinCount 1, so both RB and
                // RT are stored with a range of exactly one.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.RB, 1, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.RT, 1, 1));

            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGRubyStructural", "Initialize", "Finish");
            return true;
        }
    }
}
