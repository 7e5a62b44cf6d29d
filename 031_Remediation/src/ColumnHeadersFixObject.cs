/*
 * Turns the elements flagged by a validation result into table headers with a scope, controlled by
 * one checkbox. Scope starts as TableUtilities.Row and can be replaced, as RowHeadersFixObject
 * does, and _fixIt starts true. InitializeFixObjectGUI builds the checkbox and passes its starting
 * value to the base SetFixParameters overload under the ROW_COLUMN_HEADERS key, and the
 * parameterless SetFixParameters reads that key back from _fixParameters into _fixIt. Fix acts
 * only while _fixIt is true and sends every flagged element, together with Scope, to
 * ConvertToHeadersWithScope.
 */
using System.Linq;
using Validation;

namespace Remediation
{
    class ColumnHeadersFixObject : FixObjImpl
    {
        /// <summary>
        /// Decides whether Fix converts anything; it is set true in the constructor and otherwise
        /// changed only by SetFixParameters().
        /// </summary>
        private bool _fixIt;
        private bool _defaultValueProvided;
        public virtual string Scope { get; set; }

        public ColumnHeadersFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "ColumnHeadersFixObject", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;
            Scope = TableUtilities.Row;
            _fixIt = true;
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "ColumnHeadersFixObject", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement fObj2 = new FixObjectGUIElement();
            fObj2.Label = Properties.Resources.ROW_COLUMN_HEADERS;
            fObj2.GUIType = GUIElementType.GUI_ELEMENT_CHECKBOX;
            // The checkbox shows the current _fixIt, which is true right after construction.
            fObj2.DefaultValue = _fixIt;
            _fixObjectGuiElements.Add(fObj2);

            SetFixParameters(Properties.Resources.ROW_COLUMN_HEADERS, _fixIt);

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "InitializeFixObjectGUI", "Finish");
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.ROW_COLUMN_HEADERS_DESC;
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "GetDescription", "Finish");
            return ret;
        }

        protected void SetFixParameters()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "SetFixParameters", "Begin");

            if (_fixParameters.ContainsKey(Properties.Resources.ROW_COLUMN_HEADERS))
            {
                // The stored value is turned into text and parsed, so only "True" or "False" in
                // any letter case is accepted; anything else makes bool.Parse throw a
                // FormatException. A missing key leaves _fixIt unchanged.
                _fixIt = bool.Parse(_fixParameters[Properties.Resources.ROW_COLUMN_HEADERS].ToString());
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "SetFixParameters", "Finish");
        }
        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "HasDefaultValue", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "HasDefaultValue", "Finish");
            // _defaultValueProvided is never assigned in this class, so this returns false.
            return _defaultValueProvided;
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "Fix", "Begin");

            bool ret = false;

            if (_fixIt)
            {
                var modelElements = ValidationResu.GetElementsWithIssues();
                if (modelElements != null)
                {
                    // Cast throws an InvalidCastException if any flagged element is not an ITag;
                    // an empty list leaves ret false and makes no service call.
                    var selectedElements = modelElements.Cast<CyviDor.Model.ITag>().ToList();
                    if (selectedElements != null && selectedElements.Count > 0)
                    {
                        ret = RemediationServices.ConvertToHeadersWithScope(selectedElements, Scope);
                    }
                }
            }


            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ColumnHeadersFixObject", "Fix", "Finish");
            
            return ret;
        }
    }
}
