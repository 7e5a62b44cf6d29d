/*
 * Fix object that only records a user's confirmation through one checkbox. Fix calls no
 * remediation service and succeeds exactly when the box is checked. The constructor adds the
 * checkbox and seeds the parameter table with its unchecked value, so the key exists even if the
 * caller never sets it. Fix reads the parameter back into _fixIt through bool.Parse before
 * deciding.
 */
using LoggerLibrary;
using Validation;

namespace Remediation
{
    class GraphicsMostAccessibleRepresentationFixObject : FixObjImpl
    {
        public GraphicsMostAccessibleRepresentationFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "GraphicsMostAccessibleRepresentationFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "GraphicsMostAccessibleRepresentationFixObject", "Finish");
        }
        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "InitializeFixObjectGUI", "Begin");
            FixObjectGUIElement fixIt2 = new FixObjectGUIElement();
            fixIt2.Label = Properties.Resources.GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION;
            fixIt2.GUIType = GUIElementType.GUI_ELEMENT_CHECKBOX;
            // _fixIt has not been assigned yet, so it holds the bool default false and the box
            // starts unchecked.
            fixIt2.DefaultValue = _fixIt;
            _fixObjectGuiElements.Add(fixIt2);
            // Seeds the table with a boxed false, whose ToString is "False", so the parse in
            // SetFixParameters succeeds even without user input.
            SetFixParameters(Properties.Resources.GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION, _fixIt);
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "InitializeFixObjectGUI", "Finish");
        }
        private bool _fixIt;

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "GetDescription", "Begin");
            string ret = Properties.Resources.FIGURE_WITHOUT_CAPTION_DESC;
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "GetDescription", "Finish");
            return ret;
        }
        /// <summary>
        /// The stored value is parsed from its text. For example, true or "true" gives "True" and
        /// then true, while text that is neither true nor false makes bool.Parse throw
        /// FormatException.
        /// </summary>
        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "SetFixParameters", "Begin");
            if (_fixParameters.ContainsKey(Properties.Resources.GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION))
            {
                _fixIt = bool.Parse(_fixParameters[Properties.Resources.GRAPHICS_MOST_ACCESSIBLE_REPRESENTATION].ToString());
            }
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "SetFixParameters", "Finish");
        }
        /// <summary>
        /// This class never assigns this field, so HasDefaultValue reports false.
        /// </summary>
        bool _defaultValueProvided = false;
        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "HasDefaultValue", "Finish");
            return _defaultValueProvided;
        }
        /// <summary>
        /// Returns true only when the checkbox parameter parses to true; an unchecked box gives
        /// false.
        /// </summary>
        override public bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "Fix", "Begin");
            bool ret = false;
            SetFixParameters();
            if (_fixIt)
            {
                ret = true;
            }
            ActionLogger.GetInstance.Log("Remediation", "GraphicsMostAccessibleRepresentationFixObject", "Fix", "Finish");
            return ret;
        }
    }
}
