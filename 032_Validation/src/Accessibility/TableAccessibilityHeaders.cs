using System.Collections.Generic;
using CyviDor.Model;

namespace Validation.Accessibility
{
    /// <summary>
    /// Class verifies that Table elements are tagged with proper header cells.
    /// </summary>
    class TableAccessibilityHeaders : AccessibilityValidatorImpl, ITagValidator
    {
        /// <summary>
        /// Lists the element types this validator handles when driven per tag.
        /// </summary>
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Table };

        /// <summary>
        /// If assessing a table to determine whether it verifies verifyHeaderCells, setting
        /// _bCheckColumnHeaders to false will allow to test for just row headers.
        /// 
        /// Similarly, setting _bCheckRowHeaders to false will allow to test for just column headers.
        /// </summary>
        protected bool _bCheckColumnHeaders = true;
        /// <summary>
        /// These fields are what the per-cell checks actually read; the properties below set them
        /// alongside the stored property values.
        /// </summary>
        protected bool _bCheckRowHeaders = true;
        
        
        

        public TableAccessibilityHeaders() : base()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "TableAccessibilityHeaders", "Begin");
            Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "TableAccessibilityHeaders", "Finish");
        }

        /// <summary>
        /// Defines the standard profiles
        /// </summary>
        /// <returns></returns>
        public override bool Initialize()
        {
            // Runs once; later calls leave settings and the S508 profile unchanged.
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_14";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Properties.Resources.PASSED_CELLS_HAVE_HEADERS;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_CELLS_HAVE_HEADERS;


                // the S508 standard profile definition
                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Properties.Resources.S508;
                profile.CheckpointName = Properties.Resources.S508_G_AND_H;
                profile.TestName = Properties.Resources.S508_G_AND_H_HEADERS;
                profile.Description = Properties.Resources.S508_G_AND_H_HEADERS_DESC;

                _standardProfiles.Add(Standards.S508, profile);


                // Defaults to checking column headers only, so a missing row header does not fail
                // a cell unless CheckForRowHeaders is turned on.
                CheckForColHeaders = true;
                CheckForRowHeaders = false;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// This property tells the validator whether or not to check the row headers of the table.
        /// This is in case there is a situation where all the columns of the table fail to verify
        /// headers but the rows pass and             
        /// vice versa.
        /// </summary>
        public bool CheckForRowHeaders
        {
            // Reads the stored property, which only matches _bCheckRowHeaders when set through
            // this setter.
            get
            {
                return (bool)GetProperty("CHECK_FOR_ROW_HEADERS");
            }
            set
            {
                // Field and stored property are written together so Validate and GetProperty
                // agree.
                _bCheckRowHeaders = value;
                SetProperty("CHECK_FOR_ROW_HEADERS", value);
            }
        }

        /// <summary>
        /// This property tells the validator whether or not to check the col headers of the table.
        /// This is in case there is a situation where all the columns of the table fail to verify
        /// headers but the rows pass and             
        /// vice versa.
        /// </summary>
        public bool CheckForColHeaders
        {
            get
            {
                return (bool)GetProperty("CHECK_FOR_COL_HEADERS");
            }
            set
            {
                _bCheckColumnHeaders = value;
                SetProperty("CHECK_FOR_COL_HEADERS", value);
            }
        }

        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "GetElementSpecificName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "GetElementSpecificName", "Finish");

            return _supportedElements;
        }

        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "Validate", "Begin");
            ValidationResult result = Validate((ITag)tag, ref resList);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "Validate", "Finish");
            return result;
        }

        /// <summary>
        /// Combines the scopes of the cell's linked headers into flags. A header with scope Both,
        /// or a Column plus a Row header, gives Both and stops early; headers with any other scope
        /// add nothing.
        /// </summary>
        protected CellValidationStatus ValidateCell(List<ITag> validLinkedHeaders)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "ValidateCell", "Begin");
            CellValidationStatus result = CellValidationStatus.None;

            foreach (ITag header in validLinkedHeaders)
            {
                ITableHeaderCellTagExtendedAttributes headerAttribs =
                    (ITableHeaderCellTagExtendedAttributes)((IExtensibleModelElement)header).GetExtendedAttributes();

                string scope = headerAttribs.GetScope();
                if (scope == TableUtilities.Both)
                {
                    result = CellValidationStatus.Both;
                }
                else if (scope == TableUtilities.Column)
                {
                    result |= CellValidationStatus.ColumnHeadersOnly;
                }
                else if (scope == TableUtilities.Row)
                {
                    result |= CellValidationStatus.RowHeadersOnly;
                }

                if (result == CellValidationStatus.Both)
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "ValidateCell", "Finish");
                    return result;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "ValidateCell", "Finish");
            return result;
        }

        /// <summary>
        /// Finds headers for a cell at grid position row,col by looking left along the row for row
        /// headers and up the column for column headers.
        /// </summary>
        protected CellValidationStatus ValidateCell(TableUtilities util, int row, int col)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "ValidateCell", "Begin");
            CellValidationStatus result = CellValidationStatus.None;
            int _currentCol = col;
            int _currentRow = row;
            
            string key = string.Format("{0},{1}", row, col);
            TableCellValidationObject currCell = util.GetCell(key);

            // might have both for a TH
            if (currCell.Cell.GetElementType() == ElementType.TH)
            {
                if (currCell.HasColumnHeaders)
                {
                    result |= CellValidationStatus.ColumnHeadersOnly;
                }
                if (currCell.HasRowHeaders)
                {
                    result |= CellValidationStatus.RowHeadersOnly;
                }
            }

            // if we don't have the row headers then find them
            //otherwise we're good
            if (!currCell.HasRowHeaders)
            {
                // Moves left one column at a time; a missing grid entry is skipped, not treated as
                // the end.
                while ((--_currentCol) >= 0)
                {
                    // have to search backwards iteratively

                    string key2 = string.Format("{0},{1}", row, _currentCol);
                    TableCellValidationObject testCell = util.GetCell(key2);

                    if (testCell != null)
                    {
                        // The span read into colSpan is the row span, so the checks below compare
                        // the row span despite the variable name.
                        int colSpan = ((ITableCellTagExtendedAttributes)((IExtensibleModelElement)testCell.Cell).GetExtendedAttributes()).GetRowSpan();

                        // if we've found row headers for this
                        if (testCell.HasRowHeaders && colSpan == 1)
                        {
                            result |= CellValidationStatus.RowHeadersOnly;
                            break;
                        }
                        else if (testCell.HasRowHeaders && testCell.Cell.GetElementType() == ElementType.TH)
                        {
                            // if theres another TH in the conjunct cell set then it's a 
                            // header
                            result |= CellValidationStatus.RowHeadersOnly;
                            break;
                        }
                        // if the cell is spanning multiple columns and is maybe
                        // overlapping the current one 
                        else if (colSpan > 1)
                        {
                            // A spanning cell may overlap the current one, so the search keeps
                            // going past it.
                            continue;
                        }
                        else if (testCell.Cell.GetElementType() != ElementType.TH &&
                            colSpan <= 1)
                        {
                            // done looking
                            break;
                        }
                    }
                }
            }

            if (!currCell.HasColumnHeaders)
            {
                // if we don't have the column headers then find them
                // otherwise we're good
                while ((--_currentRow) >= 0)
                {
                    // have to search backwards iteratively

                    string key2 = string.Format("{0},{1}", _currentRow, col);
                    TableCellValidationObject testCell = util.GetCell(key2);

                    if (testCell != null)
                    {
                        int rowSpan = ((ITableCellTagExtendedAttributes)((IExtensibleModelElement)testCell.Cell).GetExtendedAttributes()).GetColumnSpan();
                        // if we've found column headers for this
                        if (testCell.HasColumnHeaders && rowSpan == 1)
                        {
                            result |= CellValidationStatus.ColumnHeadersOnly;
                            break;
                        }
                        else if (testCell.HasColumnHeaders && testCell.Cell.GetElementType() == ElementType.TH)
                        {
                            // if theres another TH in the conjunct cell set then it's a 
                            // header
                            result |= CellValidationStatus.ColumnHeadersOnly;
                            break;
                        }
                        else if (rowSpan > 1)
                        {
                            continue;
                        }
                        else if (testCell.Cell.GetElementType() != ElementType.TH &&
                            rowSpan <= 1)
                        {
                            // done looking
                            break;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "ValidateCell", "Finish");
            return result;
        }

        /// <summary>
        /// Checks one table: fails at once without any TH, otherwise checks every data cell for
        /// headers, either through its Headers array or through the grid.
        /// </summary>
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "Validate", "Begin");
            ValidationResult ret = ValidationResult.PASSED;
            // verify that tag has at least 1 table header elements
            List<IModelElement> ths = ValidationUtilities.GetElementsOfType(tag,
                ElementType.TH, true);

            // A table with no header cells gets one failure and skips per-cell checks, so it does
            // not also report every cell.
            if (ths.Count == 0)
            {
                ValidationResultObject resultObject = ValidationUtilities.CreateFailedEntry(sID,
                    Properties.Resources.FAILED_TABLES_NO_HEADER_CELLS, tag);
                resultObject.FixObjectId = FixObjectIds.TABLE_NO_HEADERS;
                resList.Add(resultObject);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "Validate", "Finish");
                return ValidationResult.FAILED;
            }

            // get all of the cells of this table, this may include nested tables and nested cells
            TableUtilities util = new TableUtilities(tag);

            int rowCount = util.GetNumRows();
            int colCount = util.GetNumCols();

            TableUtilitiesHelper tvinstance = new TableUtilitiesHelper();

            // Each cell will be handled at this block
            for (int i = 0; i < rowCount; i++)
            {
                for (int j = 0; j < colCount; j++)
                {
                    string ind = string.Format("{0},{1}", i, j);
                    TableCellValidationObject cell = util.GetCell(ind);
                    
                    if (cell != null)
                    {
                        List<ITag> linkedHeaders = new List<ITag>();
                        List<string> invalidHeaderRefsIDs = new List<string>();

                        // this block will handle initializing the ValidationStatus at the end of 
                        // of this external if statement, there are different cases.
                        // cell has NO structural element child
                        if (!ValidationUtilities.TagContainsBasicElements(cell.Cell, true))
                        {
                            if (cell.HasHeadersArray)
                            {
                                //validate linked headers and initialize table cell validation status
                                if (tvinstance.isValidLinkedHeaders(cell.Cell, tag, ref linkedHeaders, ref invalidHeaderRefsIDs))
                                {
                                    cell.ValidationStatus = ValidateCell(linkedHeaders);
                                }
                            }
                            else if (!cell.HasColumnHeaders || !cell.HasRowHeaders)
                            {
                                // pass the utility, then the row and column index of this so we can do some traversing if we have to
                                // at the end of this function we see if you found row headers, if you didn't then we need to set this cell's validation
                                // status to false
                                cell.ValidationStatus = ValidateCell(util, i, j);
                            }
                        }
                        // cell is not a TH and contains basic elements or inserts reference to headers array, etc
                        else if (cell.Cell.GetElementType() != ElementType.TH)
                        {   
                            if (cell.HasHeadersArray)
                            {
                                //validate linked headers and initialize table cell validation status
                                if (!tvinstance.isValidLinkedHeaders(cell.Cell, tag, ref linkedHeaders, ref invalidHeaderRefsIDs))
                                {
                                    // compile a validation result object for each of them.
                                    // at this point they've been statusized to not match anything in the document (invalid). 
                                    foreach (string failedRef in invalidHeaderRefsIDs)
                                    {
                                        ValidationResultObject failedRefResult = ValidationUtilities.CreateFailedEntry(sID,
                                            string.Format(Properties.Resources.FAILED_TABLES_INVALID_LINKED_HEADERS, failedRef), cell.Cell);
                                        failedRefResult.AdditionalInfo = failedRef;
                                        failedRefResult.FixObjectId = FixObjectIds.INVALID_LINKED_HEADER;
                                        resList.Add(failedRefResult);                                        
                                        ret = ValidationResult.FAILED;
                                    }
                                    continue;
                                }
                                else
                                {
                                    cell.ValidationStatus = ValidateCell(linkedHeaders);
                                }
                            }
                            else if(!cell.HasColumnHeaders ||
                                !cell.HasRowHeaders)
                                // NOT a well-formed ta but need to use logical structure                                    
                            {		
                                // pass the utility, then the row and column index of this so we can do some traversing if we have to
                                // at the end of this function we see if you found row headers, if you didn't then we need to set this cell's validation
                                // status to false
                                cell.ValidationStatus = ValidateCell(util, i, j);
                            }
                            
                            ValidationResultObject resultObject;
                            // if asking to test for column headers but cell doesnt' have them, add a result
                            // NOTE: we're using logical structure relationships in all instances
                            if(_bCheckColumnHeaders && !cell.HasColumnHeaders &&
                                !util.LogicalCellHasColumnHeaders(cell.Cell))
                            {
                                resultObject = ValidationUtilities.CreateFailedEntry(sID,
                                    string.Format(Properties.Resources.FAILED_TABLE_CELL_NO_COLUMN_HEADER, i + 1, j + 1), cell.Cell);
                                resultObject.FixObjectId =  FixObjectIds.TD_NO_COL_HEADERS;
                                resList.Add(resultObject);
                                ret = ValidationResult.FAILED;
                            }

                            // if asking to test for row headers but cell doesnt' have them, add a result
                            // NOTE: we're using logical structure relationships in all instances
                            if(_bCheckRowHeaders &&
                                !cell.HasRowHeaders &&
                                !util.LogicalCellHasRowHeaders(cell.Cell))
                            {
                                resultObject = ValidationUtilities.CreateFailedEntry(sID,
                                    string.Format(Properties.Resources.FAILED_TABLE_CELL_NO_ROW_HEADER, i + 1, j + 1), cell.Cell);
                                resultObject.FixObjectId = FixObjectIds.TD_NO_ROW_HEADERS;
                                resList.Add(resultObject);
                                ret = ValidationResult.FAILED;
                            }
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "Validate", "Finish");
            return ret;
        }

        /// <summary>
        /// Applies the validation checks to the file
        /// </summary>
        /// <param name="model">The file to validate</param>
        /// <param name="resList">The place to put the results</param>
        /// <returns>The result of the file validation</returns>
        override public ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "Validate", "Begin");

            ValidationResult ret = ValidationResult.PASSED;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // By gathering the methods
            List<IModelElement> elementList = getMethod(model);

            if (elementList == null || elementList.Count == 0)
            {
                ValidationResultObject resultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObject);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            // Each table's results go into its own list and are appended in table order, keeping
            // each table's entries together.
            List<List<ValidationResultObject>> threadLists = new List<List<ValidationResultObject>>();
            foreach (IModelElement tag in elementList)
            {
                List<ValidationResultObject> locList = new List<ValidationResultObject>();
                ValidationResult res = Validate(tag, ref locList);

                if (res == ValidationResult.FAILED)
                {
                    ret = ValidationResult.FAILED;
                }
                else if (res == ValidationResult.USER_VERIFICATION && ret != ValidationResult.FAILED)
                {
                    ret = ValidationResult.USER_VERIFICATION;
                }
                else if (res == ValidationResult.WARNING && ret != ValidationResult.FAILED)
                {
                    ret = ValidationResult.WARNING;
                }

                // The loop runs on one thread, so the lock does not change the outcome here.
                lock (threadLists)
                {
                    threadLists.Add(locList);
                }
            }

            foreach (List<ValidationResultObject> tlist in threadLists)
            {
                resList.AddRange(tlist);
            }

            // The pass entry is added only when no table reported a problem.
            if (ret == ValidationResult.PASSED)
            {
                // return a pass result object
                ValidationResultObject resultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObject);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "TableAccessibilityHeaders", "Validate", "Finish");
            return ret;
        }
    }
}
