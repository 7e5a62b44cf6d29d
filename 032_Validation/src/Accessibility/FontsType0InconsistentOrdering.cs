/*
 * Checks that each distinct Type 0 font with an encoding dictionary has the same Ordering as the
 * Ordering of its CMap, as PDF/UA requires. Initialize sets the id, sets GetFonts as the font
 * source and registers the PDF/UA profile, and it must run before Validate uses getMethod.
 * Validate filters the fonts, skips repeats of fonts already reported, and adds one failed entry
 * per mismatching font or a single passed or not-applicable entry.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;

namespace Validation.Accessibility
{
    /// <summary>
    /// For Type 0 fonts containing an Encoding dictionary, the Ordering entry in the
    /// CIDSystemInfo dictionary shall be consistent with the Ordering value, if any, of the
    /// CIDSystemInfo dictionary belonging to the associated CMap.
    /// </summary>
    class FontsType0InconsistentOrdering : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Initialized starts false so the first Initialize call does the setup.
        /// </summary>
        public FontsType0InconsistentOrdering()
        {
            Initialized = false;
        }

        /// <summary>
        /// Repeated calls return true without touching the fields, so the profile is added to
        /// _standardProfiles only once.
        /// </summary>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentOrdering", "Initialize", "Begin");
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentOrdering", "Initialize", "Finish");
                return true;
            }
            Initialized = true;
            _id = "ACCESS_49";
            getMethod = ValidationUtilities.GetFonts;
            PassedMessage = Validation.Properties.Resources.FONT_TYPE0_CONSISTENT_ORDERING_PASSED;
            NotApplicableMessage = Validation.Properties.Resources.FONT_TYPE0_NOT_APPLICABLE;


            StandardProfile profile = new StandardProfile
            {
                StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Validation.Properties.Resources.PDF_UA_1,
                CheckpointName = Validation.Properties.Resources.PDF_UA_7_21_FONTS,
                TestName = Validation.Properties.Resources.PDF_UA_7_21_3_TYPE0_ORDERING,
                Description = Validation.Properties.Resources.PDF_UA_7_21_3_TYPE0_ORDERING_DESC
            };
            _standardProfiles.Add(Standards.PDF_UA_1, profile);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentOrdering", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// A disabled check returns SKIPPED and adds nothing to resList.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentOrdering", "Validate", "Begin");
            ValidationResult res = ValidationResult.PASSED;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentOrdering", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Filter by Type0 font with non-identity encoding
            List<IFont> typeFonts = getMethod(model).Cast<IFont>().Where(font => font.GetFontSubtype() == "Type0" && font.GetEncoding() != "Identity-H" && font.GetEncoding() != "Identity-V").ToList();
            // Only Type0 fonts whose encoding is neither "Identity-H" nor "Identity-V" are
            // counted, and a font with no encoding value is kept by that filter. If none remain,
            // one not-applicable entry covers the check.
            if (typeFonts.Count == 0)
            {
                ValidationResultObject entry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(entry);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentOrdering", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Get rid of duplicates
            List<IFont> validatedFonts = new List<IFont>();
            // validatedFonts holds only fonts already reported, so a later font that AreFontsEqual
            // matches to one of them is skipped and reported once.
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

                IType0Font type0 = font as IType0Font;
                // A font without an encoding dictionary passes whatever its Ordering is. With a
                // dictionary, any difference between the two orderings, for example "Japan1"
                // against "GB1", fails.
                if (type0.HasEncodingDictionary() && (type0.GetOrdering() != type0.GetEncodingOrdering()))
                {
                    validatedFonts.Add(font);
                    // The font itself is attached as the entry's element, and the text runs that
                    // use it are listed as the places where the issue appears.
                    ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Validation.Properties.Resources.FONT_TYPE0_ORDERING_FAILED, font.GetName()), font, "31-002");
                    resList.Add(entry);

                    foreach (ITextRun run in ValidationUtilities.GetTextRunsForFont(font))
                    {
                        entry.AddElementWithIssue(run);
                    }

                    res = ValidationResult.FAILED;
                }
            }

            // The passed entry is added only when no font failed.
            if (res == ValidationResult.PASSED)
            {
                ValidationResultObject entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(entry);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentOrdering", "Validate", "Finish");
            return res;
        }
    }
}
