/*
 * Reports PDF/UA fonts that are not embedded. Initialize fills in the check's id, its font source,
 * its messages and one PDF/UA-1 profile, and Validate then walks the model's fonts. Each
 * non-embedded font that is used for rendering, and is not equal to one already reported, adds a
 * failed entry that carries the text runs drawn with it. If none fails, one passed entry is added
 * instead.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;

using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility {
    class FontNotEmbeddedAccessibility : AccessibilityValidatorImpl, IAccessibilityValidator {
        public override bool Initialize() {
            ActionLogger.GetInstance.Log("Validation", "FontNotEmbeddedAccessibility", "Initialize", "Begin");
            // The Initialized guard keeps these assignments, and above all the profile Add, from
            // running a second time on the same instance.
            if (!Initialized) {
                Initialized = true;
                _id = "ACCESS_46";

                getMethod = ValidationUtilities.GetFonts;

                PassedMessage = Resources.FONTS_EMBEDDED_PASSED;

                // Empty because Validate has no not-applicable path: a model with no fonts ends as
                // PASSED.
                NotApplicableMessage = "";

                StandardProfile profile = new StandardProfile {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.PDF_UA_1,
                    CheckpointName = Resources.PDF_UA_7_21_FONTS,
                    TestName = Resources.PDF_UA_7_21_4_EMBEDDING,
                    Description = Resources.PDF_UA_7_21_4_EMBEDDING_DESC
                };
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "FontNotEmbeddedAccessibility", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
            ActionLogger.GetInstance.Log("Validation", "FontNotEmbeddedAccessibility", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;

            // A disabled check returns SKIPPED and adds nothing to resList.
            if (!Enabled) {
                ActionLogger.GetInstance.Log("Validation", "FontNotEmbeddedAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Cast throws if GetFonts yields anything that is not an IFont. The Where is deferred
            // and runs only as the loop below enumerates it.
            var retrievedFonts = getMethod(model).Cast<IFont>();
            var notEmbeddedFonts = retrievedFonts.Where((IFont font) => { return !font.IsEmbedded(); });

            // Holds only reported fonts, so a duplicate is a font equal by AreFontsEqual to one
            // already failed. A non-embedded font skipped as unused for rendering is not kept, so
            // an equal font after it is tested again.
            List<IFont> distinctFonts = new List<IFont>();
            foreach (var f1 in notEmbeddedFonts) {
                bool duplicate = false;
                foreach (var f2 in distinctFonts) {
                    if (ValidationUtilities.AreFontsEqual(f1, f2)) {
                        duplicate = true;
                        break;
                    }
                }

                if (!duplicate && ValidationUtilities.IsFontUsedForRendering(f1)) {
                    distinctFonts.Add(f1);
                    // No font object is passed; the text runs added below show where the font is
                    // used. Example: non-embedded A, A2 and B, with A and A2 equal and all
                    // rendered, give two failed entries, for A and B.
                    var resultObject = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FONT_NOT_EMBEDDED, f1.GetName()), null, "31-009");
                    resList.Add(resultObject);
                    foreach (var textRun in ValidationUtilities.GetTextRunsForFont(f1)) {
                        resultObject.AddElementWithIssue(textRun);
                    }
                    result = ValidationResult.FAILED;
                }
            }

            if (result == ValidationResult.PASSED) {
                // report successfully passed document
                var resultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObject);
            }
            ActionLogger.GetInstance.Log("Validation", "FontNotEmbeddedAccessibility", "Validate", "Finish");
            return result;
        }
    }
}
