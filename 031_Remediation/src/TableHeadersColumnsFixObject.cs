/*
 * Marks the leading rows of a table as column headers. The constructor adds a non-negative integer
 * field for the number of header rows, using 1 as both its shown default and its seeded fix
 * parameter. Fix reads the count back, climbs from the first element with issues to its enclosing
 * table, and asks the service for that many header rows with zero row-header columns. It returns
 * false when no element is found or the climb ends at the document.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation;

namespace Remediation
{
    class TableHeadersColumnsFixObject : FixObjImpl
    {
        /// <summary>
        /// Header-row count used by Fix; stays 0 if the parameter key is never present.
        /// </summary>
        int _nColHeaderRows;

        public TableHeadersColumnsFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "TableHeadersColumnsFixObject", "Begin");

            this.RemediationServices = remediationServices;

            this.ValidationResu = vObj;

            InitializeFixObjectGUI();

            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "TableHeadersColumnsFixObject", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement element = new FixObjectGUIElement() { Label = Remediation.Properties.Resources.NUM_COLUMN_HEADER_ROWS, GUIType = GUIElementType.GUI_ELEMENT_NON_NEGATIVE_INTEGER, DefaultValue = 1 };
            _fixObjectGuiElements.Add(element);

            // Seeds the count under the NUM_COLUMN_HEADER_ROWS key that the parameterless
            // SetFixParameters() reads back.
            SetFixParameters(Remediation.Properties.Resources.NUM_COLUMN_HEADER_ROWS, 1);

            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "InitializeFixObjectGUI", "Finish");
        }


        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "HasDefaultValue", "Begin");

            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "HasDefaultValue", "Finish");
            // True because the count field always starts with 1.
            return true;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "SetFixParameters", "Begin");

            if (_fixParameters.ContainsKey(Remediation.Properties.Resources.NUM_COLUMN_HEADER_ROWS))
            {
                // The value is parsed from its string form: a stored int 1 becomes "1" and parses
                // back to 1. Text that is not an integer makes int.Parse throw.
                _nColHeaderRows = int.Parse(_fixParameters[Remediation.Properties.Resources.NUM_COLUMN_HEADER_ROWS].ToString());
            }
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "SetFixParameters", "Finish");
        }
      
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "GetDescription", "Begin");

            string strDescRetVal = Remediation.Properties.Resources.PROVIDE_COLUMN_HEADERS;

            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "GetDescription", "Finish");

            return strDescRetVal;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "Fix", "Begin");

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
                        // Walks up one level per pass. For example, a cell whose parent is a row
                        // inside a table stops after two steps at the Table tag, while an element
                        // outside any table climbs to the Document.
                        table = table.GetParent() as ITag;
                    }

                    // Reaching the Document means no table encloses the element, so no fix is
                    // attempted.
                    if (table.GetElementType() != ElementType.Document)
                    {
                        // The column-header row count goes in the second argument and 0 in the
                        // third, the reverse of the row-header fix.
                        bool fixSuccessful = RemediationServices.SetDataTableHeaders(table, _nColHeaderRows, 0);

                        ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "Fix", "Finish");

                        return fixSuccessful;
                    }
                    
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "TableHeadersColumnsFixObject", "Fix", "Finish");
            return false;
        }
    }
}
