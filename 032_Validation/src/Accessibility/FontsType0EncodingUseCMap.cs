/*
 * Filters the model's fonts down to Type0 fonts whose stream encoding names a parent, and checks
 * each such parent against PredefinedCMaps. When no font remains, one not-applicable entry is
 * added and NOT_APPLICABLE is returned. Each distinct failing font gives one failed entry, code
 * 31-008, whose message names both the font and the parent and which carries the font's text runs.
 * Otherwise one passed entry is added.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;

using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility {
    /// <summary>
    /// Applies only to Type0 fonts with an embedded CMap stream that names a parent through
    /// UseCMap. It fails when that parent is not a predefined CMap.
    /// </summary>
    class FontsType0EncodingUseCMap : AccessibilityValidatorImpl, IAccessibilityValidator {
        public override bool Initialize() {
            ActionLogger.GetInstance.Log("Validation", "FontsType0EncodingUseCMap", "Initialize", "Begin");
            if (!Initialized) {
                Initialized = true;
                // Setup runs once per instance; the Initialized guard stops the profile from being
                // added twice.
                _id = "ACCESS_58";

                getMethod = ValidationUtilities.GetFonts;

                PassedMessage = Resources.FONTS_TYPE0_ENCODING_USECMAP_PASSED;

                NotApplicableMessage = Resources.FONTS_TYPE0_ENCODING_USECMAP_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.PDF_UA_1, CheckpointName = Resources.PDF_UA_7_21_FONTS, TestName = Resources.PDF_UA_7_21_3_TYPE0_ENCODING_USECMAP, Description = Resources.PDF_UA_7_21_3_TYPE0_ENCODING_USECMAP_DESC };
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "FontsType0EncodingUseCMap", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
            ActionLogger.GetInstance.Log("Validation", "FontsType0EncodingUseCMap", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;

            // A disabled check returns SKIPPED and adds nothing to resList.
            if (!Enabled) {
                ActionLogger.GetInstance.Log("Validation", "FontsType0EncodingUseCMap", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // GetUseCMap is checked with string.IsNullOrEmpty, so a null or empty result counts as
            // having no UseCMap.
            List<IFont> fonts = getMethod(model).Cast<IFont>().Where((IFont font) => { return font.GetFontSubtype() == "Type0" && font.GetEncodingEntry() is IStreamEncoding && !string.IsNullOrEmpty((font.GetEncodingEntry() as IStreamEncoding).GetUseCMap()); }).ToList<IFont>();
            // Covers alike documents with no Type0 font, Type0 fonts with a named or other
            // encoding, and streams without a UseCMap.
            if (fonts.Count == 0) {
                var resultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObject);
                ActionLogger.GetInstance.Log("Validation", "FontsType0EncodingUseCMap", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Holds only fonts already reported, so a second font equal to a reported one is
            // skipped. An equal copy of a passing font is checked again.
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
                    // The filter kept only fonts whose entry is an IStreamEncoding with a
                    // non-empty UseCMap, and this line reads that value again.
                    string useCmap = (f.GetEncodingEntry() as IStreamEncoding).GetUseCMap();
                    // Failing when the name is not predefined matches ACCESS_169, where a
                    // predefined name is what passes.
                    if (!PredefinedCMaps.IsPredefinedCMap(useCmap)) {
                        distinctFonts.Add(f);
                        // The format receives the font name and then the UseCMap name.
                        var resultObject = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FONTS_TYPE0_ENCODING_USECMAP_FAILED, f.GetName(), useCmap), f, "31-008");
                        resList.Add(resultObject);
                        foreach (var textRun in ValidationUtilities.GetTextRunsForFont(f)) {
                            resultObject.AddElementWithIssue(textRun);
                        }
                        result = ValidationResult.FAILED;
                    }
                }
            }

            // PASSED here means every distinct font's UseCMap parent was predefined.
            if (result == ValidationResult.PASSED) {
                // report successfully passed document
                var resultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObject);
            }
            ActionLogger.GetInstance.Log("Validation", "FontsType0EncodingUseCMap", "Validate", "Finish");
            return result;
        }
    }
}
