/*
 * Builds a fix that asks the user for a document subject through a text area and passes it to the
 * remediation services. The text area's label, DOCUMENT_SUBJECT, is also the key under which
 * SetFixParameters looks for the entered text. Fix copies that text into _subject before calling
 * SetDocumentSubject.
 */
using LoggerLibrary;
using Remediation.Properties;
using Validation;

namespace Remediation
{
    internal class DocumentSubjectFixObject : FixObjImpl
    {
        /// <summary>
        /// Starts empty and is set only from the user's parameters; nothing is taken from the
        /// validation result.
        /// </summary>
        string _subject = string.Empty;

        public DocumentSubjectFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "DocumentSubjectFixObject", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "DocumentSubjectFixObject", "Finish");
        }

        /// <summary>
        /// Always false, since no subject is derived from the validation result, so the user must
        /// supply one.
        /// </summary>
        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement guiElements = new FixObjectGUIElement()
            {
                Label = Resources.DOCUMENT_SUBJECT,
                GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA 
            };
            _fixObjectGuiElements.Add(guiElements);

            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "InitializeFixObjectGUI", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "GetDescription", "Begin");
            string description = Resources.PROVIDE_DOCUMENT_SUBJECT;
            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "GetDescription", "Finish");
            return description;
        }
        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "SetFixParameters", "Begin");
            // Without an entry under the label key, _subject keeps its previous value, which is
            // empty until a subject has been read.
            if (_fixParameters.ContainsKey(Resources.DOCUMENT_SUBJECT))
            {
                _subject = _fixParameters[Resources.DOCUMENT_SUBJECT].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "SetFixParameters", "Finish");
        }
        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "Fix", "Begin");
            SetFixParameters();

            // An empty subject ends the fix with false before the service is called, so nothing is
            // written when the user entered nothing. Whitespace-only text passes this check and is
            // sent on.
            if (string.IsNullOrEmpty(_subject))
            {
                ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "Fix", "Finish");
                return false;
            }

            bool isSucess = RemediationServices.SetDocumentSubject(this._subject);
            ActionLogger.GetInstance.Log("Remediation", "DocumentSubjectFixObject", "Fix", "Finish");
            return isSucess;
        }
    }
}
