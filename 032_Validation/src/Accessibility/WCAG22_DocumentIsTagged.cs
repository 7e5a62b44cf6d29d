/*
 * Registers the tagged-document check under WCAG 2.2. The logic is inherited from
 * WCAG2_1DocumentIsTagged; this class sets only the id "ACCESS_272", the passed message and the
 * WCAG 2.2 profile.
 */
using System.Reflection;
using Validation.Properties;

namespace Validation.Accessibility
{
    class WCAG22_DocumentIsTagged : WCAG2_1DocumentIsTagged
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Begin");
            // Only the first call fills in the fields and adds the profile. Later calls go
            // straight to the closing log and still return true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_272";               
                PassedMessage = Validation.Properties.Resources.OBNERIA_PASSED_TAGGING;

                // The profile pairs the WCAG 2.2 standard name with checkpoint WCAG_2_1_3 and the
                // PDF_UA_7_1 tagged-document test name and description.
                StandardProfile sProfile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = WCAG22_Resources.WCAG2_2,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT,
                    Description = Validation.Properties.Resources.PDF_UA_7_1_CORRECT_TAGGING_TAGGED_DOCUMENT_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_2, sProfile);
            } 
            LoggerLibrary.ActionLogger.GetInstance.Log(Assembly.GetExecutingAssembly().GetName().Name, System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.Name, System.Reflection.MethodBase.GetCurrentMethod().Name, "Finish");
            return true;
        }
    }
}
