using CyviDor.Model;
using Validation.Properties;
using Validation.Structural;
using ValidationUtilities = Validation.ValidationUtilities;

namespace Validation.Accessibility
{
    /// <summary>
    /// Registers the link-destination check under the OBNERIA master requirements. The checking logic
    /// is inherited, and this class only supplies the id, messages, annotation source and profile.
    /// </summary>
    internal class OBNERIACorrectLinks : LinkDestinationsStructural
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACorrectLinks", "Initialize", "Begin");
            // The Initialized guard makes repeat calls no-ops, so the OBNERIA key is added to
            // _standardProfiles only once.
            if (!Initialized)
            {
                Initialized = true;

                // Feeds every annotation, not just link annotations, to the inherited destination
                // check.
                getMethod = ValidationUtilities.GetAllAnnotations;
                PassedMessage = Resources.LINK_DESTINATIONS_STRUCTURAL_PASSED;
                NotApplicableMessage = Resources.LINK_DESTINATIONS_STRUCTURAL_NOT_APPLICABLE;
                _id = "ACCESS_87";
                TimeOutInSeconds = 60;
                UseHeadFirst = true;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_1_MASTER_REQUIREMENTS,
                    TestName = Resources.OBNERIA_LINK_DESTINATION_TEST,
                    Description = Resources.OBNERIA_LINK_DESTINATION_TEST_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA, standardProfile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIACorrectLinks", "Initialize", "Finish");
            return true;
        }

        public override ValidatorType Type
        {
            get { return ValidatorType.SHARED; }
        }
    }
}
