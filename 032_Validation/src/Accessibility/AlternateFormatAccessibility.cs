/*
 * Per-document accessibility check ACCESS_88. It gives the whole document a user-verification
 * status, asking the user to confirm an alternate text-only format under Section 508. Initialize
 * fills in the id, message and status and registers one standard profile. The Initialized flag
 * keeps repeated calls from redoing this setup.
 */
using System;
using Validation.Properties;
using ResourceManager = Validation.Properties.Resources;

namespace Validation.Accessibility
{
    class AlternateFormatAccessibility : UserVerifyPerDocumentValidator
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "AlternateFormatAccessibility", "Initialize", "Begin");
            if (!Initialized)
            {
                // Set before the setup runs, so later calls skip straight to the return.
                Initialized = true;
                _id = "ACCESS_88";
                UserVerifyString = ResourceManager.USER_VERIFY_ALTERNATE_TEXT_ONLY;
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = String.Empty;
                StandardProfile si508 = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.S508,
                    CheckpointName = Properties.Resources.S508_K,
                    TestName = Properties.Resources.S508_K_ALTERNATE,
                    Description = Properties.Resources.S508_K_ALTERNATE_DESC
                };
                // The profile is keyed by standard, so this check is filed under Section 508.
                _standardProfiles.Add(Standards.S508, si508);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "AlternateFormatAccessibility", "Initialize", "Finish");
            // Returns true on the first call and on every later call alike.
            return true;
        }
    }
}
