/*
 * Sets up the inherited document-title check for WCAG 2.1. On the first Initialize call it assigns
 * the ID, a null fetch delegate, the metadata passed message, an empty not-applicable message and
 * a WCAG 2.1 profile. Later calls skip that block and return true. Validate is not overridden
 * here.
 */
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2DocumentTitle:WCAGDocumentTitle
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_240";
                getMethod = null;
                PassedMessage = Validation.Properties.Resources.METADATA_PASSED;
                NotApplicableMessage = "";
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_1,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_2_4,
                    TestName = Validation.Properties.Resources.PDF_UA_7_1_METADATA_COMPLETE,
                    Description = Validation.Properties.Resources.PDF_UA_7_1_METADATA_COMPLETE_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Finish");
            return true;
        }
    }
}
