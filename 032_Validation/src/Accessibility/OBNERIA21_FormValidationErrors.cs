/*
 * Checks OBNERIA 2021 form validation by finding every JavaScript action in the model. If there
 * are none, Validate adds one passed entry and returns PASSED. Otherwise each action goes through
 * LogEntry. What LogEntry does depends on WHEN_SCRIPTS_FOUND: either it records nothing, or it
 * adds a user-verify entry whose comment is the script source. Any user-verify result turns the
 * overall result into USER_VERIFICATION. Initialize must run first, because it sets the format
 * statement and the default WHEN_SCRIPTS_FOUND value.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    [Version(version = "1.0.0.0")]
    [Standards(platform = new Standards[] { Standards.OBNERIA_2021 })]
    class OBNERIA21_FormValidationErrors : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Fields
        // This is a format string. Placeholder 0 receives the owning element's type name and
        // placeholder 1 receives the action's trigger. Initialize replaces the empty default.
        protected string UserVerifyStatement = "";
        #endregion

        #region Properties
        public ValidationResult WhenScriptsEncountered
        {
            // The value lives in the property store under WHEN_SCRIPTS_FOUND and is unboxed to
            // ValidationResult, so it has to be stored as that type.
            get { return (ValidationResult)GetProperty("WHEN_SCRIPTS_FOUND"); }
            set { SetProperty("WHEN_SCRIPTS_FOUND", value); }
        }
        #endregion

        #region Methods
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormValidationErrors", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_351";

                getMethod = null;

                PassedMessage = Validation.Properties.Resources.FORM_VALIDATION_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FORM_VALIDATION_NOT_APPLICABLE;
                UserVerifyStatement = Validation.Properties.Resources.SCRIPTS_USER_VERIFY;
                // USER_VERIFICATION is the default, so every script is flagged unless the setting
                // is changed to PASSED.
                WhenScriptsEncountered = ValidationResult.USER_VERIFICATION;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_3_3,
                    TestName = Validation.Properties.Resources.WCAG_2_3_3_FORM_VALIDATION,
                    Description = Validation.Properties.Resources.WCAG_2_3_3_FORM_VALIDATION_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormValidationErrors", "Initialize", "Finish");
            return true;
        }

        protected ValidationResult LogEntry(IJavaScriptAction action, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormValidationErrors", "LogEntry", "Begin");
            // NOT_APPLICABLE is what is returned, with no entry added, when the setting is neither
            // PASSED nor USER_VERIFICATION.
            var res = ValidationResult.NOT_APPLICABLE;
            ValidationResultObject entry = null;

            // The type name is computed before the switch, so GetOwner is called even on the
            // PASSED path.
            string elementTypeName = ModelUtil.GetElementTypeName(action.GetOwner().GetElementType());

            switch (WhenScriptsEncountered)
            {
                case ValidationResult.PASSED:
                    ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormValidationErrors", "LogEntry", "Finish");
                    return ValidationResult.PASSED;

                case ValidationResult.USER_VERIFICATION:
                    string message = String.Format(UserVerifyStatement, elementTypeName, action.GetTrigger());
                    entry = ValidationUtilities.CreateUserVerifyEntry(sID, message, action.GetOwner(), MatterhornIndex);
                    // The script source is attached as the comment, so the reviewer can see the
                    // code that has to be checked.
                    entry.Comment = action.GetJavaScript();
                    resList.Add(entry);
                    res = ValidationResult.USER_VERIFICATION;
                    break;
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormValidationErrors", "LogEntry", "Finish");
            return res;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormValidationErrors", "Validate", "Begin");
            var res = ValidationResult.PASSED;   // Leaving this at passed because our validation passes

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormValidationErrors", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // The collection relies on ActionUtilitiesObj and PDFLibraryDispatcher from the base
            // class rather than on getMethod.
            List<IAction> jsActions = ValidationUtilities.GetJavaScripts(model, ActionUtilitiesObj, PDFLibraryDispatcher);
            if (jsActions.Count == 0)
            {
                ValidationResultObject entry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(entry);
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormValidationErrors", "Validate", "Finish");
                return res;
            }

            // The foreach casts each IAction to IJavaScriptAction, so the list must hold only
            // JavaScript actions; any other type would throw InvalidCastException.
            foreach (IJavaScriptAction action in jsActions)
            {
                // res only moves from PASSED to USER_VERIFICATION. PASSED or NOT_APPLICABLE from
                // LogEntry leaves it unchanged.
                if (LogEntry(action, ref resList) == ValidationResult.USER_VERIFICATION && res != ValidationResult.FAILED)
                {
                    res = ValidationResult.USER_VERIFICATION;
                }
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormValidationErrors", "Validate", "Finish");
            // For example, with 3 scripts and the default setting there are 3 user-verify entries
            // and the result is USER_VERIFICATION. With the setting at PASSED there are no entries
            // and the result is PASSED.
            return res;
        }
        #endregion
    }
}
