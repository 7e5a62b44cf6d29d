/*
 * Binds the table-row structural check to WCAG 2.0. The first Initialize call sets the identifier
 * Struct_57, the messages and the GetTableRows collector. It then copies both inherited arrays,
 * allowedChildren and allowedParents, into their fields, turns on GenerateDetailedLog and
 * registers one WCAG2_0 profile. base.Initialize is not called, so this method supplies the
 * configuration.
 */
using CyviDor.Model;

namespace Validation.Structural
{
    internal class WCAGTableRowStructural : TableRowStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGTableRowStructural", "Initialize", "Begin");
            // Running the block only while Initialized is false keeps repeat calls from adding the
            // WCAG2_0 key again.
            if (!Initialized)
            {
                Initialized = true;
                _id = "Struct_57";
                PassedMessage = Validation.Properties.Resources.TABLE_ROW_STRUCTURAL_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.TABLE_ROW_STRUCTURAL_NOT_APPLICABLE;
                getMethod = ValidationUtilities.GetTableRows;
                _allowedChildren = allowedChildren;
                _allowedParents = allowedParents;
                GenerateDetailedLog = true;
                var profile = new StandardProfile()
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_0,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW,
                    Description = Validation.Properties.Resources.STRUCTURAL_CHECKPOINT_TABLE_ROW_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAGTableRowStructural", "Initialize", "Finish");
            return true;
        }
    }
}
