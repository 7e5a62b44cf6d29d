/*
 * Checks that each distinct Type 0 font with an encoding dictionary has a Supplement no lower than
 * the Supplement of its CMap, under the PDF/UA font rules. Initialize assigns the id, the GetFonts
 * source, the messages and the PDF/UA profile, and Validate needs getMethod set by that call.
 * Validate filters to Type0 fonts without an identity encoding and reports each mismatching font
 * once with its text runs. When nothing fails it adds one passed entry, and when no font qualifies
 * it adds one not-applicable entry.
 */
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;

namespace Validation.Accessibility
{
    /// <summary>
    /// For Type 0 fonts containing an Encoding dictionary, the Supplement entry in the
    /// CIDSystemInfo dictionary shall be consistent with the Supplement value, if any, of the
    /// CIDSystemInfo dictionary belonging to the associated CMap.
    /// </summary>
    class FontsType0InconsistentSupplement : AccessibilityValidatorImpl
    {
        /// <summary>
        /// The constructor only clears Initialized, wrapped in begin and finish log calls.
        /// </summary>
        public FontsType0InconsistentSupplement()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentSupplement", "FontsType0InconsistentSupplement", "Begin");
            Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentSupplement", "FontsType0InconsistentSupplement", "Finish");
        }

        /// <summary>
        /// After the first successful call this returns true at once, which keeps the profile from
        /// being registered twice.
        /// </summary>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentSupplement", "Initialize", "Begin");
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentSupplement", "Initialize", "Finish");
                return true;
            }
            Initialized = true;

            _id = "ACCESS_50";
            getMethod = ValidationUtilities.GetFonts;
            PassedMessage = Validation.Properties.Resources.FONT_TYPE0_CONSISTENT_SUPPLEMENT_PASSED;
            NotApplicableMessage = Validation.Properties.Resources.FONT_TYPE0_NOT_APPLICABLE;


            StandardProfile profile = new StandardProfile
            {
                StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Validation.Properties.Resources.PDF_UA_1,
                CheckpointName = Validation.Properties.Resources.PDF_UA_7_21_FONTS,
                TestName = Validation.Properties.Resources.PDF_UA_7_21_3_TYPE0_SUPPLEMENT,
                Description = Validation.Properties.Resources.PDF_UA_7_21_3_TYPE0_SUPPLEMENT_DESC
            };
            _standardProfiles.Add(Standards.PDF_UA_1, profile);

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentSupplement", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// A disabled check returns SKIPPED and adds no entry.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentSupplement", "Validate", "Begin");
            ValidationResult res = ValidationResult.PASSED;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentSupplement", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            //Filter by Type0 font with non-identity encoding
            List<IFont> typeFonts = getMethod(model).Cast<IFont>().Where(font => font.GetFontSubtype() == "Type0" && font.GetEncoding() != "Identity-H" && font.GetEncoding() != "Identity-V").ToList();
            // No Type0 font without an identity encoding was found, so the whole check is reported
            // as not applicable.
            if (typeFonts.Count == 0)
            {
                ValidationResultObject entry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(entry);
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentSupplement", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Get rid of duplicates
            List<IFont> validatedFonts = new List<IFont>();
            // Fonts already reported are kept in validatedFonts, and a later font that
            // AreFontsEqual matches to one of them is skipped.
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
                // Unlike the Registry and Ordering checks, this is a numeric comparison and only a
                // lower font value fails. For example, a font Supplement of 2 against a CMap
                // Supplement of 4 fails, while 4 against 4 or 6 against 4 passes. Fonts without an
                // encoding dictionary are not compared.
                if (type0.HasEncodingDictionary() && (type0.GetSupplement() < type0.GetEncodingSupplement()))
                {
                    validatedFonts.Add(font);
                    // The failing font is attached to the entry with code 31-003, and the loop
                    // below lists each text run drawn with it.
                    ValidationResultObject entry = ValidationUtilities.CreateFailedEntry(sID, string.Format(Validation.Properties.Resources.FONT_TYPE0_SUPPLEMENT_FAILED, font.GetName()), font, "31-003");
                    resList.Add(entry);

                    foreach (ITextRun run in ValidationUtilities.GetTextRunsForFont(font))
                    {
                        entry.AddElementWithIssue(run);
                    }

                    res = ValidationResult.FAILED;
                }
            }

            // The passed entry is added only when no font produced a failed entry.
            if (res == ValidationResult.PASSED)
            {
                ValidationResultObject entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(entry);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "FontsType0InconsistentSupplement", "Validate", "Finish");
            return res;
        }
    }
}
