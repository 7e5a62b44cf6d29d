/*
 * The first Initialize gives the inherited list item check id Struct_94, GetListItems as the
 * element source, the list item messages, the inherited allowedParents list, and an accessibility
 * profile at WCAG_2_1_3 under the OBNERIA_2021 key. Whether the message lines come before or after
 * the other assignments makes no difference here. Later calls skip setup and return true.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// List item check inherited from the WCAG 2 version and registered under OBNERIA 2021 with its own
    /// id.
    /// </summary>
    class OBNERIA21_ListItemStructural : WCAG2ListItemStructural

    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ListItemStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_94";

                getMethod = ValidationUtilities.GetListItems;

                NotApplicableMessage = Properties.Resources.LIST_ITEM_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Properties.Resources.LIST_ITEM_STRUCTURAL_PASSED;

                // Which parents a list item may have is taken from the inherited allowedParents
                // list.
                _allowedParents = allowedParents;

                StandardProfile p = new StandardProfile
                    {
                        StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                        StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                        CheckpointName = Properties.Resources.WCAG_2_1_3,
                        TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM,
                        Description = Properties.Resources.STRUCTURAL_CHECKPOINT_LIST_ITEM_DESC
                    };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ListItemStructural", "Initialize", "Finish");
            return true;
        }
    }
}
