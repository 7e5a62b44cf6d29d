/*
 * Reuses the OBNERIA heading nesting-level check for the OBNERIA 2018 section G checkpoint G2
 * under id ACCESS_200. This Initialize replaces the parent's entirely instead of calling it, so
 * only the OBNERIA_2018 profile is registered and the parent's ACCESS_36 setup never runs for this
 * instance. The constructor and the validation logic are inherited.
 */
using CyviDor.Model;
using Validation.Properties;

namespace Validation.Accessibility
{
    class OBNERIAHeadingNestingLevelsSection_D : OBNERIAHeadingNestingLevels
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingNestingLevelsSection_D", "Initialize", "Begin");
            // The parent constructor has already cleared Initialized, so this block runs on the
            // first call and is skipped on every later call.
            if (!this.Initialized)
            {
                this.Initialized = true;

                this._id = "ACCESS_200";
                this.getMethod = ValidationUtilities.GetHeadings;
                this.PassedMessage = Resources.PASSED_HEADING_NESTING_LEVELS;
                this.NotApplicableMessage = Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;
                this.StatusWhenNoHeadingsFound = ValidationResult.FAILED;

                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_G,
                    TestName = Resources.OBNERIA_CHECKPOINT_G2,
                    Description = Resources.OBNERIA_CHECKPOINT_G2_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
                this._mixedHeadings.Initialize();
                // Copied after _id is set to ACCESS_200, so the helper carries this subclass's id
                // rather than the parent's.
                this._mixedHeadings.sID = this._id;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "OBNERIAHeadingNestingLevelsSection_D", "Initialize", "Finish");
            return true;
        }
    }
}
