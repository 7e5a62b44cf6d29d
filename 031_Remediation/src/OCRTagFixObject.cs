/*
 * Offers the user one checkbox that asks them to confirm that OCR content on a page is tagged
 * correctly, and reports their answer as the fix result. The constructor builds the checkbox and
 * uses the description text as its label. When Fix runs, SetFixParameters looks up the submitted
 * value under that same label, parses it as a boolean into _userResult, and Fix returns it. The
 * label and the lookup key both come from GetDescription, so they stay in step, including in
 * subclasses that override the description.
 */
namespace Remediation
{
    internal class OCRTagFixObject : FixObjImpl
    {
        #region Variables and Properties

        /// <summary>
        /// Nullable so that "no answer parsed" stays distinct from an explicit false. It remains
        /// null until SetFixParameters finds a parseable value, and it keeps its last value if a
        /// later call finds none.
        /// </summary>
        private bool? _userResult;

        public bool IsTextError { get; set; }

        #endregion

        #region Constructor
        public OCRTagFixObject(IRemediationServices remediationServices, Validation.ValidationResultObject vObj)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject", 
                "OCRTagFixObject", "Begin");

            RemediationServices = remediationServices;
            ValidationResu = vObj;
            // Runs after ValidationResu is set because the label is formatted from its page
            // number. GetDescription is virtual, so in a subclass the override supplies this label
            // even though the subclass constructor body has not run yet.
            InitializeFixObjectGUI();

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject",
                "OCRTagFixObject", "Finish");
        }
        #endregion

        #region Functions

        // The page of the first element with issues, as the results list shows it.
        protected string GetPageNumber() => Validation.ValidationUtilities.GetPageNumbers(ValidationResu);

        protected void InitializeFixObjectGUI()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject", 
                "InitializeFixObjectGUI", "Begin");

            string fixObjName = GetDescription();
            FixObjectGUIElement fixObjectGUIElement = new FixObjectGUIElement()
            {
                Label = fixObjName,
                GUIType = GUIElementType.GUI_ELEMENT_CHECKBOX
            };
            _fixObjectGuiElements.Add(fixObjectGUIElement);

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject",
                "InitializeFixObjectGUI", "Finish");
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject", 
                "GetDescription", "Begin");

            string desc = string.Format(Properties.Resources.OCR_TAGGED_CORRECTLY, GetPageNumber());

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject",
                "GetDescription", "Finish");
            return desc;
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject",
                "HasDefaultValue", "Begin");

            bool res = false;

            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject",
                "HasDefaultValue", "Finish");
            return res;
        }
        
        protected void SetFixParameters()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject", 
                "SetFixParameters", "Begin");

            string labelText = GetDescription();
            bool result = false;
            // The key is the checkbox label, so the value must be stored under exactly that text.
            // Its ToString must parse as "True" or "False" (case-insensitive); any other value
            // leaves _userResult unchanged.
            if (_fixParameters.ContainsKey(labelText) && bool.TryParse(_fixParameters[labelText].ToString(), out result))
            {
                _userResult = result;
            }


            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject",
                "SetFixParameters", "Finish");
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject",
                "Fix", "Begin");

            bool fixResult = false;

            SetFixParameters();

            // A missing or unparseable answer counts as not fixed. For example, an unchecked box
            // parsed as false and a parameter set with no entry both end in a false return.
            if (!_userResult.HasValue)
            {
                fixResult = false;
            }
            else
            {
                fixResult = _userResult.Value;
            }
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "OCRTagFixObject", 
                "Fix", "Finish");
            return fixResult;
        }

        #endregion
    }
}
