/*
 * Binds the Warichu structural check to WCAG 2.0 as a child-based rule. On the first Initialize
 * call it sets the identifier Struct_65, the messages and the GetWarichus collector. It then
 * assigns the inherited allowedChildren array, enables GenerateDetailedLog and adds one WCAG2_0
 * profile. It also appends a count restriction for WT. base.Initialize is not called.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGWarichuStructural : WarichuStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGWarichuStructural", "Initialize", "Begin");
            // Guarded so the WT restriction and the profile are added once per instance, however
            // often Initialize is called.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_65";
                PassedMessage = Validation.Properties.Resources.WARICHU_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.WARICHU_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetWarichus;
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST,
                    Description = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_WARICHU_TEST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
                // Constructed with maximum 1 and minimum 1, so the stored range for WT is exactly
                // one.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.WT, 1, 1));
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGWarichuStructural", "Initialize", "Finish");
            return true;
        }
    }
}
