/*
 * Passes two header counts to SetDataTableHeaders for the table that encloses the first flagged
 * element: the number of column header rows and the number of row header columns. The constructor
 * builds two non-negative integer inputs, each defaulting to 1, and passes those defaults to the
 * base SetFixParameters overload. Fix then calls the parameterless SetFixParameters to parse the
 * current values, walks up to the Table tag and calls the service. When nothing is flagged or no
 * Table lies above the element, Fix returns false.
 */
using CyviDor.Model;
using System.Linq;
using Validation;

namespace Remediation
{
    class TableHeadersColumnsAndRowsFixObject : FixObjImpl
    {
        /// <summary>
        /// Both counts stay 0 until SetFixParameters() finds their keys, and they are read again on
        /// each Fix call.
        /// </summary>
        private int _nColHeaderRows;
        private int _nRowHeaderCols;

        public TableHeadersColumnsAndRowsFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "TableHeadersColumnsAndRowsFixObject", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;
            InitializeFixObjectGUI();

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "TableHeadersColumnsAndRowsFixObject", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement fObj1 = new FixObjectGUIElement();
            fObj1.Label = Properties.Resources.NUM_COLUMN_HEADER_ROWS;
            fObj1.GUIType = GUIElementType.GUI_ELEMENT_NON_NEGATIVE_INTEGER;
            // GUI_ELEMENT_NON_NEGATIVE_INTEGER marks the input kind; this class itself does not
            // check the sign of the parsed values.
            fObj1.DefaultValue = 1;
            _fixObjectGuiElements.Add(fObj1);

            FixObjectGUIElement fObj2 = new FixObjectGUIElement();
            fObj2.Label = Properties.Resources.NUM_ROW_HEADER_COLUMNS;
            fObj2.GUIType = GUIElementType.GUI_ELEMENT_NON_NEGATIVE_INTEGER;
            fObj2.DefaultValue = 1;
            _fixObjectGuiElements.Add(fObj2);

            // These keys match the ones SetFixParameters() looks up in _fixParameters.
            SetFixParameters(Properties.Resources.NUM_COLUMN_HEADER_ROWS, 1);
            SetFixParameters(Properties.Resources.NUM_ROW_HEADER_COLUMNS, 1);

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "InitializeFixObjectGUI", "Finish");
        }

        protected void SetFixParameters()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "SetFixParameters", "Begin");

            if (_fixParameters.ContainsKey(Properties.Resources.NUM_COLUMN_HEADER_ROWS))
            {
                // The stored value is parsed from its text form, so "2" gives 2. Text that is not
                // an integer throws a FormatException, and a value beyond int range throws an
                // OverflowException. A missing key keeps the previous count.
                _nColHeaderRows = int.Parse(_fixParameters[Properties.Resources.NUM_COLUMN_HEADER_ROWS].ToString());
            }

            if (_fixParameters.ContainsKey(Properties.Resources.NUM_ROW_HEADER_COLUMNS))
            {
                _nRowHeaderCols = int.Parse(_fixParameters[Properties.Resources.NUM_ROW_HEADER_COLUMNS].ToString());
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "SetFixParameters", "Finish");
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.PROVIDE_COLUMN_AND_ROW_HEADERS;
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "GetDescription", "Finish");
            return ret;
        }
        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "HasDefaultValue", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "HasDefaultValue", "Finish");
            // True because both inputs carry a default of 1.
            return true;
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "Fix", "Begin");
            // The parameters are read at fix time, so values entered after construction are the
            // ones used.
            SetFixParameters();

            var modelElements = ValidationResu.GetElementsWithIssues();
            if (modelElements != null)
            {
                var element = modelElements.FirstOrDefault();
                if (element != null)
                {
                    // get TABLE tag
                    var tableElement = element as ITag;
                    // The walk climbs through parents until it reaches a Table or a Tags element;
                    // for a cell two levels below a table it climbs twice and stops at the Table.
                    while (tableElement.GetElementType() != ElementType.Table &&
                        tableElement.GetElementType() != ElementType.Tags)
                        tableElement = tableElement.GetParent() as ITag;

                    // Reaching Tags means there is no enclosing table, so nothing is changed and
                    // control falls through to return false.
                    if (tableElement != null && tableElement.GetElementType() != ElementType.Tags)
                    {
                        // If the user enters "2" for column header rows and keeps the other
                        // default, this call receives the table, 2 and 1.
                        bool ret = RemediationServices.SetDataTableHeaders(tableElement, _nColHeaderRows, _nRowHeaderCols);
                        LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "Fix", "Finish");
                        return ret;
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsAndRowsFixObject", "Fix", "Finish");
            return false;
        }
    }
}
