/*
 * Registers heading nesting-level checking under WCAG 2.2 using
 * WCAG2HeadingsAccessibilityNestingLevels. It also gives the inherited _mixedHeadings helper the
 * same id.
 */
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_HeadingsAccessibilityNestingLevels : WCAG2HeadingsAccessibilityNestingLevels
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // First call only. A repeat call returns true without initializing the helper again or
            // adding another profile.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_273";
                // ValidationUtilities.GetHeadings is the GetTagList delegate, as in the headings
                // check.
                getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetHeadings);
                PassedMessage = Validation.Properties.Resources.PASSED_HEADING_NESTING_LEVELS;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;
                // StatusWhenNoHeadingsFound is FAILED, the same setting the headings check uses.
                StatusWhenNoHeadingsFound = ValidationResult.FAILED;

                // Filed under checkpoint WCAG_2_1_3 with the WCAG_2_1_3_1 heading-levels test.
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.WCAG_2_1_3_1_HEADING_LEVELS,
                    Description = Validation.Properties.Resources.WCAG_2_1_3_1_HEADING_LEVELS_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);

                // The helper is initialized and then given sID = _id ("ACCESS_273"). The
                // assignment depends on _id already having been set above.
                _mixedHeadings.Initialize();
                _mixedHeadings.sID = _id;
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
