/*
 * Sets up the character-key-shortcuts check inherited from WCAG2CharacterKeyShortcutsValidation as
 * ACCESS_283 for WCAG 2.2. It has no element getter and is given a not-applicable text. It
 * registers one profile under Standards.WCAG2_2, and the base class does the validating.
 */
using CyviDor.Model;
using Validation.Properties;
using LoggerLibrary;


namespace Validation.Accessibility
{
    class WCAG22_CharacterKeyShortcutsValidation : WCAG2CharacterKeyShortcutsValidation
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_CharacterKeyShortcutsValidation", "Initialize", "Begin");
            // Only the first call configures the check, which keeps the Standards.WCAG2_2 profile
            // from being added twice.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_283"; // Must be unique for each test! 
                getMethod = null;
                NotApplicableMessage = Resources.Character_Key_Shortcuts_NOT_APPLICABLE;

                var profile = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Properties.Resources.WCAG_2_2_1,
                    TestName = Resources.WCAG_2_1_4_Character_Key_Shortcuts,
                    Description = Resources.WCAG_2_1_4_Character_Key_Shortcuts_DESC,
                };
                // The 2.2 profile reuses the test name and description resources named for WCAG
                // 2.1.4.
                _standardProfiles.Add(Standards.WCAG2_2, profile);

            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_CharacterKeyShortcutsValidation", "Initialize", "Finish");
            return true;
        }
    }
}
