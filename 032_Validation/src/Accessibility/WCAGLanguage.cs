/*
 * Configures the inherited language-identifier check for WCAG 2.0 on the first Initialize call and
 * returns true on every call. Unlike most of its sibling jobs, it handles the already-initialized
 * case with an early return and logs that exit with the label End instead of Finish.
 */
namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Validation Job: Ensure that the natural language of text is specified.
    /// </summary>
    /// <seealso cref="Validation.StandardsAccessibilityConstants.LanguageIdentifierAccessibility" />
    internal class WCAGLanguage : LanguageIdentifierAccessibility
    {
        #region IValidator Implementation
        /// <summary>
        /// Initializes this job.
        /// </summary>
        /// <returns>True if initialization succeeds, false otherwise</returns>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAGLanguage", "Initialize", "Begin");
            // Guard clause: a repeat call logs and returns before any state is touched, so the
            // profile below is registered once per instance.
            if (Initialized)
            {
                ActionLogger.GetInstance.Log("Validation", "WCAGLanguage", "Initialize", "End");
                return true;
            }   

            // The flag is raised first, so an exception in a later step leaves the job marked
            // initialized with only part of its settings.
            Initialized = true;
            getMethod = ValidationUtilities.GetTags;
            PassedMessage = Properties.Resources.LANGUAGE_PASSED;
            NotApplicableMessage = "";
            _id = "ACCESS_161";

            StandardProfile stan = new StandardProfile();
            stan.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
            stan.StandardName = Properties.Resources.WCAG2_0;
            stan.CheckpointName = Properties.Resources.WCAG_2_3_1;
            stan.TestName = Properties.Resources.WCAG_2_3_1_LANGUAGE;
            stan.Description = Properties.Resources.WCAG_2_3_1_LANGUAGE_DESC;
            _standardProfiles.Add(Standards.WCAG2_0, stan);

            ActionLogger.GetInstance.Log("Validation", "WCAGLanguage", "Initialize", "Finish");
            return true;
        }
        #endregion
    }
}
