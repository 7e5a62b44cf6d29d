/*
 * Binds the list structural check to WCAG 2.0 as a child-based rule. The first Initialize call
 * sets the identifier Struct_42, the messages and the GetLists collector. It then assigns the
 * inherited allowedChildren array to _allowedChildren, turns GenerateDetailedLog on and registers
 * one WCAG2_0 profile. base.Initialize is not called.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGListStructural : ListStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGListStructural", "Initialize", "Begin");
            // Guarded so the child list, the log flag and the profile are set only on the first
            // call.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_42";
                PassedMessage = Validation.Properties.Resources.LIST_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.LIST_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetLists;
                // Unlike the parent-based siblings, this check sets an allowed-children list and
                // leaves _allowedParents unset here.
                _allowedChildren = allowedChildren;
                GenerateDetailedLog = true;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_LIST,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_LIST_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGListStructural", "Initialize", "Finish");
            return true;
        }
    }
}
