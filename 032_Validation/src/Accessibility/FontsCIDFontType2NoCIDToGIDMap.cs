/*
 * Fails each distinct Type0 font whose descendant CIDFontType2 font has no CIDToGIDMap, one entry
 * per font with the text runs it draws. Validate first filters to Type0 fonts, then to those with
 * a CIDFontType2 descendant, and returns NOT_APPLICABLE with one entry when either filter leaves
 * none. It uses the same failed message and code 31-005 as the missing-map branch of ACCESS_53, so
 * a document with such a font gets two matching failures, one from each check.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;

using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility {
    class FontsCIDFontType2NoCIDToGIDMap : AccessibilityValidatorImpl, IAccessibilityValidator {
        /// <summary>
        /// Clears Initialized so that the first Initialize call performs the setup below.
        /// </summary>
        public FontsCIDFontType2NoCIDToGIDMap() : base() {
            Initialized = false;
        }

        public override bool Initialize() {
            ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2NoCIDToGIDMap", "Initialize", "Begin");
            if (!Initialized) {
                Initialized = true;
                _id = "ACCESS_52";

                getMethod = ValidationUtilities.GetFonts;

                PassedMessage = Resources.CIDFONT_TYPE2_CIDTOGID_EXISTS_PASSED;

                // The same resource as ACCESS_53, which filters the fonts the same way.
                NotApplicableMessage = Resources.CIDFONT_TYPE2_CIDTOGID_EXISTS_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.PDF_UA_1, CheckpointName = Resources.PDF_UA_7_21_FONTS, TestName = Resources.PDF_UA_7_21_3_CIDFONT_TYPE2_NO_CIDTOGID, Description = Resources.PDF_UA_7_21_3_CIDFONT_TYPE2_NO_CIDTOGID_DESC };
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2NoCIDToGIDMap", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
            ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2NoCIDToGIDMap", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;

            if (!Enabled) {
                ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2NoCIDToGIDMap", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // The subtype is compared as an exact string, case included.
            List<IFont> fonts = getMethod(model).Cast<IFont>().Where((IFont font) => { return font.GetFontSubtype() == "Type0"; }).ToList<IFont>();
            if (fonts.Count == 0) {
                var resultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObject);
                ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2NoCIDToGIDMap", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // The Cast assumes every Type0 font implements IType0Font and throws otherwise.
            var type0Fonts = fonts.Cast<IType0Font>().Where((IType0Font font) => { return font.GetDescendantCIDFontSubtype() == "CIDFontType2"; }).ToList();
            if (type0Fonts.Count == 0) {
                var resultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObject);
                ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2NoCIDToGIDMap", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Only failing fonts go in. A font that has a map is never recorded, so each equal
            // copy of it is checked again, with the same result.
            List<IFont> distinctFonts = new List<IFont>();
            foreach (IFont f in type0Fonts) {
                bool duplicate = false;
                foreach (var d in distinctFonts) {
                    if (ValidationUtilities.AreFontsEqual(f, d)) {
                        duplicate = true;
                        break;
                    }
                }
                if (!duplicate) {
                    IType0Font type0Font = f as IType0Font;
                    // Fonts with a map of any kind pass here; the kind of map is left to
                    // ACCESS_53.
                    if (type0Font.GetDescendantCIDFontSubtype() == "CIDFontType2" && !type0Font.GetDescendantCIDFont().HasCIDToGIDMap()) {
                        distinctFonts.Add(f);
                        var resultObject = ValidationUtilities.CreateFailedEntry(sID, Resources.CIDFONT_TYPE2_CIDTOGID_EXISTS_FAILED, f, "31-005");
                        resList.Add(resultObject);
                        foreach (var textRun in ValidationUtilities.GetTextRunsForFont(f)) {
                            resultObject.AddElementWithIssue(textRun);
                        }
                        result = ValidationResult.FAILED;
                    }
                }
            }

            // PASSED is reached only if every CIDFontType2 descendant had a map.
            if (result == ValidationResult.PASSED) {
                // report successfully passed document
                var resultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObject);
            }
            ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2NoCIDToGIDMap", "Validate", "Finish");
            return result;
        }
    }
}
