/*
 * Configures the inherited table-header scope check for PDF/UA-1. Initialize runs its setup once
 * per instance, guarded by Initialized. It sets the id, points getMethod at the table headers,
 * chooses the messages, sets TreatMissingScopeAs and adds a profile under the PDF/UA-1 tables
 * checkpoint. Validation itself comes from THAccessibilityScope.
 */
using Logger = LoggerLibrary.ActionLogger;

namespace Validation.Accessibility
{
    class PDFUATHAccessibilityScope : THAccessibilityScope
    {
        public override bool Initialize()
        {
            Logger.GetInstance.Log("Validation", "PDFUATHAccessibilityScope", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_80";
                getMethod = ValidationUtilities.GetTableHeaders;
                this.PassedMessage = Validation.Properties.Resources.PASSED_SCOPE;
                this.NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_SCOPE;
                // Sets the base class's TreatMissingScopeAs to FAILED as part of the one-time
                // setup.
                this.TreatMissingScopeAs = ValidationResult.FAILED;

                StandardProfile whitespace = new StandardProfile();

                whitespace.StandardCategory = global::Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                whitespace.StandardName = global::Validation.Properties.Resources.PDF_UA_1;
                whitespace.CheckpointName = global::Validation.Properties.Resources.PDF_UA_7_5_TABLES;
                whitespace.TestName = global::Validation.Properties.Resources.PDF_UA_7_5_TABLES_TH_SCOPE;
                whitespace.Description = global::Validation.Properties.Resources.PDF_UA_7_5_TABLES_TH_SCOPE_DESC;
                _standardProfiles.Add(global::Validation.Standards.PDF_UA_1, whitespace);
            }

            Logger.GetInstance.Log("Validation", "PDFUATHAccessibilityScope", "Initialize", "Finish");
            // Returns true on every call, whether or not setup ran.
            return true;
        }
    }
}
