/*
 * Asks the user once per document to verify comments against OBNERIA master requirement 1.6. The
 * prompt text is the test's description resource, and all reporting is left to
 * UserVerifyPerDocumentValidator.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class OBNERIAComments : UserVerifyPerDocumentValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComments", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_109";
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = string.Empty;

                StandardProfile sp = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.OBNERIA,
                    CheckpointName = Properties.Resources.OBNERIA_1_MASTER_REQUIREMENTS,
                    TestName = Properties.Resources.OBNERIA_1_6_COMMENTS,
                    Description = Properties.Resources.OBNERIA_1_6_COMMENTS_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA, sp);

                // Set inside the guard like the rest, so the prompt is fixed on the first
                // Initialize call and matches the profile Description.
                UserVerifyString = Properties.Resources.OBNERIA_1_6_COMMENTS_DESC;
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAComments", "Initialize", "Finish");
            return true;
        }
    }
}
