/*
 * Flags tables that run across more than one page so that a user can confirm their header rows
 * repeat, under the OBNERIA lists-and-tables profile with id ACCESS_134. Initialize fills in the
 * id, the table getter, the messages and the profile once per instance. Validate fetches tables
 * through getMethod, keeps only those that DoesTableSpanMultiplePages accepts, and adds one
 * user-verification entry per kept table to the caller's list. Tables that fit on a single page
 * produce no entry, and the check never decides pass or fail on its own.
 */
using CyviDor.Model;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIAHeaderRowsRepeating : AccessibilityValidatorImpl
    { 
        #region Implementation of IValidator
        /// <summary>
        /// Initializes this validator
        /// </summary>
        /// <returns>True if initialization was successful, false otherwise</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeaderRowsRepeating", "Initialize", "Begin");

            // Because of the Initialized guard, a repeated call returns at once, so the OBNERIA
            // profile is added to _standardProfiles only on the first call.
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeaderRowsRepeating", "Initialize", "Finish");
                return true;
            }

            Initialized = true;

            _id = "ACCESS_134";
            getMethod = ValidationUtilities.GetTables;
            // PassedMessage is left empty because Validate has no path that reports a pass.
            PassedMessage = "";
            NotApplicableMessage = Resources.OBNERIA_TABLE_ROW_HEADERS_REP_NOT_APPLICABLE;

            var standardProfile = new StandardProfile
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.OBNERIA,
                CheckpointName = Resources.OBNERIA_5_LISTS_AND_TABLES,
                TestName = Resources.OBNERIA_5_6_ROW_HEADERS_REP,
                Description = Resources.OBNERIA_5_6_ROW_HEADERS_REP_DESC
            };
            this._standardProfiles.Add(Standards.OBNERIA, standardProfile);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeaderRowsRepeating", "Initialize", "Finish");
            return true;
        }
        #endregion

        protected bool DoesTableSpanMultiplePages(ITag table)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeaderRowsRepeating", "DoesTableSpanMultiplePages", "Begin");

            // A table is multi-page when the page-number list for its tag has more than one entry.
            // A table on pages 3 and 4 gives a count of 2 and is kept; one confined to page 3
            // gives 1 and is dropped.
            var doesSpan = ValidationUtilities.GetPageNumbersInTag(table).Count > 1;

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeaderRowsRepeating", "DoesTableSpanMultiplePages", "Finish");
            return doesSpan;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeaderRowsRepeating", "Validate", "Begin");

            // default is ok
            var result = ValidationResult.PASSED;

            // A disabled validator returns SKIPPED without adding anything to resList.
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeaderRowsRepeating", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            var allTables = this.getMethod(model);

            // When there are no tables at all, the method adds a single not-applicable entry and
            // returns NOT_APPLICABLE.
            if (!allTables.Any())
            {
                var noTablesRes = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(noTablesRes);

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeaderRowsRepeating", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Filter out the short tables
            var multiPageItems = allTables.Cast<ITag>().Where(tableTag => DoesTableSpanMultiplePages(tableTag)).ToList();
            // Tables that exist but each fit on one page are reported the same way as no tables.
            // The Cast above throws InvalidCastException if getMethod yields an element that is
            // not an ITag.
            if (!multiPageItems.Any())
            {
                var noTablesRes = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(noTablesRes);

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeaderRowsRepeating", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Reaching this line means at least one table spans pages, so the PASSED default is
            // replaced and the verdict is left to the user.
            result = ValidationResult.USER_VERIFICATION;

            foreach (var tableTag in multiPageItems)
            {
                // Each entry is tied to its own table tag, so the user can locate the table being
                // asked about.
                var userVerifyRes = ValidationUtilities.CreateUserVerifyEntry(sID, Resources.OBNERIA_TABLE_ROW_HEADERS_REP_USER_VERIFY, tableTag);
                resList.Add(userVerifyRes);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeaderRowsRepeating", "Validate", "Finish");
            return result;
        }
    }
}
