/*
 * Sets up the inherited OCR-based images-of-text check for OBNERIA 2021. Initialize resets the
 * area-intersection percentage and the OCR render mode to their defaults, points the element
 * getter at the document getter, sets the messages and adds the standard profile. It does this
 * once, guarded by Initialized, and returns true on each call.
 */
using System.Resources;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Looks for images of text through the inherited OCR check and reports under OBNERIA 2021.
    /// </summary>
    internal class OBNERIA21_ImagesOfTextOCR : WCAG2ImagesOfTextOCR
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ImagesOfTextOCR", "Initialize", "Begin");
            if (!base.Initialized)
            {
                base.Initialized = true;
                _id = "ACCESS_336";
                // Both tuning values are reset to the defaults held by the inherited check rather
                // than kept as they were.
                MinimumAreaIntersectionPercentage = DefaultMinimumAreaIntersectionPercentage;
                OCRRenderMode = DefaultOCRRenderMode;
                // The element source here is the document getter, not a per-element one.
                getMethod = ValidationUtilities.GetDocuments;
                PassedMessage = Validation.Properties.Resources.OCR_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.OCR_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_4,
                    TestName = Validation.Properties.Resources.WCAG_2_1_4_5_IMAGES_OF_TEXT_OCR,
                    Description = Validation.Properties.Resources.WCAG_2_1_4_5_IMAGES_OF_TEXT_OCR_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ImagesOfTextOCR", "Initialize", "Finish");
            return true;
        }
    }
}
