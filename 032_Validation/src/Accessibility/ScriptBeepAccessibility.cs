/*
 * Flags JavaScript actions whose script text contains "beep" in any letter case, and asks a person
 * to review each one under a PDF/UA 1 profile. Initialize registers the profile once and leaves
 * getMethod null. Validate gathers the scripts itself through ValidationUtilities.GetJavaScripts,
 * using ActionUtilitiesObj and PDFLibraryDispatcher. It passes each action to LogEntry, which adds
 * a user-verification entry for each match, and reduces the per-action results to NOT_APPLICABLE,
 * PASSED or USER_VERIFICATION.
 */
using CyviDor.Model;
using LL = LoggerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal class ScriptBeepAccessibility : AccessibilityValidatorImpl
    {
        #region Constructors

        // ==========================================================
        public ScriptBeepAccessibility()
        {
            // ASPLN 83
            LL.ActionLogger.GetInstance.Log("Validation", "ScriptBeepAccessibility", "ScriptBeepAccessibility", "Begin");
            Initialized = false;
            LL.ActionLogger.GetInstance.Log("Validation", "ScriptBeepAccessibility", "ScriptBeepAccessibility", "Finish");
        }

        #endregion Constructors
        #region Public Methods

        // ==========================================================
        public override bool Initialize()
        {
            LL.ActionLogger.GetInstance.Log("Validation", "ScriptBeepAccessibility", "Initialize", "Begin");
            // ASPLN 83
            if (!Initialized)
            {
                // The flag is set first so that later calls skip this block and the profile is not
                // added a second time.
                Initialized = true;

                _id = "ACCESS_44";

                getMethod = null;

                PassedMessage = Resources.SCRIPTS_PASSED;
                NotApplicableMessage = Resources.SCRIPTS_NOT_APPLICABLE;

                StandardProfile pdfUA = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.PDF_UA_1,
                    CheckpointName = Resources.PDF_UA_7_1_CORRECT_TAGGING,
                    TestName = Resources.PDF_UA_7_1_SOUND_BEEP,
                    Description = Resources.PDF_UA_7_1_SOUND_BEEP_DESC
                };

                _standardProfiles.Add(Standards.PDF_UA_1, pdfUA);
            }

            LL.ActionLogger.GetInstance.Log("Validation", "ScriptBeepAccessibility", "Initialize", "Finish");
            return true;
        }

        protected ValidationResult LogEntry(IJavaScriptAction action, ref List<ValidationResultObject> resList)
        {
            LL.ActionLogger.GetInstance.Log("Validation", "ScriptBeepAccessibility", "LogEntry", "Begin");
            ValidationResult ret = ValidationResult.PASSED;
            ValidationResultObject resObj = null;
            // The name of the owning element's type, shown in the message together with the
            // action's trigger.
            string tagName = CyviDor.Model.ModelUtil.GetElementTypeName(action.GetOwner().GetElementType());

            // A case-insensitive substring test on the whole script. For example, "app.beep(0)"
            // and "APP.BEEP()" both match, as does any longer word that contains these letters.
            if (action.GetJavaScript().ToLowerInvariant().Contains("beep"))
            {
                resObj = ValidationUtilities.CreateUserVerifyEntry(sID,
                                              string.Format(Resources.SCRIPTS_BEEP_USER_VERIFY, tagName, action.GetTrigger()),
                                              action.GetOwner(), "05-003");
                // The full script text is stored as the Comment so the reviewer can see the match
                // in context.
                resObj.Comment = action.GetJavaScript();
                resList.Add(resObj);
                ret = ValidationResult.USER_VERIFICATION;
            }

            LL.ActionLogger.GetInstance.Log("Validation", "ScriptBeepAccessibility", "LogEntry", "Finish");
            return ret;
        }

        // ==========================================================
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LL.ActionLogger.GetInstance.Log("Validation", "ScriptBeepAccessibility", "Validate", "Begin");
            // ret stays NOT_APPLICABLE only when the list is empty, because LogEntry returns
            // PASSED or USER_VERIFICATION for every action.
            ValidationResult ret = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                LL.ActionLogger.GetInstance.Log("Validation", "ScriptBeepAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IAction> javaScriptsList = ValidationUtilities.GetJavaScripts(model, ActionUtilitiesObj, PDFLibraryDispatcher);

            if (javaScriptsList.Count == 0)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateNotApplicableEntry(sID, Validation.Properties.Resources.SCRIPTS_NOT_APPLICABLE);
                resList.Add(resObj);
                LL.ActionLogger.GetInstance.Log("Validation", "ScriptBeepAccessibility", "Validate", "Finish");
                return ret;
            }
            // The foreach casts each IAction to IJavaScriptAction, and an action of any other type
            // throws InvalidCastException.
            foreach (IJavaScriptAction javaScriptAction in javaScriptsList)
            {
                ValidationResult result = LogEntry(javaScriptAction, ref resList);
                // Once reached, USER_VERIFICATION is never replaced. For example, results PASSED,
                // USER_VERIFICATION, PASSED end as USER_VERIFICATION.
                if (result == ValidationResult.USER_VERIFICATION)
                {
                    ret = ValidationResult.USER_VERIFICATION;
                }
                else if (result == ValidationResult.PASSED && ret != ValidationResult.USER_VERIFICATION)
                {
                    ret = ValidationResult.PASSED;
                }
            }

            if (ret == ValidationResult.PASSED)
            {
                // The pass entry is added only when no script matched. A user-verification outcome
                // leaves only the per-script entries in resList.
                ValidationResultObject resObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resObj);
            }
            else if (ret == ValidationResult.NOT_APPLICABLE)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateNotApplicableEntry(sID, Validation.Properties.Resources.SCRIPTS_NOT_APPLICABLE);
                resList.Add(resObj);
            }

            LL.ActionLogger.GetInstance.Log("Validation", "ScriptBeepAccessibility", "Validate", "Finish");
            return ret;
        }

        // ==========================================================
        #endregion Public Methods
    }
}
