/*
 * Configures the WCAG 2.1 version of the figure alternative-text check. Initialize sets the
 * identifier, the figure lookup, the passed and not-applicable messages, and one standard profile.
 * The checking itself is inherited from WCAGFigureAccessibilityAlternativeText.
 */
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2FigureAccessibilityAlternativeText : WCAGFigureAccessibilityAlternativeText
    {
        #region IValidator Members
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FigureAccessibilityAlternativeText", "Initialize", "Begin");

            // Setup runs only once, behind the Initialized flag. Repeated calls leave the fields
            // as they are, never add the WCAG2_1 profile a second time, and just log and return
            // true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_220";

                // Selects the document's figures as the elements this check works on.
                getMethod = ValidationUtilities.GetFigures;
                PassedMessage = Properties.Resources.FIGURES_ALT_PASSED;
                NotApplicableMessage = Properties.Resources.FIGURES_ALT_NOT_APPLICABLE;
                var profile = new StandardProfile
                {
                    StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Properties.Resources.WCAG2_1,
                    CheckpointName = Properties.Resources.WCAG_2_1_1,
                    TestName = Properties.Resources.WCAG_2_1_1_ALT_FIGURES,
                    Description = Properties.Resources.WCAG_2_1_1_ALT_FIGURES_DESC
                };

                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Validation", "WCAG2FigureAccessibilityAlternativeText", "Initialize", "Finish");
            return true;
        }
        #endregion

    }
}
