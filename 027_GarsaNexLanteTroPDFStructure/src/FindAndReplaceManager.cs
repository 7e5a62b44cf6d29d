/*
 * Runs find and replace over the logical text of a tagged structure tree. ResetSearch gathers the
 * text-bearing elements into a FindAndReplaceRange, from the whole document, the current selection
 * or a page range, optionally narrowed by FontsID. When MatchOnlySingleTag is set, it also cuts
 * them into per-tag sub-ranges indexed by MatchOnly, and primes StartIndex and CurrentIndex for
 * the search direction. GetNext walks that range with the regex from GetRegEx, carrying
 * CurrentIndex, FirstTime, EndReached and MatchOnly between calls; GetAll collects every matched
 * element in parallel. Replace edits alt, actual or expansion text of role-mapped elements, or
 * splits text runs and wraps them in a new Span; the bulk Replace overload loops ResetSearch,
 * GetNext and Replace, so ResetSearch must run before the others read SearchRange.
 */
using CyviDor.Model;
using MonitoredUndo;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Threading;

namespace GarsaNex.LanteTro.PDF.Structure
{
    /// <summary>
    /// Found and replace helper class, It search for a string in a document,selection &
    /// Replace found string with replacementt text
    /// </summary>
    public class FindAndReplaceManager
    {
        #region " Private Variables "

        /// <summary>
        /// Root Element
        /// </summary>
        private TagsRootViewModel _tagsRoot;

        /// <summary>
        /// Index of resultant found in the whole text
        /// </summary>
        private int _Index;

        /// <summary>
        /// Previous start index 
        /// </summary>
        private int previousStartIndex;

        /// <summary>
        /// indicator for retry count
        /// </summary>
        private bool _IsSecond;

        #endregion
        #region " Public Variables "
        /// <summary>
        /// Store fonts id
        /// </summary>
        public List<int> FontsID { get; set; }

        /// <summary>
        /// Gets or sets the value indicating to display error message box
        /// </summary>
        public bool DisplayErrorMessage { get; set; } 
        #endregion

        #region " Constructor "

        /// <summary>
        /// Initializes a new instance of the FindAndReplaceManager class
        /// </summary>
        /// <param name="tagsRoot">Root of the tags tree to search in</param>
        public FindAndReplaceManager(TagsRootViewModel tagsRoot)
        {
            // Every method brackets its work with a Begin and a Finish entry in the action logger,
            // keyed by module, class and method name; these entries hold no search state.
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "FindAndReplaceManager", "Begin");
            // The check is on the static aggregator of DocumentFactory, not on a parameter.
            // Replace publishes its CreateTagAsParent operation through that aggregator, so a
            // manager built without one could never wrap replaced text runs.
            if (DocumentFactory.TheEventAggregator == null)
            {
                throw new ArgumentNullException("eventAggregator");
            }

            // A null tagsRoot leaves _tagsRoot null; ResetSearch then skips all of its work, and
            // SearchRange stays unset.
            if (tagsRoot != null)
            {
                _tagsRoot = tagsRoot;
            }

            // FontsID starts empty. When any font criterion is set, ResetSearch treats an empty
            // list as "no run qualifies" and clears the whole element set. Callers filtering by
            // font must therefore fill this list before calling ResetSearch.
            FontsID = new List<int>();

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "FindAndReplaceManager", "Finish");
        }
        #endregion

        #region " Properties "

        /// <summary>
        /// The elements selected when the search started, empty if no elements were selected
        /// </summary>
        public List<IStructureViewModel> StartedSelectedSearch {get; private set;}

        /// <summary>
        /// Gets or sets the current string position of the start of match
        /// </summary>
        public int StartIndex { get; set; }

        /// <summary>
        /// Gets or sets the current string position of the current notified match
        /// for going in the up direction
        /// </summary>
        public int CurrentIndex { get; set; }

        /// <summary>
        /// Gets indicator for the search ended
        /// </summary>
        public bool EndReached { get; private set; }

        /// <summary>
        /// Gets indicator for the first time
        /// </summary>
        public bool FirstTime { get; private set; }

        /// <summary>
        /// Gets or sets the text which had the result
        /// </summary>
        public FindResultMessages FindResultMessage { get; set; }

        /// <summary>
        /// The searching area for method of search only in single tag
        /// </summary>
        public FindAndReplaceRange SearchRange { get; private set; } 
        #endregion

        #region " Methods "

        /// <summary>
        /// Reset the state of the find and replace plugin
        ///  on a new search action.
        /// </summary>
        /// <param name="criteria">Current find and replace criteria
        /// </param>
        public void ResetSearch(FindAndReplaceCriteria criteria)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "ResetSearch", "Begin");
            // Without a root nothing is reset. Range, indexes and MatchOnly from any earlier
            // search are left exactly as they were.
            if (_tagsRoot != null)
            {

                // Dispatcher.CurrentDispatcher.Invoke runs the delegate synchronously on the
                // calling thread's dispatcher. It clears the selection in the untagged root and
                // the list of elements selected from the physical view, so highlights from an
                // earlier search do not carry into the new one.
                Dispatcher.CurrentDispatcher.Invoke(
                        () =>
                        {
                            if (DocumentFactory.GetDocument() != null)
                            {
                                DocumentFactory.GetDocument().UntaggedRoot.ViewModel.MultipleSelectionService.Clear();
                                DocumentFactory.GetDocument().ListWhileSelectedFromPhysical.Clear();
                            }
                        });
                // Only the selection mode below assigns this property; document and page-range
                // searches leave it null.
                StartedSelectedSearch = null;
                // TextNotFound is the default message. GetNext switches it to None as soon as it
                // reports a match.
                FindResultMessage = FindResultMessages.TextNotFound;
                HashSet<FindAndReplaceElement> Elements = new HashSet<FindAndReplaceElement>();
                // Exactly one source of elements is used. SearchDocument wins over
                // SearchSelection, and when neither is set the page range from PageFrom to PageTo
                // applies.
                if (criteria.SearchDocument) //If we need to search over whole documnet
                {
                    // With IgnoreAlternateText, role-mapped elements are not taken as text leaves,
                    // so the text of their children is searched instead.
                    Elements = GetNestedLogicalTextElements(_tagsRoot,criteria.IgnoreAlternateText);
                }
                else if (criteria.SearchSelection)  //If we need to search over selection
                {
                    // The selection is copied into a list here. StartedSelectedSearch therefore
                    // keeps the elements selected at search start, even after Replace changes the
                    // selection later.
                    StartedSelectedSearch = _tagsRoot.MultipleSelectionService.SelectedItems.ToList();
                    foreach (IStructureViewModel se in StartedSelectedSearch)
                    {
                        HashSet<FindAndReplaceElement> textElements = GetNestedLogicalTextElements(se as StructureElementAbstractViewModel, 
                            criteria.IgnoreAlternateText);
                        if (textElements != null && textElements.Count > 0)
                        {
                            foreach (FindAndReplaceElement ele in textElements)
                            {
                                // Duplicates are caught by comparing LogicalViewModel, because
                                // each call to GetNestedLogicalTextElements creates new wrapper
                                // objects. Example: with a paragraph and one of its spans both
                                // selected, the span's text element arrives twice, and the second
                                // copy is skipped.
                                if (!Elements.Any(t => t.LogicalViewModel == ele.LogicalViewModel))
                                {
                                    Elements.Add(ele);
                                }
                            }
                        }
                    }
                }
                else //If we need to search in a specific Range of pages
                {
                    // The whole tree is collected first. Only elements whose pageNumber lies in
                    // the inclusive range are kept; for example, PageFrom 2 and PageTo 3 keep
                    // elements on pages 2 and 3.
                    HashSet<FindAndReplaceElement> ElementsInSpecificPages = GetNestedLogicalTextElements(_tagsRoot, criteria.IgnoreAlternateText);
                    if (ElementsInSpecificPages != null && ElementsInSpecificPages.Count>0)
                    {
                        ElementsInSpecificPages.Where(v => v.pageNumber >= criteria.PageFrom && v.pageNumber <= criteria.PageTo).ToList().ForEach
                        (
                            ele =>
                            {
                                Elements.Add(ele);
                            }
                        );
                    }
                }

                // Setting any one of the five font flags switches on filtering by FontsID; which
                // flag is set does not matter here.
                if (criteria.Font.Color || criteria.Font.Name || criteria.Font.Subtype || criteria.Font.Size || criteria.Font.Style)
                {
                    if (FontsID != null && FontsID.Count > 0)
                    {
                        // The loop runs over a copy. Excluded elements are not removed: they are
                        // marked IsInclude false and their text becomes the single character 'ú'.
                        // The range text thus keeps one character per excluded element, and a
                        // literal pattern cannot match across it. GetNext and GetReplacementText
                        // strip 'ú' from matched values again.
                        foreach (FindAndReplaceElement ele in Elements.ToList())
                        {
                            TextRunElement txtRun = ele.LogicalViewModel.StructureElement as TextRunElement;
                            // Only text runs carry a FontID. Any element that is not a
                            // TextRunElement, such as a span matched through alt text, is excluded
                            // too.
                            if (txtRun == null || (txtRun != null && !FontsID.Contains(txtRun.FontID)))
                            {
                                ele.IsInclude = false;
                                ele.LogicalText = 'ú'.ToString();
                            }
                        }
                    }
                    else if (FontsID != null && FontsID.Count == 0)
                    {
                        // Font criteria with an empty FontsID leave nothing to search, so GetNext
                        // finds no match.
                        Elements.Clear();
                    }
                }


                // GetNext treats each element's TextStartIndex as its offset in
                // SearchRange.LogicalText, and it tests those offsets against match positions.
                SearchRange = new FindAndReplaceRange(Elements);
                // FirstTime marks a fresh search. GetNext uses it to pick the wrap-around start
                // position and to choose TextNotFound over EndSearchReached when nothing more is
                // found.
                FirstTime = true;
                EndReached = false;
                // In single-tag mode, matches must not span two tags. The element set is therefore
                // cut into sub-ranges, and GetNext searches them one at a time.
                if (criteria.MatchOnlySingleTag)
                {
                    HashSet<FindAndReplaceElement> filterList = new HashSet<FindAndReplaceElement>();
                    // The sub-range list is rebuilt only in this mode. When MatchOnlySingleTag is
                    // off, it keeps whatever value it held before.
                    MatchOnlySingleTagSearchRangeParent = new List<FindAndReplaceRange>();

                    // for functional logical text elements its is best just one part of the range
                    Elements.Where(p => !(p.LogicalViewModel is TextViewModel) && !(p.LogicalViewModel is TextRunViewModel)).ToList().ForEach(p =>
                    {
                        // Each element that is neither a text view nor a text run, such as a
                        // role-mapped span, becomes its own one-element range.
                        filterList.Clear();
                        filterList.Add(p);
                        FindAndReplaceRange f = new FindAndReplaceRange(filterList);
                        // A range that ends up with no elements is never added to the list.
                        if (f.RangeElements.Count > 0)
                        {
                            MatchOnlySingleTagSearchRangeParent.Add(f);
                        }
                    });

                    // now group textrun elements and add combination ranges that are unique
                    // the range is a combination of text run elements between spans 
                    // or other ranges
                    // group textrun by elements by text view
                    // get those two groups first on a temporary list so that we dont
                    // modify the same list that iam working
                    List<IGrouping<IStructureViewModel, FindAndReplaceElement>> Grouping = Elements.Where(p => p.LogicalViewModel is TextViewModel).GroupBy(p => p.LogicalViewModel.Parent).ToList();
                    // Text runs are grouped by their grandparent, because a run's parent is a
                    // TextViewModel. Text views are grouped by their direct parent. Both groupings
                    // are therefore keyed by the containing tag.
                    Grouping.AddRange(Elements.Where(p => p.LogicalViewModel is TextRunViewModel).GroupBy(p => (p.LogicalViewModel.Parent as IMultipleSelection<IStructureViewModel>).Parent).ToList());
                    Grouping.ForEach(p =>
                    {
                        
                        // When the group holds as many elements as the key has children, the whole
                        // group becomes one range. Otherwise it is cut into stretches of
                        // neighbouring elements.
                        if ((p.Key as IMultipleSelection<IStructureViewModel>).Children.Count != p.Count()) // not the same count
                        {
                            filterList.Clear();
                            int prevIndex = -1;
                            String prevValue = String.Empty;
                            List<FindAndReplaceElement> list = p.ToList();
                            
                            foreach (FindAndReplaceElement findAndReplaceElement in list)
                            {
                                int index = (p.Key as IMultipleSelection<IStructureViewModel>).Children.IndexOf(findAndReplaceElement.LogicalViewModel);

                                // && binds tighter than ||. An element joins the current stretch
                                // when its child index directly follows the previous one, or when
                                // no previous index exists and it is the first element or shares
                                // the 'ú' or non-'ú' state of the previous text. Example: indexes
                                // 3, 4 and 6 give the ranges {3, 4} and {6}. Element 3 starts the
                                // stretch, 4 equals 3 + 1 and joins it, and 6 is not 4 + 1, so it
                                // opens a new stretch.
                                if (prevIndex == -1 
                                    && (prevValue == string.Empty || prevValue == 'ú'.ToString() && findAndReplaceElement.LogicalText == 'ú'.ToString()
                                    || prevValue != 'ú'.ToString() && findAndReplaceElement.LogicalText != 'ú'.ToString()) 
                                    || prevIndex + 1 == index)
                                {
                                    filterList.Add(findAndReplaceElement);
                                    prevValue = findAndReplaceElement.LogicalText;
                                }
                                else
                                {
                                    // The element breaks the sequence, so the stretch gathered so
                                    // far is closed as its own range.
                                    FindAndReplaceRange f = new FindAndReplaceRange(filterList);
                                    if (f.RangeElements.Count > 0)
                                    {
                                        MatchOnlySingleTagSearchRangeParent.Add(f);

                                    }
                                    // A fresh set is started, seeded with the element that broke
                                    // the sequence.
                                    filterList = new HashSet<FindAndReplaceElement>();
                                    filterList.Add(findAndReplaceElement);
                                    prevValue = findAndReplaceElement.LogicalText;
                                }
                                prevIndex = index;
                            }
                            // The last stretch is closed after the loop, since no further element
                            // arrives to trigger it.
                            if (filterList.Count > 0)
                            {
                                FindAndReplaceRange f = new FindAndReplaceRange(filterList);
                                if (f.RangeElements.Count > 0)
                                {
                                    MatchOnlySingleTagSearchRangeParent.Add(f);
                                }
                            }
                        }
                        else
                        {
                            // Every child of the tag is in the group, so the whole group forms a
                            // single range.
                            filterList = new HashSet<FindAndReplaceElement>(p.ToList());   // all the group belongs to the same text
                            FindAndReplaceRange f = new FindAndReplaceRange(filterList);
                            if (f.RangeElements.Count > 0)
                            {
                                MatchOnlySingleTagSearchRangeParent.Add(f);
                            }
                        }
                    });  // ok we have our ranges

                    // MatchOnly is the index of the current sub-range in
                    // MatchOnlySingleTagSearchRangeParent, and it starts at the first one.
                    MatchOnly = 0;
                }

                // The start positions follow the direction. GetNext adds one to CurrentIndex for
                // downward searches and uses it as is for upward ones.
                if (criteria.SearchUp)
                {
                    if (MatchOnlySingleTagSearchRangeParent != null)
                    {
                        // Upward searches begin at the last sub-range. An empty list makes this
                        // -1, which GetNext treats as out of range.
                        MatchOnly = MatchOnlySingleTagSearchRangeParent.Count - 1;
                    }

                    // Example: range text of length 20 gives StartIndex 20 and CurrentIndex 21.
                    // GetNext uses 21 directly for an upward search, finds it beyond the text, and
                    // because FirstTime is set, starts at 20, the very end.
                    StartIndex = SearchRange.LogicalText.Length;
                    // start is one after to ensure if the next text is the first that it is found too 
                    // instead of exiting the search
                    CurrentIndex = StartIndex + 1;
                }
                else
                {
                    // MatchOnly is reset to the first sub-range even when single-tag mode is off,
                    // where it has no effect.
                    MatchOnly = 0;

                    // CurrentIndex becomes -1, so GetNext's downward start of CurrentIndex + 1 is
                    // exactly 0 and a match at the first character is not skipped.
                    StartIndex = 0;
                    // start is one before to ensure if the next text is in the 0 position that found to
                    // instead of exit the search 
                    CurrentIndex = StartIndex - 1;
                }

            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "ResetSearch", "Finish");
        }

        /// <summary>
        ///  This us used when the MatchOnlySingleTag is set to true
        /// </summary>
        List<FindAndReplaceRange> MatchOnlySingleTagSearchRangeParent { get; set; }

        /// <summary>
        /// THis is used when the MatchOnlySingleTag is set to true
        /// </summary>
        int MatchOnly { get; set; }

        /// <summary>
        /// Determine the logical text element which has the keyboard 
        /// focus and get a start index to continue the search.
        /// </summary>
        /// <returns>Start Index</returns>
        private int GetTextStartIndex()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetTextStartIndex", "Begin");
            // The result is 0 when no selected item maps to an element of the range.
            int startIndex = 0;

            // Every link from SearchRange to the root's selected items must exist and be non-empty
            // before any lookup is tried.
            if (SearchRange != null &&
                SearchRange.RangeElements != null &&
                SearchRange.RangeElements.Count > 0 &&
                _tagsRoot != null &&
                _tagsRoot.MultipleSelectionService != null &&
                _tagsRoot.MultipleSelectionService.SelectedItems != null &&
                _tagsRoot.MultipleSelectionService.SelectedItems.Count > 0)
            {
                // Selected items are tried in the order the selection service yields them, and the
                // first one with a related range element decides.
                foreach (IStructureViewModel item in _tagsRoot.MultipleSelectionService.SelectedItems)
                {
                    FindAndReplaceElement tmp = FindRelatedLogicalElement(item);
                    if (tmp != null)
                    {
                        // The element's offset minus one follows the CurrentIndex convention,
                        // since a downward GetNext adds one. Example: an element at offset 12
                        // gives 11, and the search resumes at 12.
                        startIndex = tmp.TextStartIndex - 1;
                        break;
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetTextStartIndex", "Finish");
            return startIndex;
        }

        /// <summary>
        /// Search the logical element which is releated to parameter
        /// </summary>
        /// <param name="element">Element to search</param>
        /// <returns>Searched element return otherwise null</returns>
        private FindAndReplaceElement FindRelatedLogicalElement(IStructureViewModel element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "FindRelatedLogicalElement", "Begin");
            // A selected element that has logical text of its own is used directly. Otherwise the
            // ancestors are tried, then the descendants.
            StructureElementAbstractViewModel logicalElement = element as StructureElementAbstractViewModel;
            if (logicalElement == null || !logicalElement.HasLogicalText)
            {
                // GetLogicalParent returns the outermost ancestor with logical text, not the
                // nearest one.
                logicalElement = GetLogicalParent(element);
                if (logicalElement == null)
                {
                    // search on child elements
                    logicalElement = GetFirstLogicalChild(element);
                }
            }
            // The lookup compares by reference against the current SearchRange. An element outside
            // the range, for example one filtered out by page, yields null.
            FindAndReplaceElement ele = SearchRange.RangeElements.FirstOrDefault(a => a.LogicalViewModel == logicalElement);
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "FindRelatedLogicalElement", "Finish");
            return ele;
        }

        /// <summary>
        /// Search for logical text element in child nodes
        /// </summary>
        /// <param name="element">Element need to search</param>
        /// <returns>Logical element</returns>
        private StructureElementAbstractViewModel GetFirstLogicalChild(IStructureViewModel element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetFirstLogicalChild", "Begin");
            StructureElementAbstractViewModel searchResult = null;
            // The search is depth-first and in child order. The foreach casts each child, so every
            // child must be a StructureElementAbstractViewModel.
            if (element.Children != null)
            {
                foreach (StructureElementAbstractViewModel child in element.Children)
                {
                    // A child with logical text is returned without descending into it. Otherwise
                    // its whole subtree is searched before the next sibling.
                    if (child.HasLogicalText)
                    {
                        searchResult = child;
                    }
                    else
                    {
                        searchResult = GetFirstLogicalChild(child);
                    }
                    // The first non-null result ends the loop, so later siblings are never
                    // visited.
                    if (searchResult != null)
                    {
                        break;
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetFirstLogicalChild", "Finish");
            return searchResult;
        }

        /// <summary>
        /// Search for logical text element in parent objects
        /// </summary>
        /// <param name="element">Element need to search</param>
        /// <returns>Logical element</returns>
        private StructureElementAbstractViewModel GetLogicalParent(IStructureViewModel element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetLogicalParent", "Begin");
            StructureElementAbstractViewModel searchedELement = null;
            List<StructureElementAbstractViewModel> parents = new List<StructureElementAbstractViewModel>();
                // The walk up stops at the tree root, at a null parent, or at the first parent
                // that is not a StructureElementAbstractViewModel; none of these is collected.
                for (IStructureViewModel parent = element.Parent; parent != null && parent != _tagsRoot && parent is StructureElementAbstractViewModel; parent = parent.Parent)
                {
                    parents.Add(parent as StructureElementAbstractViewModel);
                }
                // Reversing puts the outermost ancestor first. Example: for root > P (has text) >
                // Span (has text) > element, the result is P, not Span.
                parents.Reverse();
                // The result stays null when no collected ancestor has logical text.
                if (parents.Any(a => a.HasLogicalText))
                {
                    searchedELement = parents.FirstOrDefault(a => a.HasLogicalText);
                }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetLogicalParent", "Finish");
            return searchedELement;
        }

        /// <summary>
        /// Get the nested children which has a logical text
        /// </summary>
        /// <param name="item">Start element</param>
        /// <returns>List of nested children with logical text</returns>
        public static HashSet<FindAndReplaceElement> GetNestedLogicalTextElements(StructureElementAbstractViewModel item, bool ignoreLogical = false)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetNestedLogicalTextElements", "Begin");
            HashSet<FindAndReplaceElement> list = new HashSet<FindAndReplaceElement>();
            // A node with logical text becomes a leaf, and its descendants are not visited. With
            // ignoreLogical set, RoleMappedElement nodes never count as leaves, so their children
            // are searched instead. The condition reduces to "not ignoring, or not role-mapped".
            if (item.HasLogicalText && (!ignoreLogical || ignoreLogical && !(item.StructureElement is RoleMappedElement)))
            {
                list.Add(new FindAndReplaceElement(item));
            }
            else if (item.Children != null)
            {
                foreach (StructureElementAbstractViewModel child in item.Children)
                {
                    // Results of each child's subtree are merged in child order, and every wrapper
                    // in them is newly created.
                    foreach (FindAndReplaceElement element in GetNestedLogicalTextElements(child, ignoreLogical).ToList())
                    {
                        list.Add(element);
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetNestedLogicalTextElements", "Finish");
            return list;
        }

        /// <summary>
        /// Retrieve the current string position of the current notified match.
        /// </summary>
        /// <returns>Index of the match within the logical text</returns>
        private int GetCurrentIndex(bool searchUp = false)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetCurrentIndex", "Begin");
            int index = -1;

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetCurrentIndex", "Finish");
            return index;
        }

        /// <summary>
        /// Search for the match within the logical text elements
        /// </summary>
        /// <param name="criteria">Find and replace criteria</param>
        /// <returns>Matched span</returns>
        public FindResult GetNext(FindAndReplaceCriteria criteria, HashSet<FindAndReplaceElement> selectedElements)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetNext", "Begin");
            FindResult result = null;
            // Single-tag mode swaps SearchRange for the sub-range at MatchOnly. This needs the
            // list that ResetSearch builds in that mode.
            if (criteria.MatchOnlySingleTag && MatchOnly > -1 && MatchOnly < MatchOnlySingleTagSearchRangeParent.Count)
            {
                SearchRange = MatchOnlySingleTagSearchRangeParent[MatchOnly];
            }
            else if (criteria.MatchOnlySingleTag && (MatchOnly >= MatchOnlySingleTagSearchRangeParent.Count || MatchOnly < 0))
            {
                // With MatchOnly outside the list, the elements of the current SearchRange are
                // cleared. No element can then overlap a match, and the end-of-search paths below
                // take over.
                SearchRange.RangeElements.Clear();
            }
            if (result == null)
            {
                // GetRegEx returns null only when a user-supplied regular expression fails to
                // parse; that case ends in ErrorRegex.
                Regex reg = GetRegEx(criteria);
                if (reg != null)
                {
                    // Downward searches start one past the previous match. Upward searches use
                    // CurrentIndex as is, because a RightToLeft Match from startat looks only at
                    // text ending at or before it. Example: a previous match at 7 gives 8 going
                    // down and 7 going up.
                    int startIndex = criteria.SearchUp ? CurrentIndex : CurrentIndex + 1;
                    // Regex.Match throws when startat lies beyond the input, so an out-of-range
                    // start is clamped. On the first call, or in single-tag mode, the start goes
                    // to the end for upward searches or to 0 for downward ones. In every other
                    // case it becomes 0 in both directions.
                    if (startIndex < 0 || SearchRange.LogicalText.Length < startIndex)
                    {
                        if (FirstTime)
                            startIndex = criteria.SearchUp ? SearchRange.LogicalText.Length : 0;
                        else if (criteria.MatchOnlySingleTag)
                            startIndex = criteria.SearchUp ? SearchRange.LogicalText.Length : 0;
                        else
                            startIndex = 0;
                    }

                    // On the first call with a selection, the selected texts are joined and
                    // searched for literally in the range text. An upward search then starts at
                    // the position found, so only matches ending before the selection are
                    // considered. An unsuccessful Match has Index 0.
                    if (FirstTime && selectedElements != null && selectedElements.Count > 0)
                    {
                        StringBuilder SB = new StringBuilder();
                        string value = string.Empty;

                        foreach (FindAndReplaceElement item in selectedElements)
                        {
                            // Each selected element's TextStartIndex is overwritten with its
                            // offset inside the joined selection text. The caller's element
                            // objects are changed by this call.
                            item.TextStartIndex = SB.Length;
                            SB.Append(item.LogicalText);
                        }

                        value = SB.ToString();

                        Match selectiondMatch = Regex.Match(SearchRange.LogicalText, Regex.Escape(value));
                        startIndex = criteria.SearchUp ? selectiondMatch.Index : 0;
                    }

                    Match match = null;

                    // An empty range text leaves match null, which sends control to the no-match
                    // branches below.
                    if (!string.IsNullOrEmpty(SearchRange.LogicalText))
                    {
                        match = reg.Match(SearchRange.LogicalText, startIndex);
                    }
                    if (match != null && match.Success)
                    {
                        bool istrimed = false;
                        // In single-tag mode, when no further match follows in this sub-range, or
                        // the next one is only whitespace, MatchOnly moves to the neighbouring
                        // sub-range at once. istrimed records that the current sub-range is
                        // finished.
                        if (criteria.MatchOnlySingleTag)
                        {
                            if (!match.NextMatch().Success || string.IsNullOrWhiteSpace(match.NextMatch().Value))
                            {
                                MatchOnly = criteria.SearchUp ? MatchOnly - 1 : MatchOnly + 1;
                                istrimed = true;

                            }
                        }

                        FindResultMessage = FindResultMessages.None;
                        // The match position becomes the cursor for the next call, and the overlap
                        // test below reads it as well.
                        CurrentIndex = match.Index;

                        // An element overlaps the match when its span [TextStartIndex,
                        // TextStartIndex + length) meets [Index, Index + Length). Example:
                        // elements at 0 (length 5) and 5 (length 4) with a match at 3 of length 4
                        // both qualify. The query is lazy and reads CurrentIndex each time it is
                        // enumerated, so it must be materialised before CurrentIndex changes.
                        IEnumerable<FindAndReplaceElement> Elements = SearchRange.RangeElements.Where
                        (
                            a => a.TextStartIndex > CurrentIndex - a.LogicalText.Length
                            && a.TextStartIndex < (CurrentIndex + match.Length));

                        // isEnd is true when some element starts after the match index, meaning
                        // range text remains beyond it. Only the font-filter branch reads it.
                        bool isEnd = SearchRange.RangeElements.Any(a => a.TextStartIndex > CurrentIndex);

                        if (Elements != null && Elements.Count() > 0)
                        {
                            // The result is the match's offset inside the first overlapping
                            // element, which Replace uses as a position in that element's own
                            // text. Example: an element at 10 and a match at 13 give 3. A match
                            // starting before its first element gives the distance back to it
                            // instead.
                            int startTextIndex = Math.Abs(match.Index - Elements.FirstOrDefault().TextStartIndex);
                            if (startTextIndex >= 0 && startTextIndex <= CurrentIndex)
                            {
                                HashSet<FindAndReplaceElement> ele = new HashSet<FindAndReplaceElement>(Elements);
                                // Value and Length drop every 'ú'. Example: a raw match "aúb" is
                                // reported as Value "ab" with Length 2, which is what Replace
                                // edits.
                                result = new FindResult()
                                {
                                    FoundElements = ele,
                                    StartIndex = startTextIndex,
                                    Value = match.Value.Replace('ú'.ToString(), string.Empty),
                                    Length = (match.Value.Replace('ú'.ToString(), string.Empty).Length)
                                };

                                // A finished single-tag sub-range resets the cursor so the next
                                // call starts the new sub-range from scratch. On the first call
                                // the same reset happens after StartIndex is recorded.
                                if (istrimed && !FirstTime)
                                {
                                    CurrentIndex = -1;
                                }

                            }
                            else
                            {
                                // The recursive retry makes progress because CurrentIndex has
                                // already moved to this match.
                                result = GetNext(criteria, selectedElements);
                            }
                        }
                        else if (criteria.MatchOnlySingleTag)
                        {
                            // The match touched no element of this sub-range, so the search moves
                            // to the neighbouring one unless the check above already did.
                            CurrentIndex = -1;
                            if (!istrimed)
                            {
                                MatchOnly = criteria.SearchUp ? MatchOnly - 1 : MatchOnly + 1;

                            }
                            // Past either end, MatchOnly wraps to the starting end and the search
                            // ends. The message is TextNotFound if nothing was found since the
                            // start, and EndSearchReached otherwise.
                            if (MatchOnly >= MatchOnlySingleTagSearchRangeParent.Count || MatchOnly < 0)
                            {
                                MatchOnly = criteria.SearchUp ? MatchOnlySingleTagSearchRangeParent.Count - 1 : 0;
                                EndReached = true;
                                FindResultMessage = FirstTime ? FindResultMessages.TextNotFound : FindResultMessages.EndSearchReached;
                                FirstTime = true;
                            }
                        }
                        else if ((criteria.Font.Color || criteria.Font.Name || criteria.Font.Size || criteria.Font.Style || criteria.Font.Subtype) && isEnd)
                        {
                            // With font filtering, a match that overlaps no element while text
                            // still follows is skipped. The search continues recursively from the
                            // advanced cursor.
                            EndReached = false;
                            FindResultMessage = FindResultMessages.TextNotFound;
                            result = GetNext(criteria, selectedElements);
                        }
                        else
                        {
                            // No element overlaps and neither special case applies, so the search
                            // is over and FirstTime is raised again for the next round.
                            FindResultMessage = FindResultMessages.EndSearchReached;
                            EndReached = true;
                            FirstTime = true;
                        }

                        // The first successful pass records StartIndex as the position of the
                        // first match. Later calls leave it unchanged.
                        if (FirstTime)
                        {
                            StartIndex = CurrentIndex;
                            FirstTime = false;

                            if (istrimed)
                            {
                                CurrentIndex = -1;

                            }
                        }
                    }
                    else if (criteria.MatchOnlySingleTag)
                    {
                        // Nothing matched in this sub-range, so single-tag mode advances to the
                        // next sub-range in the search direction.
                        CurrentIndex = -1;
                        MatchOnly = criteria.SearchUp ? MatchOnly - 1 : MatchOnly + 1;
                        if (MatchOnly >= MatchOnlySingleTagSearchRangeParent.Count || MatchOnly < 0)
                        {
                            MatchOnly = criteria.SearchUp ? MatchOnlySingleTagSearchRangeParent.Count - 1 : 0;
                            EndReached = true;
                            FindResultMessage = FirstTime ? FindResultMessages.TextNotFound : FindResultMessages.EndSearchReached;
                            FirstTime = true;

                        }
                        else
                        {
                            EndReached = false;
                            FindResultMessage = FindResultMessages.TextNotFound;

                            // The sub-ranges are scanned in the search direction for the first one
                            // with any match. MatchOnly is set to -10 at each step and restored
                            // only on success. If no sub-range matches, it stays negative, and the
                            // recursive call takes the out-of-range path to the end handling.
                            if (criteria.SearchUp)
                            {
                                for (int i = MatchOnly; i >= 0; i--)
                                {
                                    MatchOnly = -10;
                                    SearchRange = MatchOnlySingleTagSearchRangeParent[i];
                                    if (!string.IsNullOrEmpty(SearchRange.LogicalText))
                                    {
                                        // A RightToLeft regex matched without startat begins at
                                        // the end of the text, so the whole sub-range is checked.
                                        match = reg.Match(SearchRange.LogicalText);
                                    }
                                    if (match != null && match.Success)
                                    {
                                        MatchOnly = i;
                                        break;
                                    }
                                }
                            }
                            else
                            {
                                for (int i = MatchOnly; i < MatchOnlySingleTagSearchRangeParent.Count; i++)
                                {
                                    MatchOnly = -10;
                                    SearchRange = MatchOnlySingleTagSearchRangeParent[i];
                                    if (!string.IsNullOrEmpty(SearchRange.LogicalText))
                                    {
                                        match = reg.Match(SearchRange.LogicalText, 0);
                                    }
                                    if (match != null && match.Success)
                                    {
                                        MatchOnly = i;
                                        break;
                                    }
                                }
                            }

                            // The recursion restarts with CurrentIndex -1. Downward this gives
                            // start 0; upward, -1 is out of range, and single-tag mode then starts
                            // at the text length.
                            result = GetNext(criteria, selectedElements);
                        }
                    }
                    else if (!FirstTime)
                    {
                        // The cursor is placed at the far end so the next call wraps around. When
                        // FirstTime is still set, nothing is changed: the result stays null and
                        // the message keeps its earlier value.
                        CurrentIndex = criteria.SearchUp ? SearchRange.LogicalText.Length : -1;
                        FindResultMessage = FindResultMessages.EndSearchReached;
                        FirstTime = true;
                        EndReached = true;
                    }
                }
                else
                {
                    FindResultMessage = FindResultMessages.ErrorRegex;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetNext", "Finish");
            return result;
        }

        /// <summary>
        /// Find all matchs within the logical texts
        /// </summary>
        /// <param name="criteria">Find and replace criteria</param>
        /// <param name="message">out variable to detect error</param>
        /// <returns>List of Logical elements with match</returns>
        public List<IStructureViewModel> GetAll(FindAndReplaceCriteria criteria, out string message, CancellationTokenSource token)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetAll", "Begin");
            // results stays null only for an invalid regular expression, and the out message is
            // set in both branches.
            List<IStructureViewModel> results = null;
            Regex reg = GetRegEx(criteria);
            if (reg != null)
            {

                message = FindResultMessages.TextNotFound.ToString();
                results = new List<IStructureViewModel>();

                if (criteria.MatchOnlySingleTag)
                {
                    // Sub-ranges and the matches within each are processed in nested parallel
                    // loops. The shared list is guarded by locking it, and Contains keeps each
                    // element once. The order of the results is not deterministic.
                    Parallel.ForEach(MatchOnlySingleTagSearchRangeParent, (r, state) =>
                    {
                        List<Match> matches = new List<Match>();
                        if (criteria.SearchUp)
                        {
                            // GetRegEx makes the regex RightToLeft whenever SearchUp is set, so
                            // starting at the text length covers the whole sub-range, just as 0
                            // does going forward.
                            matches = reg.Matches(r.LogicalText, r.LogicalText.Length).Cast<Match>().ToList();
                        }
                        else
                        {
                            matches = reg.Matches(r.LogicalText, 0).Cast<Match>().ToList();
                        }

                        Parallel.ForEach(matches, (m, vstate) =>
                        {
                            // This is the same overlap test as in GetNext: an element is collected
                            // when its text span meets the match span.
                            IEnumerable<FindAndReplaceElement> Elements = r.RangeElements.Where
                                (
                                   e => e.TextStartIndex > m.Index - e.LogicalText.Length
                                    && e.TextStartIndex < (m.Index + m.Length)
                                );
                            if (Elements != null)
                            {
                                List<StructureElementAbstractViewModel> Items = Elements.Select(e => e.LogicalViewModel).ToList();
                                foreach (StructureElementAbstractViewModel item in Items)
                                {
                                    // Cancellation is checked per element, per match and per
                                    // range. Break stops new iterations, but running ones and
                                    // those at lower indexes still finish, so a few elements may
                                    // be added after cancellation.
                                    if (token.IsCancellationRequested)
                                    {
                                        break;
                                    }
                                    // The results list itself serves as the lock object. Every
                                    // writer locks it first, because List is not thread-safe.
                                    lock (results)
                                    {
                                        if (!results.Contains(item))
                                        {
                                            results.Add(item);
                                        }
                                    }
                                }
                            }

                            if (token.IsCancellationRequested)
                            {
                                vstate.Break();
                            }
                        });

                        if (token.IsCancellationRequested)
                        {
                            state.Break();
                        }
                    });
                }
                else
                {
                    // Without single-tag mode, only the SearchRange built by ResetSearch is
                    // searched, and it is searched once.
                    int start = 0;
                    if (criteria.SearchUp)
                    {
                        start = SearchRange.LogicalText.Length;
                    }
                    Parallel.ForEach(reg.Matches(SearchRange.LogicalText, start).Cast<Match>(),
                       (m, state) =>
                        {
                            IEnumerable<FindAndReplaceElement> Elements = SearchRange.RangeElements.Where
                           (
                              a => a.TextStartIndex > m.Index - a.LogicalText.Length
                               && a.TextStartIndex < (m.Index + m.Length)
                           );
                            if (Elements != null)
                            {
                                List<StructureElementAbstractViewModel> Items = Elements.Select(a => a.LogicalViewModel).ToList();
                                foreach (StructureElementAbstractViewModel item in Items)
                                {
                                    if (token.IsCancellationRequested)
                                    {
                                        break;
                                    }
                                    lock (results)
                                    {
                                        if (!results.Contains(item))
                                        {
                                            results.Add(item);
                                        }
                                    }
                                }
                            }

                            if (token.IsCancellationRequested)
                            {
                                state.Break();
                            }
                        }
                    );
                }
            }
            else
            {
                message = FindResultMessages.ErrorRegex.ToString();
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetAll", "Finish");
            return results;
        }

        /// <summary>
        /// Find and replace the matching string with the replacement text inside logical text elements
        /// </summary>
        /// <param name="toBeReplaced">Searching text along with its position in logical text elements</param>
        /// <param name="criteria">Find and replace criteria</param>
        ///<param name="appendFindToReplace">Append text to replacement text?</param>
        /// <param name="affectedElements">Elements which are handled to replace the text</param>
        /// <returns>True if successfully replaced</returns>
        public bool Replace(FindResult toBeReplaced, FindAndReplaceCriteria criteria, bool appendFindToReplace, ref List<IStructureViewModel> affectedElements, bool isAfter)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "Replace", "Begin");
            // The result starts true and turns false only when several found elements are of mixed
            // kinds. A null or empty FindResult also returns true without changing anything.
            bool replaced = true;
            if (toBeReplaced != null &&
                toBeReplaced.FoundElements != null &&
                toBeReplaced.FoundElements.Count > 0 &&
                DocumentFactory.GetDocument() != null)
            {
                // A negative start, which GetNext can report when a match begins before its first
                // element, is clamped to 0.
                toBeReplaced.StartIndex = toBeReplaced.StartIndex < 0 ? 0 : toBeReplaced.StartIndex;
                // The first entry of the document's undo stack is labelled Replace. While text
                // runs are split, the label switches to SplitTextRun and is set back to Replace
                // afterwards.
                ChangeSet changeSet = UndoService.Current[DocumentFactory.GetDocument()].UndoStack.FirstOrDefault();

                if (changeSet != null)
                {
                    changeSet.Description = Operations.Replace;
                }

                // The replacement text is computed once and used for every element touched by this
                // call.
                string replacementText =
                    GetReplacementText(criteria, appendFindToReplace, isAfter, criteria.ReplacementText, toBeReplaced.Value);

                // _Index is the running growth or shrinkage of alt text from earlier replacements,
                // used to shift later positions. It resets when the match starts at 0, when the
                // shift would go negative, when the first element differs from the last call's, or
                // when only one element is found. Example: a +2 shift moves StartIndex 10 to 12.
                if (toBeReplaced.StartIndex == 0 || toBeReplaced.StartIndex + _Index < 0
                    || previousStartIndex != toBeReplaced.FoundElements.FirstOrDefault().TextStartIndex
                    || toBeReplaced.FoundElements.Count == 1)
                {
                    _Index = 0;
                }

                // The first element's offset is remembered so the next call can tell whether it
                // still works on the same element.
                previousStartIndex = toBeReplaced.FoundElements.FirstOrDefault().TextStartIndex;
                toBeReplaced.StartIndex = toBeReplaced.StartIndex + _Index;

                if (toBeReplaced.FoundElements.Count == 1)
                {
                    FindAndReplaceElement ele = toBeReplaced.FoundElements.FirstOrDefault();
                    if (ele.LogicalViewModel != null)
                    {
                        if (ele.LogicalViewModel is StructureElementViewModel)
                        {
                            StructureElementViewModel spanViewModel = ele.LogicalViewModel as StructureElementViewModel;
                            if (spanViewModel.StructureElement != null &&
                                spanViewModel.StructureElement is RoleMappedElement)
                            {
                                RoleMappedElement RoleMappedElement = spanViewModel.StructureElement as RoleMappedElement;
                                // The message flag is handed to the element once and then cleared.
                                // Only the first element changed after it was set can show an
                                // error message box.
                                RoleMappedElement.DisplayErrorMessage = DisplayErrorMessage;
                                DisplayErrorMessage = false;

                                // When replacing by alt text and the element has only actual text
                                // containing the match, the actual text is moved into alt text so
                                // the alt branch below can edit it. The else branch does the same
                                // in the other direction.
                                if (criteria.ReplaceByAltText && string.IsNullOrEmpty(RoleMappedElement.AltText) && !string.IsNullOrEmpty(RoleMappedElement.ActualText)
                                    && RoleMappedElement.ActualText.Contains(toBeReplaced.Value))
                                {
                                    RoleMappedElement.AltText = RoleMappedElement.ActualText;
                                    RoleMappedElement.ActualText = string.Empty;
                                }
                                else if (criteria.ReplaceByActualText && string.IsNullOrEmpty(RoleMappedElement.ActualText) && !string.IsNullOrEmpty(RoleMappedElement.AltText)
                                    && RoleMappedElement.AltText.Contains(toBeReplaced.Value))
                                {
                                    RoleMappedElement.ActualText = RoleMappedElement.AltText;
                                    RoleMappedElement.AltText = string.Empty;
                                }

                                // The match is removed from AltText and the replacement inserted
                                // at StartIndex. The same edit is mirrored into ActualText and
                                // ExpansionText only when they held the same removed text.
                                // Example: AltText and ActualText both "red car", match "red" at
                                // 0, replacement "blue": both become "blue car".
                                if (RoleMappedElement.HasAltText && !string.IsNullOrEmpty(RoleMappedElement.AltText) && criteria.ReplaceByAltText)
                                {
                                    int length = RoleMappedElement.AltText.Length;
                                    string removedText = string.Empty;
                                    string leftTextWhole = string.Empty;

                                    if (RoleMappedElement.AltText.Length >= toBeReplaced.Length)
                                    {
                                        // StartIndex plus Length must fit inside AltText here,
                                        // because Substring requires it.
                                        removedText = RoleMappedElement.AltText.Substring(toBeReplaced.StartIndex, toBeReplaced.Length);
                                        leftTextWhole = toBeReplaced.StartIndex + toBeReplaced.Length <= RoleMappedElement.AltText.Length ? RoleMappedElement.AltText.Remove(toBeReplaced.StartIndex, toBeReplaced.Length) : RoleMappedElement.AltText;
                                    }
                                    else
                                    {
                                        removedText = RoleMappedElement.AltText.Substring(toBeReplaced.StartIndex, RoleMappedElement.AltText.Length - toBeReplaced.StartIndex);
                                        // The removal applies only when StartIndex is 0, which
                                        // empties the text. Otherwise AltText is kept whole.
                                        leftTextWhole = toBeReplaced.StartIndex + RoleMappedElement.AltText.Length <= RoleMappedElement.AltText.Length ? RoleMappedElement.AltText.Remove(toBeReplaced.StartIndex, RoleMappedElement.AltText.Length) : RoleMappedElement.AltText;
                                    }

                                    // If nothing is left after the removal, the removed piece is
                                    // recorded; otherwise the whole original AltText is recorded.
                                    // Actual and expansion text are compared against this value
                                    // before they are touched.
                                    string removedAltSpan = string.IsNullOrWhiteSpace(leftTextWhole) ? removedText : RoleMappedElement.AltText;
                                    // The right-hand side is evaluated before the assignment, so
                                    // the clamp uses the original AltText length.
                                    RoleMappedElement.AltText = leftTextWhole.Insert(toBeReplaced.StartIndex > RoleMappedElement.AltText.Length ? RoleMappedElement.AltText.Length : toBeReplaced.StartIndex, replacementText);

                                    if (toBeReplaced.StartIndex + toBeReplaced.Length <= RoleMappedElement.ActualText.Length)
                                    {
                                        string removedSpan = RoleMappedElement.ActualText.Substring(toBeReplaced.StartIndex, toBeReplaced.Length);
                                        leftTextWhole = toBeReplaced.StartIndex + toBeReplaced.Length <= RoleMappedElement.ActualText.Length ? RoleMappedElement.ActualText.Remove(toBeReplaced.StartIndex, toBeReplaced.Length) : RoleMappedElement.ActualText;
                                        string removedActualSpan = string.IsNullOrWhiteSpace(leftTextWhole) ? removedSpan : RoleMappedElement.ActualText;

                                        if (removedAltSpan == removedActualSpan)
                                        {
                                            RoleMappedElement.ActualText = leftTextWhole.Insert(toBeReplaced.StartIndex > RoleMappedElement.ActualText.Length ? RoleMappedElement.ActualText.Length : toBeReplaced.StartIndex, replacementText);
                                        }
                                    }

                                    if (toBeReplaced.StartIndex + toBeReplaced.Length <= RoleMappedElement.ExpansionText.Length)
                                    {
                                        string removedSpan = RoleMappedElement.ExpansionText.Substring(toBeReplaced.StartIndex, toBeReplaced.Length);
                                        leftTextWhole = toBeReplaced.StartIndex + toBeReplaced.Length <= RoleMappedElement.ExpansionText.Length ? RoleMappedElement.ExpansionText.Remove(toBeReplaced.StartIndex, toBeReplaced.Length) : RoleMappedElement.ExpansionText;
                                        string removedExpanSpan = string.IsNullOrWhiteSpace(leftTextWhole) ? removedSpan : RoleMappedElement.ExpansionText;

                                        if (removedAltSpan == removedExpanSpan)
                                        {
                                            RoleMappedElement.ExpansionText = leftTextWhole.Insert(toBeReplaced.StartIndex > RoleMappedElement.ExpansionText.Length ? RoleMappedElement.ExpansionText.Length : toBeReplaced.StartIndex, replacementText);
                                        }
                                    }
                                    // Example: "red car" becoming "blue car" grows from 7 to 8
                                    // characters, so _Index rises by 1.
                                    if (RoleMappedElement.AltText.Length != length)
                                    {
                                        _Index += (RoleMappedElement.AltText.Length - length);
                                    }
                                }
                                else if (RoleMappedElement.HasActualText && !string.IsNullOrEmpty(RoleMappedElement.ActualText) && criteria.ReplaceByActualText)
                                {
                                    string leftTextWhole = string.Empty;
                                    string removedText = string.Empty;
                                    if (toBeReplaced.StartIndex + toBeReplaced.Length <= RoleMappedElement.ActualText.Length)
                                    {
                                        string removedSpan = RoleMappedElement.ActualText.Substring(toBeReplaced.StartIndex, toBeReplaced.Length);
                                        leftTextWhole = toBeReplaced.StartIndex + toBeReplaced.Length <= RoleMappedElement.ActualText.Length ? RoleMappedElement.ActualText.Remove(toBeReplaced.StartIndex, toBeReplaced.Length) : RoleMappedElement.ActualText;
                                        removedText = string.IsNullOrWhiteSpace(leftTextWhole) ? removedSpan : RoleMappedElement.ActualText;

                                        RoleMappedElement.ActualText = leftTextWhole.Insert(toBeReplaced.StartIndex > RoleMappedElement.ActualText.Length ? RoleMappedElement.ActualText.Length : toBeReplaced.StartIndex, replacementText);
                                    }

                                    if (toBeReplaced.StartIndex + toBeReplaced.Length <= RoleMappedElement.ExpansionText.Length)
                                    {
                                        string removedSpan = RoleMappedElement.ExpansionText.Substring(toBeReplaced.StartIndex, toBeReplaced.Length);
                                        leftTextWhole = toBeReplaced.StartIndex + toBeReplaced.Length <= RoleMappedElement.ExpansionText.Length ? RoleMappedElement.ExpansionText.Remove(toBeReplaced.StartIndex, toBeReplaced.Length) : RoleMappedElement.ExpansionText;
                                        string removedActualSpan = string.IsNullOrWhiteSpace(leftTextWhole) ? removedSpan : RoleMappedElement.ExpansionText;

                                        if (removedText == removedActualSpan)
                                        {
                                            RoleMappedElement.ExpansionText = leftTextWhole.Insert(toBeReplaced.StartIndex > RoleMappedElement.ExpansionText.Length ? RoleMappedElement.ExpansionText.Length : toBeReplaced.StartIndex, replacementText);
                                        }
                                    }
                                }
                                else if (RoleMappedElement.HasExpansionText && !string.IsNullOrEmpty(RoleMappedElement.ExpansionText))
                                {
                                    string leftTextWhole = toBeReplaced.StartIndex + toBeReplaced.Length <= RoleMappedElement.ExpansionText.Length ? RoleMappedElement.ExpansionText.Remove(toBeReplaced.StartIndex, toBeReplaced.Length) : RoleMappedElement.ExpansionText;
                                    RoleMappedElement.ExpansionText = leftTextWhole.Insert(toBeReplaced.StartIndex > RoleMappedElement.ExpansionText.Length ? RoleMappedElement.ExpansionText.Length : toBeReplaced.StartIndex, replacementText);
                                }

                                // The span is reported as affected even when none of the text
                                // branches changed it.
                                affectedElements.Add(spanViewModel);

                            }
                        }
                        else if (ele.LogicalViewModel is TextRunViewModel)
                        {
                            // to replace the already spaned logical text element we need
                            // to split it and make sure that the matched element is individual so that
                            // we dont mess up other logical text elements
                            FilterHelper filter = DocumentFactory.GetDocument().SelectionFilterHelper;
                            if (filter != null)
                            {
                                // Selection filtering is turned off while runs are split and
                                // reselected, and turned back on once the text run branch is done.
                                filter.EscapeFiltering = true;
                            }
                            TextRunViewModel textrun = ele.LogicalViewModel as TextRunViewModel;
                            if (textrun != null)
                            {
                                TextViewModel parent = textrun.Parent as TextViewModel;
                                if (parent != null && parent.Children != null && parent.Children.Count > 0)
                                {
                                    int childindex = parent.Children.IndexOf(textrun);
                                    // When the match covers the whole run, or the run cannot be
                                    // split, the run is selected as is. Its parent text is
                                    // selected instead when the run is its only child.
                                    if (toBeReplaced.StartIndex == 0 && toBeReplaced.Length == textrun.LogicalText.Length || 
                                        !(textrun.StructureElement.ModelElement as ITextRun).IsSplittable())
                                    {
                                        parent.MultipleSelectionService.Clear();
                                        if (parent.Children.Count == 1)
                                        {
                                            parent.IsSelected = true;
                                        }
                                        else
                                        {
                                            textrun.IsSelected = true;
                                        }
                                        // The cursor moves to the run's last character so the next
                                        // downward search resumes after it. A value of -1, a
                                        // finished single-tag sub-range, is kept.
                                        if (CurrentIndex > -1)
                                        {
                                            CurrentIndex = toBeReplaced.FoundElements.FirstOrDefault().TextStartIndex + textrun.LogicalText.Length - 1;
                                        }

                                    }
                                    // A splittable run is cut so the matched text becomes a run of
                                    // its own, which can then be wrapped in a Span.
                                    if ((textrun.StructureElement.ModelElement as ITextRun).IsSplittable())
                                    {
                                        if (changeSet != null)
                                        {
                                            changeSet.Description = Operations.SplitTextRun;
                                        }

                                        int replaceLength = toBeReplaced.Length;

                                        // Splitting is tried only when both the start and the
                                        // length fit within the run's text.
                                        if (toBeReplaced.StartIndex < textrun.LogicalText.Length && replaceLength <= textrun.LogicalText.Length)
                                        {
                                            if (!textrun.LogicalText.StartsWith(toBeReplaced.FoundElements.FirstOrDefault().LogicalText) ||
                                                    (toBeReplaced.FoundElements.Count == 1 && textrun.LogicalText.Equals(toBeReplaced.FoundElements.FirstOrDefault().LogicalText)))
                                            {

                                                string val = textrun.LogicalText.Substring(toBeReplaced.StartIndex, replaceLength);
                                                // The split point is StartIndex, or the first
                                                // occurrence of the matched text when StartIndex is
                                                // 0. When IndexOf reports -1, one more character is
                                                // taken and searched again.
                                                int tor = toBeReplaced.StartIndex == 0 ? textrun.LogicalText.IndexOf(val) : toBeReplaced.StartIndex;
                                                if (tor == -1) // as if we could not get the text in order to replace it then we lose the replacing process. 
                                                {
                                                    replaceLength++;
                                                    val = textrun.LogicalText.Substring(toBeReplaced.StartIndex, replaceLength);
                                                    tor = textrun.LogicalText.IndexOf(val);
                                                }
                                                // The run's elements leave the range before the
                                                // split, since its text changes. The piece after the
                                                // match is added back below with a recomputed
                                                // offset.
                                                SearchRange.RangeElements.Where(e => e.LogicalViewModel.StructureElement.ID == textrun.StructureElement.ID).ToList().ForEach(e =>
                                                {
                                                    SearchRange.RangeElements.Remove(e);
                                                }
                                                );

                                                 // After the split, the matched text may start the
                                                 // next child instead. Example: "hello world" split
                                                 // at 6 gives "hello " and "world", and "hello " does
                                                 // not start with "world", so childindex moves up by
                                                 // one.
                                                 textrun.SplitTextRun(tor, false);

                                                textrun = parent.Children[childindex] as TextRunViewModel;

                                                if (!textrun.LogicalText.StartsWith(val, StringComparison.OrdinalIgnoreCase))
                                                {
                                                    childindex++;
                                                    if (parent.Children.Count > childindex)
                                                    {
                                                        textrun = parent.Children[childindex] as TextRunViewModel;

                                                    }
                                                }


                                                // A run still longer than the match is split again
                                                // at the match length. Example: "world peace" split
                                                // at 5 leaves "world" and " peace".
                                                if (textrun.LogicalText.Length > replaceLength)
                                                {
                                                    textrun.SplitTextRun(replaceLength, false);

                                                    if (parent.Children.Count > childindex)
                                                    {
                                                        textrun = parent.Children[childindex] as TextRunViewModel;

                                                    }
                                                    if (!textrun.LogicalText.StartsWith(val))
                                                    {
                                                        childindex++;
                                                        if (parent.Children.Count > childindex)
                                                        {
                                                            textrun = parent.Children[childindex] as TextRunViewModel;
                                                        }
                                                    }

                                                }

                                                // The text after the match is re-added to the range
                                                // at ele.TextStartIndex + matched length + tor.
                                                // Example: an element at 100, "hello world peace",
                                                // tor 6 and "world" give 111, where " peace" begins.
                                                // The cursor then moves to 110.
                                                if (childindex + 1 < parent.Children.Count)
                                                {

                                                    TextRunViewModel newrun = parent.Children[childindex + 1] as TextRunViewModel;
                                                    if (newrun != null)
                                                    {

                                                        FindAndReplaceElement newele = new FindAndReplaceElement(newrun) { TextStartIndex = (ele.TextStartIndex + textrun.LogicalText.Length) + tor };
                                                        SearchRange.RangeElements.Add(newele);

                                                        if (CurrentIndex > -1)
                                                        {
                                                            CurrentIndex = newele.TextStartIndex - 1;
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                        // Only the isolated run is left selected, so the wrapping
                                        // operation below applies to it alone.
                                        parent.MultipleSelectionService.Clear();
                                        childindex = parent.Children.IndexOf(textrun);
                                        textrun.IsSelected = true;

                                        if (changeSet != null)
                                        {
                                            changeSet.Description = Operations.Replace;
                                        }

                                        // The operation is published with Span as its parameter,
                                        // so the selected run should end up under a new Span tag.
                                        GarsaNex.LanteTro.PDF.Infrastructure.Operation wrapParagraph = new GarsaNex.LanteTro.PDF.Infrastructure.Operation(Operations.CreateTagAsParent);
                                        wrapParagraph.CommandParameter = ElementType.Span;

                                        // EnableIndividualParents is forced to false while the
                                        // CreateTagAsParent operation is published, so that the
                                        // selected runs get one shared Span parent. The value read
                                        // here is restored afterwards.
                                        bool enableIndvidualOption = DocumentFactory.GetDocument().EnableIndividualParents;
                                        DocumentFactory.GetDocument().EnableIndividualParents = false;
                                        DocumentFactory.TheEventAggregator.GetEvent<Microsoft.Practices.Prism.Events.CompositePresentationEvent<GarsaNex.LanteTro.PDF.Infrastructure.Operation>>().Publish(wrapParagraph);
                                        DocumentFactory.GetDocument().EnableIndividualParents = enableIndvidualOption;



                                        // The new parent is taken from the run's selection service
                                        // after the operation, and otherwise from the run's
                                        // grandparent.
                                        StructureElementViewModel span = textrun.MultipleSelectionService.SelectedItems.FirstOrDefault() as StructureElementViewModel;
                                        if (span == null)
                                        {
                                            span = textrun.Parent.Parent as StructureElementViewModel;
                                        }

                                        // The whole alt or actual text of the span is set to the
                                        // replacement, depending on the criteria.
                                        SpanToReplace(replacementText, span, criteria);
                                        affectedElements.Add(span);
                                    }
                                }
                            }
                            if (filter != null)
                            {
                                filter.EscapeFiltering = false;
                            }
                        }
                    }
                }
                else if (toBeReplaced.FoundElements.Count > 1)
                {
                    // When all found elements are spans, num and num2 hold the part of the match
                    // still left to remove as it is carved out element by element. The replacement
                    // is inserted only into the first element.
                    if (toBeReplaced.FoundElements.All(a => a.LogicalViewModel is StructureElementViewModel))
                    {
                        int num = toBeReplaced.StartIndex;
                        int num2 = toBeReplaced.Length;
                        FindAndReplaceElement element = toBeReplaced.FoundElements.FirstOrDefault();

                        bool assigntext = false;

                        foreach (FindAndReplaceElement ele in toBeReplaced.FoundElements)
                        {
                            // assigntext is true only for the first found element, so the
                            // replacement is inserted once.
                            assigntext = element != null && ele == element;

                            StructureElementViewModel spanViewModel = ele.LogicalViewModel as StructureElementViewModel;

                            if (spanViewModel.StructureElement != null &&
                                spanViewModel.StructureElement is RoleMappedElement)
                            {
                                RoleMappedElement RoleMappedElement = spanViewModel.StructureElement as RoleMappedElement;
                                RoleMappedElement.DisplayErrorMessage = DisplayErrorMessage;
                                DisplayErrorMessage = false;

                                if (RoleMappedElement.HasAltText && !string.IsNullOrEmpty(RoleMappedElement.AltText))
                                {
                                    int tmp = RoleMappedElement.AltText.Length;

                                    // RemoveToBeReplcedPart cuts the part of the match inside this
                                    // text and hands the overflow to the next element through num
                                    // and num2.
                                    RoleMappedElement.AltText = RemoveToBeReplcedPart(ref num, ref num2, RoleMappedElement.AltText);
                                    if (assigntext)
                                    {
                                        // Insertion uses the shifted StartIndex of the whole
                                        // match, not num, which RemoveToBeReplcedPart may have set
                                        // back to 0.
                                        RoleMappedElement.AltText = RoleMappedElement.AltText.Insert(toBeReplaced.StartIndex, replacementText);
                                    }
                                    if (RoleMappedElement.AltText.Length != tmp)
                                    {
                                        _Index += (RoleMappedElement.AltText.Length - tmp);
                                    }
                                }
                                else if (RoleMappedElement.HasActualText && !string.IsNullOrEmpty(RoleMappedElement.ActualText))
                                {
                                    RoleMappedElement.ActualText = RemoveToBeReplcedPart(ref num, ref num2, RoleMappedElement.ActualText);
                                    if (assigntext)
                                    {
                                        RoleMappedElement.ActualText = RoleMappedElement.ActualText.Insert(toBeReplaced.StartIndex, replacementText);
                                    }

                                }
                                else if (RoleMappedElement.HasExpansionText && !string.IsNullOrEmpty(RoleMappedElement.ExpansionText))
                                {
                                    RoleMappedElement.ExpansionText = RemoveToBeReplcedPart(ref num, ref num2, RoleMappedElement.ExpansionText);
                                    if (assigntext)
                                    {
                                        RoleMappedElement.ExpansionText = RoleMappedElement.ExpansionText.Insert(toBeReplaced.StartIndex, replacementText);
                                    }
                                }

                                affectedElements.Add(spanViewModel);

                            }
                        }
                    }
                    else if (toBeReplaced.FoundElements.All(a => a.LogicalViewModel is TextRunViewModel))
                    {
                        // The found runs leave the range, and the first and last are taken out of
                        // FoundElements, which then holds only the middle runs. The caller's
                        // FindResult is changed by this.
                        toBeReplaced.FoundElements.ToList().ForEach(ele =>
                        {
                            SearchRange.RangeElements.Remove(ele);
                        });

                        // take first and last
                        FindAndReplaceElement firstele = toBeReplaced.FoundElements.FirstOrDefault();
                        toBeReplaced.FoundElements.Remove(firstele);
                        FindAndReplaceElement lastele = toBeReplaced.FoundElements.LastOrDefault();
                        toBeReplaced.FoundElements.Remove(lastele);

                        if (CurrentIndex > -1)
                        {
                            // The cursor moves to the last character of the last run so the next
                            // downward search resumes after the match.
                            CurrentIndex = lastele.TextStartIndex + lastele.LogicalText.Length - 1;
                        }
                        if (firstele != null && lastele != null)
                        {
                            TextRunViewModel firsttvm = firstele.LogicalViewModel as TextRunViewModel;
                            TextRunViewModel lasttvm = lastele.LogicalViewModel as TextRunViewModel;
                            if (firsttvm != null && lasttvm != null)
                            {
                                TextViewModel firstparent = firsttvm.Parent as TextViewModel;
                                TextViewModel lastparent = lasttvm.Parent as TextViewModel;
                                if (firstparent != null && firstparent.Children != null && firstparent.Children.Count > 0 &&
                                    lastparent != null && lastparent.Children != null && lastparent.Children.Count > 0)
                                {
                                    if (changeSet != null)
                                    {
                                        changeSet.Description = Operations.SplitTextRun;
                                    }

                                    // replaceLength becomes the part of the match inside the last
                                    // run: the total minus the middle runs minus the matched tail
                                    // of the first run. Example: "lowor" (5) over runs "hello" and
                                    // "world": the first is split at 3, "lo" leaves 3, and "world"
                                    // is split at 3.
                                    int replaceLength = toBeReplaced.Length;
                                    if ((firsttvm.StructureElement.ModelElement as ITextRun).IsSplittable())
                                    {
                                        int fircindex = firstparent.Children.IndexOf(firsttvm);
                                        toBeReplaced.FoundElements.ToList().ForEach(ele =>
                                        {

                                            replaceLength -= ele.LogicalText.Length;
                                        });


                                        if (toBeReplaced.StartIndex > 0)
                                        {
                                            // The first run is split at StartIndex, and firsttvm
                                            // moves to the new run holding the matched tail.
                                            var result = firsttvm.SplitTextRun(toBeReplaced.StartIndex, false);

                                            if (result != null && result.Count > 0)
                                            {
                                                firsttvm = firstparent.Children[++fircindex] as TextRunViewModel;
                                            }
                                            // If the match value starts with whitespace, the first
                                            // run's full length is subtracted. Otherwise its
                                            // length is counted without leading whitespace.
                                            replaceLength -= toBeReplaced.Value.TrimStart().Length < toBeReplaced.Length ?
                                                firsttvm.LogicalText.Length : firsttvm.LogicalText.TrimStart().Length;
                                        }
                                        else
                                        {
                                            replaceLength -= toBeReplaced.Value.TrimStart().Length < toBeReplaced.Length ?
                                                firsttvm.LogicalText.Length : firsttvm.LogicalText.TrimStart().Length;
                                        }
                                    }
                                    else
                                    {
                                        replaceLength -= toBeReplaced.Value.TrimStart().Length < toBeReplaced.Length ?
                                                firsttvm.LogicalText.Length : firsttvm.LogicalText.TrimStart().Length;

                                        toBeReplaced.FoundElements.ToList().ForEach(ele =>
                                        {
                                            replaceLength -= ele.LogicalText.Length;
                                        });
                                    }

                                    // The last run is split only when some of the match lies in it
                                    // and the run extends past the match.
                                    if (replaceLength > 0 && lasttvm.LogicalText.Length > replaceLength &&
                                        (lasttvm.StructureElement.ModelElement as ITextRun).IsSplittable())
                                    {
                                        int lastcindex = lastparent.Children.IndexOf(lasttvm);

                                        if (lastcindex > -1)
                                        {
                                            lasttvm.SplitTextRun(replaceLength, false);
                                            lasttvm = lastparent.Children[lastcindex] as TextRunViewModel;

                                            TextRunViewModel newrun = lastparent.Children[lastcindex + 1] as TextRunViewModel;

                                            if (newrun != null)
                                            {

                                                // The rest of the last run returns to the range at
                                                // lastele.TextStartIndex + replaceLength, and the
                                                // cursor moves to one position before it.
                                                FindAndReplaceElement newele = new FindAndReplaceElement(newrun) { TextStartIndex = (lastele.TextStartIndex + replaceLength) };
                                                SearchRange.RangeElements.Add(newele);

                                                if (CurrentIndex > -1)
                                                {
                                                    CurrentIndex = newele.TextStartIndex - 1;
                                                }
                                            }
                                        }
                                    }

                                    // The first run, the middle runs and the last run are selected
                                    // together so a single Span wraps the whole match.
                                    firstparent.MultipleSelectionService.Clear();

                                    StringBuilder Hello = new StringBuilder();
                                    Hello.Append(firsttvm.LogicalText);
                                    firsttvm.IsSelected = true;
                                    toBeReplaced.FoundElements.ToList().ForEach(elem =>
                                        {
                                            elem.LogicalViewModel.IsSelected = true;
                                            Hello.Append(elem.LogicalText);

                                        });
                                    lasttvm.IsSelected = true;
                                    Hello.Append(lasttvm.LogicalText);

                                    if (changeSet != null)
                                    {
                                        changeSet.Description = Operations.Replace;
                                    }

                                    GarsaNex.LanteTro.PDF.Infrastructure.Operation wrapParagraph = new GarsaNex.LanteTro.PDF.Infrastructure.Operation(Operations.CreateTagAsParent);
                                    wrapParagraph.CommandParameter = ElementType.Span;

                                    bool enableIndvidualOption = DocumentFactory.GetDocument().EnableIndividualParents;
                                    DocumentFactory.GetDocument().EnableIndividualParents = false;
                                    DocumentFactory.TheEventAggregator.GetEvent<Microsoft.Practices.Prism.Events.CompositePresentationEvent<GarsaNex.LanteTro.PDF.Infrastructure.Operation>>().Publish(wrapParagraph);
                                    DocumentFactory.GetDocument().EnableIndividualParents = enableIndvidualOption;



                                    // As with a single run, the Span is taken from the selection
                                    // after the operation, with the grandparent of the first run
                                    // as the fallback.
                                    StructureElementViewModel span = firsttvm.MultipleSelectionService.SelectedItems.FirstOrDefault() as StructureElementViewModel;
                                    if (span == null)
                                    {
                                        span = firsttvm.Parent.Parent as StructureElementViewModel;
                                    }

                                    SpanToReplace(replacementText, span, criteria);
                                    affectedElements.Add(span);
                                }
                            }
                        }
                    }
                    else
                    {
                        // Mixing spans and text runs in one match is not handled, so false is
                        // returned and the bulk Replace stops.
                        replaced = false;
                    }
                }

            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "Replace", "Finish");
            return replaced;
        }

        /// <summary>
        /// Create the replacement text to be replaced in the element based on replace options
        /// </summary>
        /// <param name="criteria">Find and replace criteria</param>
        /// <param name="appendFindToReplace">Append text to replacement text?</param>
        /// <param name="isAfter">Append text after or before the replacement text</param>
        /// <param name="replacementText">Text which is used to replace the text in element</param>
        /// <param name="sb">Searching text along with its position in logical text elements</param>
        /// <returns>Text which is used to replace the mathced text in element</returns>
        private static string GetReplacementText(FindAndReplaceCriteria criteria, bool appendFindToReplace, bool isAfter, string replacementText, string sb)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetReplacementText", "Begin");
            // When appending, the result is the trimmed ReplacementText and the trimmed match,
            // without 'ú' and without any ExcludeCharacter characters, joined by one space.
            // Example: "Note" and "x-ray" with "-" excluded give "Note xray", or "xray Note" when
            // isAfter is set. Without appending, the replacementText parameter is returned
            // unchanged.
            if (appendFindToReplace)
            {
                replacementText = sb.Replace('ú'.ToString(), string.Empty);

                if (!string.IsNullOrWhiteSpace(criteria.ExcludeCharacter))
                {
                    // Each character of ExcludeCharacter is removed on its own, wherever it occurs
                    // in the matched text.
                    criteria.ExcludeCharacter.ToList().ForEach(c =>
                        {
                            replacementText = replacementText.Replace(c.ToString(), string.Empty);

                        }
                    );
                }

                replacementText = string.Format(isAfter ? "{1} {0}" : "{0} {1}", criteria.ReplacementText.Trim(), replacementText.Trim());
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetReplacementText", "Finish");
            return replacementText;
        }

        /// <summary>
        /// Wrapout the span and wrap it to replacement text
        /// </summary>
        /// <param name="replacmentText">Replacement text</param>
        /// <param name="span">Parent span which wrapout the actually use enclosed element</param>
        /// <param name="criteria">Find and replace criteria</param>
        private void SpanToReplace(String replacmentText, StructureElementViewModel span, FindAndReplaceCriteria criteria)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "SpanToReplace", "Begin");
            // The span's text is replaced as a whole, not edited. Null or empty replacement text
            // stores an empty string, and the Has flag is set to true either way.
            if (span != null && span.StructureElement != null && span.StructureElement is RoleMappedElement)
            {
                RoleMappedElement RoleMappedElement = span.StructureElement as RoleMappedElement;
                RoleMappedElement.DisplayErrorMessage = DisplayErrorMessage;
                if (criteria.ReplaceByAltText)
                {
                    if (string.IsNullOrEmpty(replacmentText))
                    {
                        RoleMappedElement.AltText = string.Empty;
                    }
                    else
                    {
                        RoleMappedElement.AltText = replacmentText;
                    }

                    RoleMappedElement.HasAltText = true;

                }
                else if (criteria.ReplaceByActualText)
                {
                    if (string.IsNullOrEmpty(replacmentText))
                    {
                        RoleMappedElement.ActualText = string.Empty;
                    }
                    else
                    {
                        RoleMappedElement.ActualText = replacmentText;
                    }

                    RoleMappedElement.HasActualText = true;
                }
                // The flag is cleared after first use, even when neither ReplaceBy option was set.
                DisplayErrorMessage = false;

            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "SpanToReplace", "Finish");
        }

        /// <summary>
        /// Helper method which is used to remove the replace index if replacement text
        /// contains alt text 
        /// </summary>
        /// <param name="startIndex">String position to removed</param>
        /// <param name="length">Length to be removed from start position</param>
        /// <param name="text">Actual text</param>
        /// <returns>Remaining text</returns>
        private string RemoveToBeReplcedPart(ref int startIndex, ref int length, string text)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "RemoveToBeReplcedPart", "Begin");
            // whatRemains is negative when the match runs past the end of this text. Then only the
            // tail is removed, and startIndex and length return 0 and the overflow for the next
            // element. Example: "abcdef", start 4, length 5 gives "abcd", start 0 and length 3.
            // Applied next to "ghij", it leaves "j".
            int whatRemains = text.Length - startIndex - length;
            string result = text.Remove(startIndex, whatRemains < 0 ? (length + whatRemains) : (length));
            if (whatRemains < 0)
            {
                startIndex = 0;
                length = (-1 * whatRemains);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "RemoveToBeReplcedPart", "Finish");
            return result;
        }

        /// <summary>
        /// Find and replace the matching string with the replacement text inside logical text elements over whole document
        /// </summary>
        /// <param name="criteria">Find and replace criteria</param>
        /// <param name="appendFindToReplace">Append text to replacement text?</param>
        /// <param name="affectedElements">Elements which are handled to replace the text</param>
        /// <returns>Number of affected elements, -1 on failure</returns>
        public int Replace(FindAndReplaceCriteria criteria, bool appendFindToReplace, ref List<IStructureViewModel> affectedElements, bool isAfter)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "Replace", "Begin");
            int count = 0;
            if (criteria != null)
            {
                try
                {
                    // The search is reset first, so the loop always starts from fresh ranges and a
                    // cleared FirstTime and EndReached.
                    ResetSearch(criteria);

                    do
                    {
                        HashSet<FindAndReplaceElement> Elements = new HashSet<FindAndReplaceElement>();
                        // In a whole-document upward search, the text elements under the current
                        // selection are passed as the selection to GetNext. Its first call then
                        // starts upward from there.
                        if (criteria.SearchDocument && criteria.SearchUp)
                        {
                            foreach (IStructureViewModel item in _tagsRoot.MultipleSelectionService.SelectedItems.ToList())
                            {
                                HashSet<FindAndReplaceElement> Elemlist = GetNestedLogicalTextElements(item as StructureElementAbstractViewModel, criteria.IgnoreAlternateText);
                                if (Elemlist != null && Elemlist.Count > 0)
                                {
                                    Elemlist.ToList().ForEach(ele =>
                                        {
                                            Elements.Add(ele);
                                        }
                                    );
                                }

                            }
                        }

                        FindResult toBeReplaced = GetNext(criteria, Elements);
                        // The end is checked before null, so a finished search returns the count
                        // reached so far rather than -1.
                        if (EndReached)
                        {
                            break;
                        }
                        // A null result before the end means failure, such as an invalid regex or
                        // no match at all on the first pass. On that first pass, GetNext leaves
                        // EndReached false and returns null.
                        if (toBeReplaced == null)
                        {
                            count = -1;
                            break;
                        }
                        
                        if (Replace(toBeReplaced, criteria, appendFindToReplace, ref affectedElements, isAfter))
                        {
                            // The count is the full length of affectedElements, which is passed by
                            // reference and appended to. It includes any entries the caller put
                            // there beforehand.
                            count = affectedElements.Count;
                        }
                        else
                        {
                            // A failed Replace gives -1 only when nothing was affected at all.
                            // Otherwise the count reached so far is returned.
                            if (affectedElements != null && affectedElements.Count == 0)
                            {
                                count = -1;
                            }
                            break;
                        }
                    } while (!EndReached);
                }
                catch (Exception ex)
                {
                    // Any exception in the loop is logged and turned into -1 instead of reaching
                    // the caller.
                    LogManager.WriteMessage(ex, true);
                    count = -1;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "Replace", "Finish");
            return count;
        }

        /// <summary>
        /// Get the not empty logical text from list of elements
        /// </summary>
        /// <param name="elements">List of elements</param>
        /// <param name="ignoreAlternateText">Flag to ignore alt text</param>
        /// <returns>Logical text</returns>
        public string GetLogicalText(List<IStructureViewModel> elements, bool ignoreAlternateText)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetLogicalText", "Begin");
            StringBuilder build = new StringBuilder();
            // Each element is cast to StructureElementAbstractViewModel in the foreach, and the
            // tag root itself is skipped.
            foreach (StructureElementAbstractViewModel element in elements)
            {
                if (!(element is ITagRootViewModel))
                {
                    foreach (FindAndReplaceElement ele in GetNestedLogicalTextElements(element, ignoreAlternateText))
                    {
                        build.Append(ele.LogicalText);

                        // The user setting "IsSecond" is parsed after every appended text, and
                        // bool.Parse accepts only "True" or "False" in any letter case.
                        bool Second = bool.Parse(GarsaNex.LanteTro.PDF.SataLiteResources.AppConfig.GetUserSettings("IsSecond"));

                        // The limit is checked after appending, so the result can exceed 10000
                        // characters by one element's text. The setting alternates: when false, it
                        // is set to true and the limit message is logged; when true, it is set
                        // back to false and the text is returned without the message.
                        if (build.Length >= 10000 && !Second)
                        {
                            GarsaNex.LanteTro.PDF.SataLiteResources.AppConfig.SetUserSettings("IsSecond", true.ToString());
                            LogManager.WriteMessage(Messages.StringExceedsLimit, EventLogEntryType.Information, true, false);
                            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetLogicalText", "Finish");
                            return build.ToString();
                        }
                        else if (build.Length >= 10000 && bool.Parse(GarsaNex.LanteTro.PDF.SataLiteResources.AppConfig.GetUserSettings("IsSecond")))
                        {
                            GarsaNex.LanteTro.PDF.SataLiteResources.AppConfig.SetUserSettings("IsSecond", false.ToString());
                            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetLogicalText", "Finish");
                            return build.ToString();
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetLogicalText", "Finish");
            return build.ToString();
        }

        /// <summary>
        /// Get the regulat expression from find and replace criteria
        /// </summary>
        /// <param name="criteria">Find and replace criteria</param>
        /// <returns>Regulare expression</returns>
        public Regex GetRegEx(FindAndReplaceCriteria criteria)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetRegEx", "Begin");
            Regex reg;
            // A user regular expression is used as written. Only direction is applied to it, while
            // CaseSensitive, WholeWord and wildcards are ignored, and a pattern that fails to
            // parse yields null.
            if (criteria.UseRegEx)
            {
                try
                {
                    if (criteria.SearchUp)
                    {
                        reg = new Regex(criteria.TextToFind, RegexOptions.RightToLeft);
                    }
                    else
                    {
                        reg = new Regex(criteria.TextToFind);
                    }
                }
                catch
                {
                    reg = null;
                }
            }
            else
            {
                RegexOptions options = RegexOptions.None;

                // The search text is escaped so every character matches literally. TextToFind must
                // not be null, since Regex.Escape rejects null.
                string text2 = Regex.Escape(criteria.TextToFind);
                if (criteria.UseWildcards)
                {
                    // Escaping turns * and ? into \* and \?, which are then mapped back to .* and
                    // . as wildcards. Example: "c?t*" becomes "c.t.*", and since .* is greedy,
                    // such a match runs as far as it can within the text.
                    text2 = text2.Replace("\\*", ".*").Replace("\\?", ".");
                }
                if (criteria.WholeWord)
                {
                    // Word boundaries are added around the whole pattern, wildcards included.
                    text2 = @"\b" + text2 + @"\b";
                }

                if (criteria.SearchUp)
                {
                    // Upward searches get RightToLeft, which GetNext and GetAll rely on when they
                    // start at the end of the text.
                    options |= RegexOptions.RightToLeft;
                }
                if (!criteria.CaseSensitive)
                {
                    options |= RegexOptions.IgnoreCase;
                }
                reg = new Regex(text2, options);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("Structure", "FindAndReplaceManager", "GetRegEx", "Finish");
            return reg;
        } 
        #endregion
    }
}
