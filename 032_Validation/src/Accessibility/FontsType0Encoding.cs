/*
 * Checks the Encoding entry of each Type0 font: it must be either a named CMap that
 * PredefinedCMaps recognises or an embedded CMap stream. Fonts without subtype Type0 are ignored,
 * and a document with none gets one not-applicable entry. Each distinct failing font yields one
 * failed entry with code 31-006 and the font's text runs; with no failures, one passed entry is
 * added. A stream encoding passes here whatever its content, and ACCESS_58 checks its UseCMap
 * parent.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;

using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility {
    class FontsType0Encoding : AccessibilityValidatorImpl, IAccessibilityValidator {
        public override bool Initialize() {
            ActionLogger.GetInstance.Log("Validation", "FontsType0Encoding", "Initialize", "Begin");
            if (!Initialized) {
                Initialized = true;
                _id = "ACCESS_169";

                getMethod = ValidationUtilities.GetFonts;

                PassedMessage = Resources.FONTS_TYPE0_ENCODING_VAILID_PASSED;

                NotApplicableMessage = Resources.FONTS_TYPE0_ENCODING_VAILID_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.PDF_UA_1, CheckpointName = Resources.PDF_UA_7_21_FONTS, TestName = Resources.PDF_UA_7_21_3_TYPE0_ENCODING, Description = Resources.PDF_UA_7_21_3_TYPE0_ENCODING_DESC };
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "FontsType0Encoding", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
            ActionLogger.GetInstance.Log("Validation", "FontsType0Encoding", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;

            // A disabled check returns SKIPPED and adds no entry.
            if (!Enabled) {
                ActionLogger.GetInstance.Log("Validation", "FontsType0Encoding", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // There is no second filter as in the CIDFontType2 checks, so every Type0 font is
            // examined.
            List<IFont> fonts = getMethod(model).Cast<IFont>().Where((IFont font) => { return font.GetFontSubtype() == "Type0"; }).ToList<IFont>();
            if (fonts.Count == 0) {
                var resultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObject);
                ActionLogger.GetInstance.Log("Validation", "FontsType0Encoding", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Holds failing fonts only, compared with AreFontsEqual, so each set of equal failing
            // fonts is reported once.
            List<IFont> distinctFonts = new List<IFont>();
            foreach (var f in fonts) {
                bool duplicate = false;
                foreach (var d in distinctFonts) {
                    if (ValidationUtilities.AreFontsEqual(f, d)) {
                        duplicate = true;
                        break;
                    }
                }
                if (!duplicate) {
                    IEncoding encoding = f.GetEncodingEntry();
                    // A missing Encoding entry also lands here, because is yields false for null;
                    // so does any IEncoding that is neither kind.
                    if (!(encoding is INameEncoding) && !(encoding is IStreamEncoding)) {
                        distinctFonts.Add(f);
                        var resultObject = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FONTS_TYPE0_ENCODING_VAILID_FAILED, f.GetName()), f, "31-006");
                        resList.Add(resultObject);
                        foreach (var textRun in ValidationUtilities.GetTextRunsForFont(f)) {
                            resultObject.AddElementWithIssue(textRun);
                        }
                        result = ValidationResult.FAILED;
                    }
                    else if (encoding is INameEncoding && !PredefinedCMaps.IsPredefinedCMap((encoding as INameEncoding).GetEncodingName())) {
                        distinctFonts.Add(f);
                        var resultObject = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FONTS_TYPE0_ENCODING_VAILID_FAILED, f.GetName()), f, "31-006");
                        resList.Add(resultObject);
                        foreach (var textRun in ValidationUtilities.GetTextRunsForFont(f)) {
                            resultObject.AddElementWithIssue(textRun);
                        }
                        result = ValidationResult.FAILED;
                    }
                }
            }

            // PASSED here means every distinct Type0 font had a stream or a predefined name.
            if (result == ValidationResult.PASSED) {
                // report successfully passed document
                var resultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObject);
            }
            ActionLogger.GetInstance.Log("Validation", "FontsType0Encoding", "Validate", "Finish");
            return result;
        }
    }
}
