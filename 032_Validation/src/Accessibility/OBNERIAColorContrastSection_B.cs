/*
 * Derives from OBNERIAColorContrast to reuse its per-document user verification, giving it a new
 * id and filing it under OBNERIA 2018 Section B checkpoint 2.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class OBNERIAColorContrastSection_B : OBNERIAColorContrast
    {
        /// <summary>
        /// The whole setup is replaced, not added to, so the base OBNERIA profile is not registered
        /// here; only the 2018 profile is.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAColorContrastSection_B", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_193";

                // The prompt shown to the user is the checkpoint's own description resource, the
                // same text used as the profile Description below.
                UserVerifyString = Properties.Resources.OBNERIA_CHECKPOINT_B_2_DESC;
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = string.Empty;

                StandardProfile sp = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.OBNERIA_2018,
                    CheckpointName = Properties.Resources.OBNERIA_SECTION_B,
                    TestName = Properties.Resources.OBNERIA_CHECKPOINT_B_2,
                    Description = Properties.Resources.OBNERIA_CHECKPOINT_B_2_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, sp);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAColorContrastSection_B", "Initialize", "Finish");
            return true;
        }
    }
}
