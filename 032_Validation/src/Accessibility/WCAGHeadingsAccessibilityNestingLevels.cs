namespace Validation.Accessibility
{
    using CyviDor.Model;
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that headings are nested in at most one level of sub-heading.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.HeadingsAccessibilityNestingLevels" />
    internal class WCAGHeadingsAccessibilityNestingLevels : HeadingsAccessibilityNestingLevels
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGHeadingsAccessibilityNestingLevels", "Initialize", "Begin");
            //if the job has been initialized, immediately return.
            if (!Initialized)
            {
                // Setting the flag first makes every later call skip this block, so the profile is
                // added to _standardProfiles only once; a second Add with the same key could throw
                // if it is a dictionary.
                Initialized = true;
                _id = "ACCESS_68";
                getMethod = ValidationUtilities.GetHeadings;
                PassedMessage = Properties.Resources.PASSED_HEADING_NESTING_LEVELS;
                NotApplicableMessage = Properties.Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;
                // A document with no headings is reported as failed for this check, not as not
                // applicable.
                StatusWhenNoHeadingsFound = ValidationResult.FAILED;

                StandardProfile stan = new StandardProfile();
                stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                stan.StandardName = Properties.Resources.WCAG2_0;
                stan.CheckpointName = Properties.Resources.WCAG_2_1_3;
                stan.TestName = Properties.Resources.WCAG_2_1_3_1_HEADING_LEVELS;
                stan.Description = Properties.Resources.WCAG_2_1_3_1_HEADING_LEVELS_DESC;
                // This profile ties the job to the WCAG 2.0 heading-levels test; the key must stay
                // unique per job.
                _standardProfiles.Add(Standards.WCAG2_0, stan);

                //Ref MIXED_HEADING
                _mixedHeadings.Initialize();
                // The mixed-heading helper is given the same id, so its results are grouped under
                // this job.
                _mixedHeadings.sID = _id; 
            }

            ActionLogger.GetInstance.Log("Validation", "WCAGHeadingsAccessibilityNestingLevels", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
