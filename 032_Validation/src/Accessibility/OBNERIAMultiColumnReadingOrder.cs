/*
 * Configures a per-document user-verification check for multi-column reading order under the
 * OBNERIA standard. Validate is not overridden, so the inherited UserVerifyPerDocumentValidator
 * logic runs with the id, message, status and custom message set in Initialize, which must
 * therefore be called first.
 */
using CyviDor;
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    internal class OBNERIAMultiColumnReadingOrder : UserVerifyPerDocumentValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMultiColumnReadingOrder", "Initialize", "Begin");
            // The guard makes setup happen once per instance, so repeated Initialize calls still
            // return true without adding the profile again.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_137";
                UserVerifyString = Resources.OBNERIA_USER_VERIFY_MULTICOLUMN;
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = string.Empty;

                StandardProfile profileWCAG20_2 = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_3_TAGGING_ACCESSIBILITY_READING,
                    TestName = Resources.OBNERIA_3_6_MULTICOLUMN,
                    Description = Resources.OBNERIA_3_6_MULTICOLUMN_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA, profileWCAG20_2);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMultiColumnReadingOrder", "Initialize", "Finish");
            return true;
        }
    }
}
