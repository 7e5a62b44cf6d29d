

/*
 * Sets up the inherited bookmark check for PDF/UA: its check ID, bookmark getter, messages,
 * thresholds, mismatch status and profile. All of these are set once, while Initialized is false.
 */
namespace Validation.Accessibility
{
    /// <summary>
    /// Reuses the OBNERIALogicalBookmarks checks, changing only the ID, messages, thresholds and
    /// profile for PDF/UA.
    /// </summary>
    class PDFUABookmarks : OBNERIALogicalBookmarks
    {
        public override bool Initialize()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUABookmarks", "Initialize", "Begin");
            if (!Initialized)
            {
                Initialized = true;
                _id = "ACCESS_145";
                // The inherited checks take their bookmarks from this getter.
                getMethod = ValidationUtilities.GetBookmarks;
                PassedMessage = Validation.Properties.Resources.OBNERIA_LOGICAL_BOOKMARKS_PASSED;
                NotApplicableMessage = Validation.Properties.Resources.OBNERIA_LOGICAL_BOOKMARKS_NOT_APPLICABLE_PAGE_NUM;
                // These thresholds and the status below are read by the inherited checks. Here
                // only their PDF/UA values are chosen.
                MinimumNumPagesToRequireBookmarks = 9;
                BookmarksShouldBeCreatedUpToHeadingNumber = 4;
                // Bookmarks that do not match the headings are sent for user verification by this
                // subclass.
                StatusWhenBookmarksDoNotCorrespondToHeadings = ValidationResult.USER_VERIFICATION;

                StandardProfile standardProfiles = new StandardProfile
                {
                    StandardCategory = Validation.Properties.Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Validation.Properties.Resources.PDF_UA_1,
                    CheckpointName = Validation.Properties.Resources.PDF_UA_7_17_NAVIGATION,
                    TestName = Validation.Properties.Resources.PDF_UA_7_17_NAVIGATION_BOOKMARKS,
                    Description = Validation.Properties.Resources.PDF_UA_7_17_NAVIGATION_BOOKMARKS_DESC,
                };

                // The profile is registered inside the guard, so a second Initialize call does not
                // add it again.
                _standardProfiles.Add(Standards.PDF_UA_1, standardProfiles);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Validation",
                "PDFUABookmarks", "Initialize", "Finish");
            return true;
        }
    }
}
