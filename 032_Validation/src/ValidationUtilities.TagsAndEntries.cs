using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

using CyviDor.Model;
using LoggerLibrary;

namespace Validation
{
    /// <summary>
    /// Contains methods to return elements in a IModel and create validation results entries
    /// </summary>
    public partial class ValidationUtilities
    {
        /// <summary>
        /// Returns all tags within a tag
        /// </summary>
        /// <param name="elem">the tag to search for child tags</param>
        public static List<IModelElement> GetTagsInTag(IModelElement elem)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTagsInTag", "Begin");
            List<IModelElement> tagList = new List<IModelElement>();

            // The "as" cast yields null when elem is not an ITag, and enumerating null throws.
            // Callers must pass a tag.
            var childList = from IModelElement modElem in elem as ITag select modElem;
            var tagChildList = (from modElem in childList
                               where modElem is ITag
                               select modElem).ToList<IModelElement>();

            // Direct child tags are added before the recursion, so the result lists all children
            // of one level first and then each child's subtree. The order is therefore not a pure
            // depth-first order.
            tagList.AddRange(tagChildList);

            // Recursion depth follows tag nesting, with no limit and no guard against cycles in
            // the model.
            foreach (ITag childElem in tagChildList)
            {
                tagList.AddRange(GetTagsInTag(childElem));
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTagsInTag", "Finish");
            return tagList;
        }

        /// <summary>
        /// When bConsiderAlt is true, the tag's own text is replaced by the first one present of
        /// Alt, ActualText and ExpansionText, in that order. Only without any of these is the
        /// content walked.
        /// </summary>
        public static string GetTextInTag(ITag tag, bool bRecurse, bool bConsiderAlt)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTextInTag", "Begin");
            // When the flag is false, the whole call goes to the two-argument overload, which
            // ignores Alt, ActualText and ExpansionText at every level.
            if (bConsiderAlt == false)
            {
                string sTaggedText = GetTextInTag(tag, bRecurse);
                ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTextInTag", "Finish");
                return sTaggedText;
            }

            StringBuilder stringBuilder = new StringBuilder();

            if (tag.HasAltText())
                stringBuilder.Append(tag.GetAltText());
            else if (tag.HasActualText())
                stringBuilder.Append(tag.GetActualText());
            else if (tag.HasExpansionText())
                stringBuilder.Append(tag.GetExpansionText());
            else
            {
                // Text pieces are joined with no separator, so words from adjacent elements can
                // run together.
                foreach (IModelElement elem in tag)
                {
                    if (elem is IText)
                    {
                        IText textElem = elem as IText;
                        stringBuilder.Append(textElem.GetText());
                    }
                    else if (elem is ITag && bRecurse)
                    {
                        ITag childTag = elem as ITag;

                        // This repeats the parent's Alt/Actual/Expansion order for the child
                        // before recursing. The recursive call would apply the same test itself,
                        // so the result is the same either way.
                        if (childTag.HasAltText())
                            stringBuilder.Append(childTag.GetAltText());
                        else if (childTag.HasActualText())
                            stringBuilder.Append(childTag.GetActualText());
                        else if (childTag.HasExpansionText())
                            stringBuilder.Append(childTag.GetExpansionText());
                        else
                            stringBuilder.Append(GetTextInTag(childTag, bRecurse, bConsiderAlt));
                    }
                }
            }

            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTextInTag", "Finish");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns all text in a tag, and its child tags if bRecurse is true
        /// Text is combined without any spaces between words
        /// </summary>
        /// <param name="tag">the tag in which to look for text and child tags</param>
        /// <param name="bRecurse">if true then the methods will be called for all child tags also</param>
        public static string GetTextInTag(ITag tag, bool bRecurse)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTextInTag", "Begin");
            StringBuilder stringBuilder = new StringBuilder();

            // Only IText elements give text here. Other kinds, such as annotations or images, give
            // nothing.
            foreach (IModelElement elem in tag)
            {
                if (elem is IText)
                {
                    IText textElem = elem as IText;
                    stringBuilder.Append(textElem.GetText());
                }
                else if (elem is ITag && bRecurse)
                {
                    // Nested text is added in document order at the position of the child tag.
                    stringBuilder.Append(GetTextInTag((elem as ITag), bRecurse));
                }
            }

            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTextInTag", "Finish");
            return stringBuilder.ToString();
        }

        /// <summary>
        /// Returns a list of model tags
        /// </summary>
        /// <param name="model">the model</param>
        public static List<IModelElement> GetTags(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTags", "Begin");
            List<IModelElement> tagList = new List<IModelElement>();

            // Each root tag is followed by all of its descendants. Only ITag roots are expected,
            // since the foreach casts every element.
            foreach (ITag tag in model.GetDoc().GetTags())
            {
                tagList.Add(tag);
                tagList.AddRange(GetTagsInTag(tag));
            }

            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTags", "Finish");
            return tagList;
        }

        /// <summary>
        /// Get Pages
        /// </summary>
        /// <param name="model">model to get pages from</param>
        public static List<IModelElement> GetPages(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetPages", "Begin");
            // Pages come from the untagged content, so every page is listed whether or not it has
            // tagged content.
            List<IModelElement> pageList = (from IPage page in model.GetDoc().GetUntaggedContent().GetPages()
                                           select (page as IModelElement)).ToList<IModelElement>();

            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetPages", "Finish");
            return pageList;
        }

        /// <summary>
        /// Returns all bookmarks that are children of the element
        /// </summary>
        /// <param name="elem">the bookmark to search in</param>
        public static List<IModelElement> GetBookmarksInBookmark(IModelElement elem)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetBookmarksInBookmark", "Begin");
            List<IModelElement> bookmarkList = new List<IModelElement>();

            // The "as" cast yields null for anything that is not a bookmark, and enumerating null
            // throws.
            var childList = (from IModelElement childBookmark in elem as IBookmark select childBookmark);
            var bookmarkChildList = (from modElem in childList
                                    where modElem is IBookmark
                                    select modElem).ToList<IModelElement>();

            // Unlike GetTagsInTag, each child is followed at once by its own subtree, which gives
            // a pre-order list of the bookmarks.
            foreach (IBookmark childElem in bookmarkChildList)
            {
                bookmarkList.Add(childElem);
                bookmarkList.AddRange(GetBookmarksInBookmark(childElem));
            }

            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetBookmarksInBookmark", "Finish");
            return bookmarkList;
        }

        /// <summary>
        /// Returns a list of model bookmarks
        /// </summary>
        /// <param name="model">the model to get bookmarks from</param>
        /// <returns>A List of IModelElement</returns>
        public static List<IModelElement> GetBookmarks(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetBookmarks", "Begin");
            List<IModelElement> bookmarkList = new List<IModelElement>();

            foreach (IBookmark bookmark in model.GetDoc().GetBookmarks())
            {
                bookmarkList.Add(bookmark);
                bookmarkList.AddRange(GetBookmarksInBookmark(bookmark));
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetBookmarks", "Finish");
            return bookmarkList;
        }
        
        public static List<IModelElement> GetArtifacts(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetArtifacts", "Begin");
            List<IModelElement> artifactList = new List<IModelElement>();

            // Pages with null or empty artifacts are filtered out first, so GetArtifacts is called
            // again only for pages that have some. The result follows page order.
            foreach (IArtifacts artifacts in (from IPage page in model.GetDoc().GetUntaggedContent().GetPages() where page.GetArtifacts() != null && page.GetArtifacts().GetChildrenCount() > 0 select page.GetArtifacts()).ToList<IArtifacts>())
            {
                List<IModelElement> pageArtifacts = (from IModelElement artifact in artifacts 
                                                     select artifact as IModelElement).ToList<IModelElement>();

                artifactList.AddRange(pageArtifacts);
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetArtifacts", "Finish");
            return artifactList;
        }

        /// <summary>
        /// Returns a list of elements in a RoleMap
        /// </summary>
        /// <param name="model">the IModel with RoleMap</param>
        public static List<IModelElement> GetRoleMaps(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetRoleMaps", "Begin");
            List<IModelElement> roleMapItems = (from IModelElement entry in model.GetDoc().GetRoleMap()
                                                select entry as IModelElement).ToList<IModelElement>();
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetRoleMaps", "Finish");
            return roleMapItems;
        }

        /// <summary>
        /// Gets tags in a model with non standard tag types that don't map to standard tag names
        /// </summary>
        /// <param name="model">the model with non standard tags</param>
        public static List<IModelElement> GetUnmappedTags(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetUnmappedTags", "Begin");
            List<IModelElement> unmappedTags = (from elem in GetElementsOfType(model, ElementType.Tag)
                                                where elem is ITag && model.GetStandardTagForTagName((elem as ITag).GetTagTypeName(), true) == string.Empty
                                                select elem).ToList<IModelElement>();
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetUnmappedTags", "Finish");
            return unmappedTags;
        }

        public static List<IModelElement> GetXObjects(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetXObjects", "Begin");
            List<IModelElement> xObjContents = GetElementsOfType(model, ElementType.XObject);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetXObjects", "Finish");
            return xObjContents;
        }

        /// <summary>
        /// Generates a validation result object with result set to FAILED
        /// </summary>
        /// <param name="validatorId">id of verapdf validator that created this issue</param>
        /// <param name="description">description of the error</param>
        /// <param name="elem">the element in which the error occurs</param>
        public static ValidationResultObject CreateFailedEntry(string validatorId, string description, IModelElement elem)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateFailedEntry", "Begin");
            ValidationResultObject validationResult = new ValidationResultObject
            {
                ValidatorId = validatorId,
                Result = ValidationResult.FAILED,
                Description = description
            };

            // The element is attached after the fields are set. The entry stores it as given, with
            // no null check here.
            validationResult.AddElementWithIssue(elem);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateFailedEntry", "Finish");
            return validationResult;
        }

        /// <summary>
        /// Generates a validation result object with result set to FAILED
        /// </summary>
        /// <param name="validatorId">id of verapdf validator that created this issue</param>
        /// <param name="description">description of the error</param>
        /// <param name="elem">the element in which the error occurs</param>
        /// <param name="matterhornIndex">the matterhorn val,idator that created this issue</param>
        public static ValidationResultObject CreateFailedEntry(string validatorId, string description, IModelElement elem, string matterhornIndex)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateFailedEntry", "Begin");
            // This builds the base entry first and then adds the Matterhorn index, so the inner
            // Begin/Finish log lines appear nested inside this call's lines.
            ValidationResultObject result = CreateFailedEntry(validatorId, description, elem);

            result.MatterhornIndex = matterhornIndex;
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateFailedEntry", "Finish");
            return result;
        }

        /// <summary>
        /// Generates a validation result with result set to WARNING
        /// </summary>
        /// <param name="validatorId">id of verapdf validator that created this issue</param>
        /// <param name="description">description of the error</param>
        /// <param name="elem">the element in which the error occurs</param>
        public static ValidationResultObject CreateWarningEntry(string validatorId, string description, IModelElement elem)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateWarningEntry", "Begin");
            ValidationResultObject validationResult = new ValidationResultObject
            {
                ValidatorId = validatorId,
                Result = ValidationResult.WARNING,
                Description = description
            };

            validationResult.AddElementWithIssue(elem);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateWarningEntry", "Finish");
            return validationResult;
        }

        /// <param name="validatorId">id of verapdf validator that created this issue</param>
        /// <param name="description">description of the error</param>
        /// <param name="elem">the element in which the error occurs</param>
        /// <param name="matterhornIndex">the matterhorn val,idator that created this issue</param>
        public static ValidationResultObject CreateWarningEntry(string validatorId, string description, IModelElement elem, string matterhornIndex)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateWarningEntry", "Begin");
            ValidationResultObject result = CreateWarningEntry(validatorId, description, elem);

            result.MatterhornIndex = matterhornIndex;
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateWarningEntry", "Finish");
            return result;
        }

        /// <param name="validatorId">id of verapdf validator that created this issue</param>
        /// <param name="description">description of the error</param>
        public static ValidationResultObject CreateNotApplicableEntry(string validatorId, string description)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateNotApplicableEntry", "Begin");
            // Not-applicable, passed and skipped entries carry no element with an issue. Only the
            // failed, warning and user-verify entries attach one.
            ValidationResultObject validationResult = new ValidationResultObject();
            
            validationResult.ValidatorId = validatorId;
            validationResult.Result = ValidationResult.NOT_APPLICABLE;
            validationResult.Description = description;
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateNotApplicableEntry", "Finish");
            return validationResult;
        }

        /// <param name="validatorId">id of verapdf validator that created this issue</param>
        /// <param name="description">description of the error</param>
        public static ValidationResultObject CreatePassedEntry(string validatorId, string description)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreatePassedEntry", "Begin");
            ValidationResultObject validationResult = new ValidationResultObject();

            validationResult.ValidatorId = validatorId;
            validationResult.Result = ValidationResult.PASSED;
            validationResult.Description = description;
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreatePassedEntry", "Finish");
            return validationResult;
        }

        /// <param name="validatorId">id of verapdf validator that created this issue</param>
        /// <param name="description">description of the error</param>
        public static ValidationResultObject CreateSkippedEntry(string validatorId, string description)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateSkippedEntry", "Begin");
            ValidationResultObject validationResult = new ValidationResultObject();

            validationResult.ValidatorId = validatorId;
            validationResult.Result = ValidationResult.SKIPPED;
            validationResult.Description = description;
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateSkippedEntry", "Finish");
            return validationResult;
        }

        /// <summary>
        /// USER_VERIFICATION marks an element that the automated check cannot decide, so a person
        /// has to judge it.
        /// </summary>
        public static ValidationResultObject CreateUserVerifyEntry(string validatorId, string description, IModelElement elem)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateUserVerifyEntry", "Begin");
            ValidationResultObject validationResult = new ValidationResultObject
            {
                ValidatorId = validatorId,
                Result = ValidationResult.USER_VERIFICATION,
                Description = description
            };

            validationResult.AddElementWithIssue(elem);
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateUserVerifyEntry", "Finish");
            return validationResult;
        }

        /// <summary>
        /// Determines if a table is a simple table
        /// </summary>
        public static bool IsSimpleTable(ITag table)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "IsSimpleTable", "Begin");
            // Cells are gathered from the whole table subtree, so TD and TH inside nested tags are
            // checked too. Any failing cell makes the table not simple; an empty cell list leaves
            // only the regularity test to decide.
            List<IModelElement> tableCells = GetElementsOfType(table, ElementType.TD, ElementType.TH);
            TableUtilities tableUtil = new TableUtilities(table);

            // The structural test runs before any cell is examined, so an irregular table returns
            // false without reading cell content or span attributes.
            if (!tableUtil.IsRegular)
            {
                ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "IsSimpleTable", "Finish");
                return false;
            }

            bool bDataInFirstColumn = false;
            bool bDataInFirstRow = false;

            foreach (IModelElement elem in tableCells)
            {
                // Every cell, header or data, must hold at least one basic content element
                // somewhere below it; an empty cell makes the table not simple.
                if (!TagContainsBasicElements(elem as IModelElementContainer, true))
                {
                    ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "IsSimpleTable", "Finish");
                    return false;
                }

                // The extended attributes are read as table-cell attributes with an "as" cast, so
                // the span checks depend on every TD and TH returning that attribute type.
                ITableCellTagExtendedAttributes extAttrib = (elem as ITag).GetExtendedAttributes() as ITableCellTagExtendedAttributes;

                // A span above 1 in either direction means the cell covers more than one grid
                // position, so the table is not simple. Spans of 0 or 1 are accepted.
                if (extAttrib.GetColumnSpan() > 1 || extAttrib.GetRowSpan() > 1)
                {
                    ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "IsSimpleTable", "Finish");
                    return false;
                }

                if (elem.GetElementType() == ElementType.TD)
                {
                    // Only data cells are placed on the grid. A null index means the cell could
                    // not be located, and the position checks are skipped for it.
                    int[] cellIndex = tableUtil.GetIndexForCell(elem as ITag);

                    if (cellIndex != null)
                    {
                        // table has header row and at least one row for column 1
                        if (cellIndex[0] > 0 && cellIndex[1] == 0)
                        {
                            bDataInFirstColumn = true;
                        }
                        else if (cellIndex[0] == 0 && cellIndex[1] > 0) //  table has header column and at least one column for row 1
                        {
                            bDataInFirstRow = true;
                        }

                        if (bDataInFirstColumn && bDataInFirstRow)
                        {
                            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "IsSimpleTable", "Finish");
                            return false;
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "IsSimpleTable", "Finish");
            return true;
        }

        /// <summary>
        /// Gets the page number of the first page element in a tag
        /// </summary>
        /// <param name="tag">the tag to find the page number for</param>
        public static int GetTagFirstPage(IModelElementContainer tag)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTagFirstPage", "Begin");

            // Direct page-content children are checked first, and the page of the first one in
            // child order wins. Only when there are none are child containers searched
            // depth-first.
            List<IPageContentElement> pageElems = (from IModelElement elem in tag
                                                   where elem is IPageContentElement
                                                   select (IPageContentElement)elem).ToList<IPageContentElement>();

            if (pageElems.Count > 0)
            {
                int pageIndex = pageElems.First().GetPageNumber();

                ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTagFirstPage", "Finish");
                
                return pageIndex;
            }

            List<IModelElementContainer> kidElems = (from IModelElement elem in tag
                                                     where elem is IModelElementContainer
                                                     select (IModelElementContainer)elem).ToList<IModelElementContainer>();

            foreach (IModelElementContainer kidElem in kidElems)
            {
                int index = GetTagFirstPage(kidElem);

                // A child returns -1 when no page content exists beneath it. Any value of 0 or
                // more, including a page number of 0, counts as found.
                if (index >= 0)
                {
                    ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTagFirstPage", "Finish");
                    return index;
                }
            }

            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTagFirstPage", "Finish");
            // -1 means no page content anywhere in the subtree, including an empty tag.
            return -1;
        }

        /// <summary>
        /// Returns true if a tag has any child objects (if recursive set to true it will return true for heading tags with
        /// child with basic elements)
        /// </summary>
        /// <param name="tag">the tag to look through</param>
        /// <param name="Recurse">true to also look through all child tags for basic elements</param>
        public static bool TagContainsBasicElements(IModelElementContainer tag, bool Recurse)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "TagContainsBasicElements", "Begin");
            // The direct children are tested for these basic kinds only. Text in the IText sense
            // does not count unless it is also one of these types.
            if ((from IModelElement elem in tag
                 where elem is ITextRun || elem is IAnnotation ||
                       elem is IPath || elem is IXObject ||
                       elem is IShading || elem is IFormXObject ||
                       elem is IImage
                 select (IModelElement)elem).Count() > 0)
            {
                ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "TagContainsBasicElements", "Finish");
                return true;
            }

            if (Recurse)
            {
                // Containers are visited in order, and the search stops at the first one with
                // basic content.
                List<IModelElementContainer> kidElems = (from IModelElement elem in tag
                                                         where elem is IModelElementContainer
                                                         select (IModelElementContainer)elem).ToList<IModelElementContainer>();

                foreach (IModelElementContainer kidElem in kidElems)
                {
                    if (TagContainsBasicElements(kidElem, Recurse))
                    {
                        ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "TagContainsBasicElements", "Finish");
                        return true;
                    }
                }
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "TagContainsBasicElements", "Finish");
            return false;
        }


        /// <summary>
        /// Returns true if the tabg has a text run 
        /// </summary>
        /// <param name="tag">the tag to look through</param>
        public static bool TagContainsTextRun(IModelElementContainer tag)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "TagContainsTextRun", "Begin");
            // This recursion always goes through every nested container, with no flag to limit it,
            // and stops at the first text run.
            foreach (IModelElement elem in tag)
            {
                if (elem is ITextRun)
                {
                    ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "TagContainsTextRun", "Finish");
                    return true;
                }

                if (elem is IModelElementContainer && TagContainsTextRun((IModelElementContainer)elem))
                {
                    ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "TagContainsTextRun", "Finish");
                    return true;
                }
            }
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "TagContainsTextRun", "Finish");
            return false;
        }        

        /// <summary>
        /// Creates a validation entry with verification status
        /// </summary>
        /// <param name="validatorId">verapdf validator id</param>
        /// <param name="description">description of the issue</param>
        /// <param name="elem">the model element that has the issue</param>
        /// <param name="matterhornIndex">the matterhorn index</param>
        public static ValidationResultObject CreateUserVerifyEntry(string validatorId, string description, IModelElement elem, string matterhornIndex)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateUserVerifyEntry", "Begin");
            ValidationResultObject result = CreateUserVerifyEntry(validatorId, description, elem);

            result.MatterhornIndex = matterhornIndex;

            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "CreateUserVerifyEntry", "Finish");

            return result;
        }

        /// <summary>
        /// Get the text in an element
        /// </summary>
        /// <param name="elem">containing elements</param>
        public static string GetTextInTag(IModelElementContainer elem)
        {
            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTextInTag", "Begin");
            StringBuilder stringBuilder = new StringBuilder();

            foreach (IModelElement childElem in elem)
            {
                // This overload reads ITextRun rather than IText and always recurses into any
                // container. It does not check the type of elem and takes no Alt text into
                // account.
                if (childElem is ITextRun)
                {
                    stringBuilder.Append(((ITextRun)childElem).GetText());
                }
                else if (childElem is IModelElementContainer)
                {
                    stringBuilder.Append(GetTextInTag((IModelElementContainer)childElem));
                }
            }

            ActionLogger.GetInstance.Log("Validation", "ValidationUtilities", "GetTextInTag", "Finish");

            return stringBuilder.ToString();
        }
    }
}
