using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// All Figure tags must have alternative text.
    /// </summary>
    class WCAGFigureAccessibilityAlternativeText : FigureAccessibilityAlternativeText
    {
        #region Validator Methods

        /// <summary>
        /// Initialize all the values that are document-independent. These values do not need to be recalculated if the
        /// same validator is used to validate multiple documents.
        /// </summary>
        /// <returns>If successful in initializing all variables, then true is returned. Otherwise, false is returned.</returns>
        public override bool Initialize ()
        {
            ActionLogger.GetInstance.Log ("Validation", "WCAGFigureAccessibilityAlternativeText", "Initialize", "Begin");
            if (!Initialized)
            {
                // Runs once so the WCAG profile key is not added twice.
                base.Initialized = true;
                _id = "ACCESS_64";
                // Only elements returned by GetFigures are checked for alternative text.
                getMethod = new GetTagList (ValidationUtilities.GetFigures);
                PassedMessage = Properties.Resources.FIGURES_ALT_PASSED;
                NotApplicableMessage = Properties.Resources.FIGURES_ALT_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                  StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Properties.Resources.WCAG2_0,
                  CheckpointName = Properties.Resources.WCAG_2_1_1,
                  TestName = Properties.Resources.WCAG_2_1_1_ALT_FIGURES,
                  Description = Properties.Resources.WCAG_2_1_1_ALT_FIGURES_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            ActionLogger.GetInstance.Log ("Validation", "WCAGFigureAccessibilityAlternativeText", "Initialize", "Finish");
            return true;
        }

        #endregion Validator Methods
    }
}
