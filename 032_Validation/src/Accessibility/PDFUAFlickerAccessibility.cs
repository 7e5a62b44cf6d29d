/*
 * Configures the inherited FlickerAccessibility check for PDF/UA 1: Initialize sets its id, picks
 * annotations as the elements to examine, sets the messages and registers a PDF_UA_1 profile once
 * per instance.
 */
using LoggerLibrary;
using CyviDor.Model;
using Validation.Utilities;
namespace Validation.Accessibility
{
    internal class PDFUAFlickerAccessibility : FlickerAccessibility
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFlickerAccessibility", "Initialize", "Begin");
            // Guarded so the profile is registered only on the first call; later calls just log
            // and return true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_65";
                getMethod = new GetTagList(ValidationUtilities.GetAnnotations);
                PassedMessage = Validation.Properties.Resources.FLICKER_PASSED_S508;
                NotApplicableMessage = Validation.Properties.Resources.FLICKER_NOT_APPLICABLE_S508;
                // Annotations that are found are to be reported as needing user verification
                // rather than given another outcome.
                TreatFoundElementsAs = ValidationResult.USER_VERIFICATION;

                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_1_FLICKER_NO_FLICKER; ;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_1_FLICKER_NO_FLICKER_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAFlickerAccessibility", "Initialize", "Finish");
            return true;
        }
    }
}
