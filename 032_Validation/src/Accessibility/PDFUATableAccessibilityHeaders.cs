/*
 * Configures the inherited table header check for PDF/UA-1. Initialize runs its setup once per
 * instance, guarded by Initialized. It sets the id, points getMethod at the document's tables,
 * chooses the messages, adds a profile under the PDF/UA-1 tables checkpoint and sets which kinds
 * of header to check. Validation itself comes from TableAccessibilityHeaders.
 */
using Logger = LoggerLibrary.ActionLogger;

namespace Validation.Accessibility
{
    class PDFUATableAccessibilityHeaders : TableAccessibilityHeaders
    {
        public override bool Initialize()
        {
            Logger.GetInstance.Log("Validation", "PDFUATableAccessibilityHeaders", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_77";
                getMethod = ValidationUtilities.GetTables;
                this.PassedMessage = Validation.Properties.Resources.PASSED_CELLS_HAVE_HEADERS;
                this.NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_CELLS_HAVE_HEADERS;


                StandardProfile whitespace = new StandardProfile();

                whitespace.StandardCategory = global::Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                whitespace.StandardName = global::Validation.Properties.Resources.PDF_UA_1;
                whitespace.CheckpointName = global::Validation.Properties.Resources.PDF_UA_7_5_TABLES;
                whitespace.TestName = global::Validation.Properties.Resources.PDF_UA_7_5_TABLE_HEADERS;
                whitespace.Description = global::Validation.Properties.Resources.PDF_UA_7_5_TABLE_HEADERS_DESC;
                _standardProfiles.Add(global::Validation.Standards.PDF_UA_1, whitespace);

                // Inside the same one-time setup, column headers are checked and row headers are
                // not.
                this.CheckForColHeaders = true;
                this.CheckForRowHeaders = false;
            }

            Logger.GetInstance.Log("Validation", "PDFUATableAccessibilityHeaders", "Initialize", "Finish");
            // Returns true on every call, whether or not setup ran.
            return true;
        }
    }
}
