/*
 * Configures the inherited radio button check for PDF/UA, with validation itself inherited
 * unchanged. Initialize sets the id, the form widget getter and the messages, and turns on
 * WarnForNonRadioButtons. It also registers one PDF_UA_1 profile under the forms checkpoint.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    class PDFUARadioButtonsAccessibility : RadioButtonsAccessibility
    {
        /// <summary>
        /// Initialize attributes for class
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUARadioButtonsAccessibility", "Initialize", "Begin");
            // The Initialized guard keeps a second call from registering the profile again.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_73";
                getMethod = ValidationUtilities.GetFormWidgets;
                this.PassedMessage = Validation.Properties.Resources.RADIOBUTTONS_PASSED;
                this.NotApplicableMessage = Validation.Properties.Resources.RADIOBUTTONS_NOT_APPLICABLE;
                this.WarnForNonRadioButtons = true;

                // setup standard profile array
                StandardProfile profile = new StandardProfile();

                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_18_4_FORMS;
                // The test name and description reuse the S508 radio button strings, while the
                // category, standard and checkpoint are the PDF/UA ones.
                profile.TestName = Validation.Properties.Resources.S508_N_RADIO_BUTTONS;
                profile.Description = Validation.Properties.Resources.S508_N_RADIO_BUTTONS_DESC;

                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUARadioButtonsAccessibility", "Initialize", "Finish");
            return true;
        }
    }
}
