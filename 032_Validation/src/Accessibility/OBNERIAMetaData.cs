/*
 * Checks the document information and viewer preferences that OBNERIA requires. Title, author,
 * subject, keywords and language must each be non-empty, and the display-document-title preference
 * must exist and be on. Each present field adds a user-verification entry quoting its value, and
 * each missing field adds a failed entry with its own fix id. The result drops to
 * USER_VERIFICATION on the first present field and to FAILED on any failure, and later fields
 * cannot undo a failure.
 */
using System.Collections.Generic;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;


namespace Validation.Accessibility
{
    /// <summary>
    /// Registered as ACCESS_86. It gathers no tag list, since getMethod is null and Validate works
    /// on the document metadata directly.
    /// </summary>
    internal class OBNERIAMetaData : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        #region Constructors

        /// <summary>
        /// Default constructor. Sets initialized to false.
        /// </summary>
        public OBNERIAMetaData()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaData", "OBNERIAMetaData", "Begin");
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaData", "OBNERIAMetaData", "Finish");
        }

        #endregion

        #region Methods

        /// <summary>
        /// This method initializes the OBNERIAMetaData object by setting the ID and getMethod properties.
        /// </summary>
        /// <returns>true if initialization succeeds, false otherwise.</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaData", "Initialize", "Begin");
            // Guarded so the profile is added only once, and later calls just return true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_86";
                getMethod = null;
                PassedMessage = Resources.METADATA_PASSED;
                NotApplicableMessage = "";

                StandardProfile profile = new StandardProfile();

                profile.StandardCategory = Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Resources.OBNERIA;
                profile.CheckpointName = Resources.OBNERIA_1_MASTER_REQUIREMENTS;
                profile.TestName = Resources.OBNERIA_1_3_METADATA_TEST;
                profile.Description = Resources.OBNERIA_METADATA_TEST_DESC;

                _standardProfiles.Add(Standards.OBNERIA, profile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaData", "Initialize", "Finish");
            return true;
        }
        #endregion

        #region ValidatorImpl Members

        /// <summary>
        /// Every field is checked even after a failure, so one run lists all missing items. The
        /// title check always sets FAILED or USER_VERIFICATION, so an enabled run never returns
        /// PASSED and never adds a passed entry.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaData", "Validate", "Begin");

            ValidationResult result = ValidationResult.PASSED;
            
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaData", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }

            var metadata = model.GetDoc().GetMetadata();
            var title = metadata.GetTitle();
            // Both null and empty count as missing, while a title made only of spaces counts as
            // present.
            if (string.IsNullOrEmpty(title))
            {
                var vr = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_FAILED_METADATA_TITLE),
                                                               metadata);
                vr.FixObjectId = FixObjectIds.DOCUMENT_TITLE_MISSING;
                resList.Add(vr);
                result = ValidationResult.FAILED;
            }
            else
            {
                // Unlike the author, subject, keywords and language entries, this one is given an
                // extra code string, which is passed to the entry as it stands.
                ValidationResultObject v = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_METADATA_TITLE, title), metadata, "06-004");
                resList.Add(v);
                // This test always succeeds for the title, which is checked first. The same guard
                // matters for the later fields.
                if (result != ValidationResult.FAILED)
                {
                    result = ValidationResult.USER_VERIFICATION;
                }
            }

            var author = metadata.GetAuthor();
            if (string.IsNullOrEmpty(author))
            {
                var vr = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_FAILED_METADATA_AUTHOR),
                    metadata);
                vr.FixObjectId = FixObjectIds.DOCUMENT_AUTHOR_MISSING;
                resList.Add(vr);
                // Assigned without a check because FAILED is the highest outcome this method
                // produces.
                result = ValidationResult.FAILED;
            }
            else
            {
                ValidationResultObject v = ValidationUtilities.CreateUserVerifyEntry(sID,
                    string.Format(Resources.USER_VERIFY_METADATA_AUTHOR, author), metadata);
                resList.Add(v);
                if (result != ValidationResult.FAILED)
                {
                    result = ValidationResult.USER_VERIFICATION;
                }
            }


            var subject = metadata.GetSubject();
            if (string.IsNullOrEmpty(subject))
            {
                var vr = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_FAILED_METADATA_SUBJECT),
                    metadata);
                vr.FixObjectId = FixObjectIds.DOCUMENT_SUBJECT_MISSING;
                resList.Add(vr);
                result = ValidationResult.FAILED;
            }
            else
            {
                ValidationResultObject v = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_METADATA_SUBJECT, subject), metadata);
                resList.Add(v);
                if (result != ValidationResult.FAILED)
                {
                    result = ValidationResult.USER_VERIFICATION;
                }
            }

            var keywords = metadata.GetKeywords();
            if (string.IsNullOrEmpty(keywords))
            {
                var vr = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_FAILED_METADATA_KEYWORDS),
                    metadata);
                vr.FixObjectId = FixObjectIds.DOCUMENT_KEYWORDS_MISSING;
                resList.Add(vr);
                result = ValidationResult.FAILED;
            }
            else
            {
                ValidationResultObject v = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_METADATA_KEYWORDS, keywords), metadata);
                resList.Add(v);
                if (result != ValidationResult.FAILED)
                {
                    result = ValidationResult.USER_VERIFICATION;
                }
            }

            var language = metadata.GetLanguage();
            if (string.IsNullOrEmpty(language))
            {
                var vr = ValidationUtilities.
                    CreateFailedEntry(sID, string.Format(Resources.OBNERIA_FAILED_METADATA_LANGUAGE), metadata);
                vr.FixObjectId = FixObjectIds.DOCUMENT_LANGUAGE_MISSING;
                resList.Add(vr);
                result = ValidationResult.FAILED;
            }
            else
            {
                ValidationResultObject v = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.USER_VERIFY_METADATA_LANGUAGE, language), metadata);
                resList.Add(v);
                if (result != ValidationResult.FAILED)
                {
                    result = ValidationResult.USER_VERIFICATION;
                }
            }

            // Two distinct failures share one fix id: the preference is absent, or it is present
            // but false. Each case carries its own code string.
            if (!metadata.HasDisplayDocTitle())
            {
                ValidationResultObject v = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_METADATA_VIEWERPREFERENCES_NO_DISP_DOC_TITLE), metadata, "07-001");
                v.FixObjectId = FixObjectIds.VIEWER_PREFERENCES_DISPLAY_DOC;
                resList.Add(v);
                result = ValidationResult.FAILED;
            }
            else if (!metadata.IsDisplayDocTitle()) 
            {
                ValidationResultObject v = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.FAILED_METADATA_VIEWERPREFERENCES), metadata, "07-002");
                v.FixObjectId = FixObjectIds.VIEWER_PREFERENCES_DISPLAY_DOC;
                resList.Add(v);
                result = ValidationResult.FAILED;
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIAMetaData", "Validate", "Finish");
            return result;
        }

        #endregion
    }
}
