/*
 * Registers the headings check under WCAG 2.2 on top of WCAG2Headings. It also sets up the
 * inherited _mixedHeadings helper so that it shares this check's id.
 */
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_Headings : WCAG2Headings
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // Everything in the block runs on the first call only, so the profile is added and the
            // helper is initialized once.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_302";
                // ValidationUtilities.GetHeadings is handed to the inherited check as its
                // GetTagList delegate.
                getMethod = new ValidatorImpl.GetTagList(ValidationUtilities.GetHeadings);
                PassedMessage = Validation.Properties.Resources.WCAG_HEADINGS_DEFINED_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.NOT_APPLICABLE_HEADING_NESTING_LEVELS;
                // StatusWhenNoHeadingsFound is set to FAILED.
                StatusWhenNoHeadingsFound = ValidationResult.FAILED;

                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_2_4,
                    TestName = Validation.Properties.Resources.WCAG_2_2_4_HEADINGS,
                    Description = Validation.Properties.Resources.WCAG_2_2_4_HEADINGS_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);

                // _mixedHeadings.sID is assigned after _id is set to "ACCESS_302", so the helper's
                // sID matches this check's id. Moving the assignment above that line would copy
                // the earlier value instead.
                _mixedHeadings.Initialize();
                _mixedHeadings.sID = _id;
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
