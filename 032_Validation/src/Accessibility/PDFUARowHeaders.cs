/*
 * Finds table rows that mix cells with column-header scope and cells without it, and asks the user
 * to verify the headers of each such row. Validate uses getMethod, which Initialize sets to the
 * table getter, only to decide whether the check applies. The rows themselves come from
 * GetRowsPartiallyHaveColumnHeaders, which walks all Table elements through TableUtilities. Each
 * suspect row becomes one user-verify entry anchored on its first non-header cell, with that row's
 * other non-header cells attached. A flagged row only downgrades the result to USER_VERIFICATION;
 * nothing is ever FAILED here.
 */
using CyviDor.Model;
using LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Validation.Accessibility
{
    class PDFUARowHeaders : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Only Table is listed, and GetElementSpecificName returns this array as-is.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Table };

        /// <summary>
        /// Constructor -- Initializes Initialized flag
        /// </summary>
        public PDFUARowHeaders():base()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "PDFUARowHeaders", "Begin");
            // Cleared so that the first Initialize call performs the setup.
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "PDFUARowHeaders", "Finish");
        }

        /// <summary>
        /// Validate the model looking for tables with rows having only some cells treated as column headers.
        ///  This will produce False Positives.
        /// </summary>
        /// <param name="model"> The model to be tested</param>
        /// <param name="resList"> The output testlist with all the test results</param>
        /// <returns>ValidationResult</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "Validate", "Begin");
            ValidationResult _result = ValidationResult.PASSED;

            // if not enabled, skip it.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // getMethod is assigned in Initialize, so Validate must follow it. This list only
            // decides applicability and is not used in the row scan.
            var tables = this.getMethod(model);
            if (!tables.Any())
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // The scan gathers tables again by element type, independently of the list above.
            foreach(var suspectRow in GetRowsPartiallyHaveColumnHeaders(model))
            {
                // The first non-header cell anchors the entry. FirstOrDefault guards an empty
                // list, though the helper only adds rows that have at least one such cell.
                var suspectRowTag = suspectRow.FirstOrDefault();
                if (suspectRowTag != null)
                {
                    var userVerify = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.USER_VERIFY_ROW_HEADERS, suspectRowTag, "15-001");
                    userVerify.FixObjectId = FixObjectIds.ROW_HEADERS;
                    foreach (var tag in suspectRow)
                    {
                        // Skips the anchor so it is not listed twice. Example: a row of one
                        // Column-scope TH and three TD cells yields one entry on the first TD,
                        // with the other two added as elements with issue.
                        if (tag != suspectRowTag)
                        {
                            userVerify.AddElementWithIssue(tag);
                        }
                    }

                    resList.Add(userVerify);
                    _result = ValidationResult.USER_VERIFICATION;
                }
            }

            // A passed entry is added only when no row was flagged.
            if(_result == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
                ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "Validate", "Finish");
                return ValidationResult.PASSED;
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "Validate", "Finish");
            return _result;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }

        /// <summary>
        /// Type ValidatorType.ACCESSIBILITY
        /// </summary>
        public override ValidatorType Type
        {
            get { return ValidatorType.ACCESSIBILITY; }
        }

        /// <summary>
        /// Initialize profile and category attributes for this validation
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_106";
                getMethod = ValidationUtilities.GetTables;
                this.PassedMessage = Validation.Properties.Resources.ROW_HEADERS_PASSED;
                this.NotApplicableMessage = Validation.Properties.Resources.ROW_HEADERS_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile();

                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_5_TABLES;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_5_1_ROW_HEADERS;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_5_1_ROW_HEADERS_DESC;

                _standardProfiles.Add(Standards.PDF_UA_1, profile);

            }
            ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Gets the collection of table rows where the row also has some cells treated as column header while others
        /// are not
        /// </summary>
        /// <param name="model">The model</param>
        /// <returns>The collection of tags in the row</returns>
        protected static List<List<IModelElement>> GetRowsPartiallyHaveColumnHeaders(IModel model)
        {
            // Returns one list per suspect row, holding only the cells without column-header scope
            // in the order TableUtilities gives them. Rows made entirely of header cells or
            // entirely of non-header cells are skipped.
            ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "GetRowsPartiallyHaveColumnHeaders", "Begin");
            var rows_partially_have_column_headers = new List<List<IModelElement>>();

            foreach (var table in ValidationUtilities.GetElementsOfType(model, ElementType.Table))
            {
                // A TableUtilities is built per table and supplies both its rows and each row's
                // cells.
                var tableUtilities = new TableUtilities((ITag)table);

                foreach (ITag row in tableUtilities.GetRows())
                {
                    var cells = tableUtilities.GetCells(row);

                    // A cell counts as a column header only if it is a TH whose scope is Column or
                    // Both. The && short-circuits, so the extended attributes are cast only for TH
                    // cells. A TH with scope Row, or with any other scope, falls among the
                    // non-header cells.
                    var cellsWithColumnHeaderScope = cells.Cast<ITag>().Where(cell => cell.GetElementType() == ElementType.TH 
                    && (((ITableHeaderCellTagExtendedAttributes)cell.GetExtendedAttributes()).GetScope() == "Column" 
                    || ((ITableHeaderCellTagExtendedAttributes)cell.GetExtendedAttributes()).GetScope() == "Both")).ToList();

                    // Except removes the header cells by equality and also drops duplicate
                    // entries, so the two counts cover the row's distinct cells.
                    var cellsWithoutColumnHeaderScope = cells.Except(cellsWithColumnHeaderScope).ToList();

                    var numberOfCellsWithColumnHeaderScope = cellsWithColumnHeaderScope.Count;
                    var numberOfCellsWithoutColumnHeaderScope = cellsWithoutColumnHeaderScope.Count;


                    // Both counts must be non-zero. Example: a row with 2 Column-scope TH cells
                    // and 2 TD cells is flagged with the 2 TDs, while a row of 4 Column-scope TH
                    // cells is not.
                    if (numberOfCellsWithColumnHeaderScope > 0 && numberOfCellsWithoutColumnHeaderScope > 0)
                    {
                        rows_partially_have_column_headers.Add(
                            cellsWithoutColumnHeaderScope.Cast<IModelElement>().ToList()
                        );
                    }
                }
            }

            ActionLogger.GetInstance.Log("Validation", "PDFUARowHeaders", "GetRowsPartiallyHaveColumnHeaders", "Finish");
            return rows_partially_have_column_headers;
        }
    }
}
