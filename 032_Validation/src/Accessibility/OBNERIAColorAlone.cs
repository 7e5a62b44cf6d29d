/*
 * Reuses the color check of ColorAccessibility and changes only its setup: its own id and
 * messages, a ColorTolerance of 20 without detailed logging, and a profile filed under OBNERIA
 * 2018 Section B checkpoint 1.
 */
using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// OBNERIA Store - Section B , Checkpoint 1 - Color.
    /// 
    /// This Validator inherits from ColorAccessiblity, but just changes 
    /// the standard to which it reports.
    /// </summary>
    class OBNERIAColorAlone : ColorAccessibility
    {
        public OBNERIAColorAlone()
            : base()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAColorAlone", "OBNERIAColorAlone", "Begin");
            // Clearing the flag after the base constructor lets this class's Initialize perform
            // its own setup, whatever the base constructor left in Initialized.
            Initialized = false;
            ActionLogger.GetInstance.Log("Validation", "OBNERIAColorAlone", "OBNERIAColorAlone", "Finish");
        }

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAColorAlone", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_174";
                // getMethod is set to null here, unlike the table validators, so this class
                // supplies no element getter of its own.
                getMethod = null;

                PassedMessage = Properties.Resources.PASSED_COLOR;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_COLOR;

                ColorTolerance = 20;
                GenerateDetailedLog = false;

                StandardProfile sp = new StandardProfile()
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.OBNERIA_2018,
                    CheckpointName = Properties.Resources.OBNERIA_SECTION_B,
                    TestName = Properties.Resources.OBNERIA_CHECKPOINT_B_1,
                    Description = Properties.Resources.OBNERIA_CHECKPOINT_B_1_DESC
                };
                _standardProfiles.Add(Standards.OBNERIA_2018, sp);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIAColorAlone", "Initialize", "Finish");
            return true;
        }

    }
}
