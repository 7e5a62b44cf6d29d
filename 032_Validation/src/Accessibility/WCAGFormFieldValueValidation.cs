using System;
using System.Collections.Generic;
using System.Linq;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// Lists text fields that carry no action of any kind, since such fields cannot validate their
    /// input and the user must check them.
    /// </summary>
    class WCAGFormFieldValueValidation : AccessibilityValidatorImpl, IAccessibilityValidator
    {

        #region Validator Methods
        /// <summary>
        /// Initialize all the values that are document-independent. These values do not need to be recalculated if the
        /// same validator is used to validate multiple documents.
        /// </summary>
        /// <returns>If successful in initializing all variables, then true is returned. Otherwise, false is returned.</returns>
        public override bool Initialize ()
        {
            ActionLogger.GetInstance.Log ("Validation", "WCAGFormFieldValueValidation", "Initialize", "Begin");
            if (!Initialized)
            {
                base.Initialized = true;
                _id = "ACCESS_165";
                // No element list delegate; form widgets are gathered directly in Validate.
                getMethod = null;
                PassedMessage = Properties.Resources.FORM_VALIDATION_PASSED;
                NotApplicableMessage = Properties.Resources.FORM_VALIDATION_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                  StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Properties.Resources.WCAG2_0,
                  CheckpointName = Properties.Resources.WCAG_2_3_3,
                  TestName = Properties.Resources.WCAG_2_3_3_FORM_VALIDATION,
                  Description = Properties.Resources.WCAG_2_3_3_FORM_VALIDATION_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            ActionLogger.GetInstance.Log ("Validation", "WCAGFormFieldValueValidation", "Initialize", "Finish");
            return true;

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
            ActionLogger.GetInstance.Log ("Validation", "WCAGFormFieldValueValidation", "Validate", "Begin");

            ValidationResult res = ValidationResult.PASSED;

            if (!Enabled) {
                ActionLogger.GetInstance.Log ("Validation", "WCAGFormFieldValueValidation", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            // Unlike the action lookup below, this call is not routed through the dispatcher.
            List<IModelElement> formFields = ValidationUtilities.GetFormWidgets (model);
            if (formFields == null || !formFields.Any ()) {
                resList.Add (ValidationUtilities.CreateNotApplicableEntry (sID, NotApplicableMessage));
                ActionLogger.GetInstance.Log ("Validation", "WCAGFormFieldValueValidation", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Only text widgets should be checked
            formFields = formFields.Where (formField => (((formField as IAnnotation).GetExtendedAttributes () as IWidgetAnnotationExtendedAttributes).GetFieldType () == "Text Field")).ToList ();
            // Widgets exist but none is a text field, which is also reported as not applicable.
            if (!formFields.Any ()) { // Again, if no results, then NA
                resList.Add (ValidationUtilities.CreateNotApplicableEntry (sID, NotApplicableMessage));
                ActionLogger.GetInstance.Log ("Validation", "WCAGFormFieldValueValidation", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // Same dispatcher rule as in WCAGFocus: run on the dispatcher's thread when one is
            // set.
            List<IAction> actions = null;
            if(PDFLibraryDispatcher != null) {
                PDFLibraryDispatcher.Invoke(System.Windows.Threading.DispatcherPriority.Send, new Action(() => { actions = ValidationUtilities.GetActions(model, ActionUtilitiesObj); }));
            }
            else {
                actions = ValidationUtilities.GetActions(model, ActionUtilitiesObj);
            }

            // Next - find the formfields without actions!
            List<IModelElement> formFieldsWithoutActions;
            // Any action whose owner is a text field counts, whatever its trigger or type. For
            // example, 5 text fields with 2 owning actions leave 3 to verify.
            if (actions != null && actions.Any()) {
                // These are the widgets with actions
                List<IModelElement> widgetsWithAction = actions.Where (action => formFields.Contains (action.GetOwner ())).Select (action => action.GetOwner ()).ToList ();

                // Subtract those widgets from the widgets originally identified
                formFieldsWithoutActions = formFields.Except (widgetsWithAction).ToList ();
            }
            else {
                formFieldsWithoutActions = formFields;		// No actions, user must evaluate all text fields.
            }

            // One user-verify entry per field without an action; if every field has one, the check
            // passes.
            foreach (IModelElement formField in formFieldsWithoutActions) {
                ValidationResultObject entry = ValidationUtilities.CreateUserVerifyEntry (sID, Properties.Resources.FORM_VALIDATION_USER_VERIFY, formField);
                resList.Add (entry);
                res = ValidationResult.USER_VERIFICATION;
            }

            if (res == ValidationResult.PASSED) {
                resList.Add (ValidationUtilities.CreatePassedEntry (sID, PassedMessage));
            }

            ActionLogger.GetInstance.Log ("Validation", "WCAGFormFieldValueValidation", "Validate", "Finish");
            return res;
        }
        #endregion Validator Methods
    }
}
