/*
 * Recomputes the bookkeeping in elementCollections.modelElementsInfo after virtual edits to
 * bookmarks, tags and page content, and builds the sorted bookmark lists those edits are applied
 * from. Each element's info entry holds a flat index, an AcrobatParentID with an
 * IndexWithinAcrobatParent, and a model parent ID. Tree passes renumber elements depth-first from
 * running counters (updatedBookmarksFlatIndex, updatedTagsFlatIndex and each page's
 * updatedFlatIndex), and none of the passes shown resets its counter. Page passes move content
 * into newly created marked containers or artifacts and record each touched container in
 * structurallyChangedElements. RemoveDeletedElements then drops the info entries of elements that
 * left the model, and ApplyVirtualTagsChanges applies tag edits while page content is locked.
 */
using LoggerLibrary;
using System;
using System.Collections;

namespace CyviDor.Model.Impl.Common.Modifier
{
    public sealed partial class ModelModifier
    {
        /// <summary>
        /// Builds the sorted bookmark collections only when some bookmark has a virtual change. The
        /// two InternalModelUtil calls fill the original and current lists from the document's
        /// bookmark root. The virtual changes are then split into two lists: the non-added ones,
        /// sorted by flat index, and the added ones, kept in current document order.
        /// </summary>
        private void BuildBookmarksCollections()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildBookmarksCollections", "Begin");
            // With no virtual bookmarks, none of the four collections is built or touched, and
            // they keep whatever contents they already had.
            if (virtualBookmarks.Count == 0)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildBookmarksCollections", "Finish");
                return;
            }
            // The cast requires the field to hold an ArrayList at run time; any other IList
            // implementation throws InvalidCastException here.
            InternalModelUtil.BuildSortedOriginalBookmarksCollections(model.GetDoc().GetBookmarks(),
                (ArrayList)sortedOriginalBookmarksList, originalBookmarkIDToOriginalChildren);
            InternalModelUtil.BuildSortedCurrentBookmarksList(model.GetDoc().GetBookmarks(),
                sortedCurrentBookmarksList);
            BuildSortedOriginalVirtualBookmarksList();
            // This must follow BuildSortedCurrentBookmarksList, because it walks
            // sortedCurrentBookmarksList to find the added bookmarks.
            BuildSortedAddedVirtualBookmarksList();
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildBookmarksCollections", "Finish");
        }

        /// <summary>
        /// Collects every virtual bookmark whose change is anything other than Add and orders them
        /// with virtualBookmarkFlatIndexComparer. The enumeration order of the dictionary gives no
        /// ordering, so the final sort is what makes the list follow flat index. Entries are
        /// appended and the list is not cleared here.
        /// </summary>
        private void BuildSortedOriginalVirtualBookmarksList()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildSortedOriginalVirtualBookmarksList", "Begin");
            IDictionaryEnumerator virtualBookmarksEnum = virtualBookmarks.GetEnumerator();
            while (virtualBookmarksEnum.MoveNext())
            {
                VirtualBookmark virtualBookmark = (VirtualBookmark)virtualBookmarksEnum.Value;
                if (virtualBookmark.changeType != ChangeType.Add)
                {
                    sortedOriginalVirtualBookmarksList.Add(virtualBookmark);
                }
            }
            // Sorting is skipped for zero or one entry, since such a list is already in order.
            if (sortedOriginalVirtualBookmarksList.Count > 1)
            {
                ((ArrayList)sortedOriginalVirtualBookmarksList).Sort(virtualBookmarkFlatIndexComparer);
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildSortedOriginalVirtualBookmarksList", "Finish");
        }

        /// <summary>
        /// Takes its order from sortedCurrentBookmarksList, which is already in current document
        /// order, so the added list needs no sort of its own. Only bookmarks that have a virtual
        /// entry marked Add are appended.
        /// </summary>
        private void BuildSortedAddedVirtualBookmarksList()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildSortedAddedVirtualBookmarksList", "Begin");
            foreach (IBookmark bookmark in sortedCurrentBookmarksList)
            {
                // Current bookmarks without a virtual entry come back as null and are skipped by
                // the check below.
                VirtualBookmark virtualBookmark = (VirtualBookmark)virtualBookmarks[bookmark.GetID()];
                if (virtualBookmark != null)
                {
                    if (virtualBookmark.changeType == ChangeType.Add)
                    {
                        sortedAddedVirtualBookmarksList.Add(virtualBookmark);
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildSortedAddedVirtualBookmarksList", "Finish");
        }

        /// <summary>
        /// Runs the tag pass, then the bookmark pass, then drops the info entries of elements no
        /// longer in the model. The tag pass replaces VirtualContainer placeholders using
        /// newMarkedContainerOrArtifact, which only the page-container updaters in this file
        /// assign, so UpdateVirtualPages has to have run first for those placeholders to resolve.
        /// </summary>
        private void UpdateModel()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateModel", "Begin");
            UpdateVirtualTags();
            UpdateVirtualBookmarks();
            RemoveDeletedElements();
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateModel", "Finish");
        }

        /// <summary>
        /// Renumbers the whole live bookmark tree in pre-order, continuing from the current value
        /// of updatedBookmarksFlatIndex. For a bookmark the Acrobat parent and the model parent are
        /// the same ID. Example starting at n: a root with A (children A1, A2) and B gives A=n,
        /// A1=n+1, A2=n+2, B=n+3. Child indexes come out as A=0, B=1 and A1=0, A2=1.
        /// </summary>
        private void UpdateVirtualBookmarks()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateVirtualBookmarks", "Begin");
            // If no bookmark changed, the existing numbering and rootBookmarkDirectChildren are
            // left as they are.
            if (virtualBookmarks.Count == 0)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateVirtualBookmarks", "Finish");
                return;
            }
            // Rebuilt from the live root so the list reflects bookmarks that were added, deleted
            // or reordered.
            elementCollections.rootBookmarkDirectChildren.Clear();
            int rootBookmarkID = model.GetDoc().GetBookmarks().GetID();
            int childIndex = 0;
            foreach (IBookmark bookmark in model.GetDoc().GetBookmarks())
            {
                elementCollections.rootBookmarkDirectChildren.Add(bookmark);
                // Every live bookmark must already have an info entry. A missing one casts to null
                // and fails on the next line.
                ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[bookmark.GetID()];
                modelElementInfo.SetAcrobatParentID(rootBookmarkID);
                modelElementInfo.SetIndexWithinAcrobatParent(childIndex++);
                modelElementInfo.SetModelParentID(rootBookmarkID);
                modelElementInfo.flatIndex = updatedBookmarksFlatIndex++;
                // The recursive call comes right after the parent is numbered, which is what makes
                // the numbering pre-order.
                UpdateVirtualBookmark(bookmark);
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateVirtualBookmarks", "Finish");
        }

        /// <summary>
        /// Applies the same numbering as UpdateVirtualBookmarks to the children of one bookmark,
        /// recursing depth-first. Each child gets this bookmark's ID as both parents and a 0-based
        /// position among its siblings.
        /// </summary>
        private void UpdateVirtualBookmark(IBookmark bookmark)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateVirtualBookmark", "Begin");
            int modelParentID = bookmark.GetID();
            int childIndex = 0;
            foreach (IBookmark child in bookmark)
            {
                ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[child.GetID()];
                modelElementInfo.SetAcrobatParentID(modelParentID);
                modelElementInfo.SetIndexWithinAcrobatParent(childIndex++);
                modelElementInfo.SetModelParentID(modelParentID);
                modelElementInfo.flatIndex = updatedBookmarksFlatIndex++;
                UpdateVirtualBookmark(child);
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateVirtualBookmark", "Finish");
        }

        /// <summary>
        /// Runs in two phases. First, for each tag that was not deleted, it points its live
        /// children's model parent at the tag and rebuilds the tag's entry in
        /// tagIDsToDirectChildren. Then it renumbers the tag tree from the root in pre-order,
        /// continuing from updatedTagsFlatIndex.
        /// </summary>
        private void UpdateVirtualTags()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateVirtualTags", "Begin");
            if (virtualTags.Count == 0)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateVirtualTags", "Finish");
                return;
            }
            IDictionaryEnumerator virtualTagsEnum = virtualTags.GetEnumerator();
            while (virtualTagsEnum.MoveNext())
            {
                VirtualTag virtualTag = (VirtualTag)virtualTagsEnum.Value;
                int currentTagID = virtualTag.tag.GetID();
                // Deleted tags are skipped here. Their info and children entries are removed later
                // in RemoveDeletedElements.
                if (virtualTag.changeType != ChangeType.Delete)
                {
                    foreach (IModelElement child in virtualTag.tag)
                    {
                        ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[child.GetID()];
                        modelElementInfo.SetModelParentID(currentTagID);
                    }
                    // Replace newly created VirtualContainer with newMarkedContainerOrArtifact as part of the current tag's collection of children
                    IList virtualTagCurrentChildrenCollection = new ArrayList();
                    // newMarkedContainerOrArtifact is assigned by UpdateTaggedVirtualContainer or
                    // UpdateArtifactedVirtualContainer. If neither ran for a container, this adds
                    // whatever value that field holds.
                    foreach (object childElement in virtualTag.tagModifiedCurrentDirectChildren)
                    {
                        VirtualContainer virtualContainer = childElement as VirtualContainer;
                        if (virtualContainer != null)
                        {
                            virtualTagCurrentChildrenCollection.Add(virtualContainer.newMarkedContainerOrArtifact);
                        }
                        else
                        {
                            virtualTagCurrentChildrenCollection.Add(childElement);
                        }
                    }
                    // Overwrites any previous children list for this tag ID with the
                    // placeholder-free list.
                    elementCollections.tagIDsToDirectChildren[virtualTag.tag.GetID()] = virtualTagCurrentChildrenCollection;
                }
            }
            // Only top-level tags get their AcrobatParentID, index and model parent reset here.
            // Nested tags receive only a new flat index, from UpdateTagsFlatIndex.
            elementCollections.rootTagDirectChildren.Clear();
            int rootTagID = model.GetDoc().GetTags().GetID();
            int childIndex = 0;
            foreach (ITag tag in model.GetDoc().GetTags())
            {
                elementCollections.rootTagDirectChildren.Add(tag);
                ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[tag.GetID()];
                modelElementInfo.SetAcrobatParentID(rootTagID);
                modelElementInfo.SetIndexWithinAcrobatParent(childIndex++);
                modelElementInfo.SetModelParentID(rootTagID);
                modelElementInfo.flatIndex = updatedTagsFlatIndex++;
                UpdateTagsFlatIndex(tag);
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateVirtualTags", "Finish");
        }

        /// <summary>
        /// Gives new flat indexes, in pre-order, only to the tag descendants of a tag. Non-tag
        /// children are passed over and their subtrees are not entered. Example: tag T with
        /// children [content X, tag U (child tag V)] numbers U, then V, and X gets nothing.
        /// </summary>
        private void UpdateTagsFlatIndex(ITag tag)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateTagsFlatIndex", "Begin");
            foreach (IModelElement child in tag)
            {
                ITag childTag = child as ITag;
                if (childTag != null)
                {
                    ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[childTag.GetID()];
                    modelElementInfo.flatIndex = updatedTagsFlatIndex++;
                    UpdateTagsFlatIndex(childTag);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateTagsFlatIndex", "Finish");
        }

        /// <summary>
        /// For each changed page, it first gathers the elements retained inside form XObjects, then
        /// updates every sorted virtual container according to its kind. It then removes artifacts
        /// left empty and re-points the model parent of the remaining artifacts and of every
        /// annotation to the page's artifacts and annotations containers.
        /// </summary>
        private void UpdateVirtualPages()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateVirtualPages", "Begin");
            if (virtualPages.Count == 0)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateVirtualPages", "Finish");
                return;
            }
            IDictionaryEnumerator virtualPagesEnum = virtualPages.GetEnumerator();
            while (virtualPagesEnum.MoveNext())
            {
                VirtualPage virtualPage = (VirtualPage)virtualPagesEnum.Value;
                // This must precede the container loop, because
                // UpdateFormXObjectHeadVirtualContainer iterates
                // formXObjHeadSortedRetainedElements, which is filled here. It also compares flat
                // indexes that the loop below is about to overwrite.
                CollectFormXObjRetainedElements(virtualPage);
                int childrenCount = virtualPage.currentSortedVirtualContainers.Count;
                for (int i = 0; i < childrenCount; i++)
                {
                    VirtualContainer vc = (VirtualContainer)virtualPage.currentSortedVirtualContainers[i];
                    // Null slots in currentSortedVirtualContainers are allowed and are skipped.
                    if (vc != null)
                    {
                        // The head test comes first, so a form XObject head goes to its own
                        // handler even when it also has a currentTag.
                        if (vc.formXObjHead)
                        {
                            UpdateFormXObjectHeadVirtualContainer(vc, virtualPage);
                        }
                        else if (vc.currentTag != null)
                        {
                            UpdateTaggedVirtualContainer(vc, virtualPage);
                        }
                        else
                        {
                            UpdateArtifactedVirtualContainer(vc, virtualPage);
                        }
                    }
                }
                // Artifacts emptied by moving their content into new artifacts are detached from
                // the page here.
                if (virtualPage.page.GetArtifacts().HasChildren())
                {
                    int pageArtifactID = virtualPage.page.GetArtifacts().GetID();

                    // Removal is deferred to a second loop so the artifacts container is not
                    // changed while it is being enumerated.
                    IList artifactsToRemove = new ArrayList();
                    foreach (IArtifact artifact in virtualPage.page.GetArtifacts())
                    {
                        if (!artifact.HasChildren())
                        {
                            artifactsToRemove.Add(artifact);
                        }
                        else
                        {
                            ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[artifact.GetID()];
                            modelElementInfo.SetModelParentID(pageArtifactID);
                        }
                    }
                    foreach (IArtifact artifactToRemove in artifactsToRemove)
                    {
                        virtualPage.page.GetArtifacts().RemoveChildElement(artifactToRemove);
                        elementCollections.modelElementsInfo.Remove(artifactToRemove.GetID());
                        // Unlike other moves, this records the removed artifact under its own ID
                        // rather than its parent's.
                        structurallyChangedElements[artifactToRemove.GetID()] = artifactToRemove;
                    }
                }
                int pageAnnotationID = virtualPage.page.GetAnnotations().GetID();
                if (virtualPage.page.GetAnnotations().HasChildren())
                {
                    foreach (IAnnotation annotation in virtualPage.page.GetAnnotations())
                    {
                        ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[annotation.GetID()];
                        modelElementInfo.SetModelParentID(pageAnnotationID);
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateVirtualPages", "Finish");
        }

        /// <summary>
        /// For each head container that uses usePdeForm, this selects the original page elements
        /// whose flat index lies strictly after the form XObject's and up to and including the last
        /// element of the last combined container. It stores them on the container sorted by flat
        /// index. Marked containers and internal text among them are also mapped to the form
        /// XObject in formXObjRetainedElements. Example: form XObject at 10 and last element at 14
        /// retains the elements at 11 through 14, but not those at 10 or 15.
        /// </summary>
        private void CollectFormXObjRetainedElements(VirtualPage vp)
        {
            // Pages without content form XObjects get no retained elements, and their heads'
            // formXObjHeadSortedRetainedElements is not set here.
            if (!vp.hasContentFormXObjs)
            {
                return;
            }
            int childrenCount = vp.currentSortedVirtualContainers.Count;
            for (int i = 0; i < childrenCount; i++)
            {
                VirtualContainer vc = (VirtualContainer)vp.currentSortedVirtualContainers[i];
                if (vc != null)
                {
                    if (vc.formXObjHead && vc.usePdeForm)
                    {
                        // The first element of a head container must be an IFormXObject, or the
                        // cast throws.
                        IFormXObject vcFormXObject = (IFormXObject)vc.GetFirstElement();
                        ModelElementInfo formXObjectModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[vcFormXObject.GetID()];
                        // combinedVCList must be non-empty; an empty list would make the index -1
                        // and fail.
                        VirtualContainer lastLeafVC = (VirtualContainer)vc.combinedVCList[vc.combinedVCList.Count - 1];
                        IPageContentElement lastLeafVCLastElement = lastLeafVC.GetLastElement();
                        ModelElementInfo lastLeafVCLastElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[lastLeafVCLastElement.GetID()];
                        // A fresh list replaces any earlier one, so running this twice does not
                        // accumulate elements.
                        vc.formXObjHeadSortedRetainedElements = new ArrayList();
                        foreach (IPageContentElement originalElement in vp.allOriginalElements)
                        {
                            ModelElementInfo originalElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[originalElement.GetID()];
                            if (formXObjectModelInfo.flatIndex < originalElementModelInfo.flatIndex &&
                                originalElementModelInfo.flatIndex <= lastLeafVCLastElementModelInfo.flatIndex)
                            {
                                vc.formXObjHeadSortedRetainedElements.Add(originalElement);
                                ElementType originalElementType = originalElement.GetElementType();
                                if (originalElementType == ElementType.MarkedContainer ||
                                    originalElementType == ElementType.InternalText)
                                {
                                    // Only these two element types are mapped.
                                    // RemoveDeletedElements keeps the info entries of mapped
                                    // elements even after they lose their parent.
                                    vp.formXObjRetainedElements[originalElement] = vcFormXObject;
                                }
                            }
                        }
                        // The sort makes the list follow flat index whatever order
                        // allOriginalElements has.
                        if (vc.formXObjHeadSortedRetainedElements.Count > 1)
                        {
                            ((ArrayList)vc.formXObjHeadSortedRetainedElements).Sort(pageContentFlatIndexComparer);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When usePdeForm is set and the head has content, this builds the tagged or artifact
        /// wrapper through the matching updater and then re-parents or moves the remaining leaf
        /// elements. A head without content only gets its wrapping containers. Either way, the
        /// retained elements are then renumbered after the head. Without usePdeForm, each combined
        /// container is handled on its own.
        /// </summary>
        private void UpdateFormXObjectHeadVirtualContainer(VirtualContainer headVC,
            VirtualPage vp)
        {
            if (headVC.usePdeForm)
            {
                int childrenCount = headVC.containerSortedLeafElements.Count;
                // The firstLeafVC is null only if the virtual container contains no content, and therefore
                // there is nothing to update.  Nontheless, we still need to create the containing OCs below.
                if (headVC.firstLeafVC != null)
                {
                    // Whether the head is tagged or artifacted is decided by its first leaf
                    // container, not by headVC.currentTag.
                    if (headVC.firstLeafVC.currentTag != null)
                    {
                        // Because headVC is a head, that method takes its tag from firstLeafVC and
                        // numbers only the form XObject, not the leaf elements.
                        UpdateTaggedVirtualContainer(headVC, vp);
                        IText prevTextOwner = null;
                        // The loop starts at 1, so the first sorted leaf element is not
                        // re-parented by this loop.
                        for (int i = 1; i < childrenCount; i++)
                        {
                            IPageContentElement pageContentElement = (IPageContentElement)headVC.containerSortedLeafElements[i];
                            ElementType elementType = pageContentElement.GetElementType();
                            // A non-text element takes the tag as its model parent directly.
                            // Resetting prevTextOwner means a later run of the same text after
                            // this element re-parents that text again.
                            if (elementType != ElementType.TextRun)
                            {
                                ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[pageContentElement.GetID()];
                                modelElementInfo.SetModelParentID(headVC.firstLeafVC.currentTag.GetID());
                                prevTextOwner = null;
                            }
                            else
                            {
                                // Each text object is re-parented to the tag once per consecutive
                                // group of its runs. For runs r1 and r2 of T, then an image, then
                                // r3 of T, T is handled at r1 and again at r3.
                                IText text = (IText)pageContentElement.GetParent();
                                if (text != prevTextOwner)
                                {
                                    prevTextOwner = text;
                                    ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[text.GetID()];
                                    modelElementInfo.SetModelParentID(headVC.firstLeafVC.currentTag.GetID());
                                }
                                ModelElementInfo pageContentElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[pageContentElement.GetID()];
                                // A mismatch means the run now sits under a different text than
                                // its info entry records. If the recorded former text is now
                                // empty, it is detached from its parent, its parent is recorded as
                                // changed, and its info entry is dropped.
                                if (pageContentElementModelInfo.GetModelParentID() != text.GetID())
                                {
                                    ModelElementInfo formerTextInfo = (ModelElementInfo)elementCollections.modelElementsInfo[pageContentElementModelInfo.GetModelParentID()];
                                    // The former text's entry may already be gone, for example
                                    // when an earlier run from the same emptied text removed it,
                                    // so the lookup can be null.
                                    if (formerTextInfo != null)
                                    {
                                        IText formerText = (IText)formerTextInfo.modelElement;
                                        if (!formerText.HasChildren())
                                        {
                                            IModelElementContainer presentFormerTextParent = (IModelElementContainer)formerText.GetParent();
                                            if (presentFormerTextParent != null)
                                            {
                                                structurallyChangedElements[presentFormerTextParent.GetID()] = presentFormerTextParent;
                                                presentFormerTextParent.RemoveChildElement(formerText);
                                            }
                                            elementCollections.modelElementsInfo.Remove(formerText.GetID());
                                        }
                                    }
                                    pageContentElementModelInfo.SetModelParentID(text.GetID());
                                }
                            }
                        }
                    }
                    else
                    {
                        UpdateArtifactedVirtualContainer(headVC, vp);
                        // UpdateArtifactedVirtualContainer has just assigned the new artifact, and
                        // the remaining leaf elements are moved into it below.
                        IArtifact newArtifact = (IArtifact)headVC.newMarkedContainerOrArtifact;
                        IText prevTextOwner = null;
                        for (int i = 1; i < childrenCount; i++)
                        {
                            IPageContentElement pageContentElement = (IPageContentElement)headVC.containerSortedLeafElements[i];
                            ElementType elementType = pageContentElement.GetElementType();
                            if (elementType != ElementType.TextRun)
                            {
                                // The old parent is recorded as changed before the element is
                                // detached and appended to the new artifact.
                                structurallyChangedElements[pageContentElement.GetParent().GetID()] = pageContentElement.GetParent();
                                ((IModelElementContainer)pageContentElement.GetParent()).RemoveChildElement(pageContentElement);
                                newArtifact.InternalAppendChildElement(pageContentElement);
                                ModelElementInfo pageContentElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[pageContentElement.GetID()];
                                pageContentElementModelInfo.SetModelParentID(newArtifact.GetID());
                                prevTextOwner = null;
                            }
                            else
                            {
                                // For text runs, the whole owning text object is moved into the
                                // new artifact once per consecutive group, carrying its runs with
                                // it.
                                IText text = (IText)pageContentElement.GetParent();
                                if (text != prevTextOwner)
                                {
                                    prevTextOwner = text;
                                    ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[text.GetID()];
                                    // The text's current parent is recorded as changed before the
                                    // text is detached from it.
                                    structurallyChangedElements[text.GetParent().GetID()] = text.GetParent();
                                    ((IModelElementContainer)text.GetParent()).RemoveChildElement(text);
                                    newArtifact.InternalAppendChildElement(text);
                                    modelElementInfo.SetModelParentID(newArtifact.GetID());
                                }
                                ModelElementInfo pageContentElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[pageContentElement.GetID()];
                                if (pageContentElementModelInfo.GetModelParentID() != text.GetID())
                                {
                                    ModelElementInfo formerTextInfo = (ModelElementInfo)elementCollections.modelElementsInfo[pageContentElementModelInfo.GetModelParentID()];
                                    if (formerTextInfo != null)
                                    {
                                        IText formerText = (IText)formerTextInfo.modelElement;
                                        if (!formerText.HasChildren())
                                        {
                                            IModelElementContainer presentFormerTextParent = (IModelElementContainer)formerText.GetParent();
                                            if (presentFormerTextParent != null)
                                            {
                                                structurallyChangedElements[presentFormerTextParent.GetID()] = presentFormerTextParent;
                                                presentFormerTextParent.RemoveChildElement(formerText);
                                            }
                                            elementCollections.modelElementsInfo.Remove(formerText.GetID());
                                        }
                                    }
                                    pageContentElementModelInfo.SetModelParentID(text.GetID());
                                }
                            }
                        }
                    }
                }
                else
                {
                    // With no content to update, this only creates the wrapping marked containers
                    // and places the form XObject.
                    UpdateFormXObjectHolderMarkedContainer(headVC, vp);
                }
                // Retained elements are renumbered after the head's own numbers, in flat-index
                // order, continuing the page's counter.
                foreach (IPageContentElement pageContentElement in headVC.formXObjHeadSortedRetainedElements)
                {
                    if (pageContentElement.GetElementType() == ElementType.Artifact)
                    {
                        if (!((IArtifact)pageContentElement).HasChildren())
                        {
                            // Empty artifacts get no flat index, because UpdateVirtualPages
                            // removes them after the container loop.
                            continue; // Skip artifacts that became empty after moving non-graphics content elements out
                        }
                    }
                    ModelElementInfo modelElementInfo =
                        (ModelElementInfo)elementCollections.modelElementsInfo[
                            pageContentElement.GetID()];
                    modelElementInfo.flatIndex = vp.updatedFlatIndex++;
                }
            }
            else
            {
                // Without usePdeForm, nested form XObject holders and heads only get their
                // wrapping containers, while the other combined containers are rebuilt as tagged
                // or artifacted in list order.
                foreach (VirtualContainer container in headVC.combinedVCList)
                {
                    if (container.formXObjHead || container.nestedFormXObj)
                    {
                        UpdateFormXObjectHolderMarkedContainer(container, vp);
                    }
                    else
                    {
                        if (container.currentTag != null)
                        {
                            UpdateTaggedVirtualContainer(container, vp);
                        }
                        else
                        {
                            UpdateArtifactedVirtualContainer(container, vp);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Creates vc.createdOCs marked containers flagged as optional-content group members and
        /// nests them as a chain. The first one takes the container's own AcrobatParentID and
        /// index, and each later one becomes child 0 of the previous one. The container's first
        /// element is then placed as child 0 of the innermost, or at the container's position when
        /// the count is 0. Example with 2: OC1 at n, OC2 under OC1 at n+1, first element under OC2
        /// at n+2. Only info entries are set, and no children are appended.
        /// </summary>
        private void UpdateFormXObjectHolderMarkedContainer(VirtualContainer vc,
            VirtualPage vp)
        {
            IModelElementContainer parent = null;
            // The counter only sets the number of iterations. A count of zero or less creates
            // nothing.
            for (int i = vc.createdOCs - 1; i >= 0; i--)
            {
                IMarkedContainer createdOC = (IMarkedContainer)model.Create(ElementType.MarkedContainer, true);
                createdOC.SetPageNumber(vc.pageNum);
                createdOC.SetOptionalContentGroupMember(true);
                // The lookup right after creation relies on model.Create having registered an info
                // entry for the new element.
                ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[createdOC.GetID()];
                modelElementInfo.flatIndex = vp.updatedFlatIndex++;
                if (parent == null)
                {
                    modelElementInfo.SetAcrobatParentID(vc.acrobatParentID);
                    modelElementInfo.SetIndexWithinAcrobatParent(vc.indexWithinAcrobatParent);
                }
                else
                {
                    modelElementInfo.SetAcrobatParentID(parent.GetID());
                    modelElementInfo.SetIndexWithinAcrobatParent(0);
                }
                parent = createdOC;
            }

            ModelElementInfo firstElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[vc.GetFirstElement().GetID()];
            firstElementModelInfo.flatIndex = vp.updatedFlatIndex++;
            if (parent == null)
            {
                firstElementModelInfo.SetAcrobatParentID(vc.acrobatParentID);
                firstElementModelInfo.SetIndexWithinAcrobatParent(vc.indexWithinAcrobatParent);
            }
            else
            {
                firstElementModelInfo.SetAcrobatParentID(parent.GetID());
                firstElementModelInfo.SetIndexWithinAcrobatParent(0);
            }
        }

        /// <summary>
        /// Creates a marked container that carries the tag's type name and ID and places it at the
        /// container's position. It then nests the optional-content containers inside it. After
        /// that, it either places the form XObject under the innermost container or numbers the
        /// leaf elements in sorted order: non-text leaves sit directly under the innermost
        /// container, and text runs sit under the internal text element that vc returns for each
        /// run.
        /// </summary>
        private void UpdateTaggedVirtualContainer(VirtualContainer vc, VirtualPage vp)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateTaggedVirtualContainer", "Begin");
            // For head containers the tag comes from firstLeafVC, which must then be non-null.
            ITag currentTag = vc.formXObjHead ? vc.firstLeafVC.currentTag : vc.currentTag;
            IMarkedContainer newMarkedContainer = (IMarkedContainer)model.Create(ElementType.MarkedContainer, true);
            // Stored so that UpdateVirtualTags can put this marked container in place of the
            // VirtualContainer among the tag's children.
            vc.newMarkedContainerOrArtifact = newMarkedContainer;
            newMarkedContainer.SetPageNumber(vc.pageNum);
            newMarkedContainer.SetMCTag(currentTag.GetTagTypeName());
            newMarkedContainer.SetTagID(currentTag.GetID());
            ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[
                newMarkedContainer.GetID()];
            modelElementInfo.flatIndex = vp.updatedFlatIndex++;
            modelElementInfo.SetAcrobatParentID(vc.acrobatParentID);
            modelElementInfo.SetIndexWithinAcrobatParent(vc.indexWithinAcrobatParent);
            // Unlike UpdateFormXObjectHolderMarkedContainer, the chain starts below the new marked
            // container, so the first optional-content container is its child 0.
            IModelElementContainer parent = newMarkedContainer;
            for (int i = vc.createdOCs - 1; i >= 0; i--)
            {
                IMarkedContainer createdOC = (IMarkedContainer)model.Create(ElementType.MarkedContainer, true);
                createdOC.SetPageNumber(vc.pageNum);
                createdOC.SetOptionalContentGroupMember(true);
                modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[createdOC.GetID()];
                modelElementInfo.flatIndex = vp.updatedFlatIndex++;
                modelElementInfo.SetAcrobatParentID(parent.GetID());
                modelElementInfo.SetIndexWithinAcrobatParent(0);
                parent = createdOC;
            }
            if (vc.formXObjHead)
            {
                IFormXObject vcFormXObject = (IFormXObject)vc.GetFirstElement();
                modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[vcFormXObject.GetID()];
                modelElementInfo.flatIndex = vp.updatedFlatIndex++;
                modelElementInfo.SetAcrobatParentID(parent.GetID());
                modelElementInfo.SetIndexWithinAcrobatParent(0);
            }
            else
            {
                IInternalText owner = null;
                int ownerIndex = 0;
                IText createdText = null;
                int createdTextChildIndex = 0;
                // createdTextChildIndex numbers the children of the innermost container, and both
                // non-text leaves and new internal texts take from it. ownerIndex numbers runs
                // within the current internal text. Example: [img, r1, r2 in N1, r3 in N2] gives
                // img=0, N1=1 (r1=0, r2=1), N2=2 (r3=0).
                foreach (IPageContentElement leafElement in vc.containerSortedLeafElements)
                {
                    ElementType leafElementType = leafElement.GetElementType();
                    if (!(leafElementType == ElementType.TextRun))
                    {
                        ModelElementInfo leafElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[leafElement.GetID()];
                        leafElementModelInfo.flatIndex = vp.updatedFlatIndex++;
                        leafElementModelInfo.SetAcrobatParentID(parent.GetID());
                        leafElementModelInfo.SetIndexWithinAcrobatParent(createdTextChildIndex++);
                        leafElementModelInfo.SetModelParentID(currentTag.GetID());
                        // Resetting owner means that, after a non-text leaf, even the same
                        // internal text is numbered again and takes a new child index.
                        owner = null;
                        ownerIndex = 0;
                        createdText = null;
                    }
                    else
                    {
                        IInternalText newText = vc.GetNewlyCreatedInternalTextElement((ITextRun)leafElement);
                        if (newText != owner)
                        {
                            owner = newText;
                            ownerIndex = 0;
                            ModelElementInfo newTextModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[newText.GetID()];
                            newTextModelInfo.flatIndex = vp.updatedFlatIndex++;
                            newTextModelInfo.SetAcrobatParentID(parent.GetID());
                            newTextModelInfo.SetIndexWithinAcrobatParent(createdTextChildIndex++);
                        }
                        // The run's own text object, not the internal text, takes the tag as its
                        // model parent, once per consecutive group.
                        IText textOwner = (IText)leafElement.GetParent();
                        if (textOwner != createdText)
                        {
                            createdText = textOwner;
                            ModelElementInfo newTextOwnerModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[textOwner.GetID()];
                            newTextOwnerModelInfo.SetModelParentID(currentTag.GetID());
                        }
                        ModelElementInfo leafElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[leafElement.GetID()];
                        leafElementModelInfo.flatIndex = vp.updatedFlatIndex++;
                        // A run has two parents. Its Acrobat parent is the new internal text,
                        // while its model parent stays the IText that holds it.
                        leafElementModelInfo.SetAcrobatParentID(owner.GetID());
                        leafElementModelInfo.SetModelParentID(createdText.GetID());
                        leafElementModelInfo.SetIndexWithinAcrobatParent(ownerIndex++);
                    }
                }
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateTaggedVirtualContainer", "Finish");
            }
        }

        /// <summary>
        /// Creates a new artifact that copies the type, subtype and attached flag of the
        /// container's current artifact. The new artifact is appended to the page's artifacts and
        /// recorded as changed. Content is then physically moved into it: non-text leaves go in
        /// directly, and text runs go into a new Text element. Texts emptied by the move are
        /// detached, and their info entries are dropped.
        /// </summary>
        private void UpdateArtifactedVirtualContainer(VirtualContainer vc, VirtualPage vp)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateArtifactedVirtualContainer", "Begin");
            // For head containers the source artifact comes from firstLeafVC.
            IArtifact currentArtifact = vc.formXObjHead ? vc.firstLeafVC.currentArtifact : vc.currentArtifact;
            IArtifact newArtifact = (IArtifact)model.Create(ElementType.Artifact, true);
            vp.page.GetArtifacts().InternalAppendChildElement(newArtifact);
            structurallyChangedElements[newArtifact.GetID()] = newArtifact;
            vc.newMarkedContainerOrArtifact = newArtifact;
            newArtifact.SetPageNumber(vc.pageNum);
            newArtifact.SetActualArtifact(true);
            newArtifact.SetArtifactType(currentArtifact.GetArtifactType());
            newArtifact.SetSubtype(currentArtifact.GetSubtype());
            newArtifact.SetAttached(currentArtifact.GetAttached());
            ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[newArtifact.GetID()];
            modelElementInfo.flatIndex = vp.updatedFlatIndex++;
            modelElementInfo.SetAcrobatParentID(vc.acrobatParentID);
            modelElementInfo.SetIndexWithinAcrobatParent(vc.indexWithinAcrobatParent);
            // The new artifact's model parent is the page's artifacts container, while its Acrobat
            // parent is the container's recorded position.
            modelElementInfo.SetModelParentID(vp.page.GetArtifacts().GetID());
            IModelElementContainer parent = newArtifact;
            for (int i = vc.createdOCs - 1; i >= 0; i--)
            {
                IMarkedContainer createdOC = (IMarkedContainer)model.Create(ElementType.MarkedContainer, true);
                createdOC.SetPageNumber(vc.pageNum);
                createdOC.SetOptionalContentGroupMember(true);
                modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[createdOC.GetID()];
                modelElementInfo.flatIndex = vp.updatedFlatIndex++;
                modelElementInfo.SetAcrobatParentID(parent.GetID());
                modelElementInfo.SetIndexWithinAcrobatParent(0);
                parent = createdOC;
            }
            if (vc.formXObjHead)
            {
                IFormXObject vcFormXObject = (IFormXObject)vc.GetFirstElement();
                modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[vcFormXObject.GetID()];
                modelElementInfo.flatIndex = vp.updatedFlatIndex++;
                modelElementInfo.SetAcrobatParentID(parent.GetID());
                modelElementInfo.SetIndexWithinAcrobatParent(0);
            }
            else
            {
                IInternalText owner = null;
                int ownerIndex = 0;
                IText createdText = null;
                int createdTextChildIndex = 0;
                foreach (IPageContentElement leafElement in vc.containerSortedLeafElements)
                {
                    ElementType elementType = leafElement.GetElementType();
                    if (elementType != ElementType.TextRun)
                    {
                        // The old parent is recorded as changed before the leaf is detached and
                        // appended to the new artifact.
                        structurallyChangedElements[leafElement.GetParent().GetID()] = leafElement.GetParent();
                        ((IModelElementContainer)leafElement.GetParent()).RemoveChildElement(leafElement);
                        newArtifact.InternalAppendChildElement(leafElement);
                        ModelElementInfo leafElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[leafElement.GetID()];
                        leafElementModelInfo.flatIndex = vp.updatedFlatIndex++;
                        leafElementModelInfo.SetAcrobatParentID(parent.GetID());
                        leafElementModelInfo.SetIndexWithinAcrobatParent(createdTextChildIndex++);
                        leafElementModelInfo.SetModelParentID(newArtifact.GetID());
                        owner = null;
                        ownerIndex = 0;
                        createdText = null;
                    }
                    else
                    {
                        IInternalText newText = vc.GetNewlyCreatedInternalTextElement((ITextRun)leafElement);
                        if (newText != owner)
                        {
                            owner = newText;
                            ownerIndex = 0;
                            ModelElementInfo newTextModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[newText.GetID()];
                            newTextModelInfo.flatIndex = vp.updatedFlatIndex++;
                            newTextModelInfo.SetAcrobatParentID(parent.GetID());
                            newTextModelInfo.SetIndexWithinAcrobatParent(createdTextChildIndex++);
                        }
                        // One new Text element holds each consecutive group of runs, even when the
                        // runs come from different original texts. A non-text leaf resets
                        // createdText, so [r1 of T1, r2 of T2, img, r3 of T1] yields X1 holding r1
                        // and r2, then img, then X2 holding r3.
                        if (createdText == null)
                        {
                            createdText = (IText)model.Create(ElementType.Text, true);
                            ModelElementInfo createdTextModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[createdText.GetID()];
                            createdTextModelInfo.SetModelParentID(newArtifact.GetID());
                            newArtifact.InternalAppendChildElement(createdText);
                        }
                        IText textOwner = (IText)leafElement.GetParent();
                        textOwner.RemoveChildElement(leafElement);
                        createdText.InternalAppendChildElement(leafElement);
                        // An emptied original text is detached, and its info entry dropped, only
                        // when it still has a parent. An already detached empty text keeps its
                        // entry here.
                        if (textOwner.GetChildrenCount() == 0)
                        {
                            IModelElementContainer parentOfTextRunOwner = (IModelElementContainer)textOwner.GetParent();
                            if (parentOfTextRunOwner != null)
                            {
                                structurallyChangedElements[parentOfTextRunOwner.GetID()] = parentOfTextRunOwner;
                                parentOfTextRunOwner.RemoveChildElement(textOwner);
                                elementCollections.modelElementsInfo.Remove(textOwner.GetID());
                            }
                        }
                        ModelElementInfo leafElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[leafElement.GetID()];
                        leafElementModelInfo.flatIndex = vp.updatedFlatIndex++;
                        leafElementModelInfo.SetAcrobatParentID(owner.GetID());
                        leafElementModelInfo.SetModelParentID(createdText.GetID());
                        leafElementModelInfo.SetIndexWithinAcrobatParent(ownerIndex++);
                    }
                }
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateArtifactedVirtualContainer", "Finish");
            }
        }

        /// <summary>
        /// Drops info entries, and never the elements themselves, for everything that left the
        /// model. This covers deleted text groupings, original page elements that now have no
        /// parent, deleted tags together with their children lists, deleted bookmarks, and role map
        /// entries and changed annotations that no longer have a parent. On pages with content form
        /// XObjects, form XObjects that still have content and elements mapped in
        /// formXObjRetainedElements keep their entries.
        /// </summary>
        private void RemoveDeletedElements()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "RemoveDeletedElements", "Begin");
            foreach (IText text in deletedTextRunGroupings)
            {
                elementCollections.modelElementsInfo.Remove(text.GetID());
            }
            IDictionaryEnumerator virtualPagesEnum = virtualPages.GetEnumerator();
            while (virtualPagesEnum.MoveNext())
            {
                VirtualPage virtualPage = (VirtualPage)virtualPagesEnum.Value;
                
                foreach (IPageContentElement originalPageElement in virtualPage.allOriginalElements)
                {
                    // A null parent is what marks an original page element as detached by the page
                    // updates.
                    if (originalPageElement.GetParent() == null)
                    {
                        if (virtualPage.hasContentFormXObjs)
                        {
                            if (originalPageElement.GetElementType() == ElementType.FormXObject &&
                                ((IFormXObject)originalPageElement).HasContent())
                            {
                                continue;  // Skip old-school Form XObjects if they still have associated content
                            }
                            // The Count test skips the lookup when no element was retained for
                            // this page.
                            if (virtualPage.formXObjRetainedElements.Count > 0 &&
                                virtualPage.formXObjRetainedElements.Contains(originalPageElement))
                            {
                                continue;  // Skip retained elements inside old-school Form XObjects
                            }
                        }
                        elementCollections.modelElementsInfo.Remove(originalPageElement.GetID());
                    }
                }
            }
            IDictionaryEnumerator virtualTagsEnum = virtualTags.GetEnumerator();
            while (virtualTagsEnum.MoveNext())
            {
                VirtualTag virtualTag = (VirtualTag)virtualTagsEnum.Value;
                if (virtualTag.changeType == ChangeType.Delete)
                {
                    elementCollections.modelElementsInfo.Remove(virtualTag.tag.GetID());
                    // A deleted tag's children list goes too, so tagIDsToDirectChildren has no
                    // entry keyed by a removed tag.
                    elementCollections.tagIDsToDirectChildren.Remove(virtualTag.tag.GetID());
                }
            }
            IDictionaryEnumerator virtualBookmarksEnum = virtualBookmarks.GetEnumerator();
            while (virtualBookmarksEnum.MoveNext())
            {
                VirtualBookmark virtualBookmark = (VirtualBookmark)virtualBookmarksEnum.Value;
                if (virtualBookmark.changeType == ChangeType.Delete)
                {
                    elementCollections.modelElementsInfo.Remove(virtualBookmark.bookmark.GetID());
                }
            }
            IDictionaryEnumerator changedRoleMapEntriesEnum = changedRoleMapEntries.GetEnumerator();
            while (changedRoleMapEntriesEnum.MoveNext())
            {
                // Only entries that were detached lose their info entry. Changed entries still in
                // the role map keep theirs.
                IEntry changedRoleMapEntry = (IEntry)changedRoleMapEntriesEnum.Value;
                if (changedRoleMapEntry.GetParent() == null)
                {
                    elementCollections.modelElementsInfo.Remove(changedRoleMapEntry.GetID());
                }
            }
            IDictionaryEnumerator pageNumToChangedAnnotationsEnum = pageNumToChangedAnnotations.GetEnumerator();
            while (pageNumToChangedAnnotationsEnum.MoveNext())
            {
                // Each value is the list of changed annotations for one page, and only those that
                // were detached are dropped.
                IList changedAnnotations = (IList)pageNumToChangedAnnotationsEnum.Value;
                foreach (IAnnotation changedAnnotation in changedAnnotations)
                {
                    if (changedAnnotation.GetParent() == null)
                    {
                        elementCollections.modelElementsInfo.Remove(changedAnnotation.GetID());
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "RemoveDeletedElements", "Finish");
        }

        /// <summary>
        /// Does nothing when there are no virtual tags. Otherwise it handles modified tags, then
        /// added tags, under one PDPageContentLocker, and releases the lock before
        /// HandleTagAttributes, so attribute handling runs outside the lock.
        /// </summary>
        private void ApplyVirtualTagsChanges()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyVirtualTagsChanges", "Begin");
            if (virtualTags.Count == 0)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyVirtualTagsChanges", "Finish");
                return;
            }
            PDPageContentLocker pageContentLocker = new PDPageContentLocker(model);
            HandleModifiedTags(pageContentLocker);
            HandleAddedTags(pageContentLocker);
            pageContentLocker.Release(true);
            HandleTagAttributes();
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyVirtualTagsChanges", "Finish");
        }
    }
}
