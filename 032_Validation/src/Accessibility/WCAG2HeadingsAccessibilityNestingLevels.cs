/*
 * Configures the heading-nesting check inherited from HeadingsAccessibilityNestingLevels as
 * ACCESS_227 for WCAG 2.1, reading headings through ValidationUtilities.GetHeadings. During the
 * same one-time set-up it initializes the _mixedHeadings helper and gives it this check's id, so
 * the helper's results carry the same id.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG2HeadingsAccessibilityNestingLevels : HeadingsAccessibilityNestingLevels // 2.0
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG2HeadingsAccessibilityNestingLevels", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_227";
                getMethod = ValidationUtilities.GetHeadings;
                PassedMessage = Validation.Properties.Resources.PASSED_HEADING_NESTING_LEVELS;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;
                // A document with no headings is failed instead of being treated as not
                // applicable.
                StatusWhenNoHeadingsFound = ValidationResult.FAILED;

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.WCAG2_1;
                profile.CheckpointName = Validation.Properties.Resources.WCAG_2_1_3;
                profile.TestName = Validation.Properties.Resources.WCAG_2_1_3_1_HEADING_LEVELS;
                profile.Description = Validation.Properties.Resources.WCAG_2_1_3_1_HEADING_LEVELS_DESC;
                _standardProfiles.Add(Standards.WCAG2_1, profile);
                // The helper is set up inside the guard, so it is initialized once as well. _id
                // must already be assigned above, because it is copied into the helper next.
                _mixedHeadings.Initialize();
                // This is written after the helper's own Initialize call, so this check's id is
                // the last value set here.
                _mixedHeadings.sID = _id;
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG2HeadingsAccessibilityNestingLevels", "Initialize", "Finish");
            return true;
        }
    }
}
