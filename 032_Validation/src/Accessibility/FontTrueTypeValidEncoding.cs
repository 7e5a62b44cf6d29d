/*
 * Checks every distinct TrueType font in a model against the PDF/UA rule on font encodings and
 * records one result entry per failing font, or a single passed or not-applicable entry.
 * Initialize sets the check id, the font source and the messages, and registers the PDF/UA
 * profile. Validate reads the fonts through getMethod, which Initialize assigns, so Initialize
 * must run before Validate. A non-symbolic font must name MacRomanEncoding, MacExpertEncoding or
 * WinAnsiEncoding, either directly or as the BaseEncoding of an encoding dictionary. A symbolic
 * font must carry no encoding at all.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;

namespace Validation.Accessibility
{
    /// <summary>
    /// All TrueType fonts shall specify an encoding dictionary containing either the
    /// MacRomanEncoding, MacExpertEncoding or WinAnsiEncoding values.
    /// </summary>
    class FontTrueTypeValidEncoding : AccessibilityValidatorImpl
    {
        /// <summary>
        /// The allowed names are matched with an exact, case-sensitive string comparison, so
        /// "WinAnsiEncoding" passes and "winansiencoding" fails. The constants can be declared
        /// below this array because const values are fixed at compile time.
        /// </summary>
        private string[] _standardEncodings = new string[] { MacExpertEncoding, MacRomanEncoding, WinAnsiEncoding };
        private const string MacRomanEncoding = "MacRomanEncoding";
        private const string MacExpertEncoding = "MacExpertEncoding";
        private const string WinAnsiEncoding = "WinAnsiEncoding";

        /// <summary>
        /// Calling this again after the first time only logs and returns true, so the profile below
        /// is registered once however often Initialize is called.
        /// </summary>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontTrueTypeValidEncoding", "Initialize", "Begin");
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontTrueTypeValidEncoding", "Initialize", "Finish");
                return true;
            }
            Initialized = true;

            _id = "ACCESS_56";
            getMethod = ValidationUtilities.GetFonts;
            PassedMessage = Validation.Properties.Resources.FONTS_TRUETYPE_ENCODING_EXISTS_PASSED;
            NotApplicableMessage = Validation.Properties.Resources.FONTS_TRUETYPE_ENCODING_EXISTS_NOT_APPLICABLE;


            StandardProfile profile = new StandardProfile
            {
                StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Validation.Properties.Resources.PDF_UA_1,
                CheckpointName = Validation.Properties.Resources.PDF_UA_7_21_FONTS,
                TestName = Validation.Properties.Resources.PDF_UA_7_21_6_TRUETYPE_ENCODING,
                Description = Validation.Properties.Resources.PDF_UA_7_21_6_TRUETYPE_ENCODING_DESC
            };
            // The profile is keyed by PDF_UA_1, and the Initialized guard above keeps this Add
            // from running a second time.
            _standardProfiles.Add(Standards.PDF_UA_1, profile);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontTrueTypeValidEncoding", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Returns SKIPPED, NOT_APPLICABLE, FAILED or PASSED. Entries are appended to resList,
        /// which the caller owns and which may already hold entries from other checks.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontTrueTypeValidEncoding", "Validate", "Begin");
            ValidationResult res = ValidationResult.PASSED;

            // A disabled check adds nothing to resList.
            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontTrueTypeValidEncoding", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Get all TrueType fonts
            List<IFont> typeFonts = getMethod(model).Cast<IFont>().Where(font => font.GetFontSubtype() == "TrueType").ToList();
            // The model has no font whose subtype is exactly "TrueType", so one not-applicable
            // entry stands for the whole check.
            if (typeFonts.Count == 0)
            {
                ValidationResultObject entry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(entry);

                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontTrueTypeValidEncoding", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Get rid of duplicates
            List<IFont> validatedFonts = new List<IFont>();
            // Only fonts that fail are added to validatedFonts, so a later font that AreFontsEqual
            // matches to an already reported font is skipped and reported once. Fonts that pass
            // are not recorded and are checked again if they repeat.
            foreach (IFont font in typeFonts)
            {
                bool alreadyContains = false;
                foreach (IFont validated in validatedFonts)
                {
                    if (ValidationUtilities.AreFontsEqual(font, validated))
                    {
                        alreadyContains = true;
                        break;
                    }
                }

                if (alreadyContains)
                    continue;

                // All TrueType fonts shall specify an encoding dictionary containing either the
                // MacRomanEncoding, MacExpertEncoding or WinAnsiEncoding values.
                if (!font.IsSymbolic())
                {
                    // With no encoding value and no encoding dictionary the font fails as having
                    // no encoding. With no encoding value but a dictionary entry, the font falls
                    // through to the dictionary check below.
                    if (String.IsNullOrEmpty(font.GetEncoding()))
                    {
                        if (String.IsNullOrEmpty(font.GetEncodingEntryType()) || font.GetEncodingEntryType() != "dictionary")
                        {
                            validatedFonts.Add(font);
                            ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Validation.Properties.Resources.FONTS_TRUETYPE_ENCODING_EXISTS_FAILED, font.GetName()), null, "31-019");
                            resList.Add(entry);

                            foreach(ITextRun run in ValidationUtilities.GetTextRunsForFont(font))
                            {
                                entry.AddElementWithIssue(run);
                            }

                            res = ValidationResult.FAILED;
                            // Skipping the remaining checks keeps each font to one failed entry.
                            continue;
                        }
                    }

                    // This branch is also reached when GetEncoding returns a value. If the entry
                    // type is neither "dictionary" nor "name", no further check is made and the
                    // font counts as passing.
                    if (font.GetEncodingEntryType() == "dictionary")    // Check the BaseEncoding value
                    {
                        string currEncoding = ((font.GetEncodingEntry() as IDictionaryEncoding).GetBaseEncoding());
                        // A dictionary without a BaseEncoding fails with its own message and code,
                        // 31-020, separate from the unknown-name failure 31-021 below.
                        if (String.IsNullOrEmpty(currEncoding))
                        {
                            validatedFonts.Add(font);
                            ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Validation.Properties.Resources.FONTS_TRUETYPE_BASEENCODING_EXISTS_FAILED, font.GetName()), null, "31-020");
                            resList.Add(entry);

                            foreach (ITextRun run in ValidationUtilities.GetTextRunsForFont(font))
                            {
                                entry.AddElementWithIssue(run);
                            }

                            res = ValidationResult.FAILED;
                        }
                        else if (!_standardEncodings.Contains(currEncoding))
                        {
                            validatedFonts.Add(font);
                            ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Validation.Properties.Resources.FONTS_TRUETYPE_BASEENCODING_VALID_FAILED, font.GetName()), null, "31-021");
                            resList.Add(entry);

                            foreach (ITextRun run in ValidationUtilities.GetTextRunsForFont(font))
                            {
                                entry.AddElementWithIssue(run);
                            }

                            res = ValidationResult.FAILED;
                        }
                    }
                    else if (font.GetEncodingEntryType() == "name")     // Check the encoding name
                    {
                        // A name entry is checked against the same three names as a dictionary
                        // BaseEncoding and fails with the same code, 31-021.
                        INameEncoding encoding = ((INameEncoding)font.GetEncodingEntry());
                        if (!_standardEncodings.Contains(encoding.GetEncodingName()))
                        {
                            validatedFonts.Add(font);
                            ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Validation.Properties.Resources.FONTS_TRUETYPE_BASEENCODING_VALID_FAILED, font.GetName()), null, "31-021");
                            resList.Add(entry);

                            foreach (ITextRun run in ValidationUtilities.GetTextRunsForFont(font))
                            {
                                entry.AddElementWithIssue(run);
                            }

                            res = ValidationResult.FAILED;
                        }
                    }
                }
                else
                {
                    // A symbolic font passes only when it has no encoding value and its entry type
                    // is empty or "unknown". For example, entry type "name" fails, and entry type
                    // "unknown" with encoding "WinAnsiEncoding" also fails.
                    if ((!String.IsNullOrEmpty(font.GetEncodingEntryType()) && font.GetEncodingEntryType() != "unknown") || // check dictionary entry must be empty
                        !String.IsNullOrEmpty(font.GetEncoding()))                                                          // check encoding is not assigned
                    {
                        validatedFonts.Add(font);
                        ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Validation.Properties.Resources.FONTS_TRUETYPE_SYMBOLIC_ENCODING_EXISTS_FAILED, font.GetName()), null, "31-024");
                        resList.Add(entry);

                        foreach (ITextRun run in ValidationUtilities.GetTextRunsForFont(font))
                        {
                            entry.AddElementWithIssue(run);
                        }

                        res = ValidationResult.FAILED;
                    }
                }
            }

            // res stays PASSED only when no font failed, so the passed entry is never added
            // alongside failed ones.
            if (res == ValidationResult.PASSED)
            {
                ValidationResultObject entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(entry);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontTrueTypeValidEncoding", "Validate", "Finish");
            return res;
        }
    }
}
