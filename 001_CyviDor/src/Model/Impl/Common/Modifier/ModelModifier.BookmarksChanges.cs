/*
 * Writes pending model edits into the open PDF's Cos and structure objects. One group of overloads
 * keeps an element's Layout, Table and PrintField attribute dictionaries in step with its extended
 * attributes. Another group decides how each tag changed and builds page containers, then resolves
 * every virtual tag to a structure element through tagIDToPdsElement. Bookmark edits follow a
 * fixed sequence: map IDs to Cos objects, unlink, re-link in current order, rewrite titles and
 * destinations, then set open state. Every later bookmark step reads the ID-to-Cos-object map
 * built by the first step.
 */
using System;
using System.Collections;
using CyviDor;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Functions;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Common.Modifier
{
    public sealed partial class ModelModifier
    {
        /// <summary>
        /// Keeps the directly attached Layout attribute dictionary in step with the four
        /// bounded-tag values. Each value is written when it is non-empty and its key is removed
        /// when it is empty, so stale entries from earlier edits do not survive.
        /// </summary>
        private void SetPdsElementExtendedAttributes(OPAQUE_64_BITS pdsElement, IBoundedTagExtendedAttributes extendedAttributes)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Begin");

            // When all four values are the empty string, the whole Layout dictionary is removed
            // instead of being left in place with no entries.
            if ((extendedAttributes.GetWidth() == string.Empty) && (extendedAttributes.GetHeight() == string.Empty) &&
                (extendedAttributes.GetBoundingBox() == string.Empty) && (extendedAttributes.GetPlacement() == string.Empty))
            {
                InternalModelUtil.RemoveDirectlyAttachedAttributeObjectDictionary(pdsElement, ASLayer.ASAtomFromString("Layout"));
            }
            else
            {
                // The dictionary starts as a Cos null and is filled through the ref lookup. Only
                // when no Layout dictionary is attached is a new one created on pdDoc for this
                // element.
                OPAQUE_64_BITS layoutDict = CosLayer.CosNewNull();
                ushort atomLayout = ASLayer.ASAtomFromString("Layout"), atomWidth = ASLayer.ASAtomFromString("Width"), atomHeight = ASLayer.ASAtomFromString("Height"),
                    atomBBox = ASLayer.ASAtomFromString("BBox"), atomPlacement = ASLayer.ASAtomFromString("Placement");
                if (!InternalModelUtil.GetDirectlyAttachedAttributeObjectDictionary(pdsElement, atomLayout, ref layoutDict))
                    layoutDict = InternalModelUtil.CreatePdsAttributeObjectDictionary(pdDoc, pdsElement, atomLayout);

                ushort atomAuto = ASLayer.ASAtomFromString("Auto");
                if (extendedAttributes.GetWidth() != string.Empty)
                {
                    // The literal "Auto" is stored as the name /Auto. Any other text goes through
                    // int.Parse, so "200" becomes the integer 200 passed to CosNewFixed, while
                    // text such as "12.5" or "abc" throws FormatException.
                    if (extendedAttributes.GetWidth() == "Auto")
                        CosLayer.CosDictPut(layoutDict, atomWidth, CosLayer.CosNewName(cosDoc, 0, atomAuto));
                    else
                    {
                        int width = int.Parse(extendedAttributes.GetWidth());
                        CosLayer.CosDictPut(layoutDict, atomWidth, CosLayer.CosNewFixed(cosDoc, 0, width));
                    }
                }
                else
                    InternalModelUtil.DestroyCosObjEntryInDictionary(layoutDict, atomWidth);

                if (extendedAttributes.GetHeight() != string.Empty)
                {
                    // Height follows the same rule as Width: "Auto" becomes a name, and any other
                    // non-empty text must parse as an integer.
                    if (extendedAttributes.GetHeight() == "Auto")
                        CosLayer.CosDictPut(layoutDict, atomHeight, CosLayer.CosNewName(cosDoc, 0, atomAuto));
                    else
                    {
                        int height = int.Parse(extendedAttributes.GetHeight());
                        CosLayer.CosDictPut(layoutDict, atomHeight, CosLayer.CosNewFixed(cosDoc, 0, height));
                    }
                }
                else
                    InternalModelUtil.DestroyCosObjEntryInDictionary(layoutDict, atomHeight);

                if (extendedAttributes.GetBoundingBox() != string.Empty)
                {
                    // Any existing BBox entry is removed before a new four-element array replaces
                    // it.
                    InternalModelUtil.DestroyCosObjEntryInDictionary(layoutDict, atomBBox);

                    ASFixedRect bbox = new ASFixedRect();
                    // The parser fills the rectangle in left, bottom, right, top order. The array
                    // below keeps that order at indices 0 to 3.
                    ModelUtil.ParseBBoxString(extendedAttributes.GetBoundingBox(), ref bbox.left, ref bbox.bottom, ref bbox.right, ref bbox.top);

                    OPAQUE_64_BITS bboxArray = CosLayer.CosNewArray(cosDoc, 0, 4);
                    // The array is put into the dictionary first and then filled by index through
                    // the same Cos object handle.
                    CosLayer.CosDictPut(layoutDict, atomBBox, bboxArray);
                    CosLayer.CosArrayPut(bboxArray, 0, CosLayer.CosNewFixed(cosDoc, 0, bbox.left));
                    CosLayer.CosArrayPut(bboxArray, 1, CosLayer.CosNewFixed(cosDoc, 0, bbox.bottom));
                    CosLayer.CosArrayPut(bboxArray, 2, CosLayer.CosNewFixed(cosDoc, 0, bbox.right));
                    CosLayer.CosArrayPut(bboxArray, 3, CosLayer.CosNewFixed(cosDoc, 0, bbox.top));
                }
                else
                    InternalModelUtil.DestroyCosObjEntryInDictionary(layoutDict, atomBBox);

                // Placement text is turned into an atom and written as a name object as it stands.
                // No check limits it to a fixed set of values here.
                if (extendedAttributes.GetPlacement() != string.Empty)
                    CosLayer.CosDictPut(layoutDict, atomPlacement, CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString(extendedAttributes.GetPlacement())));
                else
                    InternalModelUtil.DestroyCosObjEntryInDictionary(layoutDict, atomPlacement);

                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Table overload. The cast routes the call to the bounded overload first, so width,
        /// height, bounding box and placement are written before the Table dictionary is handled.
        /// </summary>
        private void SetPdsElementExtendedAttributes(OPAQUE_64_BITS pdsElement, ITableTagExtendedAttributes extendedAttributes)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Begin");

            SetPdsElementExtendedAttributes(pdsElement, (IBoundedTagExtendedAttributes)extendedAttributes);

            // When no summary is present, the entire Table attribute dictionary is removed, along
            // with any other keys it held.
            if (!extendedAttributes.HasSummary())
                InternalModelUtil.RemoveDirectlyAttachedAttributeObjectDictionary(pdsElement, ASLayer.ASAtomFromString("Table"));
            else
            {
                OPAQUE_64_BITS tableDict = CosLayer.CosNewNull();
                ushort atomTable = ASLayer.ASAtomFromString("Table"), atomSummary = ASLayer.ASAtomFromString("Summary");
                if (!InternalModelUtil.GetDirectlyAttachedAttributeObjectDictionary(pdsElement, atomTable, ref tableDict))
                    tableDict = InternalModelUtil.CreatePdsAttributeObjectDictionary(pdDoc, pdsElement, atomTable);

                // Summary is cleared first, so both branches below write a fresh entry.
                InternalModelUtil.DestroyCosObjEntryInDictionary(tableDict, atomSummary);

                // A non-empty summary is encoded into a native PD text buffer, and its length
                // comes back through textLength. The buffer is released with ASfree once
                // CosNewString has used it. A present but empty summary still gets an empty string
                // entry, which keeps it apart from "no summary".
                if (extendedAttributes.GetSummary() != string.Empty)
                {
                    int textLength = 0;
                    IntPtr pdTextBuffer = InternalModelUtil.GetPDTextBuffer(extendedAttributes.GetSummary(), ref textLength);
                    CosLayer.CosDictPut(tableDict, atomSummary, CosLayer.CosNewString(cosDoc, 0, pdTextBuffer, textLength));
                    ASLayer.ASfree(pdTextBuffer);
                }
                else
                    CosLayer.CosDictPut(tableDict, atomSummary, CosLayer.CosNewString(cosDoc, 0, InternalModelUtil.NULL, 0));

                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Form overload for the PrintField attribute dictionary, which holds Role, checked and
        /// Desc. The dictionary is dropped only when the role is empty and no description is
        /// present.
        /// </summary>
        private void SetPdsElementExtendedAttributes(OPAQUE_64_BITS pdsElement, IFormTagExtendedAttributes extendedAttributes)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Begin");

            if ((extendedAttributes.GetRole() == string.Empty) && (!extendedAttributes.HasDescription()))
                InternalModelUtil.RemoveDirectlyAttachedAttributeObjectDictionary(pdsElement, ASLayer.ASAtomFromString("PrintField"));
            else
            {
                OPAQUE_64_BITS fieldDict = CosLayer.CosNewNull();
                ushort atomPrintField = ASLayer.ASAtomFromString("PrintField");
                if (!InternalModelUtil.GetDirectlyAttachedAttributeObjectDictionary(pdsElement, atomPrintField, ref fieldDict))
                    fieldDict = InternalModelUtil.CreatePdsAttributeObjectDictionary(pdDoc, pdsElement, atomPrintField);

                // handle Role & Checked
                if (extendedAttributes.GetRole() != string.Empty)
                {
                    // Role is stored as a name made from the role text. A checked entry is kept
                    // only alongside a Role; without a role, both keys are removed.
                    CosLayer.CosDictPut(fieldDict, ASLayer.ASAtomFromString("Role"), CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString(extendedAttributes.GetRole())));

                    if (extendedAttributes.GetChecked() != string.Empty)
                        CosLayer.CosDictPut(fieldDict, ASLayer.ASAtomFromString("checked"), CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString(extendedAttributes.GetChecked())));
                    else
                        InternalModelUtil.DestroyCosObjEntryInDictionary(fieldDict, ASLayer.ASAtomFromString("checked"));
                }
                else
                {
                    InternalModelUtil.DestroyCosObjEntryInDictionary(fieldDict, ASLayer.ASAtomFromString("Role"));
                    InternalModelUtil.DestroyCosObjEntryInDictionary(fieldDict, ASLayer.ASAtomFromString("checked"));
                }

                // handle NameDescription attribute
                ushort atomDesc = ASLayer.ASAtomFromString("Desc");
                // Desc is always cleared first and is rewritten only when a description is
                // present. A dictionary kept for Role alone therefore loses any earlier Desc.
                InternalModelUtil.DestroyCosObjEntryInDictionary(fieldDict, atomDesc);

                if (extendedAttributes.HasDescription())
                {
                    // An empty description is written as a zero-length string, so "present but
                    // empty" stays distinct from absent. Non-empty text uses the same allocate,
                    // write and ASfree sequence as the table summary.
                    if (extendedAttributes.GetDescription() != string.Empty)
                    {
                        int textLength = 0;
                        IntPtr pdTextBuffer = InternalModelUtil.GetPDTextBuffer(extendedAttributes.GetDescription(), ref textLength);
                        CosLayer.CosDictPut(fieldDict, atomDesc, CosLayer.CosNewString(cosDoc, 0, pdTextBuffer, textLength));
                        ASLayer.ASfree(pdTextBuffer);
                    }
                    else
                        CosLayer.CosDictPut(fieldDict, atomDesc, CosLayer.CosNewString(cosDoc, 0, InternalModelUtil.NULL, 0));
                }

                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Runs three passes over virtualTags, and their order matters. The first pass creates
        /// structure elements for tags marked Add and records them in tagIDToPdsElement by tag ID.
        /// The second pass links elements into chains under pdsStructTreeRoot and needs those new
        /// entries already present. The third pass copies each resolved element back onto its
        /// VirtualTag.
        /// </summary>
        private void BuildPdsElementsAncestryChainMap()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildPdsElementsAncestryChainMap", "Begin");

            IDictionaryEnumerator myEnumerator = virtualTags.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                VirtualTag t = (VirtualTag)myEnumerator.Value;
                if (t.changeType == ChangeType.Add)
                {
                    OPAQUE_64_BITS pdsElement = CosLayer.CosNewNull();
                    CreatePdsElement(t.tag, ref pdsElement);
                    // Only Add tags get a new element here. Other tags are expected to reach
                    // tagIDToPdsElement through the chain-building calls below.
                    tagIDToPdsElement[t.tag.GetID()] = pdsElement;
                }
            }

            myEnumerator = virtualTags.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                VirtualTag vt = (VirtualTag)myEnumerator.Value;
                InternalModelUtil.BuildPdsElementAncestryChainMap(vt.tag, pdsStructTreeRoot, tagIDToPdsElement);

                // Enumerating a tag yields its child model elements. Non-tag children such as
                // content come back null from the as-cast and are skipped.
                foreach (IModelElement me in vt.tag)
                {
                    ITag t = me as ITag;
                    if (t != null)
                        InternalModelUtil.BuildPdsElementAncestryChainMap(t, pdsStructTreeRoot, tagIDToPdsElement);
                }
            }

            // When processTagRoot is set, the root's recorded direct children and the document's
            // current top-level tags also go through the chain builder. Some of them may already
            // have been handled above.
            if (processTagRoot)
            {
                int rootTagDirectChildrenCount = elementCollections.rootTagDirectChildren.Count;
                for (int i = 0; i < rootTagDirectChildrenCount; i++)
                {
                    ITag t = (ITag)elementCollections.rootTagDirectChildren[i];
                    InternalModelUtil.BuildPdsElementAncestryChainMap(t, pdsStructTreeRoot, tagIDToPdsElement);
                }
                //special cases
                foreach (ITag t in model.GetDoc().GetTags())
                    InternalModelUtil.BuildPdsElementAncestryChainMap(t, pdsStructTreeRoot, tagIDToPdsElement);
            }

            myEnumerator = virtualTags.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                VirtualTag vt = (VirtualTag)myEnumerator.Value;
                // The entry is unboxed straight from the map, so every virtual tag's ID must have
                // an element in tagIDToPdsElement by this point.
                vt.pdsElement = (OPAQUE_64_BITS)tagIDToPdsElement[vt.tag.GetID()];
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildPdsElementsAncestryChainMap", "Finish");
        }

        /// <summary>
        /// Records a tag in virtualTags at most once. The change type comes from comparing the
        /// tag's current parent with its original Acrobat parent ID, where -1 means there was none.
        /// No parent now but one before gives Delete. A parent now but -1 before gives Add, and
        /// both present gives Modify. No parent in either case records nothing.
        /// </summary>
        private void AddVirtualTag(ITag tag, bool userExplicitlyChanged)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddVirtualTag", "Begin");

            VirtualTag vt = (VirtualTag)virtualTags[tag.GetID()];
            if (vt == null)
            {
                // The tag's ModelElementInfo is looked up by ID and is expected to exist for any
                // tag passed here.
                ModelElementInfo meInfo = (ModelElementInfo)elementCollections.modelElementsInfo[tag.GetID()];

                if (tag.GetParent() == null)
                {
                    if (meInfo.GetAcrobatParentID() != -1)
                        virtualTags[tag.GetID()] = new VirtualTag(tag, ChangeType.Delete, userExplicitlyChanged);
                }
                else
                {
                    if (meInfo.GetAcrobatParentID() == -1)
                        virtualTags[tag.GetID()] = new VirtualTag(tag, ChangeType.Add, userExplicitlyChanged);
                    else
                        virtualTags[tag.GetID()] = new VirtualTag(tag, ChangeType.Modify, userExplicitlyChanged);
                }
            }
            else
            {
                // A repeat call never changes the recorded change type. It can only set
                // userExplicitlyChanged to true and never clears it. For example, a first call
                // with false and a second with true leaves the flag true.
                if (userExplicitlyChanged)
                    vt.userExplicitlyChanged = true;
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddVirtualTag", "Finish");
        }

        /// <summary>
        /// For each changed page, the form XObject containers are built first when the page has
        /// such objects. The page's current sorted leaf elements are then walked. Any leaf without
        /// a container gets one that pairs it with its current tag or, when it has no tag, its
        /// artifact. The walk also registers the tags it reaches so their page references get
        /// updated.
        /// </summary>
        private void BuildChangedPagesRemainingVirtualContainersAndVirtualTags()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildChangedPagesRemainingVirtualContainersAndVirtualTags", "Begin");

            IDictionaryEnumerator myEnumerator = virtualPages.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                VirtualPage vp = (VirtualPage)myEnumerator.Value;
                if (vp.hasContentFormXObjs) BuildFormXObjectVirtualContainers(vp);
                int elements = vp.currentSortedLeafElements.Count;
                for (int i = 0; i < elements; i++)
                {
                    IPageContentElement pce = (IPageContentElement)vp.currentSortedLeafElements[i];
                    // modelElementIDToVirtualContainer is the same map passed into each
                    // VirtualContainer constructor. This check skips leaves already present in it,
                    // such as those covered by the form XObject pass.
                    if (!modelElementIDToVirtualContainer.Contains(pce.GetID()))
                    {
                        IArtifact artifact = null;
                        ITag tag = InternalModelUtil.GetCurrentTag(pce);
                        if (tag != null)
                        {
                            VirtualTag vt = (VirtualTag)virtualTags[tag.GetID()];
                            // A tag first reached through page content is recorded as
                            // ModifyPageReferencesOnly, with userExplicitlyChanged false.
                            if (vt == null)
                                virtualTags[tag.GetID()] = new VirtualTag(tag, ChangeType.ModifyPageReferencesOnly, false);
                            else
                            {
                                // A tag whose only change was its attributes now also has changed
                                // page content, so it is raised to Modify. Add, Delete and Modify
                                // are left as they are.
                                if (vt.changeType == ChangeType.ModifyAttributesOnly)
                                    vt.changeType = ChangeType.Modify;
                            }
                        }
                        else artifact = InternalModelUtil.GetCurrentArtifact(pce);
                        VirtualContainer vc = new VirtualContainer(pce, tag, artifact, modelElementIDToVirtualContainer, vp.hasContentFormXObjs);
                        AddToVirtualContainersListPerPageMap(vc);
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildChangedPagesRemainingVirtualContainersAndVirtualTags", "Finish");
        }

        /// <summary>
        /// A null collection means the page has no top-level form XObjects and adds nothing. For
        /// each top-level object, one container pairs it with itself. Each other member of its
        /// group then gets a container paired with that top-level object. The identity check stops
        /// the top-level object from being added twice.
        /// </summary>
        private void BuildFormXObjectVirtualContainers(VirtualPage vp)
        {
            ICollection topLevelFormXObjs = formXObjectCloningHandler.GetTopLevelFormXObjects(vp.pageNum);
            if (topLevelFormXObjs != null)
            {
                foreach (IFormXObject topLevelFormXObj in topLevelFormXObjs)
                {
                    VirtualContainer vc = new VirtualContainer(topLevelFormXObj, topLevelFormXObj, modelElementIDToVirtualContainer);
                    AddToVirtualContainersListPerPageMap(vc);

                    ICollection formXObjGroup = formXObjectCloningHandler.GetFormXObjectGroup(topLevelFormXObj);
                    foreach (IFormXObject formXObj in formXObjGroup)
                    {
                        if (formXObj != topLevelFormXObj)
                        {
                            vc = new VirtualContainer(topLevelFormXObj, formXObj, modelElementIDToVirtualContainer);
                            AddToVirtualContainersListPerPageMap(vc);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Does nothing beyond logging when no bookmark changed. The steps run in a required order.
        /// The map comes first because every later step finds Cos objects by bookmark ID. Unlinking
        /// comes before re-linking, so the re-link steps can append children in the model's current
        /// order. Titles, destinations and open state are set last, on the final tree.
        /// </summary>
        private void ApplyBookmarksChanges()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyBookmarksChanges", "Begin");

            if (virtualBookmarks.Count == 0)
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyBookmarksChanges", "Finish");
            else
            {
                BuildOriginalBookmarksCosObjMap();

                HandleDeletedBookmarks();
                RemoveChildrenOfModifiedBookmarks();
                HandleModifiedBookmarks();
                HandleAddedBookmarks();

                // handle bookmarks attributes (Title and Dest(ViewerDestination)) 
                HandleBookmarksAttributes();

                // handle bookmarks open status
                UpdateBookmarksOpenStatus();

                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyBookmarksChanges", "Finish");
            }
        }

        /// <summary>
        /// Opens every top-level bookmark, meaning those whose parent is the document's bookmark
        /// collection, and then closes every deeper bookmark in sortedCurrentBookmarksList. For
        /// example, a top-level A with child B ends with A open and B closed. The parent check
        /// keeps the second loop from closing the top-level bookmarks the first loop opened.
        /// </summary>
        private void UpdateBookmarksOpenStatus()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateBookmarksOpenStatus", "Begin");

            IBookmarks bookmarks = model.GetDoc().GetBookmarks();
            foreach (IBookmark bm in bookmarks)
            {
                OPAQUE_64_BITS bmCosObj = (OPAQUE_64_BITS)bookmarkIDToBookmarkCosObj[bm.GetID()];
                PDLayer.PDBookmarkSetOpen(bmCosObj, 1);
            }

            foreach (IBookmark bm in sortedCurrentBookmarksList)
            {
                if (bm.GetParent() != bookmarks)
                {
                    OPAQUE_64_BITS bmCosObj = (OPAQUE_64_BITS)bookmarkIDToBookmarkCosObj[bm.GetID()];
                    PDLayer.PDBookmarkSetOpen(bmCosObj, 0);
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdateBookmarksOpenStatus", "Finish");
        }

        /// <summary>
        /// Rewrites title and destination only for original bookmarks marked Modify or
        /// ModifyAttributesOnly. Added bookmarks already got both when they were created in the map
        /// step, and deleted ones are skipped.
        /// </summary>
        private void HandleBookmarksAttributes()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleBookmarksAttributes", "Begin");
            int count = sortedOriginalVirtualBookmarksList.Count;
            for (int i = 0; i < count; i++)
            {
                VirtualBookmark vb = (VirtualBookmark)sortedOriginalVirtualBookmarksList[i];
                if ((vb.changeType == ChangeType.Modify) || (vb.changeType == ChangeType.ModifyAttributesOnly))
                {
                    InternalModelUtil.SetBookmarkTitle(vb.bookmark.GetTitle(), ref vb.bookmarkCosObj);
                    InternalModelUtil.SetBookmarkViewDestination(pdDoc, vb.bookmark.GetDestination(), ref vb.bookmarkCosObj);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleBookmarksAttributes", "Finish");
        }

        /// <summary>
        /// Appends each added bookmark's current children under its new Cos object, in model order.
        /// Every child must already be in bookmarkIDToBookmarkCosObj, and the map step provides
        /// that for both original and added bookmarks. An added bookmark is linked into the tree
        /// only through the pass that handles its parent.
        /// </summary>
        private void HandleAddedBookmarks()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleAddedBookmarks", "Begin");
            int count = sortedAddedVirtualBookmarksList.Count;
            for (int i = 0; i < count; i++)
            {
                VirtualBookmark vb = (VirtualBookmark)sortedAddedVirtualBookmarksList[i];
                foreach (IBookmark bm in vb.bookmark)
                {
                    OPAQUE_64_BITS bmCosObj = (OPAQUE_64_BITS)bookmarkIDToBookmarkCosObj[bm.GetID()];
                    PDLayer.PDBookmarkAddChild(vb.bookmarkCosObj, bmCosObj);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleAddedBookmarks", "Finish");
        }

        /// <summary>
        /// When processBookmarkRoot is set, the document's current top-level bookmarks are appended
        /// under the bookmark root in their current order. Then each original bookmark marked
        /// Modify gets its current children appended beneath it. Those parents had their old
        /// children unlinked by the previous step.
        /// </summary>
        private void HandleModifiedBookmarks()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleModifiedBookmarks", "Begin");
            //special cases
            if (processBookmarkRoot)
            {
                foreach (IBookmark bm in model.GetDoc().GetBookmarks())
                {
                    OPAQUE_64_BITS bmCosObj = (OPAQUE_64_BITS)bookmarkIDToBookmarkCosObj[bm.GetID()];
                    PDLayer.PDBookmarkAddChild(bookmarkRootCosObj, bmCosObj);
                }
            }
            int count = sortedOriginalVirtualBookmarksList.Count;
            for (int i = 0; i < count; i++)
            {
                VirtualBookmark vb = (VirtualBookmark)sortedOriginalVirtualBookmarksList[i];
                if (vb.changeType == ChangeType.Modify)
                {
                    foreach (IBookmark bm in vb.bookmark)
                    {
                        OPAQUE_64_BITS bmCosObj = (OPAQUE_64_BITS)bookmarkIDToBookmarkCosObj[bm.GetID()];
                        PDLayer.PDBookmarkAddChild(vb.bookmarkCosObj, bmCosObj);
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleModifiedBookmarks", "Finish");
        }

        /// <summary>
        /// Walks the original bookmarks from last to first. For each one marked Modify, it unlinks
        /// the children recorded under its ID in originalBookmarkIDToOriginalChildren. A missing
        /// entry means there is nothing to unlink. The recorded entries are bookmarks that are
        /// resolved to Cos objects through the ID map.
        /// </summary>
        private void RemoveChildrenOfModifiedBookmarks()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "RemoveChildrenOfModifiedBookmarks", "Begin");
            int count = sortedOriginalVirtualBookmarksList.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                VirtualBookmark vb = (VirtualBookmark)sortedOriginalVirtualBookmarksList[i];
                if (vb.changeType == ChangeType.Modify)
                {
                    IList originalChildrenCosObj = (IList)originalBookmarkIDToOriginalChildren[vb.bookmark.GetID()];
                    if (originalChildrenCosObj != null)
                    {
                        foreach (IBookmark bm in originalChildrenCosObj)
                        {
                            OPAQUE_64_BITS bmCosObj = (OPAQUE_64_BITS)bookmarkIDToBookmarkCosObj[bm.GetID()];
                            PDLayer.PDBookmarkUnlink(bmCosObj);
                        }
                    }
                }
            }
            //special cases
            if (processBookmarkRoot)
            {
                count = elementCollections.rootBookmarkDirectChildren.Count;
                for (int i = count - 1; i >= 0; i--)
                {
                    IBookmark bm = (IBookmark)elementCollections.rootBookmarkDirectChildren[i];
                    OPAQUE_64_BITS bmCosObj = (OPAQUE_64_BITS)bookmarkIDToBookmarkCosObj[bm.GetID()];
                    PDLayer.PDBookmarkUnlink(bmCosObj);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "RemoveChildrenOfModifiedBookmarks", "Finish");
        }

        /// <summary>
        /// For each original bookmark marked Delete, its action is destroyed when valid and the
        /// bookmark is unlinked. This runs before the children of modified bookmarks are detached.
        /// </summary>
        private void HandleDeletedBookmarks()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleDeletedBookmarks", "Begin");
            int count = sortedOriginalVirtualBookmarksList.Count;
            for (int i = count - 1; i >= 0; i--)
            {
                VirtualBookmark vb = (VirtualBookmark)sortedOriginalVirtualBookmarksList[i];
                if (vb.changeType == ChangeType.Delete)
                {
                    OPAQUE_64_BITS actionCosObj = PDLayer.PDBookmarkGetAction(vb.bookmarkCosObj);
                    if (PDLayer.PDActionIsValid(actionCosObj) == 1)
                        PDLayer.PDActionDestroy(actionCosObj);
                    PDLayer.PDBookmarkUnlink(vb.bookmarkCosObj);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleDeletedBookmarks", "Finish");
        }

        /// <summary>
        /// Gives every bookmark ID a Cos object and sets vb.bookmarkCosObj for each changed
        /// bookmark. Originals are matched by position: the Cos object at index i, collected from
        /// bookmarkRootCosObj, is taken as the model bookmark at index i of
        /// sortedOriginalBookmarksList. Both lists must therefore hold the same bookmarks in the
        /// same order.
        /// </summary>
        private void BuildOriginalBookmarksCosObjMap()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildOriginalBookmarksCosObjMap", "Begin");
            //We rely on the tree order
            IList originalBookmarkCosObjList = new ArrayList();
            InternalModelUtil.BuildSortedOriginalBookmarkCosObjs(bookmarkRootCosObj, originalBookmarkCosObjList);
            int num = originalBookmarkCosObjList.Count;
            for (int i = 0; i < num; i++)
            {
                OPAQUE_64_BITS bmCosObj = (OPAQUE_64_BITS)originalBookmarkCosObjList[i];
                IBookmark bm = (IBookmark)sortedOriginalBookmarksList[i];
                bookmarkIDToBookmarkCosObj[bm.GetID()] = bmCosObj;
                VirtualBookmark vb = (VirtualBookmark)virtualBookmarks[bm.GetID()];
                if (vb != null)
                    vb.bookmarkCosObj = bmCosObj;
            }
            IDictionaryEnumerator myEnumerator = virtualBookmarks.GetEnumerator();
            while (myEnumerator.MoveNext())
            {
                VirtualBookmark vb = (VirtualBookmark)myEnumerator.Value;
                // Each added bookmark gets a new Cos object under the bookmark root, built from
                // its title text. The text buffer is freed once the call returns.
                if (vb.changeType == ChangeType.Add)
                {
                    int textLength = 0;
                    IntPtr textPtr = InternalModelUtil.GetPDTextBuffer(vb.bookmark.GetTitle(), ref textLength);
                    OPAQUE_64_BITS bmCosObj = PDLayer.PDBookmarkAddNewChild(bookmarkRootCosObj, textPtr);
                    ASLayer.ASfree(textPtr);

                    // The destination is set while the new bookmark is still linked under the
                    // root.
                    InternalModelUtil.SetBookmarkViewDestination(pdDoc, vb.bookmark.GetDestination(), ref bmCosObj);

                    // The bookmark is then unlinked and left detached, so it enters the tree only
                    // when its parent's pass appends it in the right place.
                    PDLayer.PDBookmarkUnlink(bmCosObj);

                    bookmarkIDToBookmarkCosObj[vb.bookmark.GetID()] = bmCosObj;
                    vb.bookmarkCosObj = bmCosObj;
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildOriginalBookmarksCosObjMap", "Finish");
        }
    }
}
