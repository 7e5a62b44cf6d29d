/*
 * Emits one result entry whose status is taken from the PerDocumentValidationStatus property
 * instead of being derived from the model's contents. Validate maps that status to the matching
 * ValidationUtilities factory and uses UserVerifyString as the message. It attaches the model only
 * to failed, warning and user-verify entries, and replaces the entry's comment with CustomMessage
 * when that is not blank. A disabled validator returns SKIPPED with no entry.
 */
using System;
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class UserVerifyPerDocumentValidator : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        //The string that will be attached to the user verify object. 
        protected string UserVerifyString = "";

        //Custom Message for user verify object
        public string CustomMessage
        {
            // Stored in the property store under CUSTOM_COMMENT. Validate copies it onto the entry
            // only when it is not null, empty or whitespace.
            get { return (string)GetProperty("CUSTOM_COMMENT"); }
            set { SetProperty("CUSTOM_COMMENT", value); }
        }

        /// <summary>
        /// Status reported for the whole document when the validator runs.
        /// </summary>
        public ValidationResult PerDocumentValidationStatus
        {
            // The property store holds the value and this getter casts it back to
            // ValidationResult. Validate switches on the result.
            get { return (ValidationResult)GetProperty("PER_DOCUMENT_VALIDATOR_STATUS"); }
            set { SetProperty("PER_DOCUMENT_VALIDATOR_STATUS", value); }
        }

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Begin");
            throw new NotImplementedException();
        }

        public override ValidationResult Validate(IModel model, ref System.Collections.Generic.List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Begin");
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            //Default Status is User Verification
            ValidationResult _overAllStatus = ValidationResult.USER_VERIFICATION;
            // Stays null if the status matches none of the six cases below. In that case nothing
            // is added to resList and USER_VERIFICATION is returned.
            ValidationResultObject validationResultObj = null;
            switch (PerDocumentValidationStatus)
            {
                case ValidationResult.FAILED:
                    _overAllStatus = ValidationResult.FAILED;
                    // Failed and user-verify entries carry the model and MatterhornIndex, the
                    // warning entry carries only the model, and the not-applicable, skipped and
                    // passed entries carry just the ID and message.
                    validationResultObj = ValidationUtilities.CreateFailedEntry(sID, UserVerifyString, model, MatterhornIndex);
                    break;
                case ValidationResult.NOT_APPLICABLE:
                    _overAllStatus = ValidationResult.NOT_APPLICABLE;
                    validationResultObj = ValidationUtilities.CreateNotApplicableEntry(sID, UserVerifyString);
                    break;
                case ValidationResult.SKIPPED:
                    _overAllStatus = ValidationResult.SKIPPED;
                    validationResultObj = ValidationUtilities.CreateSkippedEntry(sID, UserVerifyString);
                    break;
                case ValidationResult.PASSED:
                    _overAllStatus = ValidationResult.PASSED;
                    validationResultObj = ValidationUtilities.CreatePassedEntry(sID, UserVerifyString);
                    break;
                case ValidationResult.WARNING:
                    _overAllStatus = ValidationResult.WARNING;
                    validationResultObj = ValidationUtilities.CreateWarningEntry(sID, UserVerifyString, model);
                    break;
                case ValidationResult.USER_VERIFICATION:
                    _overAllStatus = ValidationResult.USER_VERIFICATION;
                    validationResultObj = ValidationUtilities.CreateUserVerifyEntry(sID, UserVerifyString, model, MatterhornIndex);
                    break;
            }

            if(validationResultObj != null)
            {
                // A blank CustomMessage leaves whatever comment the factory gave the entry.
                if(!string.IsNullOrWhiteSpace(CustomMessage))
                {
                    validationResultObj.Comment = CustomMessage;
                }
                resList.Add(validationResultObj);
            }
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Validate", "Finish");
            return _overAllStatus;
        }
    }
}
