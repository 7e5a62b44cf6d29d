/*
 * Configures the inherited timed-response check for the PDF/UA script timing test. Initialize runs
 * once and sets the id, the messages, the PDF_UA_1 profile, the user-verify statement and the
 * MatterhornIndex. It also sets findings about scripts to produce USER_VERIFICATION.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// PDFUAScriptTiming
    /// </summary>
    class PDFUAScriptTiming : TimedResponseAccessibility
    {
        /// <summary>
        /// Initialize attributes for class
        /// </summary>
        /// <returns>TRUE</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAScriptTiming", "Initialize", "Begin");
            // The early return keeps the profile from being added twice on repeated calls.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "PDFUAScriptTiming", "Initialize", "Finish");
                return true;
            }
            Initialized = true;
            _id = "ACCESS_143";
            // getMethod is set to null here rather than pointed at an element getter.
            getMethod = null;
            this.PassedMessage = Validation.Properties.Resources.PDF_UA_TIMED_RESPONSE_PASSED;
            this.NotApplicableMessage = Validation.Properties.Resources.PDF_UA_TIMED_RESPONSE_NOT_APPLICABLE;

            // setup standard profile array
            StandardProfile profile = new StandardProfile();

            profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
            profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
            profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_19_ACTIONS;
            profile.TestName = Validation.Properties.Resources.PDF_UA_7_19_ACTIONS_SCRIPT_TIMING;
            profile.Description = Validation.Properties.Resources.PDF_UA_7_19_ACTIONS_SCRIPT_TIMING_DESC;

            _standardProfiles.Add(Standards.PDF_UA_1, profile);
            // Scripts encountered lead to USER_VERIFICATION, paired with the statement set on the
            // next line.
            WhenScriptsEncountered = ValidationResult.USER_VERIFICATION;
            UserVerifyStatement = Validation.Properties.Resources.PDF_UA_TIMED_RESPONSE_USER_VERIFY;
            MatterhornIndex = "29-001";
            ActionLogger.GetInstance.Log("Validation", "PDFUAScriptTiming", "Initialize", "Finish");
            return true;
        }
    }
}
