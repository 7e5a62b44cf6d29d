/*
 * Sets up the WCAG 2.2 document-title check on top of WCAG2DocumentTitle. The checking is
 * inherited; Initialize supplies the id, the messages and the WCAG 2.2 profile it reports under.
 */
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_DocumentTitle : WCAG2DocumentTitle
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // The Initialized guard means the fields are set and the profile is added only once
            // per instance. The flag is raised first, before any other assignment.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_297";
                getMethod = null;
                PassedMessage = Validation.Properties.Resources.METADATA_PASSED;
                NotApplicableMessage = "";
                // The test name and description reuse the PDF_UA_7_1 metadata-complete resources,
                // filed under checkpoint WCAG_2_2_4.
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_2_4,
                    TestName = Validation.Properties.Resources.PDF_UA_7_1_METADATA_COMPLETE,
                    Description = Validation.Properties.Resources.PDF_UA_7_1_METADATA_COMPLETE_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
