using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// General formula alt text requirement.
    /// </summary>
    class WCAGFormulaAccessibilityAlternativeText : FormulaAccessibilityAlternativeText
    {
        #region Validator Methods

        /// <summary>
        /// Initialize all the values that are document-independent. These values do not need to be recalculated if the
        /// same validator is used to validate multiple documents.
        /// </summary>
        /// <returns>If successful in initializing all variables, then true is returned. Otherwise, false is returned.</returns>
        public override bool Initialize ()
        {
            ActionLogger.GetInstance.Log ("Validation", "WCAGFormulaAccessibilityAlternativeText", "Initialize", "Begin");
            if (!Initialized)
            {
                // Runs once so the WCAG profile key is not added twice.
                base.Initialized = true;
                _id = "ACCESS_67";
                // Only elements returned by GetFormula are checked for alternative text.
                getMethod = new GetTagList (ValidationUtilities.GetFormula);
                PassedMessage = Properties.Resources.FORMULA_ALT_PASSED;
                NotApplicableMessage = Properties.Resources.FORMULA_ALT_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                  StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Properties.Resources.WCAG2_0,
                  CheckpointName = Properties.Resources.WCAG_2_1_1,
                  TestName = Properties.Resources.WCAG_2_1_1_ALT_FORMULA,
                  Description = Properties.Resources.WCAG_2_1_1_ALT_FORMULA_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_0, profile);
            }
            ActionLogger.GetInstance.Log ("Validation", "WCAGFormulaAccessibilityAlternativeText", "Initialize", "Finish");
            return true;
        }
        #endregion Validator Methods
    }
}
