/*
 * Configures the inherited heading nesting-level check for the OBNERIA tagging profile under id
 * ACCESS_36. The constructor clears Initialized after the base constructor runs, so the first
 * Initialize call always performs this class's setup. That setup fills in the heading getter, the
 * messages, the no-headings status, the profile and the _mixedHeadings helper; the checking itself
 * is inherited.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIAHeadingNestingLevels : HeadingsAccessibilityNestingLevels
    {
        public OBNERIAHeadingNestingLevels() : base()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingNestingLevels", "OBNERIAHeadingNestingLevels", "Begin");
            // Forces the flag to false whatever the base constructor left, so the guard in
            // Initialize runs this class's setup on the first call.
            this.Initialized = false;
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingNestingLevels", "OBNERIAHeadingNestingLevels", "Finish");
        }

        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingNestingLevels", "Initialize", "Begin");
            // Everything inside runs once per instance; later calls only log and return true.
            if (!this.Initialized)
            {
                this.Initialized = true;

                this._id = "ACCESS_36";
                this.getMethod = ValidationUtilities.GetHeadings;
                this.PassedMessage = Resources.PASSED_HEADING_NESTING_LEVELS;
                this.NotApplicableMessage = Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;
                this.StatusWhenNoHeadingsFound = ValidationResult.FAILED;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_3_TAGGING_ACCESSIBILITY_READING,
                    TestName = Resources.OBNERIA_3_4_HEADING_LEVELS,
                    Description = Resources.OBNERIA_3_4_HEADING_LEVELS_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA, standardProfile);
                // The helper is initialized and then given this validator's id. The sID assignment
                // must stay after the _id line above so that it copies ACCESS_36 rather than an
                // earlier value.
                this._mixedHeadings.Initialize();
                this._mixedHeadings.sID = this._id;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingNestingLevels", "Initialize", "Finish");
            return true;
        }
    }
}
