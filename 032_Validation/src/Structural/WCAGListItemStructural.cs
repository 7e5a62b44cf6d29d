/*
 * Binds the list-item structural check to WCAG 2.0. On its first Initialize call it sets the
 * identifier Struct_40, the GetListItems collector and both result messages. It then copies the
 * inherited allowedParents array into _allowedParents and adds one WCAG2_0 profile. Because
 * base.Initialize is not called, the base class's own Initialize body does not run through this
 * override.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGListItemStructural : ListItemStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGListItemStructural", "Initialize", "Begin");
            // Initialized is set as the first step, so any later call skips the whole block.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_40";
                getMethod = ValidationUtilities.GetListItems;
                NotApplicableMessage = Validation.Properties.Resources.LIST_ITEM_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Validation.Properties.Resources.LIST_ITEM_STRUCTURAL_PASSED;
                _allowedParents = allowedParents;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGListItemStructural", "Initialize", "Finish");
            return true;
        }
    }
}
