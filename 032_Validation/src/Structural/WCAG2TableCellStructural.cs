using Validation.Properties;
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Structural
{
    /// <summary>
    /// This validator checks if a TH has TD siblings, and if a TH is the first child. It also checks that
    /// the TH and TD are under a TR tag.
    /// </summary>
    internal class WCAG2TableCellStructural : WCAGTableCellStructural
    {
        /// <summary>
        /// Initializes the object.
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2TableCellStructural),
                nameof(Initialize),
                "Begin");

            // Setup runs only once, so the WCAG 2 profile is never added twice.
            if (!Initialized)
            {
                Initialized = true;

                _id = "Struct_82";
                NotApplicableMessage = Resources.TABLE_CELL_STRUCTURAL_NOT_APPLICABLE;
                PassedMessage = Resources.TABLE_CELL_STRUCTURAL_PASSED;
                // Every TH and TD that GetTableCells returns is checked for a parent from the base
                // class's list.
                getMethod = ValidationUtilities.GetTableCells;
                // The allowed parents are shared with the base class, so both rules stay the same.
                _allowedParents = allowedParents;
                StandardProfile prof = new StandardProfile();
                prof.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                prof.StandardName = Resources.WCAG2_1;
                prof.CheckpointName = Resources.WCAG_2_1_3;
                prof.TestName = Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL;
                prof.Description = Resources.STRUCTURAL_CHECKPOINT_TABLE_CELL_PARENT_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, prof);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                nameof(WCAG2TableCellStructural),
                nameof(Initialize),
                "Finish");

            return true;
        }
    }
}
