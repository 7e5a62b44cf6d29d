/*
 * Registers the inherited non-text contrast check under OBNERIA 2021 with an image getter, a
 * not-applicable message and detailed logging turned on. Initialize does this once behind the
 * Initialized flag and returns true on each call.
 */
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    // OBNERIA21_NonTextContrast
    internal class OBNERIA21_NonTextContrast : WCAG22_NonTextContrast
	{
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_NonTextContrast", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_337";
                getMethod = ValidationUtilities.GetImages;

                NotApplicableMessage = Validation.Properties.Resources.IMAGES_ACCESSIBILITY_NOT_APPLICABLE;

                // Detailed logging is set explicitly here rather than left as inherited, and this
                // method sets no passed message.
                GenerateDetailedLog = true;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_4,
                    TestName = Validation.Properties.Resources.WCAG_2_1_4_11_Non_Text_Contrast,
                    Description = Validation.Properties.Resources.WCAG_2_1_4_11_Non_Text_Contrast_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_NonTextContrast", "Initialize", "Finish");
            return true;
        }
    }
}
