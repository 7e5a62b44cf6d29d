/*
 * Asks the user to confirm the alternate or actual text on figures and formulas that already carry
 * one. Initialize selects the lookup of figures with alt or actual text and the PDF/UA-1 graphics
 * profile. The IModelElement overload casts to ITag and forwards to the ITag overload, which
 * decides the entry. Results are only USER_VERIFICATION or PASSED, never FAILED.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class PDFUAFigureAccessibilityAlternativeOrActualText : AccessibilityValidatorImpl, IAccessibilityValidator, ITagValidator
    {
        #region Private Member Variables
        /// <summary>
        /// Figure and Formula are the element kinds; GetElementSpecificName returns this array
        /// instance itself.
        /// </summary>
        protected ElementType[] _supportedElements = new ElementType[] { ElementType.Figure, ElementType.Formula };
        #endregion

        #region Constructor
        /// <summary>
        /// Starts uninitialized so that the first Initialize call performs the setup.
        /// </summary>
        public PDFUAFigureAccessibilityAlternativeOrActualText()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeOrActualText).Name, "PDFUAFigureAccessibilityAlternativeOrActualText", LoggerLibrary.LogItem.EventType.BEGIN);
            this.Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeOrActualText).Name, "PDFUAFigureAccessibilityAlternativeOrActualText", LoggerLibrary.LogItem.EventType.END);
        }
        #endregion

        #region IInitialize Interface Implementation
        /// <summary>
        /// The first call sets id ACCESS_98 and points getMethod at the alt-or-actual-text figure
        /// lookup. The Initialized guard stops repeat calls from adding the profile again.
        /// </summary>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeOrActualText).Name, "Initialize", LoggerLibrary.LogItem.EventType.BEGIN);
            if (!this.Initialized)
            {
                this.Initialized = true;
                this._id = "ACCESS_98";

                getMethod = ValidationUtilities.GetFiguresWithAltOrActualText;
                PassedMessage = Properties.Resources.FIGURES_ALT_PASSED;
                NotApplicableMessage = Properties.Resources.FIGURES_ALT_NOT_APPLICABLE;
                var profile = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.PDF_UA_1,
                    CheckpointName = Properties.Resources.PDF_UA_7_3_GRAPHICS,
                    TestName = Properties.Resources.PDF_UA_7_3_GRAPHICS_ALTORACUAL,
                    Description = Properties.Resources.PDF_UA_7_3_GRAPHICS_ALTORACUAL_DESC
                };
                this._standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeOrActualText).Name, "Initialize", LoggerLibrary.LogItem.EventType.END);
            return true;
        }
        #endregion

        #region IValidator Interface Implementation
        public ElementType[] GetElementSpecificName()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeOrActualText).Name, "GetElementSpecificName", LoggerLibrary.LogItem.EventType.BEGIN);
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeOrActualText).Name, "GetElementSpecificName", LoggerLibrary.LogItem.EventType.END);
            return _supportedElements;
        }

        /// <summary>
        /// The element must be an ITag: the direct cast throws InvalidCastException for any other
        /// element type. A null element passes the cast and reaches the ITag overload as null.
        /// </summary>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeOrActualText).Name, "Validate", LoggerLibrary.LogItem.EventType.BEGIN);
            ValidationResult retVal = Validate((ITag)tag, ref resList);
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeOrActualText).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
            return retVal;
        }
        #endregion

        #region ITagValidator Interface Implementation
        /// <summary>
        /// Alt text takes precedence, so a tag with both kinds of text gets only the alt-text
        /// entry. The message template receives the kind that is present first and the other kind
        /// second. A tag with neither adds no entry and returns PASSED.
        /// </summary>
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeOrActualText).Name, "Validate", LoggerLibrary.LogItem.EventType.BEGIN);
            var ret = ValidationResult.PASSED;
            if (tag.HasAltText())
            {
                if (ret != ValidationResult.FAILED)
                    ret = ValidationResult.USER_VERIFICATION;
                // The entry carries checkpoint 13-005 and the alternative-text fix id; the
                // actual-text branch below uses its own fix id.
                var entry = ValidationUtilities.CreateUserVerifyEntry(sID, String.Format(Properties.Resources.USER_VERIFY_ALTORACTUAL_VALUE, "Alt Text", "Actual Text"), tag, "13-005");
                entry.FixObjectId = FixObjectIds.FIGURE_AND_FORMULA_APPROPERIATE_ALTERNATIVE_TEXT;
                resList.Add(entry);
            }
            else if (tag.HasActualText())
            {
                if (ret != ValidationResult.FAILED)
                    ret = ValidationResult.USER_VERIFICATION;
                var entry = ValidationUtilities.CreateUserVerifyEntry(sID, String.Format(Properties.Resources.USER_VERIFY_ALTORACTUAL_VALUE, "Actual Text", "Alt Text"), tag, "13-005");
                entry.FixObjectId = FixObjectIds.FIGURE_AND_FORMULA_APPROPERIATE_ACTUAL_TEXT;
                resList.Add(entry);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log(LoggerLibrary.LogItem.ActionCategory.VALIDATION_ACTION, typeof(PDFUAFigureAccessibilityAlternativeOrActualText).Name, "Validate", LoggerLibrary.LogItem.EventType.END);
            return ret;
        }
        #endregion
    }
}
