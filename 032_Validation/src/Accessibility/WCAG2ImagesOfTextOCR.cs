/*
 * Configures the WCAG 2.1 OCR images-of-text check on top of WCAGImagesOfTextOCR. It sets the OCR
 * settings to their defaults, uses the documents as elements, sets the messages, and registers one
 * profile.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2ImagesOfTextOCR : WCAGImagesOfTextOCR
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2ImagesOfTextOCR", "Initialize", "Begin");

            // The guard limits this block to the first call.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_234";
                // The two OCR settings are reset to their defaults on the first Initialize only.
                // Values set before that call are overwritten; values set after it are kept.
                MinimumAreaIntersectionPercentage = DefaultMinimumAreaIntersectionPercentage;
                OCRRenderMode = DefaultOCRRenderMode;

                // Selects the model's documents as the elements to inspect.
                getMethod = ValidationUtilities.GetDocuments;
                PassedMessage = Properties.Resources.OCR_PASSED;
                NotApplicableMessage = Properties.Resources.OCR_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_1_4,
                    TestName = Properties.Resources.WCAG_2_1_4_5_IMAGES_OF_TEXT_OCR,
                    Description = Properties.Resources.WCAG_2_1_4_5_IMAGES_OF_TEXT_OCR_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2ImagesOfTextOCR", "Initialize", "Finish");
            return true;
        }
        #endregion

    }
}
