/*
 * Configures the inherited untagged-elements check for one OBNERIA_2018 checkpoint. Initialize
 * sets the id, the element source, the messages and the non-detailed log flag. Validate comes
 * unchanged from UntaggedElementsAccessibility.
 */
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIAUntaggedContent : UntaggedElementsAccessibility
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIAUntaggedContent", "Initialize", "Begin");

            // A repeated call only logs and returns, so the profile is added once per instance.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIAUntaggedContent", "Initialize", "Finish");
                return true;
            }

            Initialized = true;
            _id = "ACCESS_177";
            // Elements are taken from ValidationUtilities.GetArtifacts, which replaces any
            // getMethod set earlier on this instance.
            getMethod = ValidationUtilities.GetArtifacts;
            PassedMessage = Resources.UNTAGGED_PAGE_CONTENT_PASSED;
            NotApplicableMessage = Resources.IMAGES_ACCESSIBILITY_NOT_APPLICABLE;
            GenerateDetailedUntaggedLog = false;
            _standardProfiles.Add(Standards.OBNERIA_2018,

                new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_A,
                    TestName = Resources.OBNERIA_CHECKPOINT_A9,
                    Description = Resources.OBNERIA_CHECKPOINT_A9_DESC
                });

            ActionLogger.GetInstance.Log("Validation", "OBNERIAUntaggedContent", "Initialize", "Finish");

            return true;
        }
    }
}
