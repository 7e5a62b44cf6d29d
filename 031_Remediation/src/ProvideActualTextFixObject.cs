/*
 * Lets the user type actual text for the first element with issues, and writes that text to the
 * element through the remediation services. The constructor adds a text area labelled with the
 * ACTUAL_TEXT resource. When Fix runs, SetFixParameters reads the value submitted under that same
 * label into _actualText, and Fix passes it on only if it is non-empty. Fix returns the service's
 * result, or false when no text was given or there is no element.
 */
namespace Remediation
{
    using System.Collections.Generic;
    using System.Linq;

    using CyviDor.Model;

    using Validation;

    /// <summary>
    /// A fix object that will provide actual text for an element.
    /// </summary>
    internal class ProvideActualTextFixObject : FixObjImpl
    {
        /// <summary>
        /// Starts empty so that Fix reports false until a non-empty value is read from the
        /// parameters. Once read, a value is kept if later calls find no entry.
        /// </summary>
        private string _actualText = string.Empty;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProvideActualTextFixObject"/> class.
        /// </summary>
        public ProvideActualTextFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject",
                "ProvideActualTextFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;
            // The text area's label also serves as the key that SetFixParameters reads, so both
            // must use the same resource string.
            InitializeFixObjectGUI();

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject",
                "ProvideActualTextFixObject", "Finish");
        }
        
        protected void InitializeFixObjectGUI()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject", 
                "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement fixObjectGUIElement = new FixObjectGUIElement()
            {
                Label = Properties.Resources.ACTUAL_TEXT,
                GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA
            };
            _fixObjectGuiElements.Add(fixObjectGUIElement);

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject",
                "InitializeFixObjectGUI", "Finish");
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject", 
                "HasDefaultValue", "Begin");

            bool res = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject",
                "HasDefaultValue", "Finish");
            return res;
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject", 
                "GetDescription", "Begin");

            string desc = Properties.Resources.PROVIDE_ACTUAL_TEXT;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject",
                "GetDescription", "Finish");
            return desc;
        }

        protected void SetFixParameters()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject", 
                "SetFixParameters", "Begin");

            // With no entry, _actualText keeps its previous value. A present entry is copied
            // through ToString, so a null value stored under the key would throw.
            if (_fixParameters.ContainsKey(Properties.Resources.ACTUAL_TEXT))
            {
                _actualText = _fixParameters[Properties.Resources.ACTUAL_TEXT].ToString();
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject",
                "SetFixParameters", "Finish");
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject",
                "Fix", "Begin");

            // Must run before the emptiness check so that the latest submitted text is the one
            // tested and used.
            SetFixParameters();

            // Empty text is refused before any element is touched; for example, a blank text area
            // returns false without calling the service. Text made only of spaces is not empty and
            // goes through.
            if(string.IsNullOrEmpty(_actualText))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject", 
                    "Fix", "Finish");

                return false;
            }
            // Null or a collection of another type skips to the false return at the end.
            if (ValidationResu.GetElementsWithIssues() is List<IModelElement> elements)
            {
                if (elements.FirstOrDefault() is IModelElement element)
                {
                    // The as-cast means a non-ITag element reaches the service as null along with
                    // the text.
                    var retVal = RemediationServices.SetActualTextForElement(element as ITag, _actualText);
                    LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject", "Fix", "Finish");
                    return retVal;
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "ProvideActualTextFixObject",
                "Fix", "Finish");
            
            return false;
        }
    }
}
