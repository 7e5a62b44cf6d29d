/*
 * Configures the inherited FormulaAccessibilityAlternativeText check for PDF/UA 1 under id
 * ACCESS_66, with formula tags from ValidationUtilities.GetFormula as its elements, the formula
 * alt messages and a PDF_UA_1 profile.
 */
using LoggerLibrary;
using Validation.Utilities;
using Validation;
using CyviDor.Model;

namespace Validation.Accessibility
{
    internal class PDFUAFormulaAccessibilityAlternativeText : FormulaAccessibilityAlternativeText
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeText", "Initialize", "Begin");
            // Only the first call fills in the settings and registers the profile; later calls
            // just log and return true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_66";
                // Uses the same element source and messages as
                // PDFUAFormulaAccessibilityAlternativeOrActualText; only the id, test name and
                // description differ.
                getMethod = new GetTagList(ValidationUtilities.GetFormula);
                PassedMessage = Validation.Properties.Resources.FORMULA_ALT_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FORMULA_ALT_NOT_APPLICABLE;
                StandardProfile profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Validation.Properties.Resources.PDF_UA_1;
                profile.CheckpointName = Validation.Properties.Resources.PDF_UA_7_7_FORMULA;
                profile.TestName = Validation.Properties.Resources.PDF_UA_7_7_FORMULA_ALT;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_7_FORMULA_ALT_DESC;
                _standardProfiles.Add(Standards.PDF_UA_1, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "PDFUAFormulaAccessibilityAlternativeText", "Initialize", "Finish");

            return true;
        }
    }
}
