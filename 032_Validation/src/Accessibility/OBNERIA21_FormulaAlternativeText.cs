/*
 * Sets up the inherited formula alternative-text check for OBNERIA 2021. Initialize fills in the
 * identifier, the element getter, the passed and not-applicable messages, and a profile keyed by
 * the standard. All of this runs inside one pass guarded by the Initialized flag, and Initialize
 * returns true whether or not that pass ran.
 */
using System.Resources;
using CyviDor.Model;
using LoggerLibrary;
using Validation.Properties;

namespace Validation.Accessibility
{
    /// <summary>
    /// Checks formula alternative text for the OBNERIA 2021 standard. The inherited rule does the work;
    /// this class supplies the identifier, element source and messages.
    /// </summary>
    internal class OBNERIA21_FormulaAlternativeText : WCAG2FormulaAccessibilityAlternativeText
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormulaAlternativeText", "Initialize", "Begin");
            if (!base.Initialized)
            {
                base.Initialized = true;
                _id = "ACCESS_317";

                // The inherited check reads its elements through getMethod, so it has to be set
                // before the check runs; here it points at the formula getter.
                getMethod = ValidationUtilities.GetFormula;

                PassedMessage = Validation.Properties.Resources.FORMULA_ALT_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FORMULA_ALT_NOT_APPLICABLE;

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_1,
                    TestName = Validation.Properties.Resources.WCAG_2_1_1_ALT_FORMULA,
                    Description = Validation.Properties.Resources.WCAG_2_1_1_ALT_FORMULA_DESC
                };
                // Added once per instance; the guard skips this on later calls.
                this._standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_FormulaAlternativeText", "Initialize", "Finish");
            return true;
        }
    }
}
