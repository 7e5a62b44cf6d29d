/*
 * Defines two per-document checks configured with a fixed USER_VERIFICATION status, asking the
 * user to confirm that an automated accessibility checker was run. Each Initialize only configures
 * the base per-document validator: the id, the prompt, the status, an empty custom message and one
 * checkpoint profile. The Section_A subclass repeats this setup with its own id and an OBNERIA
 * 2018 profile instead of calling the base Initialize.
 */
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// Per-document OBNERIA check whose fixed result is USER_VERIFICATION. The user must confirm that
    /// an automated accessibility checker was run.
    /// </summary>
    class OBNERIAAccessibilityChecker : UserVerifyPerDocumentValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAAccessibilityChecker", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_128";
                
                UserVerifyString = Resources.OBNERIA_USER_VERIFY_AUTOMATED_CHECKER;
                // The status is set here rather than derived from the model.
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = string.Empty;
                StandardProfile standardProfile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.OBNERIA, CheckpointName = Resources.OBNERIA_2_LAYOUT_FORMATTING, TestName = Resources.OBNERIA_2_5_AUTOMATED_CHECKER, Description = Resources.OBNERIA_2_5_AUTOMATED_CHECKER_DESC };
                this._standardProfiles.Add(Standards.OBNERIA, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAAccessibilityChecker", "Initialize", "Finish");
            return true;
        }
    }

    /// <summary>
    /// The same per-document check filed under OBNERIA 2018 Section A with its own id. It overrides
    /// Initialize completely, so the base OBNERIA profile is not added.
    /// </summary>
    class OBNERIAAccessibilityCheckerSection_A : OBNERIAAccessibilityChecker
    {
        /// <summary>
        /// Initialized guards this body and the base body is never called. So this instance gets
        /// only the ACCESS_213 id and the OBNERIA_2018 key in _standardProfiles.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAAccessibilityCheckerSection_A", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_213";
                UserVerifyString = Resources.OBNERIA_USER_VERIFY_AUTOMATED_CHECKER;
                PerDocumentValidationStatus = ValidationResult.USER_VERIFICATION;
                CustomMessage = string.Empty;
                StandardProfile standardProfile = new StandardProfile { StandardCategory = Resources.ACCESSIBILITY_CATEGORY, StandardName = Resources.OBNERIA_2018, CheckpointName = Resources.OBNERIA_SECTION_A, TestName = Resources.OBNERIA_CHECKPOINT_A_4, Description = Resources.OBNERIA_CHECKPOINT_A_4_DESC };
                this._standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAAccessibilityCheckerSection_A", "Initialize", "Finish");
            return true;
        }
    }
}
