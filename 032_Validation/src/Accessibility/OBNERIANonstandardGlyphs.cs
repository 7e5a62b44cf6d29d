using System.Collections.Generic;
using System.Linq;
using CyviDor;
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <seealso cref="Validation.Accessibility.AccessibilityValidatorImpl" />
    /// <seealso cref="Validation.Accessibility.IAccessibilityValidator" />
    /// <seealso cref="Validation.Accessibility.IValidator" />
    internal class OBNERIANonstandardGlyphs : AccessibilityValidatorImpl
    {
        /// <summary>
        /// This field is not read in the code shown here; the fonts come from getMethod.
        /// </summary>
        protected ElementType[] _supportedElements = { ElementType.Font };

        /// <summary>
        /// Semi-hard-coded list of fonts that may contain special characters
        /// </summary>
        protected string[] _nonStandardFonts = new string[2] { "Wingdings", "Symbol" };

        /// <summary>
        /// Initializes a new instance of the <see cref="OBNERIANonstandardGlyphs"/> class.
        /// </summary>
        /// <regdoc>06-010, 25, SC 1.3.3 - Sensory Characteristics</regdoc>
        public OBNERIANonstandardGlyphs()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs",
                "OBNERIANonstandardGlyphs", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs",
                "OBNERIANonstandardGlyphs", "Finish");
        }

        #region IValidator Members

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs",
                "Initialize", "Begin");
            if (Initialized)
            {
                return true;
            }

            Initialized = true;
            _id = "ACCESS_217";
            getMethod = ValidationUtilities.GetFonts;
            PassedMessage = Resources.OBNERIA_SPECIAL_GLYPHS_PASSED;
            NotApplicableMessage = Resources.OBNERIA_SPECIAL_GLYPHS_NOT_APPLICABLE;

            StandardProfile profileWCAG21_6 = new StandardProfile
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.OBNERIA_2018,
                CheckpointName = Resources.OBNERIA_SECTION_I,
                TestName = Resources.OBNERIA_CHECKPOINT_I1,
                Description = Resources.OBNERIA_CHECKPOINT_I1_DESC
            };
            _standardProfiles.Add(Standards.OBNERIA_2018, profileWCAG21_6);

            ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs",
                "Initialize", "Finish");
            return true;
        }
        #endregion

        /// <summary>
        /// Checks the structure element that encloses the text run. The glyph itself is not expected
        /// to carry an ActualText or Alt text attribute; the enclosing structure element should
        /// describe what the glyph "expands to be".
        /// </summary>
        /// <param name="textRun">ITextRun to check</param>
        /// <param name="resList">validation results list</param>
        /// <returns>validation result</returns>
        protected ValidationResult ValidateSpecialTextRun(ITextRun textRun, 
            ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs",
                "ValidateSpecialTextRun", "Begin");
            var validationResult = ValidationResult.PASSED;
            IModelElement iModelElement = textRun.GetParent().GetParent();
            while(iModelElement is ITag)
            {
                ITag itag = iModelElement as ITag;
                // If the enclosing tag is a list item or has alternate, actual or expansion text
                if (itag.GetElementType() == ElementType.LI || 
                    itag.HasAltText() || 
                    itag.HasActualText() || 
                    itag.HasExpansionText())
                {
                    ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs",
                        "ValidateSpecialTextRun", "Finish");
                    return validationResult;
                }
                iModelElement = itag.GetParent();
            }
            //The text run is not enclosed in a tag
            resList.Add(ValidationUtilities.CreateFailedEntry(sID, 
                string.Format(Resources.OBNERIA_SPECIAL_GLYPHS_FAILED, textRun.GetText()), 
                textRun));
            ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs",
                "ValidateSpecialTextRun", "Finish");
            return ValidationResult.FAILED;

        }

        protected ValidationResult ValidateSpecialTextRuns(IEnumerable<ITextRun> textRunsFromFonts, 
            ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs",
                "ValidateSpecialTextRuns", "Begin");
            var validationResult = ValidationResult.PASSED;
            foreach (ITextRun textRun in textRunsFromFonts)
            {
                // This keeps FAILED once any run has failed. ValidateSpecialTextRun is still
                // called for every run, so each failing run adds an entry.
                if(ValidateSpecialTextRun(textRun, ref resList) == ValidationResult.FAILED 
                    || validationResult == ValidationResult.FAILED)
                {
                    validationResult = ValidationResult.FAILED;
                }
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs",
                "ValidateSpecialTextRuns", "Finish");
            return validationResult;
        }
        /// <summary>
        /// Validates the text runs that use nonstandard glyph fonts.
        /// </summary>
        /// <param name="model">The model being validated.</param>
        /// <param name="resList">List in which to add the results</param>
        /// <returns>Result of validation.</returns>
        /// <regdoc>06-010, procedure 25 step a</regdoc>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs", "Validate", "Begin");
            var validationResult = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            bool textRunsFound = false;

            // Call getMethod to obtain the model elements that need to be checked in the model
            List<IModelElement> fonts = getMethod(model);
            // The font IDs are collected once. The text runs are then matched by font ID, not by
            // name.
            var specialFonts = (from font in fonts.Cast<IModelElement>()
                                where _nonStandardFonts.Any((string val) => (font as IFont).GetName().Contains(val))
                                select (font as IFont).GetID()).ToList(); 

            // Every tag is scanned and the text runs are taken from each one. A run that appears
            // in more than one tag's container can be checked and reported more than once.
            foreach (ITag tag in model.GetDoc().GetTags())
            {
                var textRunsFromFonts = from textRun in ValidationUtilities.GetTextElementsInContainer(tag).Cast<ITextRun>()
                              where specialFonts.Contains(textRun.GetFontID())
                              select textRun;
                if (textRunsFromFonts.Any())
                {
                    textRunsFound = true;
                    ValidationResult result = ValidateSpecialTextRuns(textRunsFromFonts, ref resList);
                    if(result == ValidationResult.FAILED)
                    {
                        validationResult = result;
                    }
                }
            }
            // If no text run uses a listed font, the result is NOT_APPLICABLE even when such fonts
            // are embedded. The returned value stays PASSED in that case.
            if (!textRunsFound)
            {
                ValidationResultObject item = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(item);
            }
            else if(validationResult == ValidationResult.PASSED)
            {
                ValidationResultObject item = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(item);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIANonstandardGlyphs", "Validate", "Finish");
            return validationResult;
        }
    }
}
