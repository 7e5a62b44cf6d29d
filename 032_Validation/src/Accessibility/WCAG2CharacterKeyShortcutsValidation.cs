/*
 * Registers a WCAG 2.1 character-key-shortcuts checkpoint that never examines the document. When
 * enabled, Validate adds exactly one not-applicable entry and returns NOT_APPLICABLE whatever the
 * model holds; when disabled, it returns SKIPPED with no entry. Initialize runs its setup once,
 * and the not-applicable message it sets is the one Validate uses.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2CharacterKeyShortcutsValidation : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Methods

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_249";
                // Left null because Validate fetches nothing from the model. No passed message is
                // set either, since no path reports a pass.
                getMethod = null;
                NotApplicableMessage = Validation.Properties.Resources.Character_Key_Shortcuts_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_1,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_2_1,
                    TestName = Validation.Properties.Resources.WCAG_2_1_4_Character_Key_Shortcuts,
                    Description = Validation.Properties.Resources.WCAG_2_1_4_Character_Key_Shortcuts_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Finish");
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Begin");
            // Starts as NOT_APPLICABLE and is never changed, so this is the only status an enabled
            // validator returns.
            ValidationResult _overAllStatus = ValidationResult.NOT_APPLICABLE;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // The model argument is not read at all, so every document gets the same entry.
            ValidationResultObject resultObjNA = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
            resList.Add(resultObjNA);
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
            return _overAllStatus;
        }

        #endregion Methods
    }
}
