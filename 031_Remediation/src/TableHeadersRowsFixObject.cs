/*
 * Marks the leading columns of a table as row headers. The constructor adds a non-negative integer
 * field for the number of header columns, using 1 as both its shown default and its seeded fix
 * parameter. Fix reads the count back, climbs from the first element with issues to its enclosing
 * table, and asks the service for zero column-header rows and that many header columns. It returns
 * false when no element is found or the climb ends at the document.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation;

namespace Remediation
{
    class TableHeadersRowsFixObject : FixObjImpl
    {
        /// <summary>
        /// Header-column count used by Fix; stays 0 if the parameter key is never present.
        /// </summary>
        int _nRowHeaderCols;

        public TableHeadersRowsFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "TableHeadersRowsFixObject", "Begin");

            this.RemediationServices = remediationServices;

            this.ValidationResu = vObj;

            InitializeFixObjectGUI();

            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "TableHeadersRowsFixObject", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement element = new FixObjectGUIElement() { Label = Remediation.Properties.Resources.NUM_ROW_HEADER_COLUMNS, GUIType = GUIElementType.GUI_ELEMENT_NON_NEGATIVE_INTEGER, DefaultValue = 1 };
            _fixObjectGuiElements.Add(element);

            // Seeds the count under the NUM_ROW_HEADER_COLUMNS key that the parameterless
            // SetFixParameters() reads back.
            SetFixParameters(Remediation.Properties.Resources.NUM_ROW_HEADER_COLUMNS, 1);

            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "InitializeFixObjectGUI", "Finish");
        }


        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "HasDefaultValue", "Begin");

            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "HasDefaultValue", "Finish");
            // True because the count field always starts with 1.
            return true;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "SetFixParameters", "Begin");

            if (_fixParameters.ContainsKey(Remediation.Properties.Resources.NUM_ROW_HEADER_COLUMNS))
            {
                // The value is parsed from its string form: a stored int 1 becomes "1" and parses
                // back to 1. Text that is not an integer makes int.Parse throw.
                _nRowHeaderCols = int.Parse(_fixParameters[Remediation.Properties.Resources.NUM_ROW_HEADER_COLUMNS].ToString());
            }
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "SetFixParameters", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "GetDescription", "Begin");

            string strDescRetVal = Remediation.Properties.Resources.PROVIDE_ROW_HEADERS;

            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "GetDescription", "Finish");

            return strDescRetVal;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "Fix", "Begin");

            SetFixParameters();

            List<IModelElement> elements = ValidationResu.GetElementsWithIssues();

            if (elements != null)
            {
                IModelElement element = elements.FirstOrDefault();

                if (element != null)
                {
                    ITag table = element as ITag;

                    //Make sure the table tag we are working with is an actual table tag 
                    while ((table.GetElementType() != ElementType.Table) && (table.GetElementType() != ElementType.Document))
                    {
                        // Walks up one level per pass. For example, a cell inside a row inside a
                        // table reaches the Table tag after two steps, while an element outside
                        // any table climbs to the Document.
                        table = table.GetParent() as ITag;
                    }

                    // Reaching the Document means no table encloses the element, so Fix falls
                    // through to return false.
                    if (table.GetElementType() != ElementType.Document)
                    {
                        // The row-header column count goes in the third argument and 0 in the
                        // second, the reverse of the column-header fix.
                        bool fixSuccessful = RemediationServices.SetDataTableHeaders(table, 0, _nRowHeaderCols);

                        ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "Fix", "Finish");

                        return fixSuccessful;
                    }
                }

            }

            ActionLogger.GetInstance.Log("Remediation", "TableHeadersRowsFixObject", "Fix", "Finish");

            return false;
        }
    }
}
