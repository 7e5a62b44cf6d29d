/*
 * Registers the non-text contrast check under id ACCESS_291 for WCAG 2.2 on top of the WCAG 2
 * validator, pointing it at the model's images and turning on detailed logging.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_NonTextContrast : WCAG2NonTextContrast
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_NonTextContrast", "Initialize", "Begin");

            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_291";

                getMethod = ValidationUtilities.GetImages;
                NotApplicableMessage = Properties.Resources.IMAGES_ACCESSIBILITY_NOT_APPLICABLE;
                // Among these WCAG 2.2 setups, only this one sets GenerateDetailedLog. It also
                // assigns no passed message, only the not-applicable text.
                GenerateDetailedLog = true;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_1_4,
                    TestName = Properties.Resources.WCAG_2_1_4_11_Non_Text_Contrast,
                    Description = Properties.Resources.WCAG_2_1_4_11_Non_Text_Contrast_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_NonTextContrast", "Initialize", "Finish");
            return true;
        }
    }
}
