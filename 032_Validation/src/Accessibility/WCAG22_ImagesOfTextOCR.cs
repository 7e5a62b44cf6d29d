/*
 * Registers the images-of-text OCR check under WCAG 2.2 via WCAG2ImagesOfTextOCR. Along with the
 * id, messages and profile, it resets the two OCR settings to their inherited defaults.
 */
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_ImagesOfTextOCR : WCAG2ImagesOfTextOCR
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // Runs once per instance, so OCR settings changed after the first Initialize are not
            // reset by a later call.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_290";
                // Both OCR settings take the inherited Default values; no getMethod is assigned in
                // this class.
                MinimumAreaIntersectionPercentage = DefaultMinimumAreaIntersectionPercentage;
                OCRRenderMode = DefaultOCRRenderMode;
                PassedMessage = Validation.Properties.Resources.OCR_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.OCR_NOT_APPLICABLE;

                // The profile uses checkpoint WCAG_2_1_4 and the WCAG_2_1_4_5 OCR test name and
                // description.
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_4,
                    TestName = Validation.Properties.Resources.WCAG_2_1_4_5_IMAGES_OF_TEXT_OCR,
                    Description = Validation.Properties.Resources.WCAG_2_1_4_5_IMAGES_OF_TEXT_OCR_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
