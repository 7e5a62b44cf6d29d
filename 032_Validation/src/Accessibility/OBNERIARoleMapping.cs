/*
 * Configures the ACCESS_173 role-mapping check for the OBNERIA_2018 profile and does not override
 * Validate, so all checking runs in the inherited RoleMapAccessibility logic using the values set
 * here. Initialize has to run before validation, because it supplies the id, the element source,
 * both messages and the profile.
 */
using CyviDor.Model;

namespace Validation.Accessibility {
    /// <summary>
    /// Implementation of ACCESS_173: OBNERIA Role Mapping
    /// </summary>
    internal class OBNERIARoleMapping : RoleMapAccessibility {

        /// <summary>
        /// Constructor
        /// </summary>
        public OBNERIARoleMapping() {
            Initialized = false;
            return;
        }

        /// <summary>
        /// Initializes the role map
        /// </summary>
        public override bool Initialize() {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIARoleMapping", "Initialize", "Begin");
            // A repeat call returns true at once and changes nothing, so the id and messages stay
            // as they are and the profile map never gets a second OBNERIA_2018 key.
            if (Initialized) {
                LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIARoleMapping", "Initialize", "Finish");
                return true;
            }

            Initialized = true;
            _id = "ACCESS_173";
            // The element source handed to the inherited checks is the set of unmapped tags from
            // ValidationUtilities.
            getMethod = ValidationUtilities.GetUnmappedTags;
            PassedMessage = Properties.Resources.ROLEMAPS_PASSED;
            NotApplicableMessage = Properties.Resources.ROLEMAPS_NOT_APPLICABLE;

            StandardProfile standardProfile = new StandardProfile {
                StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                StandardName = Properties.Resources.OBNERIA_2018,
                CheckpointName = Properties.Resources.OBNERIA_SECTION_A,
                TestName = Properties.Resources.OBNERIA_CHECKPOINT_A_10,
                Description = Properties.Resources.OBNERIA_CHECKPOINT_A_10_DESC
            };
            _standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIARoleMapping", "Initialize", "Finish");
            return true;
        }
    }
}
