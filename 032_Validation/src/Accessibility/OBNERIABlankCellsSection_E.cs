/*
 * Runs the inherited blank-cell check against the elements returned by
 * ValidationUtilities.GetTableHeaders instead of table cells. It reports them with the header-cell
 * failure message under the OBNERIA 2018 Section E profile, and Validate is inherited unchanged.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// This validator implements the test entitled "Blank Header Cell". 
    /// </summary>
    class OBNERIABlankCellsSection_E : OBNERIABlankCells
    {
        private ElementType[] _supportedElements = new ElementType[] { ElementType.TD };

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIABlankCellsSection_E", "Initialize", "Begin");
            // This override replaces the base setup rather than adding to it, so every value the
            // inherited Validate reads (getMethod, severity, messages) must be set here; only the
            // 2018 profile is registered.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_215";
                getMethod = ValidationUtilities.GetTableHeaders;
                TreatFoundElementsAs = ValidationResult.FAILED;
                CustomMessage = string.Empty;
                NotApplicableMessage = Properties.Resources.EMPTY_CELL_NOT_APPLICABLE;
                PassedMessage = Properties.Resources.EMPTY_CELL_PASSED;
                FailureMessage = Properties.Resources.EMPTY_HEADER_CELL_MESSAGE;
                StandardProfile sp = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.OBNERIA_2018,
                    CheckpointName = Properties.Resources.OBNERIA_SECTION_E,
                    TestName = Properties.Resources.OBNERIA_CHECKPOINT_E4,
                    Description = Properties.Resources.OBNERIA_CHECKPOINT_E4_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, sp);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIABlankCellsSection_E", "Initialize", "Finish");
            return true;
        }
    }
}
