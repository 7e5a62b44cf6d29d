/*
 * Configures the inherited untagged-content check for PDF/UA-1. Initialize runs its setup once per
 * instance, guarded by Initialized. It sets the id, points getMethod at the artifacts, sets the
 * passed message, turns off the detailed untagged log and adds a profile under the PDF/UA-1
 * correct tagging checkpoint. Validation itself comes from UntaggedElementsAccessibility.
 */
using Logger = LoggerLibrary.ActionLogger;

namespace Validation.Accessibility
{
    class PDFUAUntaggedElementsAccessibility : UntaggedElementsAccessibility
    {
        public override bool Initialize()
        {

            Logger.GetInstance.Log("Validation", "PDFUAUntaggedElementsAccessibility", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_82";
                getMethod = ValidationUtilities.GetArtifacts;
                PassedMessage = Validation.Properties.Resources.UNTAGGED_PAGE_CONTENT_PASSED;
                NotApplicableMessage = "";
                // Turns off the detailed untagged log for this variant as part of the one-time
                // setup.
                GenerateDetailedUntaggedLog = false;

                StandardProfile whitespace = new StandardProfile();

                whitespace.StandardCategory = global::Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                whitespace.StandardName = global::Validation.Properties.Resources.PDF_UA_1;
                whitespace.CheckpointName = global::Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING;
                whitespace.TestName = global::Validation.Properties.Resources.PDF_UA_7_1_UNTAGGED_CONTENT_TEST;
                whitespace.Description = global::Validation.Properties.Resources.PDF_UA_7_1_UNTAGGED_CONTENT_TEST_DESC;
                _standardProfiles.Add(global::Validation.Standards.PDF_UA_1, whitespace);
            }

            Logger.GetInstance.Log("Validation", "PDFUAUntaggedElementsAccessibility", "Initialize", "Finish");
            // Returns true on every call, whether or not setup ran.
            return true;
        }
    }
}
