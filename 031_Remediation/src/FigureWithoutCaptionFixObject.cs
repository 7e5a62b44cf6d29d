/*
 * Offers a checkbox, checked by default, that lets the user create a caption for a figure flagged
 * by validation. The constructor sets _fixIt to true before building the GUI, so the checkbox
 * default and the seeded parameter both start as true. Fix reads the parameter back into _fixIt.
 * When it is still true, Fix asks the remediation services to create a caption for the first
 * flagged element, provided that element is a tag.
 */
using LoggerLibrary;
using Remediation.Properties;
using Validation;
using CyviDor.Model;
using System.Collections.Generic;
using System.Linq;

namespace Remediation
{
    internal class FigureWithoutCaptionFixObject : FixObjImpl
    {

        /// <summary>
        /// Whether to create the caption; set from the checkbox parameter each time Fix runs.
        /// </summary>
        bool _fixIt;
        /// <summary>
        /// Returned by HasDefaultValue; it starts false and no method in this class assigns it
        /// again.
        /// </summary>
        bool _defaultValueProvided = false;

        public FigureWithoutCaptionFixObject(IRemediationServices remediationServices, ValidationResultObject vObj)
        {
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "FigureWithoutCaptionFixObject", "Begin");
            this.RemediationServices = remediationServices;
            this.ValidationResu = vObj;
            _fixIt = true;
            InitializeFixObjectGUI();
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "FigureWithoutCaptionFixObject", "Finish");
        }

        protected void InitializeFixObjectGUI()
        {
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "InitializeFixObjectGUI", "Begin");

            FixObjectGUIElement guiElements = new FixObjectGUIElement()
            {
                Label = Resources.FIGURE_WITHOUT_CAPTION_LABEL,
                GUIType = GUIElementType.GUI_ELEMENT_CHECKBOX,
                DefaultValue = _fixIt
            };
            _fixObjectGuiElements.Add(guiElements);
            // Passes the checkbox label, which is the same key SetFixParameters() looks up, along
            // with the starting value true.
            SetFixParameters(Resources.FIGURE_WITHOUT_CAPTION_LABEL, this._fixIt);
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "InitializeFixObjectGUI", "Finish");
        }

        public override string GetDescription()
        {
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "GetDescription", "Begin");
            string description = Resources.FIGURE_WITHOUT_CAPTION_DESC;
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "GetDescription", "Finish");
            return description;
        }

        protected void SetFixParameters()
        {
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "SetFixParameters", "Begin");
            if (_fixParameters.ContainsKey(Resources.FIGURE_WITHOUT_CAPTION_LABEL))
            {
                // bool.Parse accepts only "True" or "False", ignoring case and surrounding
                // whitespace, and any other text throws FormatException. For example, an unchecked
                // box stored as False makes Fix return false without creating a caption.
                _fixIt = bool.Parse(_fixParameters[Resources.FIGURE_WITHOUT_CAPTION_LABEL].ToString());
            }
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "SetFixParameters", "Finish");
        }

        public override bool HasDefaultValue()
        {
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "HasDefaultValue", "Begin");
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "HasDefaultValue", "Finish");
            return _defaultValueProvided;
        }

        public override bool Fix()
        {
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "Fix", "Begin");
            bool success = false;
            // Reads the user's checkbox choice from the parameters into _fixIt.
            SetFixParameters();
            if (_fixIt)
            {
                // Only the first flagged element is used. A null list, an empty list or a first
                // element that is not an ITag leaves success false.
                List<IModelElement> elementsWithIssues = ValidationResu.GetElementsWithIssues();
                if (elementsWithIssues != null)
                {
                    IModelElement element = elementsWithIssues.FirstOrDefault();
                    if(element != null && element is ITag)
                    {
                        bool isSuccess = RemediationServices.CreateCaptionForFigure(element as ITag);
                        ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "Fix", "Finish");
                        return isSuccess;
                    }
                }
            }
            ActionLogger.GetInstance.Log("Remediation", "FigureWithoutCaptionFixObject", "Fix", "Finish");
            return success;
        }
    }
}
