/*
 * Handles the OBNERIA 2021 input error identification check by reviewing JavaScript actions.
 * Initialize loads the messages and profile strings by key from ValidationUtilities.ResManager and
 * defaults WHEN_SCRIPTS_FOUND to USER_VERIFICATION. Validate collects all JavaScript actions from
 * the model: none gives one passed entry and PASSED. Otherwise each action goes to LogEntry, which
 * either records nothing or adds a user-verify entry carrying the script, and any such entry makes
 * the overall result USER_VERIFICATION. Call Initialize before Validate, because LogEntry formats
 * UserVerifyStatement.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

/*
 * Alert user to input errors or omissions
*/

namespace Validation.Accessibility
{
    [Version(version = "1.0.0.0")]
    [Standards(platform = new Standards[] { Standards.OBNERIA_2021 })]
    class OBNERIA21_InputErrorDetected : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Fields
        // This is a format string with two placeholders, 0 for the owner's element type name and 1
        // for the trigger. It stays empty until Initialize runs.
        protected string UserVerifyStatement = "";
        #endregion

        #region Properties
        public ValidationResult WhenScriptsEncountered
        {
            get { return (ValidationResult)GetProperty("WHEN_SCRIPTS_FOUND"); }
            // The setting is stored in the property store and read back by casting, so it must
            // hold a ValidationResult.
            set { SetProperty("WHEN_SCRIPTS_FOUND", value); }
        }
        #endregion

        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_InputErrorDetected", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_352";

                getMethod = ValidationUtilities.GetForms;
                // These strings are looked up by resource key at run time rather than through
                // generated resource properties.
                PassedMessage = ValidationUtilities.ResManager.GetString("TOOLTIP_ERROR_IDENTIFICATION_PASSED");
                NotApplicableMessage = ValidationUtilities.ResManager.GetString("TOOLTIP_ERROR_IDENTIFICATION_NOT_APPLICABLE");
                UserVerifyStatement = Validation.Properties.Resources.SCRIPTS_USER_VERIFY;
                // Defaulting to USER_VERIFICATION means every script found is flagged for review.
                WhenScriptsEncountered = ValidationResult.USER_VERIFICATION;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = ValidationUtilities.ResManager.GetString("WCAG_3_3_1"),
                    TestName = ValidationUtilities.ResManager.GetString("WCAG_3_3_1_TOOLTIP_ERROR_IDENTIFICATION"),
                    Description = ValidationUtilities.ResManager.GetString("WCAG_3_3_1_TOOLTIP_ERROR_IDENTIFICATION_DESC")
                };

                _standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_InputErrorDetected", "Initialize", "Finish");
            return true;
        }

        protected ValidationResult LogEntry(IJavaScriptAction action, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_InputErrorDetected", "LogEntry", "Begin");
            // NOT_APPLICABLE is returned, with nothing added to resList, for any setting other
            // than the two handled cases.
            var res = ValidationResult.NOT_APPLICABLE;
            ValidationResultObject entry = null;

            // GetOwner is called before the switch, so the owner is needed even when the setting
            // is PASSED.
            string elementTypeName = ModelUtil.GetElementTypeName(action.GetOwner().GetElementType());

            switch (WhenScriptsEncountered)
            {
                case ValidationResult.PASSED:
                    ActionLogger.GetInstance.Log("Validation", "OBNERIA21_InputErrorDetected", "LogEntry", "Finish");
                    return ValidationResult.PASSED;

                case ValidationResult.USER_VERIFICATION:
                    string message = String.Format(UserVerifyStatement, elementTypeName, action.GetTrigger());
                    entry = ValidationUtilities.CreateUserVerifyEntry(sID, message, action.GetOwner(), MatterhornIndex);
                    // The reviewer gets the raw JavaScript source in the entry's comment.
                    entry.Comment = action.GetJavaScript();
                    resList.Add(entry);
                    res = ValidationResult.USER_VERIFICATION;
                    break;
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_InputErrorDetected", "LogEntry", "Finish");
            return res;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_InputErrorDetected", "Validate", "Begin");
            var res = ValidationResult.PASSED;   // Leaving this at passed because our validation passes

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_InputErrorDetected", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // JavaScript actions are gathered with the base class's action helpers, not with the
            // getMethod collector set in Initialize.
            List<IAction> jsActions = ValidationUtilities.GetJavaScripts(model, ActionUtilitiesObj, PDFLibraryDispatcher);
            // With no scripts at all there is nothing to review, so the check reports a plain
            // pass.
            if (jsActions.Count == 0)
            {
                ValidationResultObject entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(entry);
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_InputErrorDetected", "Validate", "Finish");
                return res;
            }

            // Each IAction is cast to IJavaScriptAction, so a non-JavaScript action in the list
            // would throw InvalidCastException.
            foreach (IJavaScriptAction action in jsActions)
            {
                if (LogEntry(action, ref resList) == ValidationResult.USER_VERIFICATION && res != ValidationResult.FAILED)
                {
                    res = ValidationResult.USER_VERIFICATION;
                }
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_InputErrorDetected", "Validate", "Finish");
            // For example, with 2 scripts the default setting yields 2 user-verify entries and
            // USER_VERIFICATION, while the PASSED setting yields no entries and PASSED.
            return res;
        }
        #endregion
    }
}
