/*
 * Checks that tables classed as complex link each data cell to its header cells. Initialize sets
 * ValidationUtilities.GetTables as the source. Validate keeps only the tables ComplexTables judges
 * complex, reports NOT_APPLICABLE if none remain, and then examines each TD cell of each complex
 * table. A cell with no linked headers yields a held-back failure, and a cell whose linked headers
 * fail the TableUtilitiesHelper check yields one failure per id the helper returns. ComplexTables
 * is virtual so subclasses can change which tables are checked, and a passed entry is added only
 * when nothing failed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// OBNERIA Complex Tables Linked Headers - Lists and Tables - Header IDs
    /// </summary>
    class OBNERIAComplexTablesLinkedHeaders : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeaders", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_93";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Properties.Resources.OBNERIA_COMPLEX_TABLES_PASSED;
                NotApplicableMessage = Properties.Resources.OBNERIA_COMPLEX_TABLES_NOT_APPLICABLE;

                StandardProfile sp = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.OBNERIA,
                    CheckpointName = Properties.Resources.OBNERIA_5_LISTS_AND_TABLES,
                    TestName = Properties.Resources.OBNERIA_5_10_HEADER_IDS,
                    Description = Properties.Resources.OBNERIA_5_10_HEADER_IDS_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA, sp);

            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeaders", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeaders", "Validate", "Begin");
            var result = ValidationResult.PASSED;
            #region setup
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeaders", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            List<IModelElement> tables = getMethod(model);
            // A document with no tables at all, or only simple ones, ends in the NOT_APPLICABLE
            // branch below.
            List<IModelElement> complexTables = ComplexTables(tables);
            // If no complex tables (Table that contains a cell that spans rows or columns or uses a header that is not in the first row) !

            if (!complexTables.Any())
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeaders", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            #endregion

            foreach (ITag tag in complexTables)
            {
                // Only TD cells are examined here; each data cell is checked for linked headers.
                List<IModelElement> tableCells = ValidationUtilities.GetElementsOfType(tag, ElementType.TD, true);

                // Missing-header failures are held back per table. If no data cell in the table links
                // anywhere, one table-level failure replaces them all.
                List<ValidationResultObject> invalidIdList = new List<ValidationResultObject>();
                TableUtilitiesHelper tableUtilsHelper = new TableUtilitiesHelper();
                // Set when any TD cell in this table has a non-empty linked-headers list, and
                // starts false again for each table.
                bool hasAtLeastOneID = false;
                foreach (ITag cell in tableCells)
                {
                    // The cast yields null for cells without table-cell attributes; the
                    // null-conditional and the empty-list fallback then treat such a cell as
                    // having no linked headers.
                    var cellXAttr = cell.GetExtendedAttributes() as ITableCellTagExtendedAttributes;
                    //if there is no headers attr or no valid header then report failures
                    if (!(cellXAttr?.GetLinkedHeaders() ?? new List<string>()).Any())
                    {
                        ValidationResultObject failEntry = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.TABLE_CELL_NO_LINKED_HEADERS, cell);
                        failEntry.FixObjectId = FixObjectIds.CELL_NO_LINKED_HEADERS;
                        // The table is attached as extra info, alongside the cell, for the
                        // CELL_NO_LINKED_HEADERS fix.
                        failEntry.AdditionalInfo = tag;
                        invalidIdList.Add(failEntry);
                        result = ValidationResult.FAILED;
                    }
                    else
                    {
                        // A cell counts here even if its headers fail the check below, since it
                        // names at least one header.
                        hasAtLeastOneID = true;
                        List<ITag> missingLinkedHeaders = new List<ITag>();
                        List<string> headerCommaIds = new List<string>();
                        // The helper fills headerCommaIds with the header ids to report. Each id
                        // becomes its own failure, added straight to resList rather than held
                        // back, so these entries appear before the table's held-back
                        // missing-header failures.
                        if (!tableUtilsHelper.isValidLinkedHeaders(cell, tag, ref missingLinkedHeaders, ref headerCommaIds))
                        {
                            foreach (string missingLinkedHeader in headerCommaIds)
                            {
                                ValidationResultObject failEntry = ValidationUtilities.CreateFailedEntry(sID, String.Format(Properties.Resources.FAILED_TABLES_INVALID_LINKED_HEADERS, missingLinkedHeader), cell);
                                // Here the extra info is the header id string, unlike the
                                // missing-header entries, which carry the table.
                                failEntry.AdditionalInfo = missingLinkedHeader;
                                failEntry.FixObjectId = FixObjectIds.INVALID_LINKED_HEADER;
                                resList.Add(failEntry);
                                result = ValidationResult.FAILED;
                            }
                        }
                    }
                }
                //no data cell in the table has linked headers
                if (!hasAtLeastOneID)
                {
                    // For example, a complex table with three TD cells and no linked headers on
                    // any of them yields this one entry instead of three; a complex table with no
                    // TD cells at all also lands here.
                    ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, Properties.Resources.COMPLEX_TABLE_NO_LINKED_HEADERS, tag);
                    entry.FixObjectId = FixObjectIds.CELL_NO_LINKED_HEADERS;
                    entry.AdditionalInfo = tag;
                    resList.Add(entry);
                    result = ValidationResult.FAILED;
                }
                else
                {
                    // For example, if one of three cells links headers, the two held-back failures
                    // for the other cells are added here.
                    resList.AddRange(invalidIdList);
                }
            }

            // A failure in any table keeps the passed entry out.
            if (result == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeaders", "Validate", "Finish");
            return result;
        }

        /// <summary>
        /// In this base rule a table is complex when ValidationUtilities.IsSimpleTable rejects it;
        /// the Section E subclass replaces this rule.
        /// </summary>
        protected virtual List<IModelElement> ComplexTables(List<IModelElement> tables)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeaders", "ComplexTables", "Begin");
            var complexTables = tables.Where(modelElement => !ValidationUtilities.IsSimpleTable(modelElement as ITag)).ToList();
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComplexTablesLinkedHeaders", "ComplexTables", "Finish");
            return complexTables;
        }
    }
}
