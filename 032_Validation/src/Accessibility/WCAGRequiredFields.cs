namespace Validation.Accessibility
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using CyviDor.Model;
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that required form fields are either provided with a value or 
    /// user's are offered options to update that data.
    /// </summary>
    /// <seealso cref="Validation.ValidationHelpers.AccessibilityValidatorImpl" />
    /// <seealso cref="Validation.ValidationHelpers.IAccessibilityValidator" />
    /// <seealso cref="Validation.IValidator" />
    internal class WCAGRequiredFields : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// This is bit 2 of the PDF field flags (Ff), the Required flag, so the mask value is 2.
        /// </summary>
        private const int Required = 0x2; //from PDF reference

        #region Element variables
        /// <summary>
        /// This job only handles annotation elements.
        /// </summary>
        protected ElementType[] _supportedElements = new[] { ElementType.Annot }; //basic annotation element is supported by this validator
        #endregion

        #region Constructor(s)
        /// <summary>
        /// Initializes a new instance of the <see cref="WCAGRequiredFields"/> class.
        /// </summary>
        public WCAGRequiredFields()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "WCAGRequiredFields", "Begin");
            // Initialize fills the fields later, so the job is unusable until it has been called.
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "WCAGRequiredFields", "Finish");
        }
        #endregion

        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // The flag is set first, so the WCAG 2.0 profile is added only once.
                Initialized = true;
                _id = "ACCESS_163";
                // Form widgets are gathered; each is later cast to IAnnotation with widget
                // extended attributes.
                getMethod = ValidationUtilities.GetFormWidgets;
                PassedMessage = Properties.Resources.WIDGET_ANNOTATIONS_REQUIRED_PASSED;
                NotApplicableMessage = Properties.Resources.WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = Properties.Resources.WCAG2_0;
                stan.CheckpointName = Properties.Resources.WCAG_2_3_3;
                stan.TestName = Properties.Resources.WCAG_2_3_3_REQUIRED_FIELDS;
                stan.Description = Properties.Resources.WCAG_2_3_3_REQUIRED_FIELDS_DESC;
                _standardProfiles.Add(Standards.WCAG2_0, stan);

            }

            ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "Initialize", "Finish");
            return true;
        }
        #region IAccessibilityValidator implementation
        /// <summary>
        /// Returns an array of the element specific types that can be handled by this validator.
        /// <para/>Note: If the validator supports the validation of any PDF object, then this code should
        /// just return the elements it knows can be validated.
        /// </summary>
        /// <returns></returns>
        public ElementType[] GetElementSpecificName()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "GetElementSpecificName", "Begin");
            ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "GetElementSpecificName", "Finish");
            // The same array instance is returned on every call, so callers share it.
            return _supportedElements; //return resolved elements
        }

        /// <summary>
        /// Wrapper for basic element-specific validation for an accessibility validator job - 
        /// redirects to abstract method call.
        /// </summary>
        /// <param name="tag">ITag tag</param>
        /// <param name="resList">List of validation results</param>
        /// <returns>Result of validation</returns>
        /// <exception cref="System.NotImplementedException"></exception>
        public ValidationResult Validate(ITag tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "Validate", "Begin");
            throw new NotImplementedException();
        }
        #endregion
        /// <summary>
        /// Convenience method to perform element-specific validation for an accessibility validator job, including adding
        /// <see cref="Validation.ValidationResultObject"/> messages to a given list of results.
        /// </summary>
        /// <param name="tag">The tag.</param>
        /// <param name="resList">The result list.</param>
        /// <returns>Result of validation</returns>
        public override ValidationResult Validate(IModelElement tag, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "Validate", "Begin");
            // Element validation is passed straight to the base implementation.
            ValidationResult r = base.Validate(tag, ref resList);

            ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "Validate", "Finish");
            return r; //return resolved result
        }
        /// <summary>
        /// Performs basic Validation for this Accessibility Validator job.
        /// PDF/UA and WCAG version of this check.
        /// 
        /// Identify any form fields that are listed as required and warn the user that required fields must be
        /// accessible
        /// </summary>
        /// <param name="model">The document model</param>
        /// <param name="resList">List of validation results</param>
        /// <returns>Result of validation</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "Validate", "Begin");
            // A disabled job adds no entries to resList and reports SKIPPED.
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
           
            // This may return null or an empty list; both are treated as "no form widgets".
            List<IModelElement> annotList = getMethod(model);
            List<IModelElement> requiredFields;

            int totalNumberToTest, totalRequiredFields; //store these separately so that requiredFields can be modified to store only non-required
            ValidationResultObject resObj;

            //if the list was empty, there were no form widgets!
            if (annotList == null || annotList.Count == 0)
            {
                // One not-applicable entry is added for the whole document.
                ValidationResultObject naRes = ValidationUtilities.CreateNotApplicableEntry(sID, NotApplicableMessage);
                resList.Add(naRes);

                ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "Validate", "Finish");
                return ValidationResult.NOT_APPLICABLE;
            }

            // The total is kept apart from requiredFields so the two counts can be compared below.
            totalNumberToTest = annotList.Count;

            //filter out non-required items for population divider
            requiredFields = annotList.Cast<IAnnotation>().Where(annot => 
                    (((annot.GetExtendedAttributes() as IWidgetAnnotationExtendedAttributes).GetFieldFlags() 
                      & Required) == Required)).Select(annot => annot as IModelElement).ToList();

            // Example: with 5 widgets and 2 flagged Required, 3 widgets go into the user-verify
            // entry below.
            totalRequiredFields = requiredFields.Count;

            // When every widget is flagged Required, nothing needs checking and the job passes.
            if (totalNumberToTest == totalRequiredFields)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));

                ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "Validate", "Finish");
                return ValidationResult.PASSED;
            }

            // When no widget is flagged Required, one user-verify entry with no element asks the
            // user to confirm the form as a whole.
            if (totalRequiredFields == 0)
            {
                resObj = ValidationUtilities.CreateUserVerifyEntry(sID, Properties.Resources.WIDGET_ANNOTATIONS_REQUIRED_USER_VERIFY_NO_REQUIRED, null);
                resList.Add(resObj);

                ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "Validate", "Finish");
                return ValidationResult.USER_VERIFICATION;
            }
            else
            {
                //if not equal to total required or none, some subset

                //find self joint items (items that were not required)
                List<IModelElement> notRequiredFields = annotList.Except(requiredFields).ToList();

                //create and store error message to list
                resObj = null;
                // All non-required widgets are collected into a single result object.
                foreach (IModelElement elt in notRequiredFields)
                {
                    // The first element creates the entry; later ones are appended to it.
                    if (resObj == null)
                    {
                        resObj = ValidationUtilities.CreateUserVerifyEntry(sID,
                            Properties.Resources.WIDGET_ANNOTATIONS_REQUIRED_USER_VERIFY_SOME_REQUIRED, elt);
                    }
                    else
                    {
                        resObj.AddElementWithIssue(elt);
                    }
                }
                // The loop has at least one element here, because 0 < required count < total.
                resList.Add(resObj);

                ActionLogger.GetInstance.Log("Validation", "WCAGRequiredFields", "Validate", "Finish");
                return ValidationResult.USER_VERIFICATION;
            }
        }
        #endregion
    }
}
