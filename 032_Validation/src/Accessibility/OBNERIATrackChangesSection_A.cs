/*
 * Reuses the inherited track-changes Validate unchanged and overrides only Initialize. The
 * override gives the validator a different id and files its profile under the OBNERIA_2018
 * standard key.
 */
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIATrackChangesSection_A : OBNERIATrackChanges
    {
        /// <summary>
        /// Does not call the base Initialize, so the instance gets only this id and this profile,
        /// not the OBNERIA ones. The Initialized flag limits the setup to the first call.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIATrackChangesSection_A", "Initialize", "Begin");

            // If validator has never been initialized
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_212";

                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_A,
                    TestName = Resources.OBNERIA_CHECKPOINT_A_7,
                    Description = Resources.OBNERIA_1_5_TRACK_CHANGES_DESC
                };

                _standardProfiles.Add(Standards.OBNERIA_2018, sProfile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIATrackChangesSection_A", "Initialize", "Finish");

            return true;
        }
    }
}
