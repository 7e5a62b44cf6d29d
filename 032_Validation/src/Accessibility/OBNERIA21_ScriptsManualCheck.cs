/*
 * Lists the JavaScript and launch actions of a document for the user to verify by hand under
 * OBNERIA 2021. The model overload gathers both kinds of action and passes each one to the action
 * overload. That overload adds one user-verification entry per action, with the script text or
 * file specification as its comment. If neither kind yields an action, one not-applicable entry,
 * using the message from Initialize, is added instead.
 */
using System.Collections.Generic;
using LoggerLibrary;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    // OBNERIA21_ScriptsManualCheck
    internal class OBNERIA21_ScriptsManualCheck : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ScriptsManualCheck", "Initialize", "Begin");
            if (!base.Initialized)
            {
                base.Initialized = true;
                _id = "ACCESS_315";
                // No element getter is set; Validate collects the actions itself instead of
                // calling getMethod.
                getMethod = null;
                PassedMessage = Validation.Properties.Resources.SCRIPTS_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.SCRIPTS_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.S508_L,
                    TestName = Validation.Properties.Resources.S508_L_FUNCTIONAL_TEXT,
                    Description = Validation.Properties.Resources.S508_L_FUNCTIONAL_TEXT_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ScriptsManualCheck", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Builds one user-verification entry for a single action, with a message filled from the
        /// action type and trigger. It returns USER_VERIFICATION even when no entry was created.
        /// </summary>
        protected ValidationResult Validate(IAction action, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ScriptsManualCheck", "Validate", "Begin");
            ValidationResultObject entry = null;
            string message = string.Format(Validation.Properties.Resources.FLICKER_ACTION_MSG, action.GetActionType(), action.GetTrigger());
            // The index depends on the action kind: JavaScript actions get one value and every
            // other action gets the other. The shared MatterhornIndex field is overwritten for
            // each action.
            if (action is IJavaScriptAction)
            {
                MatterhornIndex = "03-003";
            }
            else
            {
                MatterhornIndex = "03-001";
            }

            entry = ValidationUtilities.CreateUserVerifyEntry(sID, message, action.GetOwner(), MatterhornIndex);
            if (entry != null)
            {
                // Launch actions carry their file specification as the comment and JavaScript
                // actions carry their script; any other kind keeps the comment as created.
                if (action is ILaunchAction)
                {
                    entry.Comment = ((ILaunchAction)action).GetFileSpecification();
                }
                else if (action is IJavaScriptAction)
                {
                    entry.Comment = ((IJavaScriptAction)action).GetJavaScript();
                }

                resList.Add(entry);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ScriptsManualCheck", "Validate", "Finish");
            return ValidationResult.USER_VERIFICATION;
        }

        /// <summary>
        /// Returns SKIPPED when disabled. Otherwise the result starts as NOT_APPLICABLE and is
        /// replaced by each action's result, so a single action found turns it into
        /// USER_VERIFICATION. For example, two scripts and no launch actions give two entries and
        /// USER_VERIFICATION, while no actions of either kind give one not-applicable entry.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ScriptsManualCheck", "Validate", "Begin");
            ValidationResult result = ValidationResult.NOT_APPLICABLE;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ScriptsManualCheck", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IAction> actions = ValidationUtilities.GetJavaScripts(model, ActionUtilitiesObj, PDFLibraryDispatcher);
            if (actions != null && actions.Count > 0)
            {
                foreach (var item in actions)
                {
                    result = Validate(item, ref resList);
                }
            }

            // The same list variable is reused for launch actions. If this list is null or empty,
            // result keeps the value from the JavaScript pass.
            actions = ValidationUtilities.GetLaunchActions(model, ActionUtilitiesObj, PDFLibraryDispatcher);
            if (actions != null && actions.Count > 0)
            {
                foreach (var item in actions)
                {
                    result = Validate(item, ref resList);
                }
            }

            if (result == ValidationResult.NOT_APPLICABLE)
            {
                ValidationResultObject res = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(res);
                ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ScriptsManualCheck", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ScriptsManualCheck", "Validate", "Finish");
            return result;
        }
    }
}
