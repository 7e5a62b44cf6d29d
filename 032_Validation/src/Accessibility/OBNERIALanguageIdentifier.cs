/*
 * Checks that the document declares a language, for the OBNERIA 2018 section A checkpoint A3 under
 * id ACCESS_171. Initialize registers the tag getter, the messages and the profile once per
 * instance. Validate does not call getMethod; it reads only the language in the document metadata.
 * A missing value is reported as a fixable failure entry with a WARNING status, and any value that
 * is present is handed to the user to confirm.
 */
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIALanguageIdentifier : LanguageIdentifierAccessibility
    {
        #region Implementation of IValidator

        /// <summary>
        /// Initializes this validator
        /// </summary>
        /// <returns>True if initialization was successful, false otherwise</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALanguageIdentifier", "Initialize", "Begin");

            // Repeat calls return early, so the profile is added only once per instance.
            if (Initialized)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALanguageIdentifier", "Initialize", "Finish");
                return true;
            }

            Initialized = true;

            getMethod = ValidationUtilities.GetTags;
            PassedMessage = Resources.LANGUAGE_PASSED;
            // Left empty because Validate never produces a not-applicable result.
            NotApplicableMessage = "";

            this._id = "ACCESS_171";

            var standardProfile = new StandardProfile
            {
                StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Resources.OBNERIA_2018,
                CheckpointName = Resources.OBNERIA_SECTION_A,
                TestName = Resources.OBNERIA_CHECKPOINT_A_3,
                Description = Resources.OBNERIA_CHECKPOINT_A_3_DESC
            };
            this._standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALanguageIdentifier", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Validates the given document for language identifier errors
        /// </summary>
        /// <param name="model"></param>
        /// <param name="resList"></param>
        /// <returns></returns>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALanguageIdentifier", "Validate", "Begin");

            // default is ok
            var result = ValidationResult.PASSED;

            if (!Enabled)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALanguageIdentifier", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            //get document language
            var documentMetadata = model.GetDoc().GetMetadata();
            var language = documentMetadata.GetLanguage();
            // Both null and the empty string count as missing, while a value such as "en-US" goes
            // to the user-verification branch.
            if (string.IsNullOrEmpty(language))
            {
                var langFailedRes = ValidationUtilities.CreateFailedEntry(sID, Resources.LANGUAGE_DOCUMENT_LEVEL_FAILED,documentMetadata);
                // The entry carries the DOCUMENT_LANGUAGE_MISSING fix id, yet the method's status
                // is WARNING rather than FAILED, so the entry and the returned result differ in
                // severity.
                langFailedRes.FixObjectId = FixObjectIds.DOCUMENT_LANGUAGE_MISSING;
                resList.Add(langFailedRes);
                result = ValidationResult.WARNING;
            }
            else
            {
                // The resource is formatted with the language as the first argument and the
                // literal "document" as the second. For a metadata language of "fr", both "fr" and
                // "document" are substituted into the message.
                var langUserVerifyRes = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.LANGUAGE_DEFINED_APPROPRIATE_USER_VERIFY, language, "document"),documentMetadata);
                resList.Add(langUserVerifyRes);
                result = ValidationResult.USER_VERIFICATION;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALanguageIdentifier", "Validate", "Finish");
            return result;
        }
        #endregion
    }
}
