/*
 * Fails the document when it holds no tags and passes it otherwise. Initialize sets the id, the
 * messages and the OBNERIA profile, but no element source, because Validate works on the whole
 * model. Validate returns SKIPPED when the check is disabled and otherwise counts the tags. Unlike
 * the per-element checks, it writes an entry whether the document passes or fails.
 */
using System.Collections.Generic;
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// The document must be tagged: it fails when its structure tree holds no tag.
    /// </summary>
    internal class OBNERIADocumentIsTagged : AccessibilityValidatorImpl
    {
        public override bool Initialize()
        {
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_48";
                PassedMessage = Resources.OBNERIA_PASSED_TAGGING;
                NotApplicableMessage = "";
                _standardProfiles.Add(Standards.OBNERIA, new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_1_MASTER_REQUIREMENTS,
                    TestName = Resources.OBNERIA_3_TAGGING_ACCESSIBILITY_READING,
                    Description = Resources.PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT_DESC
                });
            }
            return true;
        }

        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            // A disabled check returns before anything is added to resList.
            if (!Enabled)
            {
                return ValidationResult.SKIPPED;
            }
            // Only a count of zero fails, so a single tag anywhere in the document is enough to
            // pass.
            if (ValidationUtilities.GetTags(model).Count == 0)
            {
                resList.Add(ValidationUtilities.CreateFailedEntry(sID, Resources.OBNERIA_FAILED_TAGGING, model, "01-005"));
                return ValidationResult.FAILED;
            }
            // This uses the PassedMessage set in Initialize, so the pass is recorded in resList
            // just as a failure would be.
            resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
            return ValidationResult.PASSED;
        }
    }
}
