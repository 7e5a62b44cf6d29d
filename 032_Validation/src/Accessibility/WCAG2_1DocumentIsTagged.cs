/*
 * Registers the tagged-document check inherited from OBNERIADocumentIsTagged as ACCESS_264 for
 * WCAG 2.1, with one profile under Standards.WCAG2_1.
 */
using Validation.Properties;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2_1DocumentIsTagged : OBNERIADocumentIsTagged  // WCAG 2.1
    {
        public override bool Initialize()
        {
            // Only the id, the pass text and the profile are set here, and only on the first call.
            // Unlike the sibling checks, nothing is logged.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_264";
                // The pass text reuses the OBNERIA tagging message of the base check.
                PassedMessage = Resources.OBNERIA_PASSED_TAGGING;

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.WCAG2_1;
                profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_3;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }
            return true;
        }
    }
}
