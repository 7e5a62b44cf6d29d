using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{

    /// <summary>
    /// Represnts the 'Required Extractable Font Information' Validations.
    /// </summary>
    class ToUnicodeEntryMissingAccessibility : AccessibilityValidatorImpl
    {
        #region constructors
        /// <summary>
        /// Initializes class members.
        /// </summary>
        public ToUnicodeEntryMissingAccessibility()
        {
            ActionLogger.GetInstance.Log("Validation", "ToUnicodeEntryMissingAccessibility", "ToUnicodeEntryMissingAccessibility", "Begin");
            Initialized = false;

            ActionLogger.GetInstance.Log("Validation", "ToUnicodeEntryMissingAccessibility", "ToUnicodeEntryMissingAccessibility", "Finish");
        }
        #endregion

        #region fields
        private const string MacRomanEncoding = "MacRomanEncoding";
        private const string MacExpertEncoding = "MacExpertEncoding";
        private const string WinAnsiEncoding = "WinAnsiEncoding";

        /// <summary>
        /// Simple fonts using one of these named encodings are exempt, because their text can be
        /// extracted without a ToUnicode map.
        /// </summary>
        private string[] _standardEncodings = {
                                                   MacExpertEncoding,
                                                   MacRomanEncoding,
                                                   WinAnsiEncoding
                                               };
        private const string AdobeRegistry = "Adobe";
        private const string Seperator = "-";
        private const string CNSOrdering = "CNS";
        private const string GBOrdering = "GB";
        private const string JapanOrdering = "Japan";
        private const string KoreaOrdering = "Korea";
        private const string Supplement = "1";
        /// <summary>
        /// Each name joins registry, separator, ordering and supplement, for example "Adobe" + "-"
        /// + "Japan" + "1" gives "Adobe-Japan1". A Type0 font must match one of these names
        /// exactly.
        /// </summary>
        private string[] _standardCharacterCollections = {
                                                       AdobeRegistry + Seperator + CNSOrdering + Supplement,
                                                       AdobeRegistry + Seperator + GBOrdering + Supplement,
                                                       AdobeRegistry + Seperator + JapanOrdering + Supplement,
                                                       AdobeRegistry + Seperator + KoreaOrdering + Supplement
                                                   };
        #endregion

        #region Initialization
        /// <summary>
        /// Initialize variables for this Validation.
        /// </summary>
        /// <returns>
        /// Returns true.
        /// </returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "ToUnicodeEntryMissingAccessibility", "Initialize", "Begin");
            
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_54";

                // Setup standards information
                StandardProfile pdfuaStandardValues = new StandardProfile();
                pdfuaStandardValues.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                pdfuaStandardValues.StandardName = Properties.Resources.PDF_UA_1;
                pdfuaStandardValues.CheckpointName = Properties.Resources.PDF_UA_7_21_FONTS;
                pdfuaStandardValues.TestName = Properties.Resources.PDF_UA_7_21_7_TOUNICODE_EXISTS;
                pdfuaStandardValues.Description = Properties.Resources.PDF_UA_7_21_7_TOUNICODE_EXISTS_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, pdfuaStandardValues);

                // getMethod is used to get all the ITags to iterate over for validation
                getMethod = new GetTagList(ValidationUtilities.GetFonts);
                // These messages are shown in the UI.
                PassedMessage = Properties.Resources.TOUNICODE_ENTRY_PASSED;
                // Validate uses PassedMessage for its not-applicable entry, so this empty message
                // is never shown.
                NotApplicableMessage = "";
            }
            ActionLogger.GetInstance.Log("Validation", "ToUnicodeEntryMissingAccessibility", "Initialize", "Finish");
            // All is well that ends well.
            return true;
        }
        #endregion

        #region validation
        /// <summary>
        /// Checks if a <see cref="IModelElement"/> passes the necessary accessibility test
        /// </summary>
        /// <returns> 
        /// 1)
        /// ValidationResult.NOT_APPLICABLE - The document has no fonts that require encoding information. 
        /// 2)
        /// ValidationResult.FAILED - The document has one or more fonts that require encoding information but did not contain a ToUnicode CMap. 
        /// 3)
        /// ValidationResult.PASSED - The document has one or more fonts that require encoding information but did all containded a ToUnicode CMap. 
        /// </returns>
        /// <param name="model">Any <see cref="IModelElement"/></param>
        /// <param name="resList">reference to result list that associating <see cref="IModel"/> items with this validation model</param>
        /// <returns>The resulting status of the in input data according to the specific validation implemented</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "ToUnicodeEntryMissingAccessibility", "Validate", "Begin");
            
            ValidationResult retVal = ValidationResult.PASSED;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "ToUnicodeEntryMissingAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Get all font model elements.
            List<IFont> fonts = getMethod.Invoke(model).Cast<IFont>().Where(font => string.IsNullOrEmpty(font.GetToUnicode())).ToList();

            if (fonts.Count == 0)
            {
                // No font lacks ToUnicode, so the result is not applicable; this entry reuses the
                // passed wording.
                ValidationResultObject resultEntry = ValidationUtilities.CreateNotApplicableEntry(sID, PassedMessage);
                resList.Add(resultEntry);

                ActionLogger.GetInstance.Log("Validation", "ToUnicodeEntryMissingAccessibility", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // List contains all fonts that have been validated to prevent duplicated work and error messages.
            List<IFont> checkedFonts = new List<IFont>();

            // Fonts that AreFontsEqual treats as the same are reported once. checkedFonts is never
            // added to, though, so this check never finds a match.
            foreach (IFont font in fonts)
            {
                bool isDuplicated = false;

                foreach (IFont checkedFont in checkedFonts)
                {
                    if (ValidationUtilities.AreFontsEqual(font, checkedFont))
                    {
                        isDuplicated = true;
                        break;
                    }
                }

                if (!isDuplicated)
                {
                    // Only validate the font if it does not have a standard encoding
                    if (!_standardEncodings.Contains(font.GetEncoding()))
                    {
                        // Only symbolic TrueType and Type0 fonts are judged. Every other subtype,
                        // and non-symbolic TrueType, passes silently.
                        if (font.GetFontSubtype() == "TrueType")
                        {
                            if (font.IsSymbolic())
                            {
                                ValidationResultObject resultEntry = ValidationUtilities.CreateFailedEntry(
                                    sID,
                                    string.Format(Properties.Resources.FAILED_SYMBOLIC_TRUETYPE_NO_UNICODE, font.GetName()),
                                    font, "31-027");
                                resList.Add(resultEntry);

                                retVal = ValidationResult.FAILED;

                                // Add all the text runs that use this font to the failed validation result object.
                                List<ITextRun> fontTextRuns = ValidationUtilities.GetTextRunsForFont(font);
                                foreach (var fontTextRun in fontTextRuns)
                                {
                                    resultEntry.AddElementWithIssue(fontTextRun);
                                }
                            }
                        }
                        else if (font.GetFontSubtype() == "Type0")
                        {
                            // The cast assumes every Type0 subtype implements IType0Font; if it
                            // does not, type0Font is null and the next line throws.
                            var type0Font = font as IType0Font;
                            // The ordering already carries the collection number, so registry and
                            // ordering alone match the names in _standardCharacterCollections.
                            var characterCollection = type0Font.GetRegistry() + "-" + type0Font.GetOrdering();
                            if (!_standardCharacterCollections.Contains(characterCollection))
                            {
                                ValidationResultObject resultEntry = ValidationUtilities.CreateFailedEntry(
                                        sID,
                                        string.Format(Properties.Resources.FAILED_TYPE0_CHAR_COLLECTION_NO_UNICODE, font.GetName(), characterCollection),
                                        font, "31-027");
                                resList.Add(resultEntry);
                                // Add all the text runs that use this font to the failed validation result object.
                                List<ITextRun> fontTextRuns = ValidationUtilities.GetTextRunsForFont(font);
                                foreach (var fontTextRun in fontTextRuns)
                                {
                                    resultEntry.AddElementWithIssue(fontTextRun);
                                }

                                retVal = ValidationResult.FAILED;
                            }
                        }
                    }
                }
            }

            // The passed entry is added only when no font was reported. A failure adds one entry
            // per offending font and no summary entry.
            if (retVal == ValidationResult.PASSED)
            {
                ValidationResultObject resultEntry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultEntry);
            }

            ActionLogger.GetInstance.Log("Validation", "ToUnicodeEntryMissingAccessibility", "Validate", "Finish");
            return retVal;
        }
        #endregion
    }
}
