/*
 * Offers a fix that sets the document author from free text. The constructor adds one text area
 * labelled DOCUMENT_AUTHOR without a default value and does not seed a parameter, so
 * HasDefaultValue is false. Fix reads the DOCUMENT_AUTHOR parameter into _author and calls
 * RemediationServices.SetDocumentAuthor only when that text is non-empty.
 */
using Validation;
using LoggerLibrary;

namespace Remediation
{
    internal class DocumentAuthorFixObject : FixObjImpl
    {
        /// <summary>
        /// Author text taken from the DOCUMENT_AUTHOR parameter. It stays empty until the parameter
        /// is present.
        /// </summary>
        private string _author = string.Empty;
        
        public DocumentAuthorFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "DocumentAuthorFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;
            
            // Initialize fix parameters
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "DocumentAuthorFixObject", "Finish");
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "HasDefaultValue", "Finish");
            // False because the text area has no DefaultValue and no parameter is seeded, so the
            // user must type an author.
            return false;
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "InitializeFixObjectGUI", "Begin");
            // The Label doubles as the key that SetFixParameters looks up in _fixParameters.
            FixObjectGUIElement fixObject = new FixObjectGUIElement()
            {
                Label = Properties.Resources.DOCUMENT_AUTHOR,
                GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA
            };

            _fixObjectGuiElements.Add(fixObject);
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "InitializeFixObjectGUI", "Finish");
        }

        // Fix description
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "GetDescription", "Begin");
            string fixDescription = Properties.Resources.PROVIDE_DOCUMENT_AUTHOR;
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "GetDescription", "Finish");
            return fixDescription;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "SetFixParameters", "Begin");
            // A missing key keeps the prior value. That value is empty at first, so Fix returns
            // false.
            if (_fixParameters.ContainsKey(Properties.Resources.DOCUMENT_AUTHOR))
            {
                _author = _fixParameters[Properties.Resources.DOCUMENT_AUTHOR].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "SetFixParameters", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "Fix", "Begin");
            SetFixParameters();
            // Rejects null or empty text. Whitespace-only text is not caught here and is passed on
            // as it stands.
            if (string.IsNullOrEmpty(_author))
            {
                ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "Fix", "Finish");
                return false;
            }

            // The service's success flag becomes the result of Fix.
            bool result = RemediationServices.SetDocumentAuthor(_author);
            ActionLogger.GetInstance.Log("Remediation", "DocumentAuthorFixObject", "Fix", "Finish");
            return result;
        }
    }
}
