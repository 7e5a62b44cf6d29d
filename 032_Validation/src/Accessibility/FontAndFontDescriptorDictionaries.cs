/*
 * Checks that every font except Type 0 and Type 3 fonts has a font descriptor dictionary.
 * Initialize sets the id, the font source, the message and the PDF/UA-1 profile, and does this
 * only once. Validate passes non-fonts, Type 0 and Type 3 fonts, and any font that already has a
 * descriptor. It fails the rest with one entry naming the base font and the missing FontDescriptor
 * key.
 */
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Every font other than a Type 0 or Type 3 font must have a font descriptor dictionary.
    /// </summary>
    internal class FontAndFontDescriptorDictionaries : AccessibilityValidatorImpl
    {
        public override bool Initialize()
        {
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_34";
                getMethod = ValidationUtilities.GetFonts;
                PassedMessage = Resources.PDF_UA_7_21_1_FONT_DIACTIONARIES;
                NotApplicableMessage = "";
                _standardProfiles.Add(Standards.PDF_UA_1, new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.PDF_UA_1,
                    CheckpointName = Resources.PDF_UA_7_21_FONTS,
                    TestName = Resources.PDF_UA_7_21_1_FONT_DIACTIONARIES,
                    Description = Resources.PDF_UA_7_21_1_FONT_DIACTIONARIES_DESC
                });
            }
            return true;
        }

        public override ValidationResult Validate(IModelElement element, ref List<ValidationResultObject> resList)
        {
            IFont font = element as IFont;
            // The null test comes first so the later tests never touch a null font. Type 0 and
            // Type 3 fonts are exempt before the descriptor is read.
            if (font == null || font is IType0Font || font is IType3Font || font.GetFontDescriptor() != null)
            {
                // A pass adds no entry; only failures are written to resList.
                return ValidationResult.PASSED;
            }
            resList.Add(ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_NO_ATTRIBUTE, font.GetBaseFont(), "FontDescriptor"), font, "31-001"));
            return ValidationResult.FAILED;
        }
    }
}
