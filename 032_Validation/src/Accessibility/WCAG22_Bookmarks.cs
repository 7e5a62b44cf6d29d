/*
 * Configures the inherited bookmarks check as ACCESS_296 for WCAG 2.2. It reads bookmarks through
 * ValidationUtilities.GetBookmarks and passes a page threshold, a heading depth and a mismatch
 * status to WCAG2Bookmarks. It also registers one profile under Standards.WCAG2_2.
 */
using LoggerLibrary;

namespace Validation.Accessibility
{
    class WCAG22_Bookmarks : WCAG2Bookmarks
    {
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "WCAG22_Bookmarks", "Initialize", "Begin");
            // The first call sets everything up; later calls leave the fields and the profile list
            // untouched.
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_296";
                getMethod = ValidationUtilities.GetBookmarks;
                PassedMessage = Validation.Properties.Resources.OBNERIA_LOGICAL_BOOKMARKS_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.OBNERIA_LOGICAL_BOOKMARKS_NOT_APPLICABLE_PAGE_NUM;
                // These two numbers are plain settings handed to WCAG2Bookmarks, which decides how
                // they are compared. Change them only with that logic in view.
                MinimumNumPagesToRequireBookmarks = 9;
                BookmarksShouldBeCreatedUpToHeadingNumber = 4;
                // When bookmarks do not match the headings, the check asks for user verification
                // instead of reporting a failure.
                StatusWhenBookmarksDoNotCorrespondToHeadings = ValidationResult.USER_VERIFICATION;

                var profile = new StandardProfile();
                profile.StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY;
                profile.StandardName = Properties.WCAG22_Resources.WCAG2_2;
                profile.CheckpointName = Validation.Properties.Resources.WCAG_2_2_4;
                profile.TestName = Validation.Properties.Resources.WCAG_2_2_4_BOOKMARKS;
                profile.Description = Validation.Properties.Resources.PDF_UA_7_17_NAVIGATION_BOOKMARKS_DESC;
                _standardProfiles.Add(Standards.WCAG2_2, profile);
            }
            ActionLogger.GetInstance.Log("Validation", "WCAG22_Bookmarks", "Initialize", "Finish");
            return true;
        }
    }
}
