/*
 * Sets up the inherited heading nesting-level check for OBNERIA 2021 with its own identifier,
 * heading getter, messages and profile. It also sets the status used when no headings are found to
 * FAILED. It initializes a second, mixed-headings check that is given this check's identifier.
 * Setup runs once, guarded by Initialized, and Initialize returns true on each call.
 */
using System.Resources;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;


namespace Validation.Accessibility
{
    /// <summary>
    /// Checks heading nesting levels for the OBNERIA 2021 standard on top of the inherited rule.
    /// </summary>
    internal class OBNERIA21_HeadingsAccessibilityNestingLevels : WCAG2HeadingsAccessibilityNestingLevels
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_HeadingsAccessibilityNestingLevels", "Initialize", "Begin");
            if (!base.Initialized)
            {
                base.Initialized = true;
                _id = "ACCESS_324";
                getMethod = ValidationUtilities.GetHeadings;
                PassedMessage = Validation.Properties.Resources.PASSED_HEADING_NESTING_LEVELS;

                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;
                // Sets the result the inherited rule uses for a document without headings to
                // FAILED.
                StatusWhenNoHeadingsFound = ValidationResult.FAILED;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.WCAG_2_1_3_1_HEADING_LEVELS,
                    Description = Validation.Properties.Resources.WCAG_2_1_3_1_HEADING_LEVELS_DESC
                };

                this._standardProfiles.Add(Standards.OBNERIA_2021, profile);

                // ensure mixed headings properly initialized
                _mixedHeadings.Initialize();
                // Assigned after the Initialize call above, so whatever that call set, the
                // identifier left in place is this check's _id.
                _mixedHeadings.sID = _id ;
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_HeadingsAccessibilityNestingLevels", "Initialize", "Finish");
            return true;
        }
    }
}
