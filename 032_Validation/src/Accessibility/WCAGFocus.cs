using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// Reports actions whose triggers fire without an explicit user request, such as on focus or on
    /// open, as items for the user to verify; it never fails a document.
    /// </summary>
    class WCAGFocus : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Matched by exact, case-sensitive string equality against the trigger text from the PDF
        /// library, so the wording must match that library's output.
        /// </summary>
        private string[] _annotationTriggers = new String[] {"Mouse Enter", "On Focus", "Page containing the annotation opened", "Page containing the annotation visible" };
        private string[] _pageTriggers = new String[] { "Page Open" };
        private string[] _documentTriggers = new String[] { "Open Action" };

        #region Validator Methods
        /// <summary>
        /// Initialize all the values that are document-independent. These values do not need to be recalculated if the
        /// same validator is used to validate multiple documents.
        /// </summary>
        /// <returns>If successful in initializing all variables, then true is returned. Otherwise, false is returned.</returns>
        public override bool Initialize ()
        {
            ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "Initialize", "Begin");
            if (!Initialized)
            {
                base.Initialized = true;
                _id = "ACCESS_164";
                // No element list delegate; actions are gathered directly in Validate.
                getMethod = null;
                PassedMessage = Properties.Resources.FOCUS_PASSED;
                NotApplicableMessage = Properties.Resources.FOCUS_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                  StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Properties.Resources.WCAG2_0,
                  CheckpointName = Properties.Resources.WCAG_2_3_2,
                  TestName = Properties.Resources.WCAG_2_3_2_CHANGE_OF_CONTEXT,
                  Description = Properties.Resources.WCAG_2_3_2_CHANGE_OF_CONTEXT_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "Initialize", "Finish");
            return true;

        }

        /// <summary>
        /// Flags an annotation action whose trigger is in _annotationTriggers; other triggers pass
        /// without an entry.
        /// </summary>
        protected ValidationResult ValidateAnnotationAction (IAction action, List<ValidationResultObject> resList) {
            ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "ValidateAnnotationAction", "Begin");
            ValidationResult res = ValidationResult.PASSED;
            string trigger = action.GetTrigger ();
            if (_annotationTriggers.Contains (trigger)) {
                ValidationResultObject entry = ValidationUtilities.CreateUserVerifyEntry (sID, String.Format(Properties.Resources.FOCUS_USER_VERIFY, action.GetActionType(), action.GetTrigger()), action.GetOwner ());

                // The comment holds the action's payload (script, destination, URI or file) so the
                // user can judge the effect; other action types leave it unset.
                if (action is IJavaScriptAction) {
                    IJavaScriptAction javascriptaction = action as IJavaScriptAction;
                    entry.Comment = javascriptaction.GetJavaScript ();
                }
                else if (action is IGoToAction) {
                    IGoToAction goToAction = action as IGoToAction;
                    entry.Comment = goToAction.GetDestination ().GetDestinationAsString ();
                }
                else if (action is IURIAction) {
                    IURIAction uriAction = action as IURIAction;
                    entry.Comment = uriAction.GetURI ();
                }
                else if (action is ILaunchAction) {
                    ILaunchAction launchAction = action as ILaunchAction;
                    entry.Comment = launchAction.GetFileSpecification ();
                }

                resList.Add (entry);
                res = ValidationResult.USER_VERIFICATION;
            }
            ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "ValidateAnnotationAction", "Finish");
            return res;
        }

        /// <summary>
        /// Same as the annotation case but for page-level triggers.
        /// </summary>
        protected ValidationResult ValidatePageAction (IAction action, List<ValidationResultObject> resList) {
            ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "ValidatePageAction", "Begin");
            ValidationResult res = ValidationResult.PASSED;
            string trigger = action.GetTrigger ();
            if (_pageTriggers.Contains (trigger)) {
                ValidationResultObject entry = ValidationUtilities.CreateUserVerifyEntry (sID, String.Format(Properties.Resources.FOCUS_USER_VERIFY_PAGE, action.GetActionType(), action.GetTrigger()), action.GetOwner ());

                if (action is IJavaScriptAction) {
                    IJavaScriptAction javascriptaction = action as IJavaScriptAction;
                    entry.Comment = javascriptaction.GetJavaScript ();
                }
                else if (action is IGoToAction) {
                    IGoToAction goToAction = action as IGoToAction;
                    entry.Comment = goToAction.GetDestination ().GetDestinationAsString ();
                }
                else if (action is IURIAction) {
                    IURIAction uriAction = action as IURIAction;
                    entry.Comment = uriAction.GetURI ();
                }
                else if (action is ILaunchAction) {
                    ILaunchAction launchAction = action as ILaunchAction;
                    entry.Comment = launchAction.GetFileSpecification ();
                }

                resList.Add (entry);
                res = ValidationResult.USER_VERIFICATION;
            }
            ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "ValidatePageAction", "Finish");
            return res;
        }

        /// <summary>
        /// Same as the annotation case but for document-level triggers; here the entry is added
        /// before its comment is set, which works because the list holds the same object.
        /// </summary>
        protected ValidationResult ValidateDocumentAction (IAction action, List<ValidationResultObject> resList) {
            ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "ValidateDocumentAction", "Begin");
            ValidationResult res = ValidationResult.PASSED;
            string trigger = action.GetTrigger ();
            if (_documentTriggers.Contains (trigger)) {
                ValidationResultObject entry = ValidationUtilities.CreateUserVerifyEntry (sID, String.Format(Properties.Resources.FOCUS_USER_VERIFY_DOCUMENT, action.GetActionType(), action.GetTrigger())  , action.GetOwner ());
                resList.Add (entry);

                if (action is IJavaScriptAction) {
                    IJavaScriptAction javascriptaction = action as IJavaScriptAction;
                    entry.Comment = javascriptaction.GetJavaScript ();
                }
                else if (action is IGoToAction) {
                    IGoToAction goToAction = action as IGoToAction;
                    entry.Comment = goToAction.GetDestination ().GetDestinationAsString ();
                }
                else if (action is IURIAction) {
                    IURIAction uriAction = action as IURIAction;
                    entry.Comment = uriAction.GetURI ();
                }
                else if (action is ILaunchAction) {
                    ILaunchAction launchAction = action as ILaunchAction;
                    entry.Comment = launchAction.GetFileSpecification ();
                }
                res = ValidationResult.USER_VERIFICATION;
            }
            ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "ValidateDocumentAction", "Finish");
            return res;
        }

        /// <summary>
		/// Evaluate the element being passed in and report back information gathered from the evaluated element if a nonconformance is noted.
		/// </summary>
		/// <param name="action">The action to be evaluated.</param>
		/// <param name="resList">The data structure to hold the ValidationResultObject.</param>
        /// <returns>If the test passes, then ValidationResult.PASSED; if the element being evaluated results in a failure of the test,
        /// then ValidationResult.FAILED; if the element being evaluated results in warning that could cause failure,
        /// then ValidationResult.WARNING; if the element being evaluated requires user verification,
        /// then ValidationResult.USER_VERIFICATION; and if the test is not applicable to the context of the document,
        /// then ValidationResult.NOT_APPLICABLE.</returns>
        protected ValidationResult Validate (IAction action, List<ValidationResultObject> resList) {
            ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "Validate", "Begin");

            ValidationResult res = ValidationResult.PASSED;
            switch (action.GetOwner ().GetElementType ()) {
                case ElementType.Page:
                    ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "Validate", "Finish");
                    return ValidatePageAction (action, resList);
                case ElementType.Annotation:
                    ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "Validate", "Finish");
                    return ValidateAnnotationAction (action, resList);
                case ElementType.Doc:
                    ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "Validate", "Finish");
                    return ValidateDocumentAction (action, resList);
                default:
                    ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "Validate", "Finish");
                    return res;
            }
        }

		/// <summary>
		/// Evaluate the document being passed in and reports back information gathered from the evaluated document if a nonconformance is noted.
		/// </summary>
		/// <param name="model">The document model to be evaluated.</param>
		/// <param name="resList">The data structure to hold the ValidationResultObject.</param>
		/// <returns>If the test passes, then ValidationResult.PASSED; if the element being evaluated results in a failure of the test,
		/// then ValidationResult.FAILED; if the element being evaluated results in warning that could cause failure,
		/// then ValidationResult.WARNING; if the element being evaluated requires user verification,
		/// then ValidationResult.USER_VERIFICATION; and if the test is not applicable to the context of the document,
		/// then ValidationResult.NOT_APPLICABLE.</returns>
		public override ValidationResult Validate (IModel model, ref List<ValidationResultObject> resList) {
			ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "Validate", "Begin");

			ValidationResult res = ValidationResult.PASSED;
			if (!Enabled) {
				ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "Validate", "Finish");
				return ValidationResult.SKIPPED;
            }

            // The library calls are marshalled onto the dispatcher's thread when one is set,
            // otherwise run on the calling thread.
            List<IAction> actions = null;
            if(PDFLibraryDispatcher != null) {
                PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() => { actions = ValidationUtilities.GetActions(model, ActionUtilitiesObj); }));
            }
            else {
                actions = ValidationUtilities.GetActions(model, ActionUtilitiesObj);
            }
            // No actions gives a not-applicable entry, yet the returned status is still PASSED.
            if (actions == null || !actions.Any()) {
                resList.Add (ValidationUtilities.CreateNotApplicableEntry (sID, NotApplicableMessage));
                ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "Validate", "Finish");
                return res;
            }

            // Any single flagged action makes the whole result USER_VERIFICATION; every action is
            // visited so all entries are recorded.
            foreach (IAction action in actions) {
                if (Validate (action, resList) == ValidationResult.USER_VERIFICATION)
                    res = ValidationResult.USER_VERIFICATION;
            }

			// A passed entry is added only when nothing was flagged, so the two never appear
			// together.
			if (res == ValidationResult.PASSED) {
				resList.Add (ValidationUtilities.CreatePassedEntry (sID, PassedMessage));
			}
            ActionLogger.GetInstance.Log ("Validation", "WCAGFocus", "Validate", "Finish");
            return res;
        }
        #endregion Validator Methods
    }
}
