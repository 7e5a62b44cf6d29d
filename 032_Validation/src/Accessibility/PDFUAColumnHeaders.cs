/*
 * Flags table columns that hold at least one header cell scoped to rows, and asks the user to
 * confirm the other cells in those columns. Initialize sets the rule id, messages, table lookup
 * and PDF/UA-1 profile. Validate uses that lookup only to decide whether any table exists.
 * GetColumnsPartiallyHaveRowHeaders then walks every table in the model itself and returns the
 * cells of each such column. Each non-empty column list becomes one user-verification entry,
 * anchored on its first collected cell with the rest attached; when no list has a cell, one passed
 * entry is added instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class PDFUAColumnHeaders : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Private Member Variables
        /// <summary>
        /// Element kinds this rule applies to. GetElementSpecificName returns this same array
        /// instance, so a caller that writes into it changes this field.
        /// </summary>
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Table };
        #endregion

        #region Constructor
        /// <summary>
        /// Leaves Initialized false so that the first Initialize call performs the setup.
        /// </summary>
        public PDFUAColumnHeaders ()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "PDFUAColumnHeaders", LoggerLibrary.LogItem.EventType.BEGIN);
            this.Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "PDFUAColumnHeaders", LoggerLibrary.LogItem.EventType.END);
        }
        #endregion
        
        #region IValidator Interface Implementation
        /// <summary>
        /// Returns SKIPPED when disabled and NOT_APPLICABLE, with one entry, when the lookup finds
        /// no tables. It returns USER_VERIFICATION when any column list is non-empty, and otherwise
        /// PASSED with a passed entry.
        /// </summary>
        public override ValidationResult Validate (IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "Validate", LoggerLibrary.LogItem.EventType.BEGIN);
            ValidationResult returnVal = ValidationResult.PASSED;
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
                return ValidationResult.SKIPPED;
            }
            // getMethod is the table lookup that Initialize assigns; its result serves only as the
            // applicability test.
            List<IModelElement> elements = getMethod(model);
            if (!elements.Any())
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
                return ValidationResult.NOT_APPLICABLE;
            }
            // There is one list per distinct column holding a row-scoped header. A list is empty
            // when every cell in that column already carries a scope; FirstOrDefault then returns
            // null and the column is skipped.
            foreach (List<IModelElement> cols in GetColumnsPartiallyHaveRowHeaders(model))
            {
                IModelElement firstHeader = cols.FirstOrDefault();
                if(firstHeader != null)
                {
                    // The entry anchors on the first cell found scanning from the top row and
                    // carries checkpoint 15-002. For example, the list [TD in row 0, unscoped TH
                    // in row 3] yields one entry on the row 0 cell, with the row 3 cell added as
                    // an issue element.
                    ValidationResultObject entry2 = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.USER_VERIFY_COLUMN_HEADERS, firstHeader, "15-002");
                    entry2.FixObjectId = FixObjectIds.COLUMN_HEADERS;
                    foreach (IModelElement element in cols)
                    {
                        // Skips the anchor cell so that it is not listed twice in the same entry.
                        if(element != firstHeader)
                            entry2.AddElementWithIssue(element);
                    }

                    resList.Add(entry2);
                    // A single non-empty column is enough to make the overall result
                    // USER_VERIFICATION, which also suppresses the passed entry below.
                    returnVal = ValidationResult.USER_VERIFICATION;
                }
            }
            if (returnVal == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
                LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
                return ValidationResult.PASSED;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
            return returnVal;
        }

        public ElementType[] GetElementSpecificName ()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "GetElementSpecificName", LoggerLibrary.LogItem.EventType.BEGIN);
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "GetElementSpecificName", LoggerLibrary.LogItem.EventType.END);
            return this._supportedElements;
        }
        override public ValidatorType Type
        {
            get { return ValidatorType.ACCESSIBILITY; }
        }
        #endregion

        #region IInitialize Interface Implementation
        /// <summary>
        /// The Initialized guard makes repeat calls only return true, so the profile is added once.
        /// The id, messages and lookup set here are what Validate reads.
        /// </summary>
        public override bool Initialize ()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "Initialize", LoggerLibrary.LogItem.EventType.BEGIN);
            if (!Initialized)
            {
                Initialized = true;
                this._id = "ACCESS_120";

                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Properties.Resources.COLUMN_HEADERS_PASSED;
                NotApplicableMessage = Properties.Resources.COLUMN_HEADERS_NOT_APPLICABLE;
                var profile = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.PDF_UA_1,
                    CheckpointName = Properties.Resources.PDF_UA_7_5_TABLES,
                    TestName = Properties.Resources.PDF_UA_7_5_1_COLUMN_HEADERS,
                    Description = Properties.Resources.PDF_UA_7_5_1_COLUMN_HEADERS_DESC
                };
                this._standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "Initialize", LoggerLibrary.LogItem.EventType.END);
            return true;
        }
        #endregion
        
        #region Protected Functions
        /// <summary>
        /// For each table, finds the columns that contain a TH scoped to rows. For each such column
        /// it returns the cells that are either data cells or headers with no scope. Lists come out
        /// in the order their columns were first met, and a list can be empty.
        /// </summary>
        protected static List<List<IModelElement>> GetColumnsPartiallyHaveRowHeaders (IModel model)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "GetColumnsPartiallyHaveRowHeaders", LoggerLibrary.LogItem.EventType.BEGIN);
            List<List<IModelElement>> ret = new List<List<IModelElement>>();
            foreach (ITag table in ValidationUtilities.GetElementsOfType(model, ElementType.Table))
            {
                //get TH's
                List<IModelElement> ths = ValidationUtilities.GetElementsOfType(table, ElementType.TH, true);
                //make sure they're within the table and has Row scopes
                List<ITableHeaderCellTagExtendedAttributes> columnHeaders = new List<ITableHeaderCellTagExtendedAttributes>();
                foreach (ITag th in ths)
                {
                    IEnumerableModelElement parent = th.GetParent();
                    // Climbs to the nearest enclosing Table. A TH whose nearest table is a nested
                    // one is skipped, so each header counts only for the table that directly holds
                    // it.
                    for (; parent != null && parent.GetElementType() != ElementType.Table; parent = parent.GetParent())
                    { }
                    if (parent != table)
                        continue;

                    var attr = th.GetExtendedAttributes() as ITableHeaderCellTagExtendedAttributes;
                    // Only headers whose scope equals the row value are kept; headers with another
                    // scope or no scope do not mark a column.
                    if (attr != null && attr.GetScope() == TableUtilities.Row)
                    {
                        columnHeaders.Add(attr);
                    }
                }
                if (columnHeaders.Count > 0)
                {
                    //if at least 1 Row Header
                    TableUtilities table_utilities = new TableUtilities(table);
                    //collect columns that for certain have Row Headers
                    List<int> columnIds = new List<int>();
                    foreach (ITableHeaderCellTagExtendedAttributes header in columnHeaders)
                    {
                        // A header that cannot be placed in the grid returns null and is ignored.
                        // The last index is taken as the column, which matches the "row,column"
                        // keys read below.
                        int[] indexs = table_utilities.GetIndexForCell(header.GetModelElement() as ITag);
                        if (indexs != null)
                        {
                            int columnId = indexs.LastOrDefault();
                            if (!columnIds.Contains(columnId))
                                columnIds.Add(columnId);
                            // A spanning header marks every column it covers: a header at column 2
                            // with span 3 adds columns 2, 3 and 4. The Contains checks keep
                            // duplicates out when several headers share a column.
                            if (header.GetColumnSpan() > 1)
                            {
                                for(int i = columnId;  i < columnId + header.GetColumnSpan(); i++)
                                {
                                    if (!columnIds.Contains(i))
                                        columnIds.Add(i);
                                }
                            }
                        }
                    }
                    foreach (int columnId in columnIds)
                    {
                        //get elements where row header is not defined
                        List<IModelElement> re = new List<IModelElement>();
                        // Scans every row of the column through keys such as "1,2" for row 1 of
                        // column 2. Positions with no cell object are skipped.
                        int numRows = table_utilities.GetNumRows();
                        string key = String.Empty;
                        for (int i = 0; i < numRows; i++)
                        {
                            key = String.Format("{0},{1}", i, columnId);
                            var cell = table_utilities.GetCell(key);
                            if (cell != null && cell.Cell != null)
                            {
                                // Collects cells without header attributes and headers whose scope
                                // is null or whitespace. Headers with any scope are left out,
                                // including the row headers that selected this column.
                                if (!(cell.Cell.GetExtendedAttributes() is ITableHeaderCellTagExtendedAttributes))
                                {
                                    re.Add(cell.Cell);
                                }
                                else
                                {
                                    var attr = cell.Cell.GetExtendedAttributes() as ITableHeaderCellTagExtendedAttributes;
                                    if (attr != null && String.IsNullOrWhiteSpace(attr.GetScope()))
                                        re.Add(cell.Cell);
                                }
                            }
                        }
                        // The list is added even when empty; Validate skips empty lists through
                        // its null check on FirstOrDefault.
                        ret.Add(re);
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof (PDFUAColumnHeaders).Name, "GetColumnsPartiallyHaveRowHeaders", LoggerLibrary.LogItem.EventType.END);
            return ret;
        } 
        #endregion
    }
}
