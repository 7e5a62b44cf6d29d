/*
 * Turns the user changes recorded against the document model into per-page, per-tag and
 * per-bookmark bookkeeping for rewriting the PDF. BuildChangedElementsMaps walks changedElements
 * and sorts each real change into maps for role-map entries, metadata, named destinations, pages,
 * optional-content configs, artifacts and annotations. It also registers VirtualTag,
 * VirtualBookmark and VirtualPage records for the elements whose structure must be rebuilt. Split
 * TextRuns go into splitTextRunsIDsToParts, which PrepareSplitParts flattens before copying each
 * original run's placement onto its parts and filling partsIDsToOriginalSplitTextRun.
 * CreateSplitPartsCorrespondingTextItems builds a fresh PDEText per split run and maps every part
 * to one of its text items, and the two container builders group leaf elements for changed tags
 * and text.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net.Http;
using System.Security.Cryptography;
using System.Windows.Markup;
using System.Runtime.InteropServices;

using LoggerLibrary;

using CyviDor.Model;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Functions;

namespace CyviDor.Model.Impl.Common.Modifier
{
    ////  ModelModifier

    public sealed partial class ModelModifier
    {
        ////  class BuildTextElementVirtualContainers()

        private void BuildTextElementVirtualContainers(IText textRunGrouping, ITag tag, IArtifact artifact)
        {
            // Groups the TextRuns of one Text element into VirtualContainers. Runs stay in one
            // container only while they share an Acrobat parent at consecutive indexes and neither
            // the run nor its predecessor is a split part; any break starts a new container
            // registered for its page. For indexes 3, 4 and 6 under one parent, runs 3 and 4 share
            // a container and 6 opens another.
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildTextElementVirtualContainers", "Begin");
            //
            VirtualContainer currentVirtualContainers = null;
            // The -1 starting values make the first run fail the continuation test in the usual
            // case, so it opens the first container; a run whose own parent ID is -1 at index 0
            // would pass it, and the null check below then leaves it out.
            int prevIndex = -1;
            int prevAcrobatParentID = -1;
            bool prevSplitParts = false;

            foreach (ITextRun textRun in textRunGrouping)
            {
                // Casting the lookup result assumes every TextRun in the grouping already has a
                // ModelElementInfo.
                ModelElementInfo textRunInfo = (ModelElementInfo)elementCollections.modelElementsInfo[textRun.GetID()];

                int currIndex = textRunInfo.GetIndexWithinAcrobatParent();
                int currAcrobatParentID = textRunInfo.GetAcrobatParentID();

                //  If the current TextRun is a part coming from a split operation, a new
                //  VirtualContainer will be created in any case
                bool currSplitParts = partsIDsToOriginalSplitTextRun.Contains(textRun.GetID());

                // Split parts carry the index of the original run they came from, so the index
                // difference alone could not separate them; the two flags force a break both at a
                // part and at the run right after one.
                if (!currSplitParts && !prevSplitParts && prevAcrobatParentID == currAcrobatParentID
                    && (currIndex - prevIndex) == 1)
                {
                    // Null when the last break happened on a page with no VirtualPage, so the
                    // continuing runs on that page are dropped rather than attached to an older
                    // container.
                    if (currentVirtualContainers != null)
                    {
                        currentVirtualContainers.AddModelLeafElement(textRun);
                    }
                }
                else
                {
                    // Containers are made only for pages already present in virtualPages; the
                    // page's content form XObject flag is handed to the new container.
                    VirtualPage pg = (VirtualPage)virtualPages[textRun.GetPageNumber()];
                    if (pg != null)
                    {
                        currentVirtualContainers = new VirtualContainer(textRun, tag, artifact,
                            modelElementIDToVirtualContainer, pg.hasContentFormXObjs);
                        AddToVirtualContainersListPerPageMap(currentVirtualContainers);
                    }
                    else
                    {
                        // Resetting to null keeps later consecutive runs from being appended to a
                        // container that belongs to an earlier page or parent.
                        currentVirtualContainers = null;
                    }
                }

                // The previous-run state is updated for every run, including dropped ones, so
                // continuity is always judged against the immediate predecessor.
                prevIndex = currIndex;
                prevAcrobatParentID = currAcrobatParentID;
                prevSplitParts = currSplitParts;
            }
            //
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildTextElementVirtualContainers", "Finish");
        }

        ////  class BuildChangedTagCurrentContainerList()

        private void BuildChangedTagCurrentContainerList(VirtualTag vt)
        {
            // Fills vt.tagCurrentDirectChildren with the tag's current children, expanding Text
            // children into their TextRuns. Consecutive page content that originally sat directly
            // in the same marked container is wrapped into one
            // OriginalTaggedContainerCurrentElementsRun. Children A and B from container C1, then
            // D with no such container, then E from C1 give run(A,B), D, run(E).
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildChangedTagCurrentContainerList", "Begin");
            //
            if (vt.tag.GetChildrenCount() == 0)
            {
                /*
                 * optimization trigger: nothing to do for empty new Tags
                 */
            }
            else
            {
                // The flattened list holds TextRuns in place of their Text parents and every other
                // child unchanged, in tag order.
                IList tagChildren = new ArrayList();
                foreach (IModelElement child in vt.tag)
                {
                    if (child.GetElementType() == ElementType.Text)
                    {
                        IText text = (IText)child;
                        foreach (ITextRun textRun in text)
                        {
                            tagChildren.Add(textRun);
                        }
                    }
                    else
                    {
                        tagChildren.Add(child);
                    }
                }

                /*
                 * fill direct children as if original tag was not changed, but also
                 * insert "runs" of original marked content placed directly in a Tag,
                 * that could be lost in a flattened tag children list
                 */
                //
                IMarkedContainer currRunDirectContainer = null;
                // currRun always belongs to currRunDirectContainer; both are reset together
                // whenever an element breaks the sequence.
                OriginalTaggedContainerCurrentElementsRun currRun = null;
                //
                foreach (IModelElement child in tagChildren)
                {
                    IPageContentElement pageContent = child as IPageContentElement;
                    if (pageContent != null)
                    {
                        IMarkedContainer container = InternalModelUtil.GetOriginalDirectlyTaggedMarkedContainer(
                            pageContent);
                        if (container != null)
                        {
                            // Compared by reference, so only an uninterrupted sequence of elements
                            // from the same container object shares one run.
                            if (currRunDirectContainer != container)
                            {
                                // new run of TaggedContainer
                                currRunDirectContainer = container;
                                currRun = new OriginalTaggedContainerCurrentElementsRun(vt.tag, container);
                                vt.tagCurrentDirectChildren.Add(currRun);
                            }
                            // Leaves are appended in tag order, so each run keeps the current
                            // order of its elements.
                            currRun.leafModelElementsRun.Add(pageContent);
                        }
                        else
                        {
                            // no new run, insert directly
                            currRunDirectContainer = null;
                            currRun = null;
                            vt.tagCurrentDirectChildren.Add(pageContent);
                        }
                    }
                    else
                    {
                        // not page content, insert directly
                        currRunDirectContainer = null;
                        // A child that is not page content, such as a nested tag, ends any open
                        // run, so later elements of the same container start a new one.
                        currRun = null;
                        vt.tagCurrentDirectChildren.Add(child);
                    }
                }
                //
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildChangedTagCurrentContainerList", "Finish");
            }
        }

        ////  class IsIntermediaryChange()

        // An intermediary change is a change that the user has performed either for
        // batch operations like merge and split, or just when setting the sole tagType.
        // They can be ignored, because the intermediary tag will end up in the structure
        // tree anyway so we get its properties from the last explicit change to the
        // parent element tag.
        private bool IsIntermediaryChange(ModelElementInfo info)
        {
            // True only when the element had no Acrobat parent (-1) and has no current parent,
            // meaning it is neither placed in the original file nor attached in the current model.
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "IsIntermediaryChange", "Begin");
            //
            bool intermediaryChange = (info.GetAcrobatParentID() == -1
                                       && info.modelElement.GetParent() == null);
            //
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "IsIntermediaryChange", "Finish");
            return intermediaryChange;
        }

        ////  class BuildChangedElementsMaps()

        private void BuildChangedElementsMaps()
        {
            // Split TextRuns are recorded first, whatever the intermediary test says. Every change
            // that is not intermediary is then sorted by element type. Each branch ends with
            // continue except the page-element and Text branches, which fall to the end of the
            // loop.
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildChangedElementsMaps", "Begin");
            //  Get the IDs of the changed ModelElements and start adding them to
            //  the corresponding maps.
            IDictionaryEnumerator enumer = changedElements.GetEnumerator();
            while (enumer.MoveNext())
            {
                int modelElementID = (int)enumer.Key;
                ModelElementInfo info = (ModelElementInfo)
                    elementCollections.modelElementsInfo[modelElementID];
                // A TextRun with split parts also continues past this block into the type dispatch
                // below.
                if (info.GetElementType() == ElementType.TextRun)
                {
                    ChangeRecord changeRecord = (ChangeRecord)enumer.Value;
                    // The change record may be null, in which case no split handling applies.
                    if (changeRecord != null)
                    {
                        if (changeRecord.splitParts != null && changeRecord.splitParts.Count > 0)
                        {
                            ITextRun splitOriginalTextRun = (ITextRun)info.modelElement;
                            VirtualPage vp = (VirtualPage)virtualPages[splitOriginalTextRun.GetPageNumber()];
                            // A page touched only through a split may have no VirtualPage yet, so
                            // one is created here and stored under the page number.
                            if (vp == null)
                            {
                                vp = new VirtualPage(model.GetPage(splitOriginalTextRun.GetPageNumber()));
                                virtualPages[splitOriginalTextRun.GetPageNumber()] = vp;
                            }
                            // Marking the page for rewriting and flagging its split runs is what
                            // lets CreateSplitPartsCorrespondingTextItems act on it.
                            vp.mustRewrite = true;
                            vp.hasSplitTextRuns = true;
                            splitTextRunsIDsToParts.Add(info.GetElementID(), changeRecord.splitParts);
                            foreach (ITextRun splitPart in changeRecord.splitParts)
                            {
                                // Tags currently holding a part are registered as implicitly
                                // changed so their child lists are rebuilt around the new parts.
                                ITag tag = InternalModelUtil.GetCurrentTag(splitPart);
                                if (tag != null)
                                {
                                    AddVirtualTag(tag, false);
                                }
                            }
                        }//if
                    }//if
                }//if

                //  if actual change (not an 'intermediary change' from user's actions
                //  due to batch operations like split, merge or retagging)
                if (!IsIntermediaryChange(info))
                {
                    //  If the model element is not a tag child and different from the
                    //  document metadata, then add it to the corresponding list.
                    if (info.GetElementType() == ElementType.Entry)
                    {
                        // Keyed by element ID, so repeated changes to the same entry fill a single
                        // slot; the same holds for the other ID-keyed maps below.
                        changedRoleMapEntries[info.modelElement.GetID()] = info.modelElement;
                        continue;
                    }
                    else if (info.GetElementType() == ElementType.MetaData)
                    {
                        // Metadata is tracked as one document-wide flag rather than a map.
                        changedMetadata = true;
                        continue;
                    }
                    else if (info.GetElementType() == ElementType.NamedDestination)
                    {
                        changedNamedDestinations[info.modelElement.GetID()] = info.modelElement;
                        continue;
                    }
                    else if (info.GetElementType() == ElementType.Page)
                    {
                        changedAttributesPages[info.modelElement.GetID()] = info.modelElement;
                        continue;
                    }
                    else if (info.GetElementType() == ElementType.Bookmark)
                    {
                        // The bookmark itself is marked as explicitly changed, while its current
                        // and former parent bookmarks are added as implicit changes because their
                        // child lists differ.
                        AddVirtualBookmark((IBookmark)info.modelElement, true);
                        IModelElement parent = info.modelElement.GetParent();
                        if (parent != null && parent.GetElementType() == ElementType.Bookmark)
                        {
                            AddVirtualBookmark((IBookmark)parent, false);
                        }
                        // The former parent is found through the Acrobat parent ID stored in the
                        // info; an ID that yields no bookmark gives null and is skipped.
                        IBookmark oldParent = model.GetModelElementById(info.GetAcrobatParentID())
                                as IBookmark;
                        //  if the current parent is the old parent,
                        //  don't create another virtualBookmark for it!
                        if (oldParent != null  &&  oldParent != parent) {
                            AddVirtualBookmark(oldParent, false);
                        }
                        continue;
                    }
                    else if (info.GetElementType() == ElementType.OCConfig) {
                        changedOCConfigs[info.modelElement.GetID()] = info.modelElement;
                        continue;
                    }
                    else if (info.modelElement is ITag)
                    {
                        // Tags follow the bookmark pattern: the tag is explicit, and its current
                        // parent tag and original Acrobat parent tag are implicit. A parent that
                        // is both is registered once thanks to the reference comparison.
                        AddVirtualTag((ITag)info.modelElement, true);
                        IModelElement parent = info.modelElement.GetParent();
                        if (parent is ITag)
                        {
                            AddVirtualTag((ITag)parent, false);
                        }
                        ITag oldParent = model.GetModelElementById(info.GetAcrobatParentID())
                                as ITag;
                        if (oldParent != null  &&  oldParent != parent) {
                            AddVirtualTag(oldParent, false);
                        }
                        continue;
                    }

                    // Content elements need a VirtualPage; other page elements are collected as
                    // annotations per page.
                    if (info.modelElement is IPageElement)
                    {
                        IPageElement pageElem = (IPageElement)info.modelElement;
                        if (info.modelElement is IPageContentElement)
                        {
                            // The VirtualPage is created from the model page on first use and
                            // reused afterwards.
                            if (!virtualPages.Contains(pageElem.GetPageNumber()))
                            {
                                virtualPages[pageElem.GetPageNumber()] =
                                    new VirtualPage(model.GetPage(pageElem.GetPageNumber()));
                            }
                            if(pageElem.GetElementType() == ElementType.Artifact) {
                                IArtifact artifact = (IArtifact)pageElem;
                                IDictionary mapToUse = null;
                                // Actual artifacts, and virtual artifacts with a parent, go to
                                // separate per-page maps; an artifact meeting neither condition is
                                // not recorded.
                                if (artifact.IsActualArtifact()) {
                                    mapToUse = pageNumToUserChangedActualArtifacts;
                                } else if (artifact.GetParent() != null) {
                                    mapToUse = pageNumToUserChangedVirtualArtifacts;
                                }
                                if (mapToUse != null) {
                                    // The per-page map is created lazily and keyed by the artifact
                                    // itself; each changed element key is enumerated once per
                                    // pass.
                                    IDictionary artifactsMap = (IDictionary)mapToUse[artifact.GetPageNumber()];
                                    if (artifactsMap == null) {
                                        artifactsMap = new Hashtable();
                                        mapToUse.Add(artifact.GetPageNumber(), artifactsMap);
                                    }
                                    artifactsMap.Add(artifact, artifact);
                                }
                            }
                        }
                        else //if annotation
                        {
                            // Annotation lists are created lazily per page number and keep the
                            // order in which changes are enumerated.
                            IList annotsList = (IList)pageNumToChangedAnnotations[pageElem.GetPageNumber()];
                            if (annotsList == null)
                            {
                                annotsList = new ArrayList();
                                pageNumToChangedAnnotations.Add(pageElem.GetPageNumber(), annotsList);
                            }
                            annotsList.Add(pageElem);
                        }

                        // Artifacts and beads are excluded from tag bookkeeping. Every other page
                        // element marks both its current and original tags as implicitly changed,
                        // so a move between tags rebuilds both sides.
                        if (pageElem.GetElementType() != ElementType.Artifact &&
                            !(pageElem.GetElementType() == ElementType.Bead))
                        {
                            ITag currentTag = InternalModelUtil.GetCurrentTag(pageElem);
                            if (currentTag != null)
                            {
                                AddVirtualTag(currentTag, false);
                            }
                            ITag originalTag = InternalModelUtil.GetOriginalTag(pageElem);
                            if (originalTag != null && originalTag != currentTag)
                            {
                                AddVirtualTag(originalTag, false);
                            }
                        }
                    }
                    else if (info.GetElementType() == ElementType.Text)
                    {
                        // A changed Text element is handled through its TextRuns; each run ensures
                        // a VirtualPage for its page and registers its current and original tags.
                        IText text = (IText)info.modelElement;
                        foreach (ITextRun textRun in text)
                        {
                            if (!virtualPages.Contains(textRun.GetPageNumber()))
                            {
                                virtualPages[textRun.GetPageNumber()] =
                                    new VirtualPage(model.GetPage(textRun.GetPageNumber()));
                            }
                            ITag currentTag = InternalModelUtil.GetCurrentTag(textRun);
                            if (currentTag != null)
                            {
                                AddVirtualTag(currentTag, false);
                            }
                            ITag originalTag = InternalModelUtil.GetOriginalTag(textRun);
                            if (originalTag != null && originalTag != currentTag)
                            {
                                AddVirtualTag(originalTag, false);
                            }
                        }
                    }
                    else
                    {
                        // Any other element type among real changes throws and aborts the whole
                        // build.
                        throw new ModelException("Unhandled changed element type");
                    }
                }//if modelElementIsActualChange
            }//while
            //
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildChangedElementsMaps", "Finish");
        }

        ////  class AddVirtualBookmark()

        private void AddVirtualBookmark(IBookmark bookmark, bool userExplicitlyChanged)
        {
            // The first registration of a bookmark fixes its change type. No current parent gives
            // Delete; a parent with Acrobat parent ID -1 gives Add; anything else gives Modify.
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddVirtualBookmark", "Begin");
            //
            VirtualBookmark vb = (VirtualBookmark)virtualBookmarks[bookmark.GetID()];

            if (vb == null)
            {
                if (bookmark.GetParent() == null)
                {
                    virtualBookmarks[bookmark.GetID()] = new VirtualBookmark(bookmark, ChangeType.Delete,
                        userExplicitlyChanged);
                }
                else
                {
                    // The cast assumes the bookmark has a ModelElementInfo.
                    ModelElementInfo info = (ModelElementInfo)elementCollections.modelElementsInfo[
                            bookmark.GetID()];
                    if (info.GetAcrobatParentID() == -1)
                    {
                        virtualBookmarks[bookmark.GetID()] = new VirtualBookmark(bookmark, ChangeType.Add,
                            userExplicitlyChanged);
                    }
                    else
                    {
                        virtualBookmarks[bookmark.GetID()] = new VirtualBookmark(bookmark, ChangeType.Modify,
                            userExplicitlyChanged);
                    }
                }
            }
            else
            {
                // Later registrations never change the type and can only raise
                // userExplicitlyChanged to true. An explicit call after an implicit one upgrades
                // the flag, and an implicit call after an explicit one leaves it set.
                if (userExplicitlyChanged)
                {
                    vb.userExplicitlyChanged = true;
                }
            }
            //
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddVirtualBookmark", "Finish");
        }

        ////  class CreateSplitPartsCorrespondingTextItems()

        private void CreateSplitPartsCorrespondingTextItems(VirtualPage vp)
        {
            // For a page flagged with split runs, rebuilds each split TextRun on that page as a
            // new PDEText. The new text copies the original item's font, text state, graphics
            // state, matrix and text, then is split into one text item per part. The PDEText is
            // stored in splitTextRunToNewPdeText and each part's item in
            // splitPartsToNewPdeTextItem, both keyed by model ID.
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "CreateSplitPartsCorrespondingTextItems", "Begin");
            //
            if (vp.hasSplitTextRuns)
            {
                IntPtr oldPdeTextItem = InternalModelUtil.NULL;
                IDictionaryEnumerator enumer = splitTextRunsIDsToParts.GetEnumerator();
                while (enumer.MoveNext())
                {
                    int modelElementID = (int)enumer.Key;
                    ITextRun originalTextRun = (ITextRun)model.GetModelElementById(modelElementID);
                    // splitTextRunsIDsToParts covers all pages, so entries belonging to other
                    // pages are skipped here.
                    if (originalTextRun.GetPageNumber() != vp.pageNum)
                        continue;

                    IList splitParts = (IList)enumer.Value;

                    // The original PDE text item must already be recorded in elementIDToPdeElement
                    // for this page under the run's model ID.
                    oldPdeTextItem = (IntPtr)vp.elementIDToPdeElement[modelElementID];
                    IntPtr font = PDELayer.PDETextItemGetFont(oldPdeTextItem);
                    //
                    PDETextState ts = default(PDETextState);
                    PDELayer.PDETextItemGetTextState(oldPdeTextItem, ref ts, InternalModelUtil.PDETextStateSize);
                    //
                    PDEGraphicState gs = default(PDEGraphicState);
                    PDELayer.PDETextItemGetGState(oldPdeTextItem, ref gs, InternalModelUtil.PDEGraphicStateSize);
                    //
                    ASFixedMatrix aa = default(ASFixedMatrix);
                    PDELayer.PDETextItemGetTextMatrix(oldPdeTextItem, 0, ref aa);
                    //
                    ASFixedMatrix ba = default(ASFixedMatrix);
                    //
                    uint textLen = PDELayer.PDETextItemGetTextLen(oldPdeTextItem);
                    //
                    IntPtr ASmalloc = ASLayer.ASmalloc(textLen + 3);
                    // The buffer holds textLen + 3 bytes. A zero 32-bit value is written at offset
                    // textLen - 1 before the copy, and textLen + 2 is passed as the copy's length
                    // argument.
                    Marshal.WriteInt32(ASmalloc, (int)(textLen - 1), 0);
                    PDELayer.PDETextItemCopyText(oldPdeTextItem, ASmalloc, textLen + 2);
                    //
                    IntPtr newPdeTextElem = PDELayer.PDETextCreate();
                    // The new PDEText receives textLen bytes of the copied text with the original
                    // item's font, states and text matrix; the buffer is freed after PDETextAdd
                    // returns.
                    PDELayer.PDETextAdd(newPdeTextElem, 1, 0, ASmalloc, (int)textLen, font, ref gs,
                        InternalModelUtil.PDEGraphicStateSize, ref ts, InternalModelUtil.PDETextStateSize,
                        ref aa, ref ba);
                    //
                    ASLayer.ASfree(ASmalloc);

                    vp.splitTextRunToNewPdeText[modelElementID] = newPdeTextElem;

                    // Split offsets are cumulative: for parts "ab", "cde" and "f" the loop splits
                    // at 2 and then 5, giving items 0, 1 and 2. The offsets assume the parts'
                    // texts follow each other in the original order.
                    int strIndex = 0;

                    StringInfo si = new StringInfo();
                    int partsCount = (splitParts.Count - 1);
                    for (int x = 0; x < (partsCount); x++)
                    {
                        ITextRun textRunPart = (ITextRun)splitParts[x];
                        si.String = textRunPart.GetText();
                        // Lengths are counted in text elements by StringInfo, so a base character
                        // with combining marks adds one to the offset.
                        strIndex += si.LengthInTextElements;
                        //
                        PDELayer.PDETextSplitRunAt(newPdeTextElem, strIndex);
                        vp.splitPartsToNewPdeTextItem[textRunPart.GetID()] = PDELayer.PDETextGetItem(newPdeTextElem, (uint)x);
                    }
                    // The last part needs no split after it and takes the final item; with a
                    // single part, partsCount is 0, no split happens and item 0 goes to that part.
                    ITextRun matchingTextElemPart = (ITextRun)splitParts[partsCount];
                    vp.splitPartsToNewPdeTextItem[matchingTextElemPart.GetID()] =
                        PDELayer.PDETextGetItem(newPdeTextElem, (uint)(partsCount));
                }//while
            }
            //
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "CreateSplitPartsCorrespondingTextItems", "Finish");
        }

        ////  class PrepareSplitParts()

        private void PrepareSplitParts()
        {
            // Runs only when splits were recorded. The per-run part lists are flattened first, so
            // the info updates that follow see the flattened lists.
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "PrepareSplitParts", "Begin");
            //
            if (splitTextRunsIDsToParts.Count > 0)
            {
                InternalModelUtil.FlattenSplitPartsLists(splitTextRunsIDsToParts);

                UpdateTemporarilySplitPartsModelElementInfos();
            }
            //
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "PrepareSplitParts", "Finish");
        }

        ////  class UpdateTemporarilySplitPartsModelElementInfos()

        private void UpdateTemporarilySplitPartsModelElementInfos()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateTemporarilySplitPartsModelElementInfos", "Begin");
            //  For each original split TextRun, find out it's parts, and update
            //  their corresponding ModelElementInfo, with the AcrobatParentID,
            //  index within Acrobat parent and flatIndex of the original split TextRun. Also
            //  create the 'parts to original TextRun' correspondence map.
            IDictionaryEnumerator enumer = splitTextRunsIDsToParts.GetEnumerator();
            while (enumer.MoveNext())
            {
                int originalTextRunID = (int)enumer.Key;
                IList splitParts = (IList)enumer.Value;

                // Each original run ID is a dictionary key, so it is handled once.
                UpdateTemporarilySplitPartsModelElementInfo(originalTextRunID, splitParts);
            }//while
            //
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateTemporarilySplitPartsModelElementInfos", "Finish");
        }

        ////  class UpdateTemporarilySplitPartsModelElementInfo()

        private void UpdateTemporarilySplitPartsModelElementInfo(int originalTextRunID, IList splitParts)
        {
            // Gives every part the Acrobat parent ID, index within that parent and flatIndex of
            // the original run, so all parts occupy the original's position and share one index.
            // It also records each part's ID against the original run.
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateTemporarilySplitPartsModelElementInfo", "Begin");
            ModelElementInfo originalTextRunInfo = (ModelElementInfo)elementCollections.modelElementsInfo[
                originalTextRunID];
            ITextRun originalTextRun = (ITextRun)originalTextRunInfo.modelElement;

            int parentID = originalTextRunInfo.GetAcrobatParentID();
            int indexWithinParent = originalTextRunInfo.GetIndexWithinAcrobatParent();
            int flatIndex = originalTextRunInfo.flatIndex;

            foreach (ITextRun splitPart in splitParts)
            {
                ModelElementInfo info =
                    (ModelElementInfo)elementCollections.modelElementsInfo[splitPart.GetID()];
                info.SetAcrobatParentID(parentID);
                info.SetIndexWithinAcrobatParent(indexWithinParent);
                info.flatIndex = flatIndex;
                // BuildTextElementVirtualContainers checks this map to start a new container at
                // each part, since the shared index would otherwise give a difference of zero.
                partsIDsToOriginalSplitTextRun.Add(splitPart.GetID(), originalTextRunInfo.modelElement);
            }
            //
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateTemporarilySplitPartsModelElementInfo", "Finish");
        }
    }//class
}//namespace
