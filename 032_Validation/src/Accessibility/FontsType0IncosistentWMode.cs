/*
 * Checks that each Type0 font with a stream encoding gives the same WMode in its CMap stream as in
 * the stream's dictionary. Validate keeps fonts whose subtype is Type0 and whose encoding entry
 * type is the string stream, and returns NOT_APPLICABLE with one entry when none are left.
 * Otherwise it parses each font's CMap with CMapBuilder and compares the two values. Each distinct
 * mismatching font yields one failed entry, code 31-007, with its text runs, and with no mismatch
 * one passed entry is added.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;

using Validation.Properties;

namespace Validation.Accessibility {
    class FontsType0IncosistentWMode : AccessibilityValidatorImpl, IAccessibilityValidator {
        /// <summary>
        /// The constructor only logs and clears Initialized, so Initialize performs its setup on
        /// the first call.
        /// </summary>
        public FontsType0IncosistentWMode() : base() {
            ActionLogger.GetInstance.Log("Validation", "FontsType0IncosistentWMode", "FontsType0IncosistentWMode", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "FontsType0IncosistentWMode", "FontsType0IncosistentWMode", "Finish");
        }

        public override bool Initialize() {
            ActionLogger.GetInstance.Log("Validation", "FontsType0IncosistentWMode", "Initialize", "Begin");
            if (!Initialized) {
                Initialized = true;
                _id = "ACCESS_57";

                getMethod = ValidationUtilities.GetFonts;

                PassedMessage = Resources.FONT_TYPE0_CONSISTENT_WMODE_PASSED;

                NotApplicableMessage = Resources.FONT_TYPE0_CONSISTENT_WMODE_NOT_APPLICABLE;



                StandardProfile profile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.PDF_UA_1, CheckpointName = Resources.PDF_UA_7_21_FONTS, TestName = Resources.PDF_UA_7_21_3_TYPE0_WMODE, Description = Resources.PDF_UA_7_21_3_TYPE0_WMODE_DESC };
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "FontsType0IncosistentWMode", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "FontsType0IncosistentWMode", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;

            // A disabled check returns SKIPPED and adds no entry.
            if (!Enabled) {
                ActionLogger.GetInstance.Log("Validation", "FontsType0IncosistentWMode", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Selection uses the GetEncodingEntryType string, compared exactly, rather than
            // testing the entry's runtime type.
            List<IFont> fonts = getMethod(model).Cast<IFont>().Where((IFont font) => { return font.GetFontSubtype() == "Type0" && font.GetEncodingEntryType() == "stream"; }).ToList<IFont>();
            if (fonts.Count == 0) {
                var resultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObject);
                ActionLogger.GetInstance.Log("Validation", "FontsType0IncosistentWMode", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Only mismatching fonts are kept, so a font that passes is parsed again each time an
            // equal font follows it.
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
                    IStreamEncoding encodingStream = f.GetEncodingEntry() as IStreamEncoding;
                    // The stream text is parsed afresh for every font that reaches this line. Any
                    // inequality between the parsed WMode and the dictionary WMode fails, and
                    // equal values pass.
                    if (CMapBuilder.Build(encodingStream.GetStreamString()).GetStreamWMode() != encodingStream.GetDictionaryWMode()) {
                        distinctFonts.Add(f);
                        var resultObject = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FONT_TYPE0_CONSISTENT_WMODE_FAILED, f.GetName()), f, "31-007");
                        resList.Add(resultObject);
                        foreach (var textRun in ValidationUtilities.GetTextRunsForFont(f)) {
                            resultObject.AddElementWithIssue(textRun);
                        }
                        result = ValidationResult.FAILED;
                    }
                }
            }

            // PASSED here means every checked stream agreed with its dictionary.
            if (result == ValidationResult.PASSED) {
                // report successfully passed document
                var resultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObject);
            }
            ActionLogger.GetInstance.Log("Validation", "FontsType0IncosistentWMode", "Validate", "Finish");
            return result;
        }
    }
}
