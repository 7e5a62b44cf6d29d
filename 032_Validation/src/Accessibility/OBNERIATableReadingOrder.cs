/*
 * Asks a person to check the reading order of every table, because the code cannot judge it.
 * Initialize registers the check under Standards.OBNERIA with id ACCESS_133 and sets getMethod.
 * Validate then uses getMethod to collect the tables and writes one user-verify entry per table.
 * It returns USER_VERIFICATION, or NOT_APPLICABLE when no table exists, or SKIPPED when disabled;
 * it never returns PASSED or FAILED.
 */
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;

using CyviDor.Model;

namespace Validation.Accessibility
{
    /// <summary>
    /// Manual check of table reading order for the OBNERIA lists-and-tables checkpoint.
    /// </summary>
    class OBNERIATableReadingOrder : AccessibilityValidatorImpl
    {
        #region Constructor

        public OBNERIATableReadingOrder()
        {
        }

        #endregion Constructor

        #region IValidator Implementation

        // In theory could be done over a collection of docs, but we don't currently
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATableReadingOrder", "Initialize", "Begin");
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIATableReadingOrder", "Initialize", "Finish");
                return true;
            }
            // Setting the flag first keeps Standards.OBNERIA from being added to _standardProfiles
            // twice.
            Initialized = true;

            // Id ACCESS_133 is the one Validate reports through sID in each entry.
            _id = "ACCESS_133";
            // set this validator to check /Table tags
            getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetTables);

            // Left empty because Validate writes no passed entry.
            PassedMessage = "";
            NotApplicableMessage = Validation.Properties.Resources.OBNERIA_TABLE_READING_ORDER_NOT_APPLICABLE;

            //Standard Profile
            StandardProfile aStandardProfile = new StandardProfile();
            aStandardProfile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
            aStandardProfile.StandardName = Validation.Properties.Resources.OBNERIA;
            aStandardProfile.CheckpointName = Validation.Properties.Resources.OBNERIA_5_LISTS_AND_TABLES;
            aStandardProfile.TestName = Validation.Properties.Resources.OBNERIA_5_4_TABLE_READING_ORDER;
            aStandardProfile.Description = Validation.Properties.Resources.OBNERIA_5_4_TABLE_READING_ORDER_DESC;

            //Add this to the collection of standard profiles. This is important.
            _standardProfiles.Add(Standards.OBNERIA, aStandardProfile);

            ActionLogger.GetInstance.Log("Validation", "OBNERIATableReadingOrder", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// resList is only appended to; earlier entries from other validators stay in place.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATableReadingOrder", "Validate", "Begin");
            // Default case
            ValidationResult vr = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIATableReadingOrder", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Initialize must have run first, because getMethod is assigned only there.
            List<IModelElement> lTables = getMethod(model);

            // Zero tables produce a single not-applicable entry, not one per table.
            if (!lTables.Any())
            {
                var aNotApplicableResultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(aNotApplicableResultObject);
                ActionLogger.GetInstance.Log("Validation", "OBNERIATableReadingOrder", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Any table found turns the result into USER_VERIFICATION, so the PASSED default is
            // never returned.
            vr = ValidationResult.USER_VERIFICATION;

            foreach (var table in lTables)
            {
                // One prompt per table, each tied to its table element, so two tables give two
                // entries.
                ValidationResultObject oVRO = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.OBNERIA_TABLE_READING_ORDER_USER_VERIFY, table);
                resList.Add(oVRO);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIATableReadingOrder", "Validate", "Finish");
            return vr;
        }

        #endregion IValidator Implementation
    }
}
