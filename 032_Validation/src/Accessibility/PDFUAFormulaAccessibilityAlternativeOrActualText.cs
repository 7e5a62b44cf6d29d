/*
 * Asks a person to confirm the alternate or actual text on formula tags for PDF/UA 1. Initialize
 * points getMethod at ValidationUtilities.GetFormula and sets the messages and a profile once per
 * instance. The IModelElement overload casts to ITag and delegates to the ITag overload, which
 * adds at most one user-verification entry per tag. Alternate text is preferred, actual text is
 * used only when there is no alternate text, and a tag with neither yields no entry and PASSED.
 */
using LoggerLibrary;
using CyviDor.Model;
using System.Collections.Generic;
using Validation.Utilities;
namespace Validation.Accessibility
{

    internal class PDFUAFormulaAccessibilityAlternativeOrActualText : AccessibilityValidatorImpl, IAccessibilityValidator, ITagValidator
    {
        /// <summary>
        /// Figure is the element type reported by GetElementSpecificName.
        /// </summary>
        protected ElementType[] _supportedElements = {
            ElementType.Figure
        };
        public PDFUAFormulaAccessibilityAlternativeOrActualText()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeOrActualText", "PDFUAFormulaAccessibilityAlternativeOrActualText", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeOrActualText", "PDFUAFormulaAccessibilityAlternativeOrActualText", "Finish");
        }
        
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeOrActualText", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_99";
                getMethod = new GetTagList(ValidationUtilities.GetFormula);
                PassedMessage = Validation.Properties.Resources.FORMULA_ALT_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FORMULA_ALT_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_7_FORMULA;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_7_FORMULA_ALTORACUAL;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_7_FORMULA_ALTORACUAL_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeOrActualText", "Initialize", "Finish");
            return true;
        }

        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeOrActualText", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeOrActualText", "GetElementSpecificName", "Finish");
            return _supportedElements;
        }
        
        /// <summary>
        /// The element must implement ITag; otherwise the cast throws InvalidCastException before
        /// any entry is added.
        /// </summary>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeOrActualText", "Validate", "Begin");
            var result = Validate((ITag)tag, ref resList);
            
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeOrActualText", "Validate", "Finish");
            return result;
        }

        /// <summary>
        /// For example, a tag with both alternate and actual text takes only the first branch and
        /// yields one entry with the alternate-text fix id. A tag with only actual text takes the
        /// second branch, and a tag with neither leaves resList unchanged and returns PASSED.
        /// </summary>
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeOrActualText", "Validate", "Begin");
            var result = ValidationResult.PASSED;

            if (tag.HasAltText())
            {
                if (result != ValidationResult.FAILED)
                {
                    result = ValidationResult.USER_VERIFICATION;
                }
                // The two labels fill the message's format placeholders in order: the kind of text
                // that was found comes first and the other kind second; the actual-text branch
                // swaps them.
                var entry = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Validation.Properties.Resources.USER_VERIFY_ALTORACTUAL_VALUE, "Alt Text", "Actual Text"), tag, "13-005");
                entry.FixObjectId = FixObjectIds.FIGURE_AND_FORMULA_APPROPERIATE_ALTERNATIVE_TEXT;
                resList.Add(entry);
            }
            else if (tag.HasActualText())
            {
                if (result != ValidationResult.FAILED)
                {
                    result = ValidationResult.USER_VERIFICATION;
                }
                var entry = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Validation.Properties.Resources.USER_VERIFY_ALTORACTUAL_VALUE, "Actual Text", "Alt Text"), tag, "13-005");
                // A separate fix object id is used for actual text so the entry points at the fix
                // for that attribute.
                entry.FixObjectId = FixObjectIds.FIGURE_AND_FORMULA_APPROPERIATE_ACTUAL_TEXT;
                resList.Add(entry);
            }
            
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeOrActualText", "Validate", "Finish");
            return result;
        }
    }

}
