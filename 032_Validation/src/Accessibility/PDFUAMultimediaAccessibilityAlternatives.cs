/*
 * Configures the inherited MultimediaAccessibilityAlternatives check for PDF/UA 1. Initialize,
 * once per instance, sets id ACCESS_71, takes annotations from ValidationUtilities.GetAnnotations
 * as the elements to check, sets the messages and registers a PDF_UA_1 profile.
 */
using LoggerLibrary;
using Validation.Utilities;

namespace Validation.Accessibility
{
    internal class PDFUAMultimediaAccessibilityAlternatives: MultimediaAccessibilityAlternatives
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAMultimediaAccessibilityAlternatives", "Initialize", "Begin");
            // Guarded so repeat calls only log and return true, and the profile stays registered
            // once.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_71";
                // Uses the same annotation source as PDFUAFlickerAccessibility; this check differs
                // in id, messages and profile.
                getMethod = new GetTagList(ValidationUtilities.GetAnnotations);
                PassedMessage = Validation.Properties.Resources.MULTIMEDIA_ALT_PASSED_S508;
                NotApplicableMessage = Validation.Properties.Resources.MULTIMEDIA_ALT_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_1_SOUND_ALTERNATIVES; ;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_1_SOUND_ALTERNATIVES_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAMultimediaAccessibilityAlternatives", "Initialize", "Finish");
            return true;
        }
    }
}
