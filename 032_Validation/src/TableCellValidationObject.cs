/*
 * Wraps a table cell tag with flags that tell whether it acts as a column header, a row header or
 * both, and whether it lists linked headers. The constructor derives these flags once. Only TH
 * cells get header flags, taken from their scope attribute, while any cell gets HasHeadersArray
 * when its linked-header list is non-empty. The header flags are bits of one CellValidationStatus
 * value, so HasColumnHeaders, HasRowHeaders and ValidationStatus read and write the same state.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation
{
    /// <summary>
    /// Unifies possible table cell tag types into one class. Allows checking header status of table cell (column or row).
    /// </summary>
    public class TableCellValidationObject
    {
        private ITag _cell;
        /// <summary>
        /// Bit set shared by the two header properties and ValidationStatus; assigning
        /// ValidationStatus replaces all the bits at once.
        /// </summary>
        protected CellValidationStatus _validationStatus;

        public bool HasColumnHeaders 
        { 
            get 
            {
                // True only when every bit of ColumnHeadersOnly is set in the status.
                return (_validationStatus & CellValidationStatus.ColumnHeadersOnly) == CellValidationStatus.ColumnHeadersOnly;
            }
            set
            {
                // Setting false does nothing, so a flag once set is cleared only by assigning
                // ValidationStatus.
                if (value == true)
                { 
                    _validationStatus = _validationStatus | CellValidationStatus.ColumnHeadersOnly; 
                }
            }
        }

        public bool HasRowHeaders
        {
            get
            {
                return (_validationStatus & CellValidationStatus.RowHeadersOnly) == CellValidationStatus.RowHeadersOnly;
            }
            set
            {
                if (value == true)
                { 
                    _validationStatus = _validationStatus | CellValidationStatus.RowHeadersOnly;
                }
            }
        }

        public CellValidationStatus ValidationStatus { get { return _validationStatus; } set { _validationStatus = value; } }
        public bool HasHeadersArray { get; set; }
        public ITag Cell { get { return _cell; } }



        /// <summary>
        /// Constructor. Sets cell to supplied value. Checks cell type and extended attributes in order to determine if
        /// cell represents column header, row header, or both.
        /// </summary>
        /// <param name="cell">ITag being collected</param>
        public TableCellValidationObject(ITag cell)
        {
            ActionLogger.GetInstance.Log("Validation", "TableCellValidationObject", "TableCellValidationObject", "Begin");
            _cell = cell;
            HasColumnHeaders = false;
            HasRowHeaders = false;
            HasHeadersArray = false;

            // The cast throws InvalidCastException if the tag's extended attributes are not table
            // cell attributes.
            ITableCellTagExtendedAttributes cellAttrs = (ITableCellTagExtendedAttributes)_cell.GetExtendedAttributes();

            if (_cell.GetElementType() == ElementType.TH)
            {
                string scopeAttr = ((ITableHeaderCellTagExtendedAttributes)cellAttrs).GetScope();
                // A scope of Both passes both of these tests and sets both flags.
                if (scopeAttr == TableUtilities.Column || scopeAttr == TableUtilities.Both) 
                { 
                    HasColumnHeaders = true;
                }
                if (scopeAttr == TableUtilities.Row || scopeAttr == TableUtilities.Both) 
                { 
                    HasRowHeaders = true; 
                }
            }

            List<String> linkedHeaders = cellAttrs.GetLinkedHeaders();
            // A null or empty list leaves HasHeadersArray false.
            if ((linkedHeaders != null) && (linkedHeaders.Any())) 
            { 
                HasHeadersArray = true; 
            }
            ActionLogger.GetInstance.Log("Validation", "TableCellValidationObject", "TableCellValidationObject", "Finish");
        }
    }


}
