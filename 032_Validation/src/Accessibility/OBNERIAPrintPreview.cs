/*
 * Adds a manual check for print-preview accessibility under the OBNERIA standard. Once enabled,
 * Validate always adds exactly one user-verification entry tied to the whole model and returns
 * USER_VERIFICATION, without examining the document. Initialize supplies the id and profile and
 * must run first.
 */
using System.Collections.Generic;
using CyviDor;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Print Preview Document Accessibility validation
    /// </summary>
    /// <seealso cref="Validation.Accessibility.AccessibilityValidatorImpl" />
    /// <seealso cref="Validation.Accessibility.IAccessibilityValidator" />
    /// <seealso cref="Validation.Accessibility.IValidator" />
    internal class OBNERIAPrintPreview : AccessibilityValidatorImpl
    {

        /// <summary>
        /// User verify string
        /// </summary>
        protected string UserVerifyString = Resources.OBNERIA_1_14_PRINT_PREVIEW_DESC;

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAPrintPreview", "Initialize", "Begin");
            // The guard registers the profile once per instance, so repeated calls only log and
            // return true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_111";

                StandardProfile profileWCAG20_2 = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_1_MASTER_REQUIREMENTS,
                    TestName = Resources.OBNERIA_1_14_PRINT_PREVIEW,
                    Description = Resources.OBNERIA_1_14_PRINT_PREVIEW_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA, profileWCAG20_2);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAPrintPreview", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Validates Print Preview Document Accessibility by adding a user verification entry
        /// </summary>
        /// <param name="model">The Content Model</param>
        /// <param name="resList">The validation result list</param>
        /// <returns>Validation result</returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAPrintPreview", "Validate", "Begin");
            // The result is fixed in advance because no step below changes it; only the Enabled
            // check can return anything else, namely SKIPPED.
            var validationResult = ValidationResult.USER_VERIFICATION;

            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAPrintPreview", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            // The entry text comes from UserVerifyString, a protected field set when the object is
            // built, so a subclass can change the message without overriding Validate.
            var item = ValidationUtilities.CreateUserVerifyEntry(sID, UserVerifyString, model);
            resList.Add(item);
            ActionLogger.GetInstance.Log("Validation", "OBNERIAPrintPreview", "Validate", "Finish");
            return validationResult;
        }
    }
}
