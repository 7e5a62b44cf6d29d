/*
 * Two validators that do no automatic test of table data cells: they ask a person to review every
 * table in the document. The base class registers under Standards.OBNERIA with id ACCESS_135, and
 * the subclass registers under Standards.OBNERIA_2018 with id ACCESS_209. Initialize must run
 * before Validate, because getMethod, which Validate calls to collect the tables, is assigned only
 * in Initialize. Validate returns SKIPPED when the validator is disabled, NOT_APPLICABLE with one
 * entry when there are no tables, and otherwise USER_VERIFICATION with one entry per table, so it
 * never reports PASSED or FAILED.
 */
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;

using CyviDor.Model;

namespace Validation.Accessibility
{
    /// <summary>
    /// Manual review of the data cells of each table for the OBNERIA lists-and-tables checkpoint;
    /// nothing about the cells is inspected in code.
    /// </summary>
    class OBNERIATableDataCells : AccessibilityValidatorImpl
    {
        #region Constructor

        public OBNERIATableDataCells()
        {
        }

        #endregion Constructor

        #region IValidator Implementation

        // In theory could be done over a collection of docs, but we don't currently
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCells", "Initialize", "Begin");
            // Initialize may be called more than once. The guard stops a second call from adding
            // Standards.OBNERIA to _standardProfiles again.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCells", "Initialize", "Finish");
                return true;
            }
            // The flag is set before the profile is added, so any later call takes the early
            // return above and never adds a second Standards.OBNERIA entry.
            Initialized = true;

            // Id ACCESS_135 belongs to this class only; the subclass sets ACCESS_209 in its own
            // Initialize, which does not call this one.
            _id = "ACCESS_135";
            // set this validator to check /Table tags
            getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetTables);

            // No passed message is needed, because Validate here has no path that writes a passed
            // entry.
            PassedMessage = "";
            NotApplicableMessage = Validation.Properties.Resources.OBNERIA_TABLE_READING_ORDER_NOT_APPLICABLE;

            //Standard Profile
            StandardProfile aStandardProfile = new StandardProfile();
            aStandardProfile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
            aStandardProfile.StandardName = Validation.Properties.Resources.OBNERIA;
            aStandardProfile.CheckpointName = Validation.Properties.Resources.OBNERIA_5_LISTS_AND_TABLES;
            aStandardProfile.TestName = Validation.Properties.Resources.OBNERIA_5_7_TABLE_DATA_CELLS;
            aStandardProfile.Description = Validation.Properties.Resources.OBNERIA_5_7_TABLE_DATA_CELLS_DESC;

            //Add this to the collection of standard profiles. This is important.
            _standardProfiles.Add(Standards.OBNERIA, aStandardProfile);

            ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCells", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Entries are appended to resList, which is passed by reference; nothing already in the
        /// list is removed or changed.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCells", "Validate", "Begin");
            // Default case
            ValidationResult vr = ValidationResult.PASSED;

            // The disabled check comes before getMethod, so a disabled validator adds nothing to
            // resList.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCells", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Throws if Initialize has not run, since getMethod would still be unassigned.
            List<IModelElement> lTables = getMethod(model);

            // For a document with zero tables, exactly one not-applicable entry is added and
            // NOT_APPLICABLE is returned.
            if (!lTables.Any())
            {
                var aNotApplicableResultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(aNotApplicableResultObject);
                ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCells", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Any table at all calls for review, so the PASSED default set above is always
            // replaced on this path.
            vr = ValidationResult.USER_VERIFICATION;

            // Each table gets its own entry that points at it, so three tables give three
            // user-verify entries.
            foreach (var table in lTables)
            {
                ValidationResultObject oVRO = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.OBNERIA_TABLE_DATA_CELLS_USER_VERIFY, table);
                resList.Add(oVRO);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCells", "Validate", "Finish");
            return vr;
        }

        #endregion IValidator Implementation
    }

    /// <summary>
    /// Same per-table manual review, registered under Standards.OBNERIA_2018 with its own id. It
    /// overrides Initialize so the base profile for Standards.OBNERIA is never added.
    /// </summary>
    class OBNERIATableDataCellsSection_E : OBNERIATableDataCells
    {

        #region Constructor

        public OBNERIATableDataCellsSection_E()
        {
        }

        #endregion Constructor

        #region IValidator Implementation

        // In theory could be done over a collection of docs, but we don't currently
        public override bool Initialize()
        {
            // This override replaces the base Initialize completely, so only the OBNERIA_2018
            // profile and id ACCESS_209 are set up; the Initialized guard works the same way as in
            // the base.
            ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCellsSection_E", "Initialize", "Begin");
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCellsSection_E", "Initialize", "Finish");
                return true;
            }
            Initialized = true;

            _id = "ACCESS_209";
            // set this validator to check /Table tags
            getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetTables);

            PassedMessage = "";
            NotApplicableMessage = Validation.Properties.Resources.OBNERIA_TABLE_READING_ORDER_NOT_APPLICABLE;

            //Standard Profile
            StandardProfile aStandardProfile = new StandardProfile();
            aStandardProfile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
            aStandardProfile.StandardName = Validation.Properties.Resources.OBNERIA_2018;
            aStandardProfile.CheckpointName = Validation.Properties.Resources.OBNERIA_SECTION_E;
            aStandardProfile.TestName = Validation.Properties.Resources.OBNERIA_CHECKPOINT_E3;
            aStandardProfile.Description = Validation.Properties.Resources.OBNERIA_CHECKPOINT_E3_DESC;

            //Add this to the collection of standard profiles. This is important.
            _standardProfiles.Add(Standards.OBNERIA_2018, aStandardProfile);

            ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCellsSection_E", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// The flow is the same as the base Validate. The only difference is the message: the
        /// description text of checkpoint E3 is used as the per-table prompt.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCellsSection_E", "Validate", "Begin");
            // Default case
            ValidationResult vr = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCellsSection_E", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IModelElement> lTables = getMethod(model);

            if (!lTables.Any())
            {
                var aNotApplicableResultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(aNotApplicableResultObject);
                ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCellsSection_E", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            vr = ValidationResult.USER_VERIFICATION;

            foreach (var table in lTables)
            {
                // Each table gets its own entry, the same one-per-table pattern as the base class.
                ValidationResultObject oVRO = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.OBNERIA_CHECKPOINT_E3_DESC, table);
                resList.Add(oVRO);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIATableDataCellsSection_E", "Validate", "Finish");
            return vr;
        }

        #endregion IValidator Implementation
    }
}
