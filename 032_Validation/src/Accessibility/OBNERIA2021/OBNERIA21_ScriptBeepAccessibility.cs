using CyviDor.Model;
using Logger = LoggerLibrary.ActionLogger;
using Validation.Properties;

namespace Validation.Accessibility.OBNERIA2021
{
    /// <seealso cref="Validation.Accessibility.ScriptBeepAccessibility" />
    /// <summary>
    /// Verifies if scripts are accessed using a tag and the tag is set with alt text description to describe the purpose of the script.
    /// </summary>
    /// <seealso cref="IAccessibilityValidator" />
    [Validator]
    class OBNERIA21_ScriptBeepAccessibility : ScriptBeepAccessibility
    {
        /// <summary>
        /// Overrides the base setup so the script sound check reports under OBNERIA 2021, while reusing
        /// the PDF/UA checkpoint texts.
        /// </summary>
        public override bool Initialize()
        {
            Logger.GetInstance.Log(Constants.APP_NAME, "OBNERIA21_ScriptBeepAccessibility", "Initialize", Constants.LOG_BEGIN);
            // Guard keeps the OBNERIA_2021 key from being added to _standardProfiles twice on repeated
            // calls.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_345";
                // No element getter is set, so the base ScriptBeepAccessibility validation must
                // not depend on getMethod for this check.
                getMethod = null;
                PassedMessage = Resources.SCRIPTS_PASSED;
                NotApplicableMessage = Resources.SCRIPTS_NOT_APPLICABLE;
                StandardProfile accessibilityProfile = new StandardProfile();
                accessibilityProfile.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                accessibilityProfile.StandardName = OBNERIA21_Resources.OBNERIA_2021;
                accessibilityProfile.CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING;
                accessibilityProfile.TestName = Resources.PDF_UA_7_1_SOUND_BEEP;
                accessibilityProfile.Description = Resources.PDF_UA_7_1_SOUND_BEEP_DESC;
                // Only the OBNERIA 2021 profile is registered, since this override replaces the base
                // Initialize rather than calling it.
                _standardProfiles.Add(Standards.OBNERIA_2021, accessibilityProfile);
            }
            Logger.GetInstance.Log(Constants.APP_NAME, "OBNERIA21_ScriptBeepAccessibility", "Initialize", Constants.LOG_FINISH);
            return true;
        }
    }
}
