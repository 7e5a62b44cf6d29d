/*
 * Puts the article-threads check inherited from WCAG2ArticleThreads under WCAG 2.2. On the first
 * Initialize it sets id ACCESS_271, the tag getter, the pass and not-applicable texts and the
 * Matterhorn index, then registers one profile under Standards.WCAG2_2. The checking itself is
 * done by the base class.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_ArticleThreads : WCAG2ArticleThreads
    {

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_ArticleThreads", "Initialize", "Begin");
            // This runs only on the first call, so the profile is added once per instance. Later
            // calls just log and return true.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_271";
                getMethod = ValidationUtilities.GetTags;
                PassedMessage = Properties.Resources.ARTICLE_THREADS_PASSED;
                NotApplicableMessage = Properties.Resources.ARTICLE_THREADS_NOT_APPLICABLE;
                // Stored for the base class as given.
                MatterhornIndex = "22-001";

                var profile = new StandardProfile();
                profile.StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Properties.WCAG22_Resources.WCAG2_2;
                profile.CheckpointName = Properties.Resources.WCAG_2_1_3;
                profile.TestName = Properties.Resources.PDF_UA_7_12_ARTICLE_THREADS_TEST;
                profile.Description = Properties.Resources.PDF_UA_7_12_ARTICLE_THREADS_DESC;
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_ArticleThreads", "Initialize", "Finish");
            return true;
        }
    }
}
