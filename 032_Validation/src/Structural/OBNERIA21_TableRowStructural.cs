/*
 * On its first call, Initialize prepares the inherited table row check. It sets id Struct_101, the
 * row messages, GetTableRows as the element source, both the inherited allowedChildren and
 * allowedParents lists, detailed logging, and an accessibility profile at WCAG_2_1_3 under the
 * OBNERIA_2021 key. Once Initialized is set, later calls only log and return true.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Structural
{
    /// <summary>
    /// Table row check inherited from the WCAG 2 version and registered under OBNERIA 2021, with both
    /// child and parent rules.
    /// </summary>
    class OBNERIA21_TableRowStructural : WCAG2TableRowStructural
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableRowStructural", "Initialize", "Begin");
            // A second run of this block would try to add the OBNERIA_2021 profile again, so the
            // guard limits it to the first call.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_101";

                PassedMessage = Properties.Resources.TABLE_ROW_STRUCTURAL_PASSED;
                NotApplicableMessage = Properties.Resources.TABLE_ROW_STRUCTURAL_NOT_APPLICABLE;

                getMethod = ValidationUtilities.GetTableRows;

                _allowedChildren = allowedChildren;
                _allowedParents = allowedParents;

                GenerateDetailedLog = true;

                StandardProfile p = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Properties.Resources.WCAG_2_1_3,
                    TestName = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW,
                    Description = Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2021, p);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_TableRowStructural", "Initialize", "Finish");
            return true;
        }
    }
}
