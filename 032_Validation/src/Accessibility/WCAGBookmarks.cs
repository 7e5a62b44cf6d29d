using CyviDor.Model;
using LoggerLibrary;

namespace Validation.Accessibility
{
    /// <summary>
    /// Validate bookmarks
    /// </summary>
    class WCAGBookmarks : PDFUABookmarks
    {
        #region Validator Methods

        /// <summary>
        /// Initialize all the values that are document-independent. These values do not need to be recalculated if the
        /// same validator is used to validate multiple documents.
        /// </summary>
        /// <returns>If successful in initializing all variables, then true is returned. Otherwise, false is returned.</returns>
        public override bool Initialize ()
        {
            ActionLogger.GetInstance.Log ("Validation", "WCAGBookmarks", "Initialize", "Begin");
            // Runs once per instance; a second Add for the same standard key would throw.
            if (!Initialized) {
                base.Initialized = true;
                _id = "ACCESS_159";
                // Bookmarks, not tags, are the elements this check walks.
                getMethod = new GetTagList (ValidationUtilities.GetBookmarks);
                PassedMessage = Properties.Resources.OBNERIA_LOGICAL_BOOKMARKS_PASSED;
                NotApplicableMessage = Properties.Resources.OBNERIA_LOGICAL_BOOKMARKS_NOT_APPLICABLE_PAGE_NUM;
                // Documents with fewer pages than this are reported as not applicable rather than
                // failed.
                MinimumNumPagesToRequireBookmarks = 9;
                // Heading levels up to this number are expected to have a matching bookmark.
                BookmarksShouldBeCreatedUpToHeadingNumber = 4;
                // A mismatch between bookmarks and headings asks the user to verify instead of
                // failing the document.
                StatusWhenBookmarksDoNotCorrespondToHeadings = ValidationResult.USER_VERIFICATION;
                var profile = new StandardProfile {
                  StandardCategory = Properties.Resources.ACCESSIBILITY_CATEGORY,
                  StandardName = Properties.Resources.WCAG2_0,
                  CheckpointName = Properties.Resources.WCAG_2_2_4,
                  TestName = Properties.Resources.WCAG_2_2_4_BOOKMARKS,
                  Description = Properties.Resources.PDF_UA_7_17_NAVIGATION_BOOKMARKS_DESC
                };
                _standardProfiles.Add (Standards.WCAG2_0, profile);
            }
            ActionLogger.GetInstance.Log ("Validation", "WCAGBookmarks", "Initialize", "Finish");
            return true;
        }
        #endregion Validator Methods
    }
}
