/*
 * Configures the WCAG 2.1 formula alternative-text check. Initialize chooses the formula lookup,
 * the passed and not-applicable messages, and a single profile. The checking itself is inherited
 * from WCAGFormulaAccessibilityAlternativeText.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2FormulaAccessibilityAlternativeText : WCAGFormulaAccessibilityAlternativeText
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormulaAccessibilityAlternativeText", "Initialize", "Begin");

            // Guarded by Initialized, so the setup and the profile registration happen only on the
            // first call.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_221";

                // Selects the document's formulas as the elements this check works on.
                getMethod = ValidationUtilities.GetFormula;
                PassedMessage = Properties.Resources.FORMULA_ALT_PASSED;
                NotApplicableMessage = Properties.Resources.FORMULA_ALT_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_1_1,
                    TestName = Properties.Resources.WCAG_2_1_1_ALT_FORMULA,
                    Description = Properties.Resources.WCAG_2_1_1_ALT_FORMULA_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FormulaAccessibilityAlternativeText", "Initialize", "Finish");
            return true;
        }
        #endregion

    }
}
