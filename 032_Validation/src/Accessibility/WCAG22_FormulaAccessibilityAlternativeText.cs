/*
 * Registers the formula alternative-text check under WCAG 2.2.
 * WCAG2FormulaAccessibilityAlternativeText supplies the checking, and Initialize configures it
 * once.
 */
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_FormulaAccessibilityAlternativeText : WCAG2FormulaAccessibilityAlternativeText
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // Setup runs only while Initialized is false, and the flag is raised before any field
            // is set. Later calls just log and return true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_266";
                // The inherited check receives ValidationUtilities.GetFormula as its GetTagList
                // delegate.
                getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetFormula);
                PassedMessage = Validation.Properties.Resources.FORMULA_ALT_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FORMULA_ALT_NOT_APPLICABLE;
                // Filed with the formula alt-text test under checkpoint WCAG_2_1_1, the same
                // checkpoint the figure alt-text check uses.
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_1,
                    TestName = Validation.Properties.Resources.WCAG_2_1_1_ALT_FORMULA,
                    Description = Validation.Properties.Resources.WCAG_2_1_1_ALT_FORMULA_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
