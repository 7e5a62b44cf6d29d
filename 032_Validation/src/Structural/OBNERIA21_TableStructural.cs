/*
 * The first Initialize gives the inherited table check id Struct_102, GetTables as the element
 * source, the table messages, the inherited allowedChildren list, detailed logging, and an
 * accessibility profile at WCAG_2_1_3 under the OBNERIA_2021 key. It then adds three tag count
 * restrictions. Repeat calls skip everything inside the guard and return true.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Table check built on the table base class. It uses that class's allowedChildren list and
    /// GetTables.
    /// </summary>
    class OBNERIA21_TableStructural : WCAG2TableStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableStructural", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_102";

                getMethod = ValidationUtilities.GetTables;

                PassedMessage = Properties.Resources.TABLE_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.TABLE_STRUCTURAL_NOT_APPLICABLE;

                // Only a child rule list is assigned here; no allowed parents are set for tables.
                _allowedChildren = allowedChildren;

                GenerateDetailedLog = true;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);

                // Count restrictions for THead, TFoot and Caption are each built with the single
                // value 1. Because they are added inside the guard, a repeat Initialize leaves
                // _tagRestrictions with just these three additions.
                _tagRestrictions.Add(new TagCountRestriction(ElementType.THead, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.TFoot, 1));
                _tagRestrictions.Add(new TagCountRestriction(ElementType.Caption, 1));
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableStructural", "Initialize", "Finish");
            return true;
        }
    }
}
