/*
 * Configures the inherited server-side image map check for PDF/UA-1. Initialize runs its setup
 * once per instance, guarded by Initialized. It sets the id, points getMethod at the document's
 * link annotations, chooses the passed and not-applicable messages, and adds a profile under the
 * PDF/UA-1 links checkpoint. Validation itself comes from ServerSideImageMapsAccessibility; this
 * class changes only that configuration.
 */
using Logger = LoggerLibrary.ActionLogger;

namespace Validation.Accessibility
{
    class PDFUAServerSideImageMapsAccessibility : ServerSideImageMapsAccessibility
    {
        public override bool Initialize()
        {
            Logger.GetInstance.Log("Validation", "PDFUAServerSideImageMapsAccessibility", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_75";
                getMethod = ValidationUtilities.GetLinkAnnotations;
                this.PassedMessage = Validation.Properties.Resources.PASSED_LINK_SERVER_SIDE_MAP;
                this.NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_LINK_SERVER_SIDE_MAP;


                StandardProfile whitespace = new StandardProfile();

                whitespace.StandardCategory = global::Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                whitespace.StandardName = global::Validation.Properties.Resources.PDF_UA_1;
                whitespace.CheckpointName = global::Validation.Properties.Resources.PDF_UA_7_18_5_LINKS;
                whitespace.TestName = global::Validation.Properties.Resources.PDF_UA_7_18_5_LINKS_IS_MAP;
                whitespace.Description = global::Validation.Properties.Resources.PDF_UA_7_18_5_LINKS_IS_MAP_DESC;
                _standardProfiles.Add(global::Validation.Standards.PDF_UA_1, whitespace);
            }

            Logger.GetInstance.Log("Validation", "PDFUAServerSideImageMapsAccessibility", "Initialize", "Finish");
            // Returns true on every call, whether or not setup ran.
            return true;
        }
    }
}
