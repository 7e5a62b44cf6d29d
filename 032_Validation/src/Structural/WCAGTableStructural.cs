/*
 * Binds the table structural check to WCAG 2.0 as a child-based rule. On its first Initialize call
 * it sets the identifier Struct_61, the GetTables collector and both messages. It then assigns the
 * inherited allowedChildren array, enables GenerateDetailedLog and adds one WCAG2_0 profile. It
 * also appends count restrictions for THead, TFoot and TBody. base.Initialize is not called.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGTableStructural : TableStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGTableStructural", "Initialize", "Begin");
            // Guarded so the three restrictions are appended only once; a second pass would add
            // duplicate entries to _tagRestrictions.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_61";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Validation.Properties.Resources.TABLE_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.TABLE_STRUCTURAL_NOT_APPLICABLE;
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
                // The two-argument constructor leaves MinCount at 0, so THead and TFoot are each
                // stored with the range 0 to 1, meaning a table may omit them.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.THead, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.TFoot, 1));
                // Any number of TBody sections is allowed here, and a table with none passes this
                // restriction.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.TBody, int.MaxValue));
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGTableStructural", "Initialize", "Finish");
            return true;
        }
    }
}
