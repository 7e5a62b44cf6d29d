/*
 * Sets the language of one tag. The constructor adds a language drop-down with no default and
 * seeds no fix parameter, so HasDefaultValue is false and _language stays empty until a LANGUAGE
 * parameter is supplied. Fix reads that parameter and returns false when it is empty. Otherwise it
 * picks a target tag from the first element with issues: the element itself when it is a tag, or
 * else its parent unless that parent is the document.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation;

namespace Remediation
{
    class TagLanguageFixObject : FixObjImpl
    {
        /// <summary>
        /// Language applied by Fix; the empty starting value makes Fix return false if the
        /// parameter never arrives.
        /// </summary>
        string _language = string.Empty;

        public TagLanguageFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "TagLanguageFixObject", "Begin");

            this.RemediationServices = remediationServices;

            this.ValidationResu = vObj;

            InitializeFixObjectGUI();

            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "TagLanguageFixObject", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement element = new FixObjectGUIElement() { Label = Remediation.Properties.Resources.LANGUAGE, GUIType = GUIElementType.GUI_ELEMENT_DROP_DOWN, GuiDropDownType = DropDownType.LANGUAGE };
            _fixObjectGuiElements.Add(element);

            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "InitializeFixObjectGUI", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "GetDescription", "Begin");

            string strDescRetVal = Remediation.Properties.Resources.PROVIDE_TAG_LANGUAGE;

            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "GetDescription", "Finish");

            return strDescRetVal;
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "HasDefaultValue", "Begin");

            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "HasDefaultValue", "Finish");
            return false;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "SetFixParameters", "Begin");

            if (_fixParameters.ContainsKey(Remediation.Properties.Resources.LANGUAGE))
            {
                // Overwrites _language only when the key is present; any stored object is turned
                // into text with ToString.
                _language = _fixParameters[Remediation.Properties.Resources.LANGUAGE].ToString();
            }
            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "SetFixParameters", "Finish");
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "Fix", "Begin");

            SetFixParameters();

            // Stops before the element lookup, so nothing in the document changes without a
            // language.
            if(string.IsNullOrEmpty(_language))
            {
                ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "Fix", "Finish");

                return false;
            }
            
            List<IModelElement> elements = ValidationResu.GetElementsWithIssues();

            if (elements != null)
            {
                IModelElement element = elements.FirstOrDefault();

                if (element != null)
                {
                    ITag targetTag = null;

                    if(element is ITag)
                    {
                        // A tag element is targeted directly; a non-tag element falls back to its
                        // parent.
                        targetTag = element as ITag;
                    }
                    else if(element.GetParent().GetElementType() != ElementType.Document)
                    {
                        // The parent is used only when it is not the document root; the as cast
                        // also leaves targetTag null if the parent is not an ITag.
                        targetTag = element.GetParent() as ITag;
                    }

                    // A null target, from a document-level parent or a non-ITag parent, skips the
                    // service and ends in the false return below.
                    if (targetTag != null)
                    {
                        bool fixSuccessful = RemediationServices.SetTagLanguage(targetTag, _language);

                        ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "Fix", "Finish");

                        return fixSuccessful;
                    }

                }
            }

            ActionLogger.GetInstance.Log("Remediation", "TagLanguageFixObject", "Fix", "Finish");

            return false;
        }
    }
}
