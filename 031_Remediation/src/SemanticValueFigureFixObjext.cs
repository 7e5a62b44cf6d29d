/*
 * Sends the figure tags flagged by a validation result to MergeSemanticValueFigures, controlled by
 * one checkbox. The constructor builds the checkbox and passes its starting value to the base
 * SetFixParameters overload under the SEMANTIC_VALUE_FIGURE key. Fix first calls the parameterless
 * SetFixParameters, which reads that key from _fixParameters into _fixIt. Only when _fixIt is true
 * and at least two elements are flagged does it hand all of them to the service.
 */
using System.Linq;
using Validation;

namespace Remediation
{
    class SemanticValueFigureFixObjext : FixObjImpl
    {
        /// <summary>
        /// This is not set in the constructor, so it starts false and the checkbox starts
        /// unchecked; Fix does nothing until a fix parameter sets it to true.
        /// </summary>
        private bool _fixIt;
        private bool _defaultValueProvided;

        public SemanticValueFigureFixObjext(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "SemanticValueFigureFixObjext", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;
            InitializeFixObjectGUI();

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "SemanticValueFigureFixObjext", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement fObj2 = new FixObjectGUIElement();
            fObj2.Label = Properties.Resources.SEMANTIC_VALUE_FIGURE;
            fObj2.GUIType = GUIElementType.GUI_ELEMENT_CHECKBOX;
            fObj2.DefaultValue = _fixIt;
            _fixObjectGuiElements.Add(fObj2);

            SetFixParameters(Properties.Resources.SEMANTIC_VALUE_FIGURE, _fixIt);

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "InitializeFixObjectGUI", "Finish");
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "GetDescription", "Begin");
            string ret = Properties.Resources.FIGURE_WITHOUT_CAPTION_DESC;
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "GetDescription", "Finish");
            return ret;
        }

        protected void SetFixParameters()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "SetFixParameters", "Begin");

            if (_fixParameters.ContainsKey(Properties.Resources.SEMANTIC_VALUE_FIGURE))
            {
                // bool.Parse accepts only "True" or "False" in any letter case and throws a
                // FormatException otherwise; a missing key keeps the previous _fixIt.
                _fixIt = bool.Parse(_fixParameters[Properties.Resources.SEMANTIC_VALUE_FIGURE].ToString());
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "SetFixParameters", "Finish");
        }
        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "HasDefaultValue", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "HasDefaultValue", "Finish");
            // _defaultValueProvided is never assigned here, so this returns false.
            return _defaultValueProvided;
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "Fix", "Begin");

            bool ret = false;

            // The parameters are read here, before the _fixIt check, so a checkbox value chosen
            // after construction takes effect.
            SetFixParameters();

            if (_fixIt)
            {
                var modelElements = ValidationResu.GetElementsWithIssues();
                if (modelElements != null)
                {
                    var selectedElements = modelElements.Cast<CyviDor.Model.ITag>().ToList();
                    // The bound is Count > 1, so a single flagged figure (Count == 1) leaves ret
                    // false and no service call is made.
                    if (selectedElements != null && selectedElements.Count > 1)
                    {
                        ret = RemediationServices.MergeSemanticValueFigures(selectedElements);
                    }

                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "SemanticValueFigureFixObjext", "Fix", "Finish");
            
            return ret;
        }
    }
}
