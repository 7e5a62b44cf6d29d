/*
 * All logic sits in UserVerifyPerDocumentValidator; this class only supplies the id, the
 * color-contrast prompt, the USER_VERIFICATION status and a profile under the OBNERIA master
 * requirements.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class OBNERIAColorContrast : UserVerifyPerDocumentValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAColorContrast", "Initialize", "Begin");
            // Runs once, so CustomMessage is reset to empty only on the first call.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_138";

                UserVerifyString = Properties.Resources.OBNERIA_USER_VERIFY_COLOR_CONTRAST;
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = string.Empty;

                StandardProfile sp = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.OBNERIA,
                    CheckpointName = Properties.Resources.OBNERIA_1_MASTER_REQUIREMENTS,
                    TestName = Properties.Resources.OBNERIA_1_13_COLOR_CONTRAST,
                    Description = Properties.Resources.OBNERIA_1_13_COLOR_CONTRAST_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA, sp);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAColorContrast", "Initialize", "Finish");
            return true;
        }
    }
}
