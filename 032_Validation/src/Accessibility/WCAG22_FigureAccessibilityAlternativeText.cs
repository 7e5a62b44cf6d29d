/*
 * Files the figure alternative-text check under WCAG 2.2. The checking is inherited from
 * WCAG2FigureAccessibilityAlternativeText, and Initialize only configures it once per instance.
 */
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_FigureAccessibilityAlternativeText : WCAG2FigureAccessibilityAlternativeText
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // On the first call only, the flag is raised, the id and messages are set and one
            // profile keyed by Standards.WCAG2_2 is added. Later calls return true without
            // changing anything.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_265";
                // The inherited check is handed ValidationUtilities.GetFigures as its GetTagList
                // delegate.
                getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetFigures);
                PassedMessage = Validation.Properties.Resources.FIGURES_ALT_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FIGURES_ALT_NOT_APPLICABLE;
                // Filed under checkpoint WCAG_2_1_1 with the figure alt-text test name and
                // description.
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_1,
                    TestName = Validation.Properties.Resources.WCAG_2_1_1_ALT_FIGURES,
                    Description = Validation.Properties.Resources.WCAG_2_1_1_ALT_FIGURES_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
