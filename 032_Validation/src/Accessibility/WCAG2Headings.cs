/*
 * Sets up the WCAG 2.1 headings check on top of WCAGHeadings. It uses the heading lookup and
 * records FAILED when no headings are found. It also initializes the _mixedHeadings helper and
 * gives it this check's identifier.
 */
using CyviDor;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2Headings : WCAGHeadings
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2Headings", "Initialize", "Begin");

            // Runs once; repeat calls neither re-add the profile nor re-initialize _mixedHeadings.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_238";

                getMethod = ValidationUtilities.GetHeadings;
                PassedMessage = Properties.Resources.WCAG_HEADINGS_DEFINED_PASSED;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;
                // The status recorded for a document with no headings is set to FAILED.
                StatusWhenNoHeadingsFound = ValidationResult.FAILED;

                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_2_4,
                    TestName = Properties.Resources.WCAG_2_2_4_HEADINGS,
                    Description = Properties.Resources.WCAG_2_2_4_HEADINGS_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);

                // The helper's sID is assigned after its own Initialize, so any sID that
                // Initialize sets is replaced by this check's _id.
                _mixedHeadings.Initialize();
                _mixedHeadings.sID = _id;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2Headings", "Initialize", "Finish");
            return true;
        }
        #endregion

    }
}
