/*
 * Sets a table's summary text. The constructor builds a text-area field whose default comes from
 * _defaultValue and copies that default into _summary. Fix takes the SUMMARY fix parameter if one
 * is present, refuses a null or empty summary, and passes the text with the first element with
 * issues to the remediation service. No fix parameter is seeded at construction and _defaultValue
 * starts empty, so Fix returns false until a SUMMARY parameter with text is supplied.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation;

namespace Remediation
{
    class TableSummaryFixObject : FixObjImpl
    {
        /// <summary>
        /// Default shown in the text area and the starting summary; initialised to the empty
        /// string.
        /// </summary>
        string _defaultValue = string.Empty;
        /// <summary>
        /// Text applied by Fix; it starts equal to _defaultValue and is replaced by the SUMMARY
        /// parameter when that parameter is present.
        /// </summary>
        string _summary = string.Empty;

        public TableSummaryFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "TableSummaryFixObject", "Begin");

            this.RemediationServices = remediationServices;

            this.ValidationResu = vObj;
            
            // Runs before InitializeFixObjectGUI, which reads _defaultValue both for the field
            // default and for _summary.
            SetDefaultValue();

            InitializeFixObjectGUI();

            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "TableSummaryFixObject", "Finish");
        }

        protected void SetDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "SetDefaultValue", "Begin");

            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "SetDefaultValue", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement element = new FixObjectGUIElement() { Label = Remediation.Properties.Resources.SUMMARY, GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA, DefaultValue = _defaultValue };
            _fixObjectGuiElements.Add(element);

            // Keeps _summary in step with the shown default, so Fix works from the default when no
            // parameter is given.
            _summary = _defaultValue;            

            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "InitializeFixObjectGUI", "Finish");
        }


        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "HasDefaultValue", "Begin");

            // Whitespace-only text counts as no default; for example, "  " gives false.
            bool bRetVal = !(string.IsNullOrWhiteSpace(_defaultValue));

            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "HasDefaultValue", "Finish");

            return bRetVal;
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "GetDescription", "Begin");

            string strDescRetVal = Remediation.Properties.Resources.PROVIDE_SUMMARY;

            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "GetDescription", "Finish");

            return strDescRetVal;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "SetFixParameters", "Begin");

            if (_fixParameters.ContainsKey(Remediation.Properties.Resources.SUMMARY))
            {
                // Overwrites _summary only when the key is present; any stored object is turned
                // into text with ToString.
                _summary = _fixParameters[Remediation.Properties.Resources.SUMMARY].ToString();               
            }
            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "SetFixParameters", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "Fix", "Begin");

            SetFixParameters();

            // Checked before the element lookup, so an empty summary returns false without
            // touching the document.
            if(string.IsNullOrEmpty(_summary))
            {
                ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "Fix", "Finish");

                return false;
            }

            List<IModelElement> elements = ValidationResu.GetElementsWithIssues();

            if (elements != null)
            {
                IModelElement element = elements.FirstOrDefault();

                if (element != null)
                {
                    // Only the first element with issues gets the summary; the as cast gives null
                    // for an element that is not an ITag.
                    bool fixSuccessful = RemediationServices.SetTableSummary(element as ITag, _summary);

                    ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "Fix", "Finish");

                    return fixSuccessful;
                }
            }

            ActionLogger.GetInstance.Log("Remediation", "TableSummaryFixObject", "Fix", "Finish");

            return false;
        }
    }
}
