/*
 * Registers the WCAG 2.2 profile for the content-on-hover-or-focus check. All checking is
 * inherited from WCAG2ContentHoverOfFocus; only the id, the not-applicable message and the profile
 * that results are filed under change.
 */
using CyviDor.Model;
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_ContentHoverOfFocus : WCAG2ContentHoverOfFocus
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // Initialize can be called more than once. The flag is set at once and the block runs
            // only on the first call, so later calls neither reassign fields nor add the
            // Standards.WCAG2_2 profile a second time.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_287";
                // No GetTagList delegate is given to the inherited check.
                getMethod = null;
                NotApplicableMessage = Validation.Properties.Resources.WCAG2_1_FOCUS_OR_HOVER_NOT_APPLICABLE;
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_4,
                    TestName = Validation.Properties.Resources.WCAG_2_1_4_13_Content_on_Hover,
                    Description = Validation.Properties.Resources.WCAG_2_1_4_13_Content_on_Hover_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
