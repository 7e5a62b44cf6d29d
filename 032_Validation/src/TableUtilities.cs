using CyviDor.Model;
using LoggerLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Validation
{
    // Helper Class to attempt to support all type of tables
    public class TableUtilities
    {
        /// <summary>
        /// Root table tag; rows are gathered from it, including rows nested inside THead, TBody,
        /// TFoot or Table children.
        /// </summary>
        private ITag _table;
        /// <summary>
        /// Largest row index reached plus one, counting row spans, so it can exceed the number of
        /// TR elements.
        /// </summary>
        private int _numRows;
        /// <summary>
        /// Largest column slot reached plus one across all rows, counting column spans and slots
        /// skipped past spans from rows above.
        /// </summary>
        private int _numCols;

        /// <summary>
        /// True only when every TR maps to exactly one grid row and all rows fill the same number
        /// of slots; set by DisassembleTable.
        /// </summary>
        public bool IsRegular { get; protected set; }

        /// <summary>
        /// HashTable of Table for users of this class to use.
        /// All spanned cells are accounted for with multiple entrants for the same cell.
        /// </summary>
        private Hashtable _tableAsHash = new Hashtable();
        /// <summary>
        /// Maps each cell tag to every "Row,Column" key it occupies; a cell spanning 2x2 has four
        /// keys.
        /// </summary>
        private Hashtable _cellToIds = new Hashtable();

        /// <summary>
        /// Direction labels for callers; this class never reads them.
        /// </summary>
        public static string Column = "Column";
        public static string Row = "Row";
        public static string Both = "Both";

        /// <summary>
        /// The grid is built once here; later changes to the tag tree are not reflected.
        /// </summary>
        public TableUtilities(ITag table)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "TableUtilities", "Begin");

            _table = table;

            DisassembleTable();
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "TableUtilities", "Finish");
        }

        /// <summary>
        /// Get a TableCellValidationObject at a given index
        /// </summary>
        /// <param name="index">the index string for the cell in the form: "Row,Column"</param>
        /// <returns>TableCellValidationObject containing the cell and information about headers</returns>
        public TableCellValidationObject GetCell(string index)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetCell", "Begin");
            // Returns null when the key is not filled, for example past the end of a short row.
            var val = (TableCellValidationObject)_tableAsHash[index];
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetCell", "Finish");
            return val;
        }

        /// <summary>
        /// Helper class that adds the key value pairs to the cell to key collection map. 
        /// </summary>
        /// <param name="cell"></param>
        /// <param name="key"></param>
        protected void AddToCellToIdsMap(ITag cell, string key)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "AddToCellToIdsMap", "Begin");
            // The first key for a cell creates its list; later keys for the same cell append to
            // it, so span order is kept.
            if (!_cellToIds.ContainsKey(cell))
            {
                _cellToIds[cell] = new List<string>();
            }

            (_cellToIds[cell] as List<string>).Add(key);
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "AddToCellToIdsMap", "Finish");
        }

        /// <summary>
        /// Will check all instances of the cell to see if any of the instances contains headers.
        /// </summary>
        /// <param name="cell">The cell to check</param>
        /// <returns>True if the cell logically contains column headers.</returns>
        public bool LogicalCellHasColumnHeaders(ITag cell)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "LogicalCellHasColumnHeaders", "Begin");
            // The cell must have been placed by DisassembleTable; an unknown cell gives a null
            // list and the foreach throws.
            foreach (string key in _cellToIds[cell] as List<string>)
            {
                if (GetCell(key).HasColumnHeaders)
                {
                    ActionLogger.GetInstance.Log("Validation", "TableUtilities", "LogicalCellHasColumnHeaders", "Finish");
                    return true;
                }
            }
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "LogicalCellHasColumnHeaders", "Finish");
            return false;
        }

        /// <summary>
        /// Will check all instances of the cell to see if any of the instances contains headers.
        /// </summary>
        /// <param name="cell">The cell to check</param>
        /// <returns>True if the cell logically contains row headers</returns>
        public bool LogicalCellHasRowHeaders(ITag cell)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "LogicalCellHasRowHeaders", "Begin");
            // Same precondition as LogicalCellHasColumnHeaders: the cell must be in this table's
            // grid.
            foreach (string key in _cellToIds[cell] as List<string>)
            {
                if (GetCell(key).HasRowHeaders)
                {
                    ActionLogger.GetInstance.Log("Validation", "TableUtilities", "LogicalCellHasRowHeaders", "Finish");
                    return true;
                }
            }
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "LogicalCellHasRowHeaders", "Finish");
            return false;
        }

        /// <summary>
        /// Number of rows in the table
        /// </summary>
        public int GetNumRows()
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetNumRows", "Begin");
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetNumRows", "Finish");
            return _numRows;
        }

        /// <summary>
        /// Number of columns in the table
        /// </summary>
        public int GetNumCols()
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetNumCols", "Begin");
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetNumCols", "Finish");
            return _numCols;
        }

        /// <summary>
        /// Get all rows in the table.
        /// </summary>
        public List<ITag> GetRows()
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetRows", "Begin");
            var val = GetRows(_table);
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetRows", "Finish");
            return val;
        }

        /// <summary>
        /// Handles going through TBody[], THead, and TFoot elements to get all rows.
        /// </summary>
        /// <param name="elem">THead || TFoot || TBody[] || Table</param>
        /// <returns>A collection of TRs in the element</returns>
        protected List<ITag> GetRows(ITag elem)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetRows", "Begin");
            var output = new List<ITag>();

            // Only TR children are kept; section and nested table elements are searched
            // recursively in document order, and other children are ignored.
            foreach (IModelElement child in elem)
            {
                if (child is ITag)
                {
                    ITag childTag = child as ITag;
                    // Custom tag names are resolved through the model's role map, so a renamed tag
                    // that maps to TR still counts as a row.
                    var standardType = ModelUtil.GetElementType(child.GetModel().GetStandardTagForTagName(childTag.GetTagTypeName(), false));

                    if (standardType == ElementType.TR)
                    {
                        output.Add(childTag);
                    }
                    else if (standardType == ElementType.THead || standardType == ElementType.TFoot || standardType == ElementType.TBody || standardType == ElementType.Table)
                    {
                        output.AddRange(GetRows(childTag));
                    }
                }
            }

            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetRows", "Finish");

            return output;
        }

        /// <summary>
        /// Get cells from a given row
        /// </summary>
        public List<ITag> GetCells(ITag row)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetCells", "Begin");
            var output = new List<ITag>();

            // Only TD and TH children count as cells; all other children of the row are skipped.
            foreach (IModelElement child in row)
            {
                if(child is ITag)
                {
                    ITag childTag = child as ITag;
                    var standardType = ModelUtil.GetElementType(child.GetModel().GetStandardTagForTagName(childTag.GetTagTypeName(), false));
                    if (standardType == ElementType.TD || standardType == ElementType.TH)
                    {
                        output.Add(childTag);
                    }
                }
            }

            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetCells", "Finish");

            return output;
        }

        /// <summary>
        /// Counts every filled slot whose key starts with "row,", including slots covered by row
        /// spans from rows above. The trailing comma stops row 1 from also matching keys of row 11.
        /// </summary>
        protected int getNumberOfColumnsInRow(int row)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "getNumberOfColumnsInRow", "Begin");
            string startWith = row + ",";
            int output = _tableAsHash.Keys.Cast<string>()
                                .Where(key => key.StartsWith(startWith))
                                .Select(key => int.Parse(key.Substring(key.LastIndexOf(",", StringComparison.InvariantCulture) + 1))).ToList().Count;
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "getNumberOfColumnsInRow", "Finish");
            return output;
        }

        /// <summary>
        /// Lays each cell onto a grid of "Row,Column" keys, skipping slots already filled by an
        /// earlier row span. For example, if row 0 has A with rowspan 2 and colspan 2, A fills 0,0
        /// 0,1 1,0 1,1; the first cell of row 1 then starts at column 2.
        /// </summary>
        protected void DisassembleTable()
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "DisassembleTable", "Begin");
            //make sure table is empty
            _tableAsHash.Clear();

            var rows = GetRows();
            IsRegular = true;

            //If the rows is not null or empty (we dont want them to be/it isnt possible to validate since we already null check in validators). 
            if (rows != null && rows.Count > 0)
            {
                // Reset to the cell's own row for every cell, then increased once for each row it
                // spans.
                int r = 0;
                // Filled-slot count per TR, compared below to decide IsRegular.
                var numColsArray = new int[rows.Count];
                for (int i = 0; i < rows.Count; i++)
                {
                    ITag row = rows.ElementAt(i);
                    int c = 0;

                    foreach (ITag cell in GetCells(row))
                    {
                        r = i; // Is the same throughout
                        string key = string.Format("{0},{1}", r, c);
                        var tableCellTagEAs = cell.GetExtendedAttributes() as ITableCellTagExtendedAttributes;
                        // Spans are used directly as loop counts; a span of zero places no key for
                        // the cell.
                        int colSpan = tableCellTagEAs.GetColumnSpan();
                        int rowSpan = tableCellTagEAs.GetRowSpan();

                        // Each spanned row restarts at the cell's first column. After the last
                        // spanned row, c points just past the cell, so the next cell in the TR
                        // starts there.
                        while (_tableAsHash[string.Format("{0},{1}", r, c)] != null)
                        {
                            c++;
                        }
                        int tempC = c;

                        for (int j = 0; j < rowSpan; j++) // for each row covered by table
                        {
                            c = tempC;
                            for (int k = 0; k < colSpan; k++) // for each column covered by the cell
                            {
                                key = string.Format("{0},{1}", r, c);

                                // Skip slots already taken by a cell spanning down from an earlier
                                // row.
                                while (_tableAsHash[key] != null)
                                {
                                    key = string.Format("{0},{1}", r, ++c);
                                }

                                // hash cell object
                                _tableAsHash[key] = new TableCellValidationObject(cell);

                                // map from cell to idx.
                                AddToCellToIdsMap(cell, key);

                                // Advance past this slot; _numCols records the widest extent seen.
                                c++;

                                if (_numCols < c) 
                                { _numCols = c; }
                            }

                            r++;
                            if (_numRows < r) 
                            { _numRows = r; }
                        }
                    }
                    // Computed after the whole TR is placed, so it includes slots from row spans
                    // reaching into this row.
                    numColsArray[i] = getNumberOfColumnsInRow(i);
                }

                // Safe to index: this block runs only when at least one row exists.
                int firstNumCols = numColsArray[0];

                // A row span reaching past the last TR makes _numRows larger than the row count.
                if(rows.Count != _numRows)
                {
                    IsRegular = false;
                }
                else
                {
                    for (int i = 1; i < rows.Count; i++)
                    {
                        if (numColsArray[i] != firstNumCols)
                        {
                            IsRegular = false;
                            break;
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "DisassembleTable", "Finish");
        }

        /// <summary>
        /// Gets a table index for a given cell, to convert logical table to hashtable
        /// </summary>
        /// <param name="cell">The cell to get a table index for</param>
        /// <returns></returns>
        public int[] GetIndexForCell(ITag cell)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetIndexForCell", "Begin");
            // Returns null for a cell not in this table's grid.
            if (_cellToIds.ContainsKey(cell))
            {
                //lowest logical seekable is the lowest value we can reference the cell by without having to rely on spans (up-left)
                var indexes = _cellToIds[cell] as List<string>;

                int localLowestLogicalSeekableX = int.MaxValue;
                int localLowestLogicalSeekableY = int.MaxValue;
                foreach (string key in indexes)
                {
                    // Keys are "Row,Column", so the first part is the row and the second the
                    // column.
                    var rowColSplit = key.Split(ModelUtil.CommaSeparator, StringSplitOptions.RemoveEmptyEntries);

                    var colNum = int.Parse(rowColSplit[0]);
                    var rowNum = int.Parse(rowColSplit[1]);

                    if (rowNum < localLowestLogicalSeekableX)
                    {
                        localLowestLogicalSeekableX = rowNum;
                    }
                    if (colNum < localLowestLogicalSeekableY)
                    {
                        localLowestLogicalSeekableY = colNum;
                    }
                }

                ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetIndexForCell", "Finish");
                // Returns {lowest row, lowest column}: the cell's top-left slot. A cell on keys
                // "2,3" and "3,3" gives {2,3}.
                return (new int[] { localLowestLogicalSeekableY, localLowestLogicalSeekableX });
            }
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetIndexForCell", "Finish");
            return null;
        }

        /// <summary>
        /// Classifies header layout. Irregular tables and tables with no TH return early; otherwise
        /// each TH's span is marked on a grid, and full header rows and columns decide the type.
        /// </summary>
        public TableType GetTableType()
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetTableType", "Begin");
            var tableHeaderCells = ValidationUtilities.GetElementsOfType(_table, ElementType.TH);

            if (!IsRegular)
            {
                ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetTableType", "Finish");
                return TableType.IrregularTable;
            }

            if (!tableHeaderCells.Any())
            {
                ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetTableType", "Finish");
                return TableType.NoHeaders;
            }

            //set default values
            int numRows = GetNumRows();
            int numCols = GetNumCols();

            // True marks a slot covered by a TH; sized from the spanned grid, so indices come from
            // GetIndexForCell.
            bool[,] tableArray = new bool[numRows, numCols];
            
            bool headersInInterior = false;
            bool headersInFirstRowNotFirstCell = false;
            bool headersInFirstColNotFirstRow = false;
           

            foreach (IModelElement modelElem in tableHeaderCells)
            {
                var te = (modelElem as ITag).GetExtendedAttributes() as ITableHeaderCellTagExtendedAttributes;
                int[] idx = GetIndexForCell(modelElem as ITag);
                if (idx != null)
                {
                    //Should be covered: ITableHeaderCellTagExtendedAttributes :> ITableCellTagExtendedAttributes
                    for (int i = 0; i < te.GetColumnSpan(); i++)
                    {
                        tableArray[idx[0], idx[1] + i] = true;
                        if (idx[0] != 0 && idx[1] + i != 0)
                        {
                            headersInInterior = true;
                        }
                        else if (idx[0] != 0)
                        {
                            headersInFirstColNotFirstRow = true;
                        }
                        else if (idx[1] + i != 0)
                        {
                            headersInFirstRowNotFirstCell = true;
                        }
                    }
                    // Marks the left column down the row span with the same position flags;
                    // interior slots of a multi-row, multi-column header are left unmarked.
                    for (int i = 0; i < te.GetRowSpan(); i++)
                    {
                        tableArray[idx[0]+ i, idx[1]] = true;
                        if (idx[0] + i != 0 && idx[1] != 0)
                        {
                            headersInInterior = true;
                        }
                        else if (idx[0] + i != 0)
                        {
                            headersInFirstColNotFirstRow = true;
                        }
                        else if (idx[1] != 0)
                        {
                            headersInFirstRowNotFirstCell = true;
                        }
                    }
                }
            }


            var fullRows = GetRowsContainingFullHeaders(tableArray);
            var fullCols = GetColsContainingFullHeaders(tableArray);

            // Exactly one full header row (row 0) and one full header column (column 0) is the
            // mixed layout, unless a header lies in the interior.
            if (fullRows.Count == 1 && fullRows.Contains(0) && fullCols.Count == 1 && fullCols.Contains(0))
            {
                //Mixed
                if (headersInInterior)
                {
                    ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetTableType", "Finish");
                    return TableType.MissingColumnOrRowHeaders;
                }
                ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetTableType", "Finish");
                return TableType.SingleColumnHeaderSingleRowHeader;
            }

            //ColumnHeaders or RowHeaders
            if (fullRows.Count > 1 || fullCols.Count > 1)
            {
                ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetTableType", "Finish");
                return TableType.MoreThanOneColumnOrRowHeader;
            }
            
            //Column Header
            if (fullRows.Count == 1 && fullRows.Contains(0) && !fullCols.Any())
            {
                
                if (headersInFirstColNotFirstRow)
                {
                    ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetTableType", "Finish");
                    return TableType.MissingColumnOrRowHeaders;
                }
                else
                {
                    ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetTableType", "Finish");
                    return TableType.SingleColumnHeaderOnly;
                }
            }
            
            //Row Header
            if (fullCols.Count == 1 && fullCols.Contains(0) && !fullRows.Any())
            {
                if (headersInFirstRowNotFirstCell)
                {
                    ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetTableType", "Finish");
                    return TableType.MissingColumnOrRowHeaders;
                }
                else
                {
                    ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetTableType", "Finish");
                    return TableType.SingleRowHeaderOnly;
                }
            }

            //MissingColumnOrRowHeaders
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetTableType", "Finish");
            return TableType.MissingColumnOrRowHeaders;
        }

        /// <summary>
        /// Looks at a given row in an array to see if there are no headers
        /// </summary>
        /// <param name="rowIndex">index of the row</param>
        /// <param name="array">an array of booleans of the table.  True means its possible for the cells there to be occupied by a header</param>
        private RowColumnType GetRowType(int rowIndex, bool[,] array)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetRowType", "Begin");
            bool trueFound = false;
            bool falseFound = false;

            // Loops to the table-wide column count, so a short row has unmarked trailing slots and
            // cannot be AllHeaders.
            for (int i = 0; i < GetNumCols(); i++)
            {
                if (array[rowIndex, i] == true)
                {
                    trueFound = true;
                }
                else
                {
                    falseFound = true;
                }
            }

            // Mixed results are SomeHeaders; a row with no marked slot is NoHeaders.
            if (trueFound && falseFound)
            {
                ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetRowType", "Finish");
                return RowColumnType.SomeHeaders;
            }
            if (trueFound)
            {
                ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetRowType", "Finish");
                return RowColumnType.AllHeaders;
            }
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetRowType", "Finish");
            return RowColumnType.NoHeaders;
        }

        /// <summary>
        /// Looks at a given col in an array to see if there are no headers
        /// </summary>
        /// <param name="colIndex">index of the col</param>
        /// <param name="array">an array of booleans of the table.  True means its possible for the cells there to be occupied by a header</param>
        /// <param name="skipFirstCell">true if we want to skip the first cell (check will then always be true)</param>
        private RowColumnType GetColType(int colIndex, bool[,] array, bool skipFirstCell)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetColType", "Begin");
            bool trueFound = false;
            bool falseFound = false;

            // With skipFirstCell, row 0 is not tested; every caller shown passes false.
            for (int i = skipFirstCell ? 1 : 0; i < GetNumRows(); i++)
            {
                if (array[i, colIndex] == true)
                {
                    trueFound = true;
                }
                else
                {
                    falseFound = true;
                }
            }
            if (trueFound && falseFound)
            {
                ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetColType", "Finish");
                return RowColumnType.SomeHeaders;
            }
            if (trueFound)
            {
                ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetColType", "Finish");
                return RowColumnType.AllHeaders;
            }
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetColType", "Finish");
            return RowColumnType.NoHeaders;
        }

        /// <summary>
        /// Gets a list of row indexes where the entire row is headers.
        /// </summary>
        /// <param name="array">an array of booleans of the table.  True means its possible for the cells there to be occupied by a header</param>
        /// <returns>indices of rows that contain all headers</returns>
        private List<int> GetRowsContainingFullHeaders(bool[,] array)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetRowsContainingFullHeaders", "Begin");
            //trueRowsIndices
            var outputList = new List<int>();
            for (int i = 0; i < GetNumRows(); i++)
            {
                if (GetRowType(i, array) == RowColumnType.AllHeaders)
                {
                    outputList.Add(i);
                }
            }
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetRowsContainingFullHeaders", "Finish");
            return outputList;
        }

        /// <summary>
        /// Gets a list of col indexes where the entire col is headers.
        /// </summary>
        /// <param name="array">an array of booleans of the table.  True means its possible for the cells there to be occupied by a header</param>
        /// <returns>indices of cols that contain all headers</returns>
        private List<int> GetColsContainingFullHeaders(bool[,] array)
        {
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetColsContainingFullHeaders", "Begin");
            var outputList = new List<int>();
            // Each column is tested from row 0, so column 0 counts only if its top slot is also a
            // header.
            for (int i = 0; i < GetNumCols(); i++)
            {
                if (GetColType(i, array, false) == RowColumnType.AllHeaders)
                {
                    outputList.Add(i);
                }
            }
            ActionLogger.GetInstance.Log("Validation", "TableUtilities", "GetColsContainingFullHeaders", "Finish");
            return outputList;
        }

    }
}
