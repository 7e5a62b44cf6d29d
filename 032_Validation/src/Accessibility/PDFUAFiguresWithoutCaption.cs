/*
 * Reports figures that have no caption as items for a person to check, under a PDF/UA 1 profile.
 * Initialize fills the validator's settings once, including getMethod, which points at
 * ValidationUtilities.GetFiguresWithoutCaption. The model-level Validate first asks whether the
 * model has any figures at all, then asks getMethod for the uncaptioned ones. It passes each of
 * those to the element-level Validate, which adds one user-verification entry per figure. Within
 * this class getMethod is assigned only in Initialize, so Initialize has to run before the
 * model-level Validate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Utilities;

namespace Validation.Accessibility
{
    internal class PDFUAFiguresWithoutCaption: AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// The only element type this validator declares; GetElementSpecificName hands it out.
        /// </summary>
        protected ElementType[] _supportedElements = {
            ElementType.Figure
        };
        /// <summary>
        /// Initialized starts false so the first Initialize call fills in the id, messages and
        /// profile.
        /// </summary>
        public PDFUAFiguresWithoutCaption()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "PDFUAFiguresWithoutCaption", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "PDFUAFiguresWithoutCaption", "Finish");
        }
        /// <summary>
        /// The element is not inspected: every element passed in gets one user-verification entry
        /// under Matterhorn code 13-003, and the result is always USER_VERIFICATION.
        /// </summary>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "Validate", "Begin");
            ValidationResult result = ValidationResult.USER_VERIFICATION;

            ValidationResultObject entry = ValidationUtilities.CreateUserVerifyEntry(sID, Validation.Properties.Resources.USER_VERIFY_FIGURE_WITHOUT_CAPTION, tag, "13-003");
            resList.Add(entry);
            ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "Validate", "Finish");
            return result;
        }
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }
        public override ValidatorType Type => ValidatorType.ACCESSIBILITY;

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "Initialize", "Begin");
            // Repeat calls skip this block, so the PDF_UA_1 profile is added to _standardProfiles
            // only once per instance; the method returns true either way.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_102";
                getMethod = new GetTagList(ValidationUtilities.GetFiguresWithoutCaption);
                PassedMessage = Validation.Properties.Resources.FIGURE_WITHOUT_CAPTION_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FIGURE_WITHOUT_CAPTION_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_3_GRAPHICS;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_3_FIGURE_WITHOUT_CAPTION;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_3_FIGURE_WITHOUT_CAPTION_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "Validate", "Begin");
            // Stays USER_VERIFICATION unless one of the early returns below is taken.
            ValidationResult result = ValidationResult.USER_VERIFICATION;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            // Two lookups separate the outcomes: a model with no figures at all is NOT_APPLICABLE,
            // while one whose figures all have captions is PASSED. For example, 0 figures gives
            // NOT_APPLICABLE, 3 figures with none uncaptioned gives PASSED, and 3 figures with 2
            // uncaptioned gives two entries and USER_VERIFICATION.
            List<IModelElement> elements = ValidationUtilities.GetFigures(model);
            if (!elements.Any())
            {
                resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage));
                ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }
            elements = getMethod(model);
            if (!elements.Any())
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
                ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "Validate", "Finish");
                return ValidationResult.PASSED;
            }
            // The return value of each element-level call is not used, so the overall result stays
            // USER_VERIFICATION.
            foreach (IModelElement element in elements)
            {
                Validate(element, ref resList);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAFiguresWithoutCaption", "Validate", "Finish");
            return result;
        }
    }
}
