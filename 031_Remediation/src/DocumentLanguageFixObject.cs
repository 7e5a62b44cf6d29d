/*
 * Builds a fix for a document's language. The constructor looks up a language name for the code
 * carried by the validation result and shows it as the default of a language drop-down. Fix then
 * sends the chosen value to the remediation services. The _language field links these steps: it is
 * filled at construction and read by the drop-down default and by HasDefaultValue. In Fix it may
 * be overwritten from the user's parameters under the LANGUAGE key before SetDocumentLanguage is
 * called.
 */
using LoggerLibrary;
using System.Collections.Generic;
using Validation;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using Remediation.Properties;

namespace Remediation
{
    internal class DocumentLanguageFixObject : FixObjImpl
    {
        /// <summary>
        /// Holds the language name; empty means no name was found by the lookup and none has been
        /// read from the parameters.
        /// </summary>
        string _language = string.Empty;

        public DocumentLanguageFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "DocumentLanguageFixObject", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;

            // Only a TextIncorrectlyFormatted payload carries a language code; any other payload,
            // or none, leaves _language empty. This lookup has to run before
            // InitializeFixObjectGUI, or the drop-down would get an empty default.
            if (ValidationResu != null && ValidationResu.AdditionalInfo != null && ValidationResu.AdditionalInfo is TextIncorrectlyFormatted)
            {
                _language = GetLanguageFromCode((ValidationResu.AdditionalInfo as TextIncorrectlyFormatted).Language);
            }
            
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "DocumentLanguageFixObject", "Finish");
        }

        /// <summary>
        /// Maps a code to a name through the current document's Languages dictionary, returning the
        /// value stored for a matching key. A blank code, no current document, an empty dictionary
        /// or an unknown code all give an empty string.
        /// </summary>
        protected string GetLanguageFromCode(string code)
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "GetLanguageFromCode", "Begin");
            if (!string.IsNullOrWhiteSpace(code))
            {
                
                PDFDocument d = DocumentFactory.GetDocument();
                if (d != null) 
                { 
                    Dictionary<string, string> dict = d.Languages;
                    if (dict.Count > 0 && dict.ContainsKey(code))
                    {
                        ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "GetLanguageFromCode", "Finish");
                        return dict[code].ToString();
                    }
                }
            }
            
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "GetLanguageFromCode", "Finish");
            return string.Empty;
        }
        
        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement guiElements = new FixObjectGUIElement()
            {
                Label = Resources.LANGUAGE,
                GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN,
                GuiDropDownType = DropDownType.LANGUAGE,
                DefaultValue = _language                
            };
            _fixObjectGuiElements.Add(guiElements);

            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "InitializeFixObjectGUI", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "GetDescription", "Begin");
            string description = Resources.PROVIDE_DOCUMENT_LANGUAGE;
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "GetDescription", "Finish");
            return description;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "SetFixParameters", "Begin");
            // The drop-down's label is also the parameter key, so the value chosen in that element
            // is read back here; with no entry, _language keeps the name found by the constructor.
            if (_fixParameters.ContainsKey(Resources.LANGUAGE))
            {
                _language = _fixParameters[Resources.LANGUAGE].ToString();
            }          
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "SetFixParameters", "Finish");
        }

        /// <summary>
        /// True when _language holds text, which before Fix runs means the code lookup found a
        /// name.
        /// </summary>
        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "HasDefaultValue", "Begin");
            bool hasDefault = !string.IsNullOrEmpty(_language);
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "HasDefaultValue", "Finish");
            return hasDefault;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "Fix", "Begin");
            SetFixParameters();
            // The value sent is empty when no code was matched and no parameter was given; the
            // service's result is returned unchanged.
            bool isSucess = RemediationServices.SetDocumentLanguage(this._language);
            ActionLogger.GetInstance.Log("Remediation", "DocumentLanguageFixObject", "Fix", "Finish");
            return isSucess;
        }
    }
}
