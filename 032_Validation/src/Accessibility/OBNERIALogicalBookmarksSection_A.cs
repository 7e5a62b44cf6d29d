/*
 * Registers the logical-bookmark check a second time, as a Section A checkpoint of the
 * OBNERIA_2018 standard, and inherits Validate, CompareBookmarksToHeadings and GetBookmarkLevel
 * unchanged.
 */
using Validation.Properties;

namespace Validation.Accessibility
{
    using LoggerLibrary;

    /// <summary>
    /// Same bookmark check as OBNERIALogicalBookmarks, registered under a different ID and standard
    /// profile. It restates every default itself because it overrides Initialize rather than
    /// calling the base version.
    /// </summary>
    internal class OBNERIALogicalBookmarksSection_A : OBNERIALogicalBookmarks
    {
        /// <summary>
        /// The Initialized flag guards all setup, so a later call leaves caller-adjusted settings
        /// and the single profile entry untouched. It still returns true.
        /// </summary>
        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarksSection_A", "Initialize", "Begin");
            if (!this.Initialized)
            {
                this.Initialized = true;
                this._id = "ACCESS_203";
                this.getMethod = new GetTagList(ValidationUtilities.GetBookmarks);
                this.PassedMessage = Resources.OBNERIA_LOGICAL_BOOKMARKS_PASSED;
                this.NotApplicableMessage = Resources.OBNERIA_LOGICAL_BOOKMARKS_NOT_APPLICABLE_PAGE_NUM;
                // These defaults come from the base class constants, so changing those constants
                // changes both checks.
                this.MinimumNumPagesToRequireBookmarks = DefaultMinimumNumberToRequireBookmarks;
                this.BookmarksShouldBeCreatedUpToHeadingNumber = DefaultBookmarksHeadingLevels;
                this.StatusWhenBookmarksDoNotCorrespondToHeadings = ValidationResult.USER_VERIFICATION;
                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA_2018,
                    CheckpointName = Resources.OBNERIA_SECTION_A,
                    TestName = Resources.OBNERIA_CHECKPOINT_A_6,
                    Description = Resources.OBNERIA_CHECKPOINT_A_6_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA_2018, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarksSection_A", "Initialize", "Finish");
            return true;
        }

    }
}
