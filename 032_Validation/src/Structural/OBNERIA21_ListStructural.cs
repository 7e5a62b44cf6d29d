/*
 * On its first call, Initialize prepares the inherited list check with id Struct_95, the list
 * messages, GetLists as the element source, the inherited allowedChildren list, detailed logging,
 * and an accessibility profile at WCAG_2_1_3 under the OBNERIA_2021 key. Repeat calls skip the
 * block and return true.
 */
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// List check inherited from the WCAG 2 version and registered under OBNERIA 2021. Log entries
    /// carry the base class name.
    /// </summary>
    class OBNERIA21_ListStructural : WCAG2ListStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2ListStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_95";

                PassedMessage = Properties.Resources.LIST_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.LIST_STRUCTURAL_NOT_APPLICABLE;

                getMethod = ValidationUtilities.GetLists;

                // Here the rule set is about children, not parents: _allowedChildren receives the
                // inherited allowedChildren list.
                _allowedChildren = allowedChildren;

                // Detailed logging is switched on only inside the guard, on the first call.
                GenerateDetailedLog = true;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_LIST,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_LIST_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2ListStructural", "Initialize", "Finish");
            return true;
        }
    }
}
