/*
 * Resolves model elements back to Acrobat SDK objects and builds per-page lookup collections of
 * original elements, split text runs and bounding boxes. A content element is found as a PDE
 * element by recursing up its Acrobat parent chain to the page and then descending by each
 * element's stored index within its parent. Along the way each parent form XObject's content is
 * stored in a caller-owned dictionary as an AcquiredPdeFormContent entry, and tags are resolved to
 * PDS structure elements in the same memoised way. Bookmark and tag helpers either flatten trees
 * into pre-order lists or collect original model entries and sort them with a FlatIndexComparer.
 * Split text runs are gathered per page and nested splits are merged into one flat part list per
 * top-level run. UpdateSplitTextRunPartsBBoxes drives that preparation, then locks each page in
 * turn to compute and store the parts' bounding boxes.
 */
using System;
using System.Collections;

using CyviDor.Acrobat.Sdk;
using Sdk = CyviDor.Acrobat.Sdk;

using LoggerLibrary;

using CyviDor.Model.Impl.Common.Modifier;

namespace CyviDor.Model.Impl.Common
{

    public partial class InternalModelUtil: ModelUtil
    {
        /// <summary>
        /// Recurses up the Acrobat parent chain until the parent is the page, then descends one
        /// level per return using each element's index within its Acrobat parent. On return,
        /// pdeElement is the element and parentPdeElement is its container (NULL at page level).
        /// outerMostFormXObj is the form XObject nearest the page and nearestFormXObject is the
        /// closest enclosing form. outerMostFormXObj is only set while it is null, so callers start
        /// it as null.
        /// </summary>
        public static void GetAcrobatPdeElement(System.IntPtr pagePdeContent, IPageContentElement modelElement, 
                    ref System.IntPtr pdeElement, ref System.IntPtr parentPdeElement, ref IFormXObject outerMostFormXObj,
                            ref IFormXObject nearestFormXObject, IDictionary acquiredParentFormXObjPdeContents)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "GetAcrobatPdeElement", "Begin");

            // The model's per-element info holds the Acrobat parent's ID and the element's index
            // within that parent, and both drive the descent below.
            IInternalModel model = (IInternalModel) modelElement.GetModel();
            ModelElementInfo info = model.GetModelElementInfo(modelElement.GetID());

            IModelElement acrobatParentElement = model.GetModelElementById(info.GetAcrobatParentID());
            // Base case: a direct page child is read from the page content at its stored index, so
            // it has no parent PDE element.
            if (acrobatParentElement.GetElementType() == ElementType.Page)
            {
                parentPdeElement = NULL;
                pdeElement = Sdk.Functions.PDELayer.PDEContentGetElem(pagePdeContent, info.GetIndexWithinAcrobatParent());
                // A top-level form XObject with content is its own nearest form. Because
                // outerMostFormXObj is then non-null, it also stays the outermost form for every
                // element resolved beneath it in this recursion.
                if (modelElement.GetElementType() == ElementType.FormXObject)
                {
                    if (((IFormXObject)modelElement).HasContent())
                    {
                        ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                            "GetOriginalNearestMarkedContainerOrArtifact", "Finish");
                        outerMostFormXObj = (IFormXObject) modelElement;
                        nearestFormXObject = outerMostFormXObj;
                    }
                }
            }
            else
            {
                // The recursion runs first, so afterwards pdeElement holds the parent's PDE
                // element and the form outputs reflect the parent's ancestry. For a parent of any
                // type not tested below, the outputs stay as the recursion left them.
                GetAcrobatPdeElement(pagePdeContent, (IPageContentElement)acrobatParentElement, ref pdeElement, ref parentPdeElement, ref outerMostFormXObj,
                    ref nearestFormXObject, acquiredParentFormXObjPdeContents);
                // Marked containers, and artifacts whose IsActualArtifact is true, are treated as
                // PDE containers, so the child is read from the container's content at the stored
                // index.
                if (acrobatParentElement.GetElementType() == ElementType.MarkedContainer 
                        || (acrobatParentElement.GetElementType() == ElementType.Artifact && ((IArtifact) acrobatParentElement).IsActualArtifact()))
                {
                    parentPdeElement = pdeElement;
                    System.IntPtr pdeElementContent = Sdk.Functions.PDELayer.PDEContainerGetContent(parentPdeElement);
                    pdeElement = Sdk.Functions.PDELayer.PDEContentGetElem(pdeElementContent,info.GetIndexWithinAcrobatParent());
                }
                else if (acrobatParentElement.GetElementType() == ElementType.InternalText)
                {
                    // Inside internal text, the stored index selects an item of the PDE text
                    // object rather than an element of a content, and it is passed as uint.
                    parentPdeElement = pdeElement;
                    pdeElement = Sdk.Functions.PDELayer.PDETextGetItem(parentPdeElement, (uint)info.GetIndexWithinAcrobatParent());
                }
                else if (acrobatParentElement.GetElementType() == ElementType.FormXObject)
                {
                    // A form's content is obtained at most once per dictionary. The lookup and the
                    // store both key on the same form model element, so later children of that
                    // form reuse the stored content instead of calling PDEFormGetContent again.
                    IFormXObject parentFormXObject = (IFormXObject) acrobatParentElement;
                    parentPdeElement = pdeElement;
                    System.IntPtr parentPdeContent;
                    if (acquiredParentFormXObjPdeContents.Contains(parentFormXObject))
                    {
                        parentPdeContent = ((AcquiredPdeFormContent) acquiredParentFormXObjPdeContents[parentFormXObject]).formPdeContent;
                    }
                    else
                    {
                        parentPdeContent = Sdk.Functions.PDELayer.PDEFormGetContent(parentPdeElement);
                        // The stored record keeps the form model element, its PDE form and the
                        // obtained content together.
                        acquiredParentFormXObjPdeContents[acrobatParentElement] = new AcquiredPdeFormContent(parentFormXObject, parentPdeElement, parentPdeContent);
                    }
                    pdeElement = Sdk.Functions.PDELayer.PDEContentGetElem(parentPdeContent, info.GetIndexWithinAcrobatParent());
                    // Only the first form met while walking down from the page sets the outermost
                    // form, because deeper levels run after it is already non-null.
                    if (outerMostFormXObj == null)
                        outerMostFormXObj = parentFormXObject;
                    // The nearest form is the element itself when it is a form with content, and
                    // otherwise the parent form. For example, a text run in form B inside form A
                    // on the page ends with outermost A and nearest B.
                    if (modelElement.GetElementType() == ElementType.FormXObject && ((IFormXObject)modelElement).HasContent())
                    {
                        nearestFormXObject = (IFormXObject) modelElement;                    
                    }
                    else
                    {
                        nearestFormXObject = parentFormXObject;
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "GetAcrobatPdeElement", "Finish");

        }

        /// <summary>
        /// Checks that childrenList holds exactly the element's direct children in iteration order,
        /// comparing by reference. The count check comes first, which also keeps childrenList[i++]
        /// in range in the loop. For example, children [a,b] checked against [b,a] fails at index
        /// 0, and checked against [a] fails on the count.
        /// </summary>
        public static bool IsChildrenListEqualDirectChildren(IEnumerableModelElement modelElement, IList childrenList)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "IsChildrenListEqualDirectChildren", "Begin");

            if (childrenList.Count != modelElement.GetChildrenCount())
            {
                ActionLogger.GetInstance.Log("CyviDor", typeof (InternalModelUtil).Name,
                                             "IsChildrenListEqualDirectChildren", "Finish");
                return false;
            }
            int i = 0;
            foreach (IModelElement element in modelElement)
            {
                if (element!=childrenList[i++]) {
                    ActionLogger.GetInstance.Log("CyviDor", typeof (InternalModelUtil).Name,
                                                 "IsChildrenListEqualDirectChildren", "Finish");
                    return false;
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "IsChildrenListEqualDirectChildren", "Finish");

            return true;
        }

        /// <summary>
        /// Maps a tag's ID to its PDS structure element, memoised in tagIDToPdsElement. An already
        /// mapped tag returns at once, and an unmapped Acrobat parent tag is mapped first by
        /// recursion, so each ancestor is resolved only once across calls. A child of the Tags root
        /// is read from the structure tree root by its stored index; any other tag is read as a kid
        /// of its parent's PDS element.
        /// </summary>
        public static void BuildPdsElementAncestryChainMap(ITag tag, Sdk.Structs.OPAQUE_64_BITS pdsStructTreeRoot, IDictionary tagIDToPdsElement)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildPdsElementAncestryChainMap", "Begin");

            if (tagIDToPdsElement.Contains(tag.GetID()))
            {
                ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                    "BuildPdsElementAncestryChainMap", "Finish");
                return;
            }
            // pdsElement starts as a Cos null object so it holds a defined value before the SDK
            // fills it by reference.
            Sdk.Structs.OPAQUE_64_BITS nullCosObj = Sdk.Functions.CosLayer.CosNewNull();
            Sdk.Structs.OPAQUE_64_BITS pdsElement = nullCosObj;

            IInternalModel model = (IInternalModel) tag.GetModel();
            ModelElementInfo info = model.GetModelElementInfo(tag.GetID());
            IModelElement acrobatParentElement = model.GetModelElementById(info.GetAcrobatParentID());

            if (acrobatParentElement.GetElementType()==ElementType.Tags)
            {
                Sdk.Functions.PDSLayer.PDSTreeRootGetKid(pdsStructTreeRoot, info.GetIndexWithinAcrobatParent(), ref pdsElement);
            } else
            {
                // The parent is cast to ITag here, so any Acrobat parent other than the Tags root
                // must be a tag.
                if (!tagIDToPdsElement.Contains(info.GetAcrobatParentID()))
                {
                    BuildPdsElementAncestryChainMap((ITag) acrobatParentElement, pdsStructTreeRoot, tagIDToPdsElement);
                }
                Sdk.Structs.OPAQUE_64_BITS pdsParentElement = (Sdk.Structs.OPAQUE_64_BITS)tagIDToPdsElement[info.GetAcrobatParentID()];
                // The mapped-content and Cos-object arguments start as null values, and their
                // results are not used afterwards.
                Sdk.Structs.OPAQUE_64_BITS nullCosObj2 = nullCosObj;
                System.IntPtr nullStMapped = NULL;
                Sdk.Functions.PDSLayer.PDSElementGetKid(pdsParentElement, info.GetIndexWithinAcrobatParent(), ref pdsElement, ref nullStMapped, ref nullCosObj2);
            }

            // The entry is stored under the info's element ID, which is the key a child looks up
            // through its own Acrobat parent ID.
            tagIDToPdsElement[info.GetElementID()] = pdsElement;
        }

        /// <summary>
        /// Fills two caller-supplied collections from the model's original element infos. One is a
        /// flat list of every non-root bookmark; the other maps each Acrobat parent ID to a list of
        /// its bookmark children. The info table is enumerated in no defined order, so both are
        /// sorted afterwards with a FlatIndexComparer built over the model's collections.
        /// </summary>
        public static void BuildSortedOriginalBookmarksCollections(IBookmarks bookmarks, ArrayList sortedOriginalBookmarksList, IDictionary originalBookmarkIDToOriginalChildren)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedOriginalBookmarksCollections", "Begin");

            IInternalModel model = (IInternalModel)bookmarks.GetModel();
            ModelElementCollections collection = model.GetModelElementCollections();
            FlatIndexComparer comparer = new FlatIndexComparer(collection);

            IDictionaryEnumerator iter = collection.modelElementsInfo.GetEnumerator();
            while(iter.MoveNext()) 
            {
                ModelElementInfo info = (ModelElementInfo)iter.Value;
                if (info.GetElementType() == ElementType.Bookmark)
                {
                    if (info.GetAcrobatParentID() == -1)
                    {
                        // this is the Bookmarks collection root
                        continue;
                    }
                    sortedOriginalBookmarksList.Add(info.modelElement);

                    // Children lists are created on first use for each parent ID, so all bookmarks
                    // that share a parent ID end up in one list.
                    IList bookmarksChildren = (IList) originalBookmarkIDToOriginalChildren[info.GetAcrobatParentID()];
                    if (bookmarksChildren == null)
                    {
                        bookmarksChildren = new ArrayList();
                        originalBookmarkIDToOriginalChildren[info.GetAcrobatParentID()] = bookmarksChildren;
                    }
                    bookmarksChildren.Add(info.modelElement);
                }
            }

            sortedOriginalBookmarksList.Sort(comparer);

            iter = originalBookmarkIDToOriginalChildren.GetEnumerator();
            while (iter.MoveNext())
            {
                // Each value is cast to ArrayList, so any entry already in the dictionary must
                // also be an ArrayList; empty lists are left unsorted.
                ArrayList children = (ArrayList) iter.Value;
                if (children.Count>0)
                    children.Sort(comparer);
            }

            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedOriginalBookmarksCollections", "Finish");

        }

        /// <summary>
        /// Appends the bookmark tree below parentBookmarkCosObj in pre-order: each child is added,
        /// its own children are added by recursion, and then the walk moves to the next sibling.
        /// The parent itself is never added. The loop stops at a child whose Cos type is 0 or for
        /// which PDBookmarkIsValid does not return 1. For example, a root with kids A (holding A1)
        /// and B yields A, A1, B.
        /// </summary>
        public static void BuildSortedOriginalBookmarkCosObjs(Sdk.Structs.OPAQUE_64_BITS parentBookmarkCosObj, IList sortedOriginalBookmarkCosObjList)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedOriginalBookmarkCosObjs", "Begin");

            for (Sdk.Structs.OPAQUE_64_BITS child = Sdk.Functions.PDLayer.PDBookmarkGetFirstChild(parentBookmarkCosObj); 
                                Sdk.Functions.CosLayer.CosObjGetType(child) != 0 && 
                                        Sdk.Functions.PDLayer.PDBookmarkIsValid(child) == 1;
                                                child = Sdk.Functions.PDLayer.PDBookmarkGetNext(child))
            {
                sortedOriginalBookmarkCosObjList.Add(child);
                BuildSortedOriginalBookmarkCosObjs(child, sortedOriginalBookmarkCosObjList);
            }            
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedOriginalBookmarkCosObjs", "Finish");
        }

        /// <summary>
        /// Appends the model's current bookmarks in pre-order, each top-level bookmark followed by
        /// all its descendants; the bookmarks collection itself is not added.
        /// </summary>
        public static void BuildSortedCurrentBookmarksList(IBookmarks bookmarks, IList sortedCurrentBookmarksList)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedCurrentBookmarksList", "Begin");

            foreach (IBookmark bookmark in bookmarks)
            {
                sortedCurrentBookmarksList.Add(bookmark);
                BuildSortedCurrentBookmarkList(bookmark, sortedCurrentBookmarksList);
            }
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedCurrentBookmarksList", "Finish");
        }

        /// <summary>
        /// This recursive step adds each child of bookmark and then that child's descendants, so a
        /// bookmark with no children adds nothing.
        /// </summary>
        public static void BuildSortedCurrentBookmarkList(IBookmark bookmark, IList sortedCurrentBookmarksList)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedCurrentBookmarkList", "Begin");

            foreach (IBookmark child in bookmark)
            {
                sortedCurrentBookmarksList.Add(child);
                BuildSortedCurrentBookmarkList(child, sortedCurrentBookmarksList);
            }
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedCurrentBookmarkList", "Finish");
        }

        /// <summary>
        /// Performs the same pre-order walk over the current tag tree, with each top-level tag
        /// followed by its descendant tags.
        /// </summary>
        public static void BuildSortedCurrentTagsList(ITags tags, IList sortedCurrentTagsList)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedCurrentTagsList", "Begin");

            foreach (ITag tag in tags)
            {
                sortedCurrentTagsList.Add(tag);
                BuildSortedCurrentTagList(tag, sortedCurrentTagsList);
            }
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedCurrentTagsList", "Finish");
        }

        /// <summary>
        /// Only children that are ITag are added and descended into; any other child is skipped
        /// together with everything beneath it.
        /// </summary>
        public static void BuildSortedCurrentTagList(ITag tag, IList sortedCurrentTagsList)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedCurrentTagList", "Begin");

            foreach (IModelElement modelElement in tag)
            {
                ITag childTag = modelElement as ITag;
                if (null != childTag)
                {
                    sortedCurrentTagsList.Add(childTag);
                    BuildSortedCurrentTagList(childTag, sortedCurrentTagsList);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildSortedCurrentTagList", "Finish");

        }

        /// <summary>
        /// Gets the nearest original directly tagged marked container, starting with the element itself and walking up its original parents.
        /// </summary>
        /// <param name="element">The element whose nearest original directly tagged marked container is being searched for.</param>
        /// <returns>The nearest original directly tagged marked container or null if not found.</returns>
        public static IMarkedContainer GetOriginalDirectlyTaggedMarkedContainer(IPageContentElement element)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "GetOriginalDirectlyTaggedMarkedContainer", "Begin");

            IInternalModel model = (IInternalModel)element.GetModel();
            ModelElementInfo info = model.GetModelElementInfo(element.GetID());
            // An element whose Acrobat parent ID is -1 has no original parents, so null is
            // returned without testing the element itself.
            if (info.GetAcrobatParentID() != -1)
            {
                // The element is tested first, then each Acrobat ancestor, and the loop stops once
                // the next info is a Page, so the page is never tested. For example, run →
                // container M (not directly tagged) → container N (directly tagged) → page returns
                // N.
                do
                {
                    if (info.GetElementType() == ElementType.MarkedContainer)
                    {
                        IMarkedContainer markedContainer = (IMarkedContainer)info.modelElement;
                        if (markedContainer.IsDirectlyTagged())
                        {
                            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                                "GetOriginalDirectlyTaggedMarkedContainer", "Finish");
                            return markedContainer;
                        }
                    }
                    info = model.GetModelElementInfo(info.GetAcrobatParentID());
                } while (!(info.GetElementType() == ElementType.Page));
            }

            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "GetOriginalDirectlyTaggedMarkedContainer", "Finish");
            return null;
        }

        /// <summary>
        /// Merges nested splits so that each remaining key maps to one flat list of final parts.
        /// When a part was split again, its own parts are listed under that part's ID. The first
        /// pass swaps such a part in its owner's list for that part's list, the inner keys are then
        /// removed, and each remaining list is flattened. For example, {10:[11,12], 12:[13,14]}
        /// becomes [11,[13,14]], key 12 is dropped, and 10 ends up mapped to [11,13,14].
        /// </summary>
        public static void FlattenSplitPartsLists(IDictionary splitTextRunsIDsToParts)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "FlattenSplitPartsLists", "Begin");

            // Records which keys were nested into another list; Hashtable.Add throws if the same
            // part ID is nested twice.
            IDictionary replaceIDsToParts = new Hashtable();
            IDictionaryEnumerator iter = splitTextRunsIDsToParts.GetEnumerator();
            while (iter.MoveNext())
            {
                IList parts = (IList) iter.Value;
                // Only list items are replaced while the dictionary is enumerated, never keys, so
                // the enumerator stays valid. Chains of any depth resolve because a nested list is
                // the same object that its own entry's pass may in turn modify.
                for (int i = 0, count = parts.Count; i<count; i++)
                {
                    ITextRun part = (ITextRun) parts[i];
                    IList splitParts = (IList) splitTextRunsIDsToParts[part.GetID()];
                    if (splitParts != null)
                    {
                        parts[i] = splitParts;
                        replaceIDsToParts.Add(part.GetID(), splitParts);
                    }
                }
            }
            // With nothing nested, no list holds a sublist, so removal and flattening are skipped.
            if (replaceIDsToParts.Count>0) {
                iter = replaceIDsToParts.GetEnumerator();
                while (iter.MoveNext())
                {
                    // Removal iterates over the separate replaceIDsToParts, because removing from
                    // splitTextRunsIDsToParts during its own enumeration would invalidate that
                    // enumerator.
                    splitTextRunsIDsToParts.Remove(iter.Key);
                }
                iter = splitTextRunsIDsToParts.GetEnumerator();
                while (iter.MoveNext())
                {
                    IList parts = (IList)iter.Value;
                    FlattenSplitPartsList(parts);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "FlattenSplitPartsLists", "Finish");
        }

        /// <summary>
        /// Flattens nested lists in place, recursing first so each sublist is flat before it is
        /// spliced in. Indices run from the end, so inserting after position i never shifts
        /// positions still to visit. A sublist must be non-empty, since its first item replaces the
        /// slot. For example, in [11,[13,14]] at i=1 the slot becomes 13 and 14 is inserted at 2,
        /// giving [11,13,14].
        /// </summary>
        private static void FlattenSplitPartsList(IList splitParts)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "FlattenSplitPartsList", "Begin");

            for (int i = splitParts.Count - 1; i >= 0; i--)
            {
                IList subParts = splitParts[i] as IList;
                if (subParts != null)
                {
                    FlattenSplitPartsList(subParts);
                    splitParts[i] = subParts[0];
                    for (int j = 1; j<subParts.Count; j++)
                    {
                        splitParts.Insert(i+j, subParts[j]);
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "FlattenSplitPartsList", "Finish");
        }

        /// <summary>
        /// Adds each original page element to the collection already present in
        /// pageNumToPageElements for its page number. Pages with no entry are ignored, so the
        /// caller chooses pages by pre-populating the dictionary. Annotations go to annotations and
        /// leaf content goes to leafElements, in the info table's enumeration order.
        /// </summary>
        public static void CollectOriginalPageElements(IInternalModel model, IDictionary pageNumToPageElements)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "CollectOriginalPageElements", "Begin");

            IDictionaryEnumerator iter = model.GetModelElementCollections().modelElementsInfo.GetEnumerator();
            while (iter.MoveNext())
            {
                ModelElementInfo info = (ModelElementInfo)iter.Value;
                if (info.GetAcrobatParentID()!=-1) // not document root
                {
                    IPageElement pageElement = info.modelElement as IPageElement;
                    if (pageElement != null)
                    {
                        int pageNum = pageElement.GetPageNumber();
                        PageElementsCollections pageElements = (PageElementsCollections)pageNumToPageElements[pageNum];
                        if (pageElements!=null)
                        {
                            if (pageElement.GetElementType() == ElementType.Annotation)
                            {
                                pageElements.annotations.Add(pageElement);
                            }else
                            // collect only page content elements which are not Marked Containers
                            if (pageElement.GetElementType() != ElementType.MarkedContainer
                                    && pageElement.GetElementType() != ElementType.Artifact
                                        && pageElement.GetElementType() != ElementType.InternalText
                                            && !(pageElement.GetElementType() == ElementType.FormXObject && ((IFormXObject)pageElement).HasContent()))
                            {
                                // Besides marked containers, the filter also leaves out artifacts
                                // (whether actual or not), internal text and form XObjects with
                                // content; a form XObject without content counts as a leaf.
                                pageElements.leafElements.Add(pageElement);
                            }
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "CollectOriginalPageElements", "Finish");

        }

        /// <summary>
        /// Attaches each changed text run's split parts to its page's collection, skipping runs on
        /// pages absent from the dictionary. Then, per page, it flattens nested splits and maps
        /// every final part ID to its top-level run in partIDsToOriginalSplitTextRun. For example,
        /// with 10 split into [11,12] and 12 into [13,14] on one page, parts 11, 13 and 14 all map
        /// to run 10.
        /// </summary>
        public static void PrepareSplitParts(IInternalModel model, IDictionary pageNumToPageElementsCollections, IDictionary splitTextRunChanges)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "PrepareSplitParts", "Begin");

            if (splitTextRunChanges.Count>0)
            {
                IDictionaryEnumerator iter = splitTextRunChanges.GetEnumerator();
                while (iter.MoveNext())
                {
                    int modelElementID = (int)iter.Key;
                    ModelElementInfo info = model.GetModelElementInfo(modelElementID);
                    ITextRun orgTextRun = (ITextRun)info.modelElement;
                    PageElementsCollections pageElements = (PageElementsCollections)pageNumToPageElementsCollections[orgTextRun.GetPageNumber()];
                    if (pageElements!=null)
                    {
                        ChangeRecord record = (ChangeRecord) iter.Value;
                        pageElements.splitTextRunIDsToParts.Add(modelElementID, record.splitParts);
                    }
                }
                iter = pageNumToPageElementsCollections.GetEnumerator();
                while (iter.MoveNext())
                {
                    PageElementsCollections pageElements = (PageElementsCollections)iter.Value;
                    FlattenSplitPartsLists(pageElements.splitTextRunIDsToParts);

                    // This runs after flattening, so only top-level keys remain and every listed
                    // part is a final part; Add throws if one part ID appears in two lists.
                    IDictionaryEnumerator splitIter = pageElements.splitTextRunIDsToParts.GetEnumerator();
                    while (splitIter.MoveNext())
                    {
                        int modelElementID = (int)splitIter.Key;
                        IList parts = (IList)splitIter.Value;
                        ModelElementInfo info = model.GetModelElementInfo(modelElementID);
                        foreach (ITextRun part in parts)
                        {
                            pageElements.partIDsToOriginalSplitTextRun.Add(part.GetID(), info.modelElement);
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "PrepareSplitParts", "Finish");

        }

        /// <summary>
        /// Calls Release on each acquired form content, passing the same setContent flag. Every
        /// item must be a BaseAcquiredPdeFormContent, or the foreach cast throws.
        /// </summary>
        public static void ReleaseFormXObjPdeContent(ICollection acquiredFormXObjPdeContents, bool setContent)
        {
            foreach (BaseAcquiredPdeFormContent acquiredPdeFormContent in acquiredFormXObjPdeContents)
            {
                acquiredPdeFormContent.Release(setContent);
            }
        }

        /// <summary>
        /// Resolves the PDE ancestry of every leaf on one page through
        /// BuildOriginalPdeElementAncestryChainMap, passing the same two dictionaries each time so
        /// their entries accumulate across leaves.
        /// </summary>
        public static void BuildOriginalPdeElementsAncestryChainMap(System.IntPtr pagePdeContent, IList leafElements, IDictionary elementIDToPdeElement, IDictionary acquiredParentFormXObjPdeContents)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildOriginalPdeElementsAncestryChainMap", "Begin");

            foreach (IPageContentElement modelElement in leafElements)
            {
                BuildOriginalPdeElementAncestryChainMap(pagePdeContent, modelElement, elementIDToPdeElement, acquiredParentFormXObjPdeContents);
            }

            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildOriginalPdeElementsAncestryChainMap", "Finish");
        }

        /// <summary>
        /// Fills each page's elementIDToASFixedRectBBox from model bounding boxes: first
        /// annotations, then each final split part, then leaf elements. A leaf text run that has
        /// split parts is left out because its parts stand for it. Indexer assignment overwrites,
        /// so an ID met twice keeps its last box.
        /// </summary>
        public static void BuildElementIDToASFixedRectBBox(IDictionary pageNumToPageElementsCollections)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof (InternalModelUtil).Name,
                                         "BuildElementIDToASFixedRectBBox", "Begin");
            IDictionaryEnumerator iter = pageNumToPageElementsCollections.GetEnumerator();

            while (iter.MoveNext())
            {
                PageElementsCollections pageElements = (PageElementsCollections) iter.Value;

                foreach (IAnnotation annotation in pageElements.annotations)
                {
                    pageElements.elementIDToASFixedRectBBox[annotation.GetID()] = annotation.GetBBox();
                }

                IDictionaryEnumerator split = pageElements.splitTextRunIDsToParts.GetEnumerator();
                while (split.MoveNext())
                {
                    IList parts = (IList) split.Value;
                    foreach (ITextRun part in parts)
                    {
                        pageElements.elementIDToASFixedRectBBox[part.GetID()] = part.GetBBox();
                    }
                }

                foreach (IPageContentElement pageContentElement in pageElements.leafElements)
                {
                    if (pageContentElement.GetElementType() == ElementType.TextRun &&
                            pageElements.splitTextRunIDsToParts.Contains(pageContentElement.GetID()))
                    {
                        // this is a split text run container element, so ignore it. it has been handled above
                    }
                    else
                        pageElements.elementIDToASFixedRectBBox[pageContentElement.GetID()] =
                            pageContentElement.GetBBox();
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", typeof (InternalModelUtil).Name,
                                         "BuildElementIDToASFixedRectBBox", "Finish");
        }

        /// <summary>
        /// Intersects bbox with the clip's box from GetBBoxForClip when pdeClip is not NULL; with
        /// NULL the box comes back unchanged. For example, bbox (left 10, bottom 50, right 100, top
        /// 200) clipped by (0, 60, 80, 150) gives (10, 60, 80, 150).
        /// </summary>
        public static Acrobat.Sdk.Structs.ASFixedRect GetPdeElementClippedBBox(
            IntPtr pdeClip, Sdk.Structs.ASFixedRect bbox)
        {
            if (pdeClip != NULL)
            {
                Sdk.Structs.ASFixedRect clipBBox = GetBBoxForClip(pdeClip);
                bbox.left = Math.Max(bbox.left, clipBBox.left);
                bbox.right = Math.Min(bbox.right, clipBBox.right);
                bbox.top = Math.Min(bbox.top, clipBBox.top); // because PDF coords origin is lower left
                bbox.bottom = Math.Max(bbox.bottom, clipBBox.bottom);
            }
            return bbox;
        }

        /// <summary>
        /// Lists the form XObjects that enclose element, following Acrobat parent IDs up from its
        /// parent until a Page is reached, from the nearest form to the outermost. The element
        /// itself is never included, an element directly on the page gives an empty list, and every
        /// chain must end at a Page.
        /// </summary>
        public static IList BuildFormXObjectChain(IPageContentElement element)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildFormXObjectChain", "Begin");

            IList formXObjectChain = new ArrayList();
            ModelElementCollections modelElementCollections = ((IInternalModel) element.GetModel()).GetModelElementCollections();
            ModelElementInfo info = (ModelElementInfo) modelElementCollections.modelElementsInfo[element.GetID()];
            info = (ModelElementInfo) modelElementCollections.modelElementsInfo[info.GetAcrobatParentID()];
            while (info.GetElementType() != ElementType.Page)
            {
                if (info.GetElementType() == ElementType.FormXObject)
                {
                    formXObjectChain.Add(info.modelElement);
                }
                info = (ModelElementInfo)modelElementCollections.modelElementsInfo[info.GetAcrobatParentID()];
            }

            ActionLogger.GetInstance.Log("CyviDor", typeof(InternalModelUtil).Name,
                "BuildFormXObjectChain", "Finish");
            return formXObjectChain;
        }

        /// <summary>
        /// Composes the matrices of all enclosing form XObjects into one ASFixedMatrix, starting
        /// from identity. If no form contents were obtained at all, or the element has no enclosing
        /// forms, identity is returned without walking the chain.
        /// </summary>
        public static Sdk.Structs.ASFixedMatrix GetPdeElementTransformationMatrix(IPageContentElement leafElement, IDictionary elementIDToPdeElement,
                                                                                       IDictionary acquiredParentFormXObjPdeContents)
        {
            // All fields start at zero, so setting a and d below yields the identity matrix with
            // no translation.
            Sdk.Structs.ASFixedMatrix concatMatrix = new Sdk.Structs.ASFixedMatrix();
            concatMatrix.a = concatMatrix.d = 65536; // 1 in fixed format
            IList parentFormXObjectsChain = null;
            if (acquiredParentFormXObjPdeContents.Count > 0)
            {
                parentFormXObjectsChain = BuildFormXObjectChain(leafElement);
            }
            if (parentFormXObjectsChain == null || parentFormXObjectsChain.Count==0)
            {
                return concatMatrix;
            }

            // Walks from the chain's last entry, the outermost form, to the nearest one, passing
            // the running result as both output and first operand and the form's matrix as second.
            // Each form's PDE element must already be in elementIDToPdeElement, since unboxing a
            // missing entry throws.
            for (int i = parentFormXObjectsChain.Count-1; i >= 0; i--)
            {
                Sdk.Structs.ASFixedMatrix matrix = new Sdk.Structs.ASFixedMatrix();
                IFormXObject parentFormXObject = (IFormXObject) parentFormXObjectsChain[i];
                System.IntPtr parentPdeElement = (System.IntPtr) elementIDToPdeElement[parentFormXObject.GetID()];
                Sdk.Functions.PDELayer.PDEFormGetMatrix(parentPdeElement, ref matrix);
                Sdk.Functions.ASLayer.ASFixedMatrixConcat(ref concatMatrix, ref concatMatrix, ref matrix);
            }

            return concatMatrix;
        }

        /// <summary>
        /// Recomputes the bounding boxes of split text run parts and stores them on the parts. Page
        /// collections are built here only for pages holding a changed run, split parts are
        /// prepared and flattened, and the remaining top-level split runs become each page's leaf
        /// elements. Each page's content is then locked, PDE elements are resolved, and part boxes
        /// are computed and applied before that page is released.
        /// </summary>
        public static void UpdateSplitTextRunPartsBBoxes(IInternalModel model, IDictionary splitTextRunChanges)
        {
            ActionLogger.GetInstance.Log("CyviDor", typeof (InternalModelUtil).Name,
                                         "UpdateSplitTextRunPartsBBoxes", "Begin");

            IDictionary pageNumToPageElementsCollections = new Hashtable();
            IDictionaryEnumerator iter = splitTextRunChanges.GetEnumerator();
            while (iter.MoveNext())
            {
                int modelElementID = (int) iter.Key;
                ModelElementInfo info = model.GetModelElementInfo(modelElementID);
                ITextRun orgTextRun = (ITextRun) info.modelElement;
                int pageNumber = orgTextRun.GetPageNumber();
                PageElementsCollections pageElementsCollections = (PageElementsCollections) pageNumToPageElementsCollections[pageNumber];
                // One fresh collection is created per page, so PrepareSplitParts finds a
                // collection for every change.
                if (pageElementsCollections==null)
                {
                    pageElementsCollections = new PageElementsCollections(pageNumber);
                    pageNumToPageElementsCollections[pageNumber] = pageElementsCollections;
                }
            }

            PrepareSplitParts(model, pageNumToPageElementsCollections, splitTextRunChanges);

            IDictionaryEnumerator pages = pageNumToPageElementsCollections.GetEnumerator();
            while (pages.MoveNext())
            {
                PageElementsCollections pageElementsCollections = (PageElementsCollections)pages.Value;
                iter = pageElementsCollections.splitTextRunIDsToParts.GetEnumerator();
                while (iter.MoveNext())
                {
                    int modelElementID = (int)iter.Key;
                    ModelElementInfo info = model.GetModelElementInfo(modelElementID);
                    // Only top-level split runs become leaves here; keys removed by flattening do
                    // not, since their parts now sit in the top-level lists.
                    pageElementsCollections.leafElements.Add(info.modelElement);
                }
            }

            PDPageContentLocker locker = new PDPageContentLocker(model);
            iter = pageNumToPageElementsCollections.GetEnumerator();
            while (iter.MoveNext())
            {
                int pageNumber = (int) iter.Key;
                // Acquire provides PagePdeContent and AcquiredParentFormXObjPdeContents, which
                // both builder calls below use, so those calls must run before Release.
                locker.Acquire(pageNumber, false);

                PageElementsCollections pageElementsCollections = (PageElementsCollections)iter.Value;
                BuildOriginalPdeElementsAncestryChainMap(locker.PagePdeContent, pageElementsCollections.leafElements,
                                                         pageElementsCollections.elementIDToPdeElement,
                                                         locker.AcquiredParentFormXObjPdeContents);
                BuildSplitTextRunPartsIDToASFixedRectBBox(model, pageElementsCollections,
                                                          locker.AcquiredParentFormXObjPdeContents);

                foreach (IPageContentElement element in pageElementsCollections.leafElements)
                {
                    // Every leaf here is a key of splitTextRunIDsToParts, so parts is never null.
                    // Each part needs an entry in elementIDToASFixedRectBBox, since unboxing a
                    // missing one throws.
                    IList parts = (IList)pageElementsCollections.splitTextRunIDsToParts[element.GetID()];
                    foreach (ITextRun part in parts)
                    {
                        Sdk.Structs.ASFixedRect fxdBBox = (Sdk.Structs.ASFixedRect)pageElementsCollections.elementIDToASFixedRectBBox[part.GetID()];
                        part.SetBBox(fxdBBox);
                    }
                }

                // Each Acquire is paired with a Release in the same iteration, before the next
                // page is acquired.
                locker.Release(false);
            }

            ActionLogger.GetInstance.Log("CyviDor", typeof (InternalModelUtil).Name,
                                         "UpdateSplitTextRunPartsBBoxes", "Finish");
        }
    }
}
