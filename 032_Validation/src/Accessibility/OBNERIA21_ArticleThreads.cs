/*
 * Configures the inherited WCAG2ArticleThreads check for OBNERIA 2021 and overrides only
 * Initialize. On the first call it sets the ID ACCESS_322, the tag collector, the passed and
 * not-applicable messages, the Matterhorn index and the standard profile. The base class's
 * validation then uses these values.
 */
using Validation.Properties;
using LoggerLibrary;
using CyviDor.Model;
using System;

namespace Validation.Accessibility
{
    [Version(version = "1.0.0.0")]
    [Standards(platform = new[] { Standards.OBNERIA_2021 })]
    class OBNERIA21_ArticleThreads : WCAG2ArticleThreads
    {

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ArticleThreads", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_322";

                // This hands the base class ValidationUtilities.GetTags as its element source.
                // Nothing in this class calls it.
                getMethod = ValidationUtilities.GetTags;

                PassedMessage = Validation.Properties.Resources.ARTICLE_THREADS_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.ARTICLE_THREADS_NOT_APPLICABLE;
                // The index is set inside the guard, so it keeps this value after the first call.
                MatterhornIndex = "22-001";

                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.OBNERIA21_Resources.OBNERIA_2021,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_1_3,
                    TestName = Validation.Properties.Resources.PDF_UA_7_12_ARTICLE_THREADS_TEST,
                    Description = Validation.Properties.Resources.PDF_UA_7_12_ARTICLE_THREADS_DESC
                };

                // The guard means the profile is added at most once, however many times Initialize
                // is called.
                _standardProfiles.Add(Standards.OBNERIA_2021, profile);
            }

            ActionLogger.GetInstance.Log("Validation", "OBNERIA21_ArticleThreads", "Initialize", "Finish");
            return true;
        }
    }
}
