/*
 * Checks that a document's bookmark tree mirrors its heading structure. Validate first requires
 * bookmarks once the page count reaches a configurable minimum. It then compares the number of
 * bookmarks with the number of headings and passes both lists to CompareBookmarksToHeadings. That
 * method pairs them by position and checks that each bookmark's nesting depth, taken from
 * GetBookmarkLevel, equals its heading's level and that their texts match after normalization. One
 * shared setting, read through the property accessors and defaulted by Initialize, decides whether
 * each mismatch is reported as a failure, a warning, a user verification or not at all.
 */
using CyviDor.Model;
using LoggerLibrary;
using System.Collections.Generic;
using System.Linq;
using Validation.Properties;

namespace Validation.Accessibility
{
    
    /// <summary>
    /// Registered as ACCESS_38 under the OBNERIA standard. OBNERIALogicalBookmarksSection_A reuses
    /// its Validate and helpers under its own registration.
    /// </summary>
    internal class OBNERIALogicalBookmarks : AccessibilityValidatorImpl, IAccessibilityValidator
    {
        /// <summary>
        /// Default page count at which a document without bookmarks fails instead of being not
        /// applicable. With 9, an 8-page document with no bookmarks is NOT_APPLICABLE and a 9-page
        /// one is FAILED.
        /// </summary>
        protected const int DefaultMinimumNumberToRequireBookmarks = 9;
        /// <summary>
        /// Default that Initialize writes into BookmarksShouldBeCreatedUpToHeadingNumber.
        /// </summary>
        protected const int DefaultBookmarksHeadingLevels = 4;
        
        /// <summary>
        /// Read by Validate only when the document has no bookmarks. The value lives in the
        /// property store under this key, and Initialize writes its default there.
        /// </summary>
        public int MinimumNumPagesToRequireBookmarks
        {
            get
            {
                return (int)GetProperty("PROP_BOOKMARKS_MIN_NUM_PAGES");
            }
            set
            {
                SetProperty("PROP_BOOKMARKS_MIN_NUM_PAGES", value);
            }
        }

        public int BookmarksShouldBeCreatedUpToHeadingNumber
        {
            get
            {
                return (int)GetProperty("PROP_BOOKMARKS_UP_TO_HEADING_LEVEL");
            }
            set
            {
                SetProperty("PROP_BOOKMARKS_UP_TO_HEADING_LEVEL", value);
            }
        }

        /// <summary>
        /// Selects how every mismatch (count, depth or text) is reported. FAILED, WARNING and
        /// USER_VERIFICATION each add an entry of that kind, while any other value, such as
        /// NOT_APPLICABLE, adds no entry.
        /// </summary>
        public ValidationResult StatusWhenBookmarksDoNotCorrespondToHeadings
        {
            get
            {
                return (ValidationResult)GetProperty("PROP_STATUS_WHEN_BM_NOT_LIKE_HEADINGS");
            }
            set
            {
                SetProperty("PROP_STATUS_WHEN_BM_NOT_LIKE_HEADINGS", value);
            }
        }

        public override bool Initialize()
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "Initialize", "Begin");
            // The guard turns later calls into no-ops that still return true, so settings a caller
            // changed after the first call are not reset and the profile is added only once.
            if (!this.Initialized)
            {
                this.Initialized = true;
                this._id = "ACCESS_38";
                // Validate calls this delegate to get the bookmark list it checks.
                this.getMethod = new GetTagList(ValidationUtilities.GetBookmarks);
                this.PassedMessage = Resources.OBNERIA_LOGICAL_BOOKMARKS_PASSED;
                this.NotApplicableMessage = Resources.OBNERIA_LOGICAL_BOOKMARKS_NOT_APPLICABLE_PAGE_NUM;
                this.MinimumNumPagesToRequireBookmarks = DefaultMinimumNumberToRequireBookmarks;
                this.BookmarksShouldBeCreatedUpToHeadingNumber = DefaultBookmarksHeadingLevels;
                this.StatusWhenBookmarksDoNotCorrespondToHeadings = ValidationResult.USER_VERIFICATION;
                StandardProfile standardProfile = new StandardProfile
                {
                    StandardCategory = Resources.ACCESSIBILITY_CATEGORY,
                    StandardName = Resources.OBNERIA,
                    CheckpointName = Resources.OBNERIA_2_LAYOUT_FORMATTING,
                    TestName = Resources.OBNERIA_2_2_LOGICAL_BOOKMARKS,
                    Description = Resources.OBNERIA_2_2_LOGICAL_BOOKMARKS_DESC
                };
                this._standardProfiles.Add(Standards.OBNERIA, standardProfile);
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "Initialize", "Finish");
            return true;
        }

        /// <summary>
        /// Counts the parent steps from the bookmark up to the enclosing IBookmarks root, so a
        /// top-level bookmark gives 1 and its child gives 2. The depth is compared directly with
        /// heading levels, so an H2 heading must pair with a second-level bookmark.
        /// </summary>
        protected int GetBookmarkLevel(IBookmark bookmark)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "GetBookmarkLevel", "Begin");

            IModelElement parentElement = bookmark;
            var level = 0;

            // Stops at the first IBookmarks ancestor. The step onto that root is counted, and the
            // root adds nothing more.
            while (!(parentElement is IBookmarks))
            {
                parentElement = parentElement.GetParent();
                level++;
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "GetBookmarkLevel", "Finish");

            return level;
        }

        /// <summary>
        /// Pairs bookmarks and headings by index and stops at the shorter list, so with 5 bookmarks
        /// and 3 headings only the first 3 pairs are checked. Validate reports the count difference
        /// separately. A depth mismatch ends the method at once with the configured status. Text
        /// mismatches are reported for every pair and make the method return the configured status,
        /// or PASSED when that status adds no entry.
        /// </summary>
        protected ValidationResult CompareBookmarksToHeadings(List<IModelElement> bookmarks, List<IModelElement> headings, List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "CompareBookmarksToHeadings", "Begin");

            var result = ValidationResult.PASSED;
            
            var numberHeadings = headings.Count;

            for (int i = 0, len = System.Math.Min(bookmarks.Count, numberHeadings); i < len; i++)
            {
                var heading = headings.ElementAt(i) as ITag;
                var bookmark = bookmarks.ElementAt(i) as IBookmark;

                // The heading's level is the number compared with the bookmark's depth.
                var headingNumber = ValidationUtilities.GetHeadingLevel(heading);

                var bookmarkLevel = GetBookmarkLevel(bookmark);


                // Depth is checked before text. On a depth mismatch the remaining pairs are not
                // examined, so later depth or text problems are not reported in this run.
                if (bookmarkLevel != headingNumber)
                {
                    ValidationResultObject vr = null;
                    if (StatusWhenBookmarksDoNotCorrespondToHeadings == ValidationResult.FAILED)
                    {
                        vr = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_FAILED_BOOKMARK_HEADING_LEVEL_MISMATCH, headingNumber, bookmarkLevel),
                            heading);
                    }
                    else if (StatusWhenBookmarksDoNotCorrespondToHeadings == ValidationResult.WARNING)
                    {
                        vr = ValidationUtilities.CreateWarningEntry(sID, string.Format(Resources.OBNERIA_FAILED_BOOKMARK_HEADING_LEVEL_MISMATCH, headingNumber, bookmarkLevel),
                            heading);
                    }
                    else if (StatusWhenBookmarksDoNotCorrespondToHeadings == ValidationResult.USER_VERIFICATION)
                    {
                        vr = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.OBNERIA_FAILED_BOOKMARK_HEADING_LEVEL_MISMATCH, headingNumber, bookmarkLevel),
                            heading);

                    }
                    // vr stays null when the setting is none of the three entry kinds, and the
                    // return below still happens.
                    if (vr != null)
                    {
                        // The entry is tagged with the bookmark-regeneration fix id. The heading
                        // is the entry's main element, and the bookmark is recorded as the element
                        // with the issue.
                        vr.FixObjectId = FixObjectIds.REGENERATE_BOOKMARKS;
                        vr.AddElementWithIssue(bookmark);
                        resList.Add(vr);
                    }
                    ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "CompareBookmarksToHeadings", "Finish");

                    // Returns the configured status itself, even when no entry was added.
                    return StatusWhenBookmarksDoNotCorrespondToHeadings;
                }


                // Both texts are trimmed, uppercased and have every whitespace run collapsed to
                // one space, so only wording differences count. For example, "  Chapter\t1 " and
                // "CHAPTER 1" compare equal.
                string headingText = ValidationUtilities.GetLogicalText(heading, string.Empty).Trim().ToUpper().Replace("  ", " ");
                string bookmarkText = bookmark.GetTitle().Trim().ToUpper();
                bookmarkText = bookmarkText.Replace("  ", " ");

                // The regex also handles tabs, line breaks and longer runs that the single Replace
                // of double spaces leaves behind.
                var normalizedHeadingText = System.Text.RegularExpressions.Regex.Replace(headingText, @"\s+", " ");
                var normalizedBookmarkText = System.Text.RegularExpressions.Regex.Replace(bookmarkText, @"\s+", " ");

                if (normalizedHeadingText != normalizedBookmarkText)
                {
                    ValidationResultObject vr = null;
                    if (StatusWhenBookmarksDoNotCorrespondToHeadings == ValidationResult.FAILED)
                    {
                        vr = ValidationUtilities.CreateFailedEntry(sID, string.Format(Resources.OBNERIA_FAILED_TEXT_HEADING_BOOKMARK_MISMATCH),
                            heading);
                        result = ValidationResult.FAILED;
                    }
                    else if (StatusWhenBookmarksDoNotCorrespondToHeadings == ValidationResult.WARNING)
                    {
                        vr = ValidationUtilities.CreateWarningEntry(sID, string.Format(Resources.OBNERIA_FAILED_TEXT_HEADING_BOOKMARK_MISMATCH),
                            heading);
                        if (result != ValidationResult.FAILED)
                        {
                            result = ValidationResult.WARNING;
                        }
                    }
                    else if (StatusWhenBookmarksDoNotCorrespondToHeadings == ValidationResult.USER_VERIFICATION)
                    {
                        vr = ValidationUtilities.CreateUserVerifyEntry(sID, string.Format(Resources.OBNERIA_FAILED_TEXT_HEADING_BOOKMARK_MISMATCH),
                            heading);

                        if (result == ValidationResult.PASSED)
                        {
                            result = ValidationResult.USER_VERIFICATION;
                        }
                    }
                    if (vr != null)
                    {
                        vr.FixObjectId = FixObjectIds.REGENERATE_BOOKMARKS;
                        vr.AddElementWithIssue(bookmark);
                        resList.Add(vr);
                    }
                }
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "CompareBookmarksToHeadings", "Finish");
            return result;
        }
        /// <summary>
        /// Runs its steps in order. The no-bookmark check returns before any headings are fetched.
        /// The count check then records its own entry. Finally, any comparison result other than
        /// PASSED is returned in place of the count result. The passed entry is added only when
        /// both checks leave PASSED.
        /// </summary>
        public override ValidationResult Validate(IModel model, ref List<ValidationResultObject> resList)
        {
            ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "Validate", "Begin");
            ValidationResult result = ValidationResult.PASSED;
            if (!Enabled)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "Validate", "Finish");
                return ValidationResult.SKIPPED;
            }
            int numPages = model.GetNumberOfPages();
            List<IModelElement> bookmarks = getMethod(model);
            // A null list is treated the same as an empty one.
            if (bookmarks == null || bookmarks.Count == 0)
            {
                if (numPages < MinimumNumPagesToRequireBookmarks)
                {
                    // The minimum page count is formatted into the not-applicable message.
                    resList.Add(ValidationUtilities.CreateNotApplicableEntry(sID, string.Format(NotApplicableMessage, MinimumNumPagesToRequireBookmarks)));
                    ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "Validate", "Finish");
                    return ValidationResult.NOT_APPLICABLE;
                }
                // Reached when there are no bookmarks and at least the minimum number of pages.
                // The failure is attached to the whole model.
                ValidationResultObject ex = ValidationUtilities.CreateFailedEntry(this.sID, string.Format(Resources.OBNERIA_FAILED_NO_BOOKMARKS, MinimumNumPagesToRequireBookmarks), model);
                ex.FixObjectId = FixObjectIds.REGENERATE_BOOKMARKS;
                resList.Add(ex);
                ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "Validate", "Finish");
                return ValidationResult.FAILED;
            }

            var headingTags = ValidationUtilities.GetHeadings(model);


            // Counts are compared across the whole document. The positional comparison below runs
            // whatever the outcome here.
            if (headingTags.Count != bookmarks.Count)
            {
                ValidationResultObject vr = null;
                switch (this.StatusWhenBookmarksDoNotCorrespondToHeadings)
                {
                    case ValidationResult.FAILED:
                        vr = ValidationUtilities.CreateFailedEntry(this.sID, Resources.OBNERIA_FAILED_BOOKMARKS_HEADINGS_NUM_MISMATCH, model);
                        vr.FixObjectId = FixObjectIds.REGENERATE_BOOKMARKS;
                        resList.Add(vr);
                        result = ValidationResult.FAILED;
                        break;
                    case ValidationResult.NOT_APPLICABLE:
                        break;
                    case ValidationResult.WARNING:
                        vr = ValidationUtilities.CreateWarningEntry(this.sID, Resources.OBNERIA_FAILED_BOOKMARKS_HEADINGS_NUM_MISMATCH, model);
                        vr.FixObjectId = FixObjectIds.REGENERATE_BOOKMARKS;
                        resList.Add(vr);
                        result = ValidationResult.WARNING;
                        break;
                    case ValidationResult.USER_VERIFICATION:
                        // Unlike the FAILED and WARNING cases, this verification entry gets no fix
                        // id.
                        resList.Add(ValidationUtilities.CreateUserVerifyEntry(this.sID, Resources.OBNERIA_FAILED_BOOKMARKS_HEADINGS_NUM_MISMATCH, model));
                        result = ValidationResult.USER_VERIFICATION;
                        break;
                    default:
                        break;
                }
            }

            var comparebookmarksResult = ValidationResult.PASSED;
            // With no headings the comparison is skipped, so a document that has bookmarks but no
            // headings ends with only the count result.
            if (headingTags.Count > 0)
            {
                comparebookmarksResult = this.CompareBookmarksToHeadings(bookmarks, headingTags, resList);
            }
            // A comparison status other than PASSED is returned as is, and no passed entry is
            // added.
            if (comparebookmarksResult != ValidationResult.PASSED)
            {
                ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "Validate", "Finish");
                return comparebookmarksResult;
            }
            if (result == ValidationResult.PASSED)
            {
                resList.Add(ValidationUtilities.CreatePassedEntry(sID, PassedMessage));
            }
            ActionLogger.GetInstance.Log("Validation", "OBNERIALogicalBookmarks", "Validate", "Finish");
            return result;

        }
    }
}
