/*
 * Configures the alternate-format base check for one OBNERIA checkpoint with a fixed
 * USER_VERIFICATION status. Initialize sets the id, prompt and profile once and does not inspect
 * the model itself.
 */
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// Per-document OBNERIA check for alternate formats. The user must confirm it, and its description
    /// also serves as the prompt.
    /// </summary>
    class OBNERIAAlternateFormat : AlternateFormatAccessibility
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternateFormat", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_89";
                // The same resource string serves as both the prompt and the profile description,
                // so editing it changes both.
                UserVerifyString = Resources.OBNERIA_1_12_ALTERNATE_FORMAT_DESC;
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = string.Empty;
                StandardProfile standardProfile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.OBNERIA, CheckpointName = Resources.OBNERIA_1_MASTER_REQUIREMENTS, TestName = Resources.OBNERIA_1_12_ALTERNATE_FORMAT, Description = Resources.OBNERIA_1_12_ALTERNATE_FORMAT_DESC };
                this._standardProfiles.Add(Standards.OBNERIA, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAAlternateFormat", "Initialize", "Finish");
            return true;
        }
    }
}
