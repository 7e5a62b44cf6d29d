/*
 * Offers a fix that sets the document keywords from free text. The constructor adds one text area
 * labelled DOCUMENT_KEYWORDS, with no default and no seeded parameter, so HasDefaultValue is
 * false. Fix copies the DOCUMENT_KEYWORDS parameter into _keywords and passes it as one string to
 * RemediationServices.SetDocumentKeywords. An empty value returns false without calling the
 * service.
 */
using Validation;
using LoggerLibrary;

namespace Remediation
{
    internal class DocumentKeywordsFixObject : FixObjImpl
    {
        /// <summary>
        /// Keyword text taken from the DOCUMENT_KEYWORDS parameter. It is empty until that key is
        /// present.
        /// </summary>
        private string _keywords = string.Empty;

        public DocumentKeywordsFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "DocumentKeywordsFixObject", "Begin");
            RemediationServices = remediationServices;
            ValidationResu = vObj;

            // Initialize fix parameters
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "DocumentKeywordsFixObject", "Finish");
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "HasDefaultValue", "Finish");
            // False because the text area carries no DefaultValue, so the user must enter keywords
            // before Fix can succeed.
            return false;
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "InitializeFixObjectGUI", "Begin");
            // The Label is the same resource string that SetFixParameters uses as its lookup key.
            FixObjectGUIElement fixObject = new FixObjectGUIElement()
            {
                Label = Properties.Resources.DOCUMENT_KEYWORDS,
                GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA
            };

            _fixObjectGuiElements.Add(fixObject);
            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "InitializeFixObjectGUI", "Finish");
            return;
        }

        // Fix description
        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "GetDescription", "Begin");
            string fixDescription = Properties.Resources.PROVIDE_DOCUMENT_KEYWORDS;
            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "GetDescription", "Finish");
            return fixDescription;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "SetFixParameters", "Begin");
            // An absent key leaves _keywords unchanged, which is the empty string before any value
            // is read.
            if (_fixParameters.ContainsKey(Properties.Resources.DOCUMENT_KEYWORDS))
            {
                _keywords = _fixParameters[Properties.Resources.DOCUMENT_KEYWORDS].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "SetFixParameters", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "Fix", "Begin");
            SetFixParameters();
            // Null or empty text stops the fix. Whitespace-only text is passed through unchanged.
            if (string.IsNullOrEmpty(_keywords))
            {
                ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "Fix", "Finish");
                return false;
            }

            // The whole text is sent in one call. No splitting into separate keywords happens
            // here.
            bool result = RemediationServices.SetDocumentKeywords(_keywords);

            ActionLogger.GetInstance.Log("Remediation", "DocumentKeywordsFixObject", "Fix", "Finish");
            return result;
        }
    }
}
