/*
 * Checks that each Type0 font whose descendant is a CIDFontType2 font has a CIDToGIDMap that is
 * either a stream or the name Identity. Validate narrows the model's fonts in two stages and
 * returns NOT_APPLICABLE with one entry if either stage leaves nothing. It then reports each
 * distinct failing font once, with its text runs. A missing map also fails here, with the same
 * message and code 31-005 that ACCESS_52 uses, so such a font is reported by both checks.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;

using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility {
    class FontsCIDFontType2CIDToGIDMapType : AccessibilityValidatorImpl, IAccessibilityValidator {
        /// <summary>
        /// The only map name that passes; any other name fails.
        /// </summary>
        private const string Identity = "Identity";
        /// <summary>
        /// Starts uninitialized so that the first Initialize call fills in the id, messages and
        /// profile.
        /// </summary>
        public FontsCIDFontType2CIDToGIDMapType() : base() {
            Initialized = false;
        }

        public override bool Initialize() {
            ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2CIDToGIDMapType", "Initialize", "Begin");
            if (!Initialized) {
                Initialized = true;
                _id = "ACCESS_53";

                getMethod = ValidationUtilities.GetFonts;

                PassedMessage = Resources.CIDFONT_TYPE2_CIDTOGID_TYPE_PASSED;

                // The same resource as ACCESS_52, so both checks give the same text when no
                // CIDFontType2 descendant is found.
                NotApplicableMessage = Resources.CIDFONT_TYPE2_CIDTOGID_EXISTS_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.PDF_UA_1, CheckpointName = Resources.PDF_UA_7_21_FONTS, TestName = Resources.PDF_UA_7_21_3_CIDFONT_TYPE2_CIDTOGID_IDENTITY_OR_STREAM, Description = Resources.PDF_UA_7_21_3_CIDFONT_TYPE2_CIDTOGID_IDENTITY_OR_STREAM_DESC };
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2CIDToGIDMapType", "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList) {
            ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2CIDToGIDMapType", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;

            // A disabled check returns SKIPPED without adding any entry.
            if (!Enabled) {
                ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2CIDToGIDMapType", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Subtypes are compared as exact strings, case included, so only a font reporting
            // exactly Type0 is kept.
            List<IFont> fonts = getMethod(model).Cast<IFont>().Where((IFont font) => { return font.GetFontSubtype() == "Type0"; }).ToList<IFont>();
            if (fonts.Count == 0) {
                var resultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObject);
                ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2CIDToGIDMapType", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // This cast assumes every font with subtype Type0 implements IType0Font; one that does
            // not throws InvalidCastException.
            var type0Fonts = fonts.Cast<IType0Font>().Where((IType0Font font) => { return font.GetDescendantCIDFontSubtype() == "CIDFontType2"; }).ToList();
            if (type0Fonts.Count == 0) {
                var resultObject = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultObject);
                ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2CIDToGIDMapType", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Holds only fonts already reported, so a later equal font is skipped only if its twin
            // failed.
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
                    if (type0Font.GetDescendantCIDFontSubtype() == "CIDFontType2") {
                        IDescendantCIDFont descCIDFont = type0Font.GetDescendantCIDFont();

                        if (descCIDFont.HasCIDToGIDMap()) {
                            // && binds tighter than ||, so this fails when the map is a name other
                            // than Identity, or when its type is unknown. Traced: the name
                            // Identity passes, any other name fails with 31-004, and a stream
                            // passes.
                            if (descCIDFont.GetCIDToGIDMapType() == "name" && descCIDFont.GetCIDToGIDMap() != Identity ||
                                descCIDFont.GetCIDToGIDMapType() == "unknown") {
                                distinctFonts.Add(f);
                                var resultObject = ValidationUtilities.CreateFailedEntry(sID, Resources.CIDFONT_TYPE2_CIDTOGID_TYPE_FAILED, f, "31-004");
                                resList.Add(resultObject);
                                foreach (var textRun in ValidationUtilities.GetTextRunsForFont(f)) {
                                    resultObject.AddElementWithIssue(textRun);
                                }
                                result = ValidationResult.FAILED;
                            }
                        }
                        else {
                            // No CIDToGIDMap at all: code 31-005, as in ACCESS_52.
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
            }

            // PASSED here means at least one CIDFontType2 descendant was checked and none failed.
            if (result == ValidationResult.PASSED) {
                // report successfully passed document
                var resultObject = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultObject);
            }
            ActionLogger.GetInstance.Log("Validation", "FontsCIDFontType2CIDToGIDMapType", "Validate", "Finish");
            return result;
        }
    }
}
