/*
 * Reports JavaScript actions found in a document under a configurable rule. Initialize must run
 * before Validate, because it sets the id, the messages, the S508 profile, the format string for
 * each entry and the default USER_VERIFICATION treatment. Validate gathers the scripts and records
 * a not-applicable entry when there are none. Otherwise it passes each script to LogEntry, which
 * adds an entry or skips it according to WhenScriptsEncountered. Validate then folds the
 * per-script results into one overall result.
 */
using CyviDor.Model;
using LoggerLibrary;
using System;
using System.Collections.Generic;

namespace Validation.Accessibility
{
    class TimedResponseAccessibility : AccessibilityValidatorImpl
    {
        /// <summary>
        /// Format string that LogEntry fills with the owner element's type name as the first
        /// argument and the action trigger as the second; it is empty until Initialize runs.
        /// </summary>
        protected string UserVerifyStatement = "";

        public TimedResponseAccessibility()
        {
            ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "TimedResponseAccessibility", "Begin");
            
            Initialized = false;

            ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "TimedResponseAccessibility", "Finish");
        }

        /// <summary>
        /// Kept in the base property bag under WHEN_SCRIPTS_FOUND and read by LogEntry for every
        /// script, so this one setting decides how each found script is reported.
        /// </summary>
        public ValidationResult WhenScriptsEncountered
        {
            get { return (ValidationResult)GetProperty("WHEN_SCRIPTS_FOUND"); }
            set { SetProperty("WHEN_SCRIPTS_FOUND", value); }
        }

        #region intialize
        /// <summary>
        /// Initializes all the necessary information about this <see cref="IAccessibilityValidator"/>
        /// </summary>
        /// <returns>returns true if the validator has been initialized correctly</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "Initialize", "Begin");
            
            // Returning early means the S508 profile and the defaults are set only on the first
            // call, and a later Initialize does not reset a WhenScriptsEncountered value assigned
            // since then.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "Initialize", "Finish");
                return true;
            }
            Initialized = true;
            _id = "ACCESS_29";
            // No tag-list delegate is needed here, because Validate collects the scripts itself
            // through ValidationUtilities.GetJavaScripts.
            getMethod = null;
            PassedMessage = Properties.Resources.TIMED_RESPONSE_PASSED;
            NotApplicableMessage = Properties.Resources.TIMED_RESPONSE_NOT_APPLICABLE;

            // Setup standards information
            StandardProfile s508StandardValues = new StandardProfile();
            s508StandardValues.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
            s508StandardValues.StandardName = Properties.Resources.S508;
            s508StandardValues.CheckpointName = Properties.Resources.S508_P;
            s508StandardValues.TestName = Properties.Resources.S508_P_NO_TIMED;
            s508StandardValues.Description = Properties.Resources.S508_P_NO_TIMED_DESC;
            _standardProfiles.Add(Validation.Standards.S508, s508StandardValues);

            UserVerifyStatement = Properties.Resources.TIMED_RESPONSE_USER_VERIFY;
            // User verification required
            WhenScriptsEncountered = ValidationResult.USER_VERIFICATION;

            ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "Initialize", "Finish");
            // All is well that ends well
            return true;
        }
        #endregion

        #region validation
        /// <summary>
        /// Logs accessibility errors for a javascript action encountered
        /// </summary>
        /// <param name="action">An <see cref="IAction"/> that represents a Javascript action</param>
        /// <param name="resList">reference to result list that associating <see cref="IModel"/> items with this validation model</param>
        /// <returns>
        /// Returns the result of this validator
        /// </returns>
        protected ValidationResult LogEntry(IJavaScriptAction action, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "LogEntry", "Begin");
            
            ValidationResult result = ValidationResult.NOT_APPLICABLE;
            ValidationResultObject entry = null;

            //varification statement accessing element name and action trigger
            var element = ModelUtil.GetElementTypeName(action.GetOwner().GetElementType());
            // NOT_APPLICABLE and PASSED return without adding an entry. WARNING, FAILED and
            // USER_VERIFICATION each add exactly one entry for the owning element. Any other value
            // matches no case and returns NOT_APPLICABLE with nothing added.
            switch (WhenScriptsEncountered)
            {
                case ValidationResult.NOT_APPLICABLE:
                    ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "LogEntry", "Finish");
                    return ValidationResult.NOT_APPLICABLE;
                case ValidationResult.PASSED:
                    ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "LogEntry", "Finish");
                    return ValidationResult.PASSED;
                case ValidationResult.WARNING:
                    entry = ValidationUtilities.CreateWarningEntry(sID, String.Format(UserVerifyStatement, element, action.GetTrigger()), action.GetOwner(), MatterhornIndex);
                    // The script source goes into the entry's comment, so the report shows the
                    // code that triggered it next to the formatted message.
                    entry.Comment = action.GetJavaScript();
                    resList.Add(entry);
                    result = ValidationResult.WARNING;
                    break;
                case ValidationResult.FAILED:
                    entry = ValidationUtilities.CreateFailedEntry(sID, String.Format(UserVerifyStatement, element, action.GetTrigger()), action.GetOwner(), MatterhornIndex);
                    entry.Comment = action.GetJavaScript();
                    resList.Add(entry);
                    result = ValidationResult.FAILED;
                    break;
                case ValidationResult.USER_VERIFICATION:
                    entry = ValidationUtilities.CreateUserVerifyEntry(sID, String.Format(UserVerifyStatement, element, action.GetTrigger()), action.GetOwner(), MatterhornIndex);
                    entry.Comment = action.GetJavaScript();
                    resList.Add(entry);
                    result = ValidationResult.USER_VERIFICATION;
                    break;
            }

            ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "LogEntry", "Finish");
            return result;
        }

        /// <summary>
        /// Checks if a <see cref="IModelElement"/> passes the necessary accessibility test
        /// </summary>
        /// <param name="model">Any <see cref="IModelElement"/></param>
        /// <param name="resList">reference to result list that associating <see cref="IModel"/> items with this validation model</param>
        /// <returns>The result for this test</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "Validate", "Begin");
            
            // Starting value, and also the result when scripts exist but LogEntry added no entry
            // for any of them.
            ValidationResult retVal = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // The loop below casts each IAction to IJavaScriptAction, so every item in this list
            // must be of that type.
            List<IAction> jAs = ValidationUtilities.GetJavaScripts(model, ActionUtilitiesObj, PDFLibraryDispatcher);

            // With no scripts, the not-applicable entry is added and NOT_APPLICABLE is returned,
            // whatever WhenScriptsEncountered is set to.
            if (jAs.Count == 0)
            {
                var resultEntry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultEntry);

                ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "Validate", "Finish");
                return retVal;
            }
            foreach (IJavaScriptAction jA in jAs)
            {
                ValidationResult temp = LogEntry(jA, ref resList);
                // FAILED sticks once seen; otherwise the latest USER_VERIFICATION or WARNING
                // replaces the previous value. For example, WARNING then USER_VERIFICATION gives
                // USER_VERIFICATION, while USER_VERIFICATION then WARNING gives WARNING. PASSED
                // and NOT_APPLICABLE from LogEntry leave retVal unchanged.
                if (temp == ValidationResult.FAILED)
                {
                    retVal = ValidationResult.FAILED;
                }
                else if (temp == ValidationResult.USER_VERIFICATION && retVal != ValidationResult.FAILED)
                {
                    retVal = ValidationResult.USER_VERIFICATION;
                }
                else if (temp == ValidationResult.WARNING && retVal != ValidationResult.FAILED)
                {
                    retVal = ValidationResult.WARNING;
                }
            }

            if (retVal == ValidationResult.PASSED)
            {
                ValidationResultObject resultEntry = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resultEntry);
            }
            else if (retVal == ValidationResult.NOT_APPLICABLE)
            {
                // Reached when every script came back PASSED or NOT_APPLICABLE. For example, with
                // WhenScriptsEncountered set to PASSED and two scripts, retVal stays
                // NOT_APPLICABLE and this single summary entry is the only one added.
                ValidationResultObject resultEntry = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(resultEntry);
            }

            ActionLogger.GetInstance.Log("Validation", "TimedResponseAccessibility", "Validate", "Finish");
            return retVal;
        }
        #endregion 
    }
}
