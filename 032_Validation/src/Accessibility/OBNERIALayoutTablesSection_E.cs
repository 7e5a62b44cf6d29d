/*
 * Runs the layout-table check for the OBNERIA 2018 section E checkpoint E1 under id ACCESS_201.
 * Only Initialize is overridden, and it does not call the parent's version, so this instance
 * registers just the OBNERIA_2018 profile. Both Validate overloads, IsLayoutTable and the
 * supported-element list are inherited unchanged.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIALayoutTablesSection_E : OBNERIALayoutTables
    {

        #region Implementation of IValidator
        /// <summary>
        /// Initializes this validator
        /// </summary>
        /// <returns>True if initialization was successful, false otherwise</returns>
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTablesSection_E", "Initialize", "Begin");
            // Runs once per instance, so a second call neither resets the id nor adds the profile
            // again.
            if (!Initialized)
            {
                Initialized = true;

                _id = "ACCESS_201";
                getMethod = ValidationUtilities.GetTables;
                PassedMessage = Resources.OBNERIA_LAYOUT_TABLES_PASSED;
                NotApplicableMessage = Resources.OBNERIA_LAYOUT_TABLES_NOT_APPLICABLE;

                var standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_E,
                    TestName = Resources.OBNERIA_CHECKPOINT_E1,
                    Description = Resources.OBNERIA_CHECKPOINT_E1_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIALayoutTablesSection_E", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
