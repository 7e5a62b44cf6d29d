/*
 * Binds the THead/TBody/TFoot structural check to WCAG 2.0. On its first Initialize call it sets
 * the identifier Struct_54, both messages and the GetTableHeadFootBody collector. It then assigns
 * both inherited lists, allowedChildren and allowedParents, enables GenerateDetailedLog and adds
 * one WCAG2_0 profile. base.Initialize is not called.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGTableHeadBodyFootStructural : TableHeadBodyFootStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGTableHeadBodyFootStructural", "Initialize", "Begin");
            // Guarded so both lists, the log flag and the profile are set once per instance; the
            // method returns true on every call.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_54";
                NotApplicableMessage = Validation.Properties.Resources.THEAD_FOOT_BODY_NOT_APPLICABLE;
                PassedMessage = Validation.Properties.Resources.THEAD_FOOT_BODY_PASSED;
                getMethod = ValidationUtilities.GetTableHeadFootBody;
                // This class, like the table-row check, sets both a child list and a parent list,
                // whereas most siblings set only one.
                _allowedChildren = allowedChildren;
                _allowedParents = allowedParents;
                GenerateDetailedLog = true;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_THEAD_FOOT_BODY_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGTableHeadBodyFootStructural", "Initialize", "Finish");
            return true;
        }
    }
}
