/*
 * Sets up the inherited bookmarks check for WCAG 2.1. On the first Initialize call it assigns the
 * ID, GetBookmarks as the fetch delegate and the messages, sets a page threshold of 9, a heading
 * depth of 4 and a USER_VERIFICATION status for bookmarks that do not match headings, and
 * registers a WCAG 2.1 profile. Validate is not overridden here.
 */
using LoggerLibrary;
using CyviDor.Model;

namespace Validation.Accessibility
{
    class WCAG2Bookmarks:WCAGBookmarks
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_239";
                getMethod = ValidationUtilities.GetBookmarks;
                PassedMessage = Validation.Properties.Resources.OBNERIA_LOGICAL_BOOKMARKS_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.OBNERIA_LOGICAL_BOOKMARKS_NOT_APPLICABLE_PAGE_NUM;
                // These three values set the inherited bookmark settings for this standard; this
                // class only assigns them and does not read them.
                MinimumNumPagesToRequireBookmarks = 9;
                BookmarksShouldBeCreatedUpToHeadingNumber = 4;
                StatusWhenBookmarksDoNotCorrespondToHeadings = ValidationResult.USER_VERIFICATION;
                StandardProfile profile = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.WCAG2_1,
                    CheckpointName = Validation.Properties.Resources.WCAG_2_2_4,
                    TestName = Validation.Properties.Resources.WCAG_2_2_4_BOOKMARKS,
                    Description = Validation.Properties.Resources.PDF_UA_7_17_NAVIGATION_BOOKMARKS_DESC
                };
                _standardProfiles.Add(Standards.WCAG2_1, profile);
            }

            ActionLogger.GetInstance.Log(sPackageName, sClassName, "Initialize", "Finish");
            return true;
        }
    }
}
