/*
 * Builds one remediation option for a text-formatting issue. The constructor reads the issue's
 * extra data and its flagged elements, composes a description naming which replacement texts every
 * flagged tag carries, and registers a single text area prefilled with the flagged word. When the
 * option is applied, Fix copies the entered correct word from the fix parameters onto the shared
 * TextIncorrectlyFormatted object and passes it, with the flagged elements, to the remediation
 * services. The description and the GUI element are fixed at construction; only the correct word
 * is read at fix time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using Validation;

namespace Remediation
{
    public class TextInCorrectlyFormattedFixObject : FixObjImpl
    {
        /// <summary>
        /// Issue details carried by the validation result; null when the extra data is absent or of
        /// another type, and then Fix does nothing and returns true.
        /// </summary>
        public TextIncorrectlyFormatted _textObj;
        /// <summary>
        /// Stays null when the result returns no element list, so GetDescription then returns null.
        /// </summary>
        private String _description;

        public TextInCorrectlyFormattedFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "TextInCorrectlyFormattedFixObject", "Begin" );
            
            RemediationServices = remediationServices;
            ValidationResu = vObj;

            _textObj = (ValidationResu.AdditionalInfo != null) ? ValidationResu.AdditionalInfo as TextIncorrectlyFormatted : null;

            List<IModelElement> errElements = ValidationResu.GetElementsWithIssues();

            if (errElements != null)
            {
                String description = string.Empty;
                // Each check requires every flagged element to be a tag with that kind of text, so
                // a single element lacking it drops the name. An empty list passes all three
                // checks and yields "Alt/Actual/Expansion".
                if (errElements.All(tag => tag is ITag && ((ITag)tag).HasAltText()))
                {
                    description = "Alt";
                }

                if (errElements.All(tag => tag is ITag && ((ITag)tag).HasActualText()))
                {
                    // Names are joined with slashes in a fixed order: tags that all have alt and
                    // expansion text, but not all actual text, yield "Alt/Expansion".
                    description = string.IsNullOrWhiteSpace(description) ? "Actual" : description + "/Actual"; ;
                }

                if (errElements.All(tag => tag is ITag && ((ITag)tag).HasExpansionText()))
                {
                    description = string.IsNullOrWhiteSpace(description) ? "Expansion" : description + "/Expansion";
                }

                // With at least one name, the name is inserted into the replace message template;
                // otherwise the generic message is used.
                if (!string.IsNullOrWhiteSpace(description))
                {
                    _description = string.Format(Properties.Resources.TEXT_INCORRECT_FORMATTED_REPLACE, description);
                }  
                else
                {
                    _description = Properties.Resources.TEXT_INCORRECT_FORMATTED;
                }
            }

            // Runs after _textObj is set, because the default value shown is read from it.
            InitializeFixObjectGUI();
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "TextInCorrectlyFormattedFixObject", "Finish" );
        }

        /// <summary>
        /// Offers the flagged word as the editable default, or an empty default when _textObj is
        /// not set.
        /// </summary>
        protected void InitializeFixObjectGUI()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "InitializeFixObjectGUI", "Begin" );
            
            FixObjectGUIElement guiElement = new FixObjectGUIElement
            {
                Label = Properties.Resources.CORRECT_WORD,
                GUIType = GUIElementType.GUI_ELEMENT_TEXT_AREA,
                DefaultValue = _textObj != null ? _textObj.Word : string.Empty
            };
            _fixObjectGuiElements.Add(guiElement);
           
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "InitializeFixObjectGUI", "Finish" );
        }

        public override string GetDescription()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "GetDescription", "Begin" );
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "GetDescription", "Finish" );
            
            return _description;
        }

        /// <summary>
        /// Called only from Fix, after _textObj is known to be non-null.
        /// </summary>
        protected void SetFixParameters()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "SetFixParameters", "Begin" );
            
            // The key is the same resource string used as the text area label, so the entered
            // value is looked up by that label. Without the key, CorrectWord keeps its prior
            // value.
            if (_fixParameters.ContainsKey(Properties.Resources.CORRECT_WORD))
            {
                _textObj.CorrectWord = _fixParameters[Properties.Resources.CORRECT_WORD].ToString();
            }
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "SetFixParameters", "Finish" );
        }

        public override bool HasDefaultValue()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "HasDefaultValue", "Begin" );
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "HasDefaultValue", "Finish" );
            
            return false;
        }

        public override bool Fix()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "Fix", "Begin" );
            
            // Starts as true, so a result with no element list or no issue details reports success
            // without calling the services.
            bool status = true;
            List<IModelElement> errElements = ValidationResu.GetElementsWithIssues();
            
            if (errElements != null && _textObj != null)
            {
                // Must precede the service call, which receives _textObj carrying the word written
                // here.
                SetFixParameters();
                status = RemediationServices.CorrectTextFormat(errElements, _textObj);
            }
            
            LoggerLibrary.ActionLogger.GetInstance.Log("Remediation", "TextInCorrectlyFormattedFixObject", "Fix", "Finish" );
            
            return status;
        }
    }
}
