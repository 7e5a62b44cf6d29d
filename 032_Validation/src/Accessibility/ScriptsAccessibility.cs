/*
 * Reports every JavaScript action in the document under a Section 508 profile. The outcome for
 * each script comes from a configurable setting, not from the script's content.
 * WhenScriptsEncountered stores that setting in the property store under "WHEN_SCRIPTS_FOUND", and
 * Initialize sets it to USER_VERIFICATION by default. Validate collects the actions through
 * ValidationUtilities.GetJavaScripts, LogEntry turns each action into a result and possibly an
 * entry according to the setting, and Validate folds those results into one.
 */
using CyviDor.Model;
using LL = LoggerLibrary;
using System.Collections.Generic;
using Validation.Properties;

namespace Validation.Accessibility
{
    internal  class ScriptsAccessibility : AccessibilityValidatorImpl
    {
        #region Constructors

        // ==========================================================
        public ScriptsAccessibility()
        {
            // ASPLN 83
            LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "ScriptsAccessibility", "Begin");
            Initialized = false;
            LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "ScriptsAccessibility", "Finish");
        }

        #endregion Constructors

        #region Public Properties

        // ==========================================================
        public ValidationResult WhenScriptsEncountered
        {
            // The getter casts whatever GetProperty returns for the key back to ValidationResult.
            // Initialize writes the key, so it should run before this is read.
            get { return (ValidationResult)GetProperty("WHEN_SCRIPTS_FOUND"); }
            set { SetProperty("WHEN_SCRIPTS_FOUND", value); }
        }

        // ==========================================================
        #endregion Public Properties

        #region Public Methods

        // ==========================================================
        public override bool Initialize()
        {
            LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Initialize", "Begin");
            // ASPLN 83
            if (!Initialized)
            {
                // The flag is set first so that repeated calls skip this block. This keeps the
                // S508 profile from being added twice and stops a later call from resetting the
                // setting to its default.
                Initialized = true;

                _id = "ACCESS_26";

                getMethod = null;

                PassedMessage = Resources.SCRIPTS_PASSED;
                NotApplicableMessage = Resources.SCRIPTS_NOT_APPLICABLE;

                StandardProfile s508 = new StandardProfile()
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.S508,
                    CheckpointName = Resources.S508_L,
                    TestName = Resources.S508_L_FUNCTIONAL_TEXT,
                    Description = Resources.S508_L_FUNCTIONAL_TEXT_DESC
                };

                _standardProfiles.Add(Standards.S508, s508);

                // This default overwrites any value set before the first Initialize, so a
                // different outcome must be assigned after it.
                WhenScriptsEncountered = ValidationResult.USER_VERIFICATION;
            }

            LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Initialize", "Finish");
            return true;
        }

        // ==========================================================
        // ==========================================================
        protected ValidationResult LogEntry(IJavaScriptAction action, ref List<ValidationResultObject> resList)
        {
            LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "LogEntry", "Begin");
            // A setting that none of the cases below match, such as SKIPPED, leaves ret at
            // NOT_APPLICABLE and adds no entry.
            ValidationResult ret = ValidationResult.NOT_APPLICABLE;
            ValidationResultObject resObj = null;
            string owner_obj_str = CyviDor.Model.ModelUtil.GetElementTypeName(action.GetOwner().GetElementType());

            // NOT_APPLICABLE and PASSED return at once with no entry. WARNING, FAILED and
            // USER_VERIFICATION each add one entry with the same SCRIPTS_USER_VERIFY message,
            // differing only in its level.
            switch (WhenScriptsEncountered)
            {
                case ValidationResult.NOT_APPLICABLE:
                    {
                        LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "LogEntry", "Finish");
                        return ValidationResult.NOT_APPLICABLE;
                    }
                case ValidationResult.PASSED:
                    {
                        LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "LogEntry", "Finish");
                        return ValidationResult.PASSED;
                    }
                case ValidationResult.WARNING:
                    {
                        resObj = ValidationUtilities.CreateWarningEntry(sID,
                                              string.Format(Resources.SCRIPTS_USER_VERIFY, owner_obj_str, action.GetTrigger()),
                                              action.GetOwner());
                        // In each of the three reporting cases, the script source is kept as the
                        // entry's Comment.
                        resObj.Comment = action.GetJavaScript();
                        resList.Add(resObj);
                        ret = ValidationResult.WARNING;
                        break;
                    }
                case ValidationResult.FAILED:
                    {
                        resObj = ValidationUtilities.CreateFailedEntry(sID,
                                       string.Format(Resources.SCRIPTS_USER_VERIFY, owner_obj_str, action.GetTrigger()),
                                       action.GetOwner());
                        resObj.Comment = action.GetJavaScript();
                        resList.Add(resObj);
                        ret = ValidationResult.FAILED;
                        break;
                    }
                case ValidationResult.USER_VERIFICATION:
                    {
                        resObj = ValidationUtilities.CreateUserVerifyEntry(sID,
                                              string.Format(Resources.SCRIPTS_USER_VERIFY, owner_obj_str, action.GetTrigger()),
                                              action.GetOwner());
                        resObj.Comment = action.GetJavaScript();
                        resList.Add(resObj);
                        ret = ValidationResult.USER_VERIFICATION;
                        break;
                    }
            }

            LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "LogEntry", "Finish");
            return ret;
        }

        // ==========================================================
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Validate", "Begin");
            // ret starts at NOT_APPLICABLE. PASSED results from LogEntry never change it, so it
            // moves only on FAILED, USER_VERIFICATION or WARNING.
            ValidationResult ret = ValidationResult.NOT_APPLICABLE;

            if (!Enabled)
            {
                LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            List<IAction> javaScriptsList = ValidationUtilities.GetJavaScripts(model, ActionUtilitiesObj, PDFLibraryDispatcher);

            // An empty list gets one not-applicable entry and returns before LogEntry runs.
            if (javaScriptsList.Count == 0)
            {
                ValidationResultObject resObj = ValidationUtilities.CreateNotApplicableEntry(sID, Validation.Properties.Resources.SCRIPTS_NOT_APPLICABLE);
                resList.Add(resObj);
                LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Validate", "Finish");
                return ret;
            }
            // The foreach casts each item to IJavaScriptAction, and any other action type throws
            // InvalidCastException.
            foreach (IJavaScriptAction javaScriptAction in javaScriptsList)
            {
                ValidationResult result = LogEntry(javaScriptAction, ref resList);
                // FAILED is kept once set. Otherwise the latest USER_VERIFICATION or WARNING wins;
                // for example, WARNING then USER_VERIFICATION ends as USER_VERIFICATION, and
                // either one followed by FAILED ends as FAILED.
                if (result == ValidationResult.FAILED)
                {
                    ret = ValidationResult.FAILED;
                }
                else if (result == ValidationResult.USER_VERIFICATION && ret != ValidationResult.FAILED)
                {
                    ret = ValidationResult.USER_VERIFICATION;
                }
                else if (result == ValidationResult.WARNING && ret != ValidationResult.FAILED)
                {
                    ret = ValidationResult.WARNING;
                }
            }

            if (ret == ValidationResult.PASSED)
            {
                ValidationResultObject resObj = ValidationUtilities.CreatePassedEntry(sID, PassedMessage);
                resList.Add(resObj);
            }
            else if (ret == ValidationResult.NOT_APPLICABLE)
            {
                // Reached when the setting is NOT_APPLICABLE, PASSED or unmatched. No per-script
                // entries were added, so one not-applicable entry stands for the whole check.
                ValidationResultObject resObj = ValidationUtilities.CreateNotApplicableEntry(sID, Validation.Properties.Resources.SCRIPTS_NOT_APPLICABLE);
                resList.Add(resObj);
            }

            LL.ActionLogger.GetInstance.Log("Validation", "ScriptsAccessibility", "Validate", "Finish");
            return ret;
        }

        // ==========================================================
        #endregion Public Methods
    }
}
