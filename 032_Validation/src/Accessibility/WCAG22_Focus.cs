/*
 * Registers the change-of-context focus check for WCAG 2.2 by subclassing WCAG2Focus. Only the id,
 * the messages and the WCAG 2.2 profile differ, and they are set once in Initialize.
 */
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_Focus : WCAG2Focus
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // The first call does the setup. Later calls log and return true at once, leaving the
            // single Standards.WCAG2_2 profile in place.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_299";
                // No GetTagList delegate is handed to the inherited check.
                getMethod = null;
                PassedMessage = Validation.Properties.Resources.FOCUS_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.FOCUS_NOT_APPLICABLE;

                // The profile uses checkpoint WCAG_2_3_2 and the WCAG_2_3_2 change-of-context test
                // name and description.
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_3_2,
                    TestName = Validation.Properties.Resources.WCAG_2_3_2_CHANGE_OF_CONTEXT,
                    Description = Validation.Properties.Resources.WCAG_2_3_2_CHANGE_OF_CONTEXT_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
