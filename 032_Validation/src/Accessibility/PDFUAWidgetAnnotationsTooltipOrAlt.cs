/*
 * Configures the inherited check for a tooltip or alternate text on widget annotations for
 * PDF/UA-1. Initialize runs its setup once per instance, guarded by Initialized. It sets the id,
 * points getMethod at the form widgets, chooses the messages and adds a profile under the PDF/UA-1
 * forms checkpoint. Validation itself comes from WidgetAnnotationsTooltipOrAlt.
 */
using Logger = LoggerLibrary.ActionLogger;

namespace Validation.Accessibility
{
    class PDFUAWidgetAnnotationsTooltipOrAlt : WidgetAnnotationsTooltipOrAlt
    {
        public override bool Initialize()
        {
            Logger.GetInstance.Log("Validation", "PDFUAWidgetAnnotationsTooltipOrAlt", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_84";
                getMethod = ValidationUtilities.GetFormWidgets;
                this.PassedMessage = Validation.Properties.Resources.WIDGET_ANNOTATIONS_ALT_PASSED;
                this.NotApplicableMessage = Validation.Properties.Resources.WIDGET_ANNOTATIONS_ALT_NOT_APPLICABLE;


                StandardProfile whitespace = new StandardProfile();

                whitespace.StandardCategory = global::Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                whitespace.StandardName = global::Validation.Properties.Resources.PDF_UA_1;
                whitespace.CheckpointName = global::Validation.Properties.Resources.PDF_UA_7_18_4_FORMS;
                whitespace.TestName = global::Validation.Properties.Resources.PDF_UA_7_18_4_FORMS_ALT;
                whitespace.Description = global::Validation.Properties.Resources.PDF_UA_7_18_4_FORMS_ALT_DESC;
                _standardProfiles.Add(global::Validation.Standards.PDF_UA_1, whitespace);
            }

            Logger.GetInstance.Log("Validation", "PDFUAWidgetAnnotationsTooltipOrAlt", "Initialize", "Finish");
            // Returns true on every call, whether or not setup ran.
            return true;
        }
    }
}
