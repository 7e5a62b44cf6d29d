/*
 * Sets up the inherited article-threads check for WCAG 2.1. On the first Initialize call it
 * assigns the ID, GetTags as the fetch delegate, the messages, Matterhorn index 22-001 and a WCAG
 * 2.1 profile. Later calls skip that block and still return true. Validate is not overridden here.
 */
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2ArticleThreads:WCAGArticleThreads
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Begin");
            if (!Initialized)
            {
                // Setting the flag inside the guard means repeated calls never add the WCAG 2.1
                // profile to _standardProfiles a second time.
                Initialized = true;
                _id = "ACCESS_226";
                getMethod = ValidationUtilities.GetTags;
                PassedMessage = Validation.Properties.Resources.ARTICLE_THREADS_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.ARTICLE_THREADS_NOT_APPLICABLE;
                MatterhornIndex = "22-001";
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_1,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.PDF_UA_7_12_ARTICLE_THREADS_TEST,
                    Description = Validation.Properties.Resources.PDF_UA_7_12_ARTICLE_THREADS_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, profile);
                
            }

            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Finish");
            return true;
        }
    }
}
