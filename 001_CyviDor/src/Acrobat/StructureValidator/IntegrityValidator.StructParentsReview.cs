/*
 * Repairs structure bookkeeping in a tagged PDF through the Acrobat SDK wrappers. It covers page
 * and form XObject StructParents arrays in the parent tree, MCIDs on marked-content containers,
 * annotation StructParent entries, the kids of the structure tree root, and the page tree.
 * ReviewStructParentsInPages acquires pages one by one through taggedPdeContainerRetriever and
 * compares the MCIDs found in content (_pagesAndIdsHashtable) with those the tags tree references
 * (_pagesAndMCIDsFromPDSHashtable). It nulls and trims unmatched array slots and strips MCIDs from
 * the matching containers; when form tagging is supported, it hands each form on the page to
 * ReviewStructParentsInFormXObject. A shared commit flag records content edits so the next Acquire
 * or the final Release writes them back. ValidateStructure repairs or removes bad root kids,
 * ValidatePages prunes invalid page tree nodes and fixes their Count, and SaveAndReInitialize
 * saves, then reopens the file through CloseDocument.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CyviDor.Acrobat.IntegrityValidator;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Functions;
using CosType = CyviDor.Acrobat.Sdk.Enums.eCosType;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;

namespace CyviDor.Acrobat.StructureValidator
{
    public partial class IntegrityValidator
    {
        /// <summary>
        /// Strips the MCID key from every container dictionary in a content tree, depth first. Each
        /// container in the given content is edited, then a recursive call walks its own content,
        /// so containers nested at any depth lose their MCIDs. Non-container elements are skipped.
        /// Committing the edited content is left to the caller, which ReviewStructParentsInPages
        /// does by setting its commit flag right after calling this.
        /// </summary>
        private void RemoveMCIDsFromContainersInPage(IntPtr content)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveMCIDsFromContainersInPage", "Begin");
            int numElems = PDELayer.PDEContentGetNumElems(content);

            for (int pdeIdx = 0; pdeIdx < numElems; pdeIdx++)
            {
                // Both locals are reset for every element, so a dictionary or change counter read
                // for one container is never passed to the next. lastModified is filled by
                // PDEContainerGetDict and handed back unchanged to PDEContainerSetDict.
                OPAQUE_64_BITS pdeDict = CosNull;
                UInt16 lastModified = 1;

                IntPtr pde = PDELayer.PDEContentGetElem(content, pdeIdx);
                if(PDELayer.PDEObjectGetType(pde) == (uint)Sdk.Enums.ePDEType.kPDEContainer)
                {
                    // A return of 1 means the container has a dictionary to edit; containers
                    // without one are left as they are but are still recursed into below.
                    if(PDELayer.PDEContainerGetDict(pde, ref pdeDict, ref lastModified) == 1)
                    {
                        //MCID
                        CosLayer.CosDictRemove(pdeDict, this.MCID);
                        // The edited dictionary is set on the container again, together with the
                        // lastModified value read above.
                        PDELayer.PDEContainerSetDict(pde, ref pdeDict, lastModified);
                    }

                    RemoveMCIDsFromContainersInPage(PDELayer.PDEContainerGetContent(pde));
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveMCIDsFromContainersInPage", "Finish");
        }

        /// <summary>
        /// Makes one form XObject's StructParents array agree with the tags tree for the page
        /// currently acquired by taggedPdeContainerRetriever. formXObjMcidsDict holds the MCIDs
        /// found in the form's content; _pagesAndMCIDsFromPDSHashtable[page][form] holds those that
        /// structure elements reference. Unreferenced MCIDs get a null slot and lose their MCID in
        /// the content; if no usable array remains, MCIDs are removed from the whole form. The
        /// commit flag is only ever set to true here, so edits add to those already made on the
        /// page.
        /// </summary>
        private void ReviewStructParentsInFormXObject(OPAQUE_64_BITS formCos, Dictionary<int, OPAQUE_64_BITS> formXObjMcidsDict, ref bool commitLastAcquiredPDEContent)
        {
            // Page number and page object come from the retriever's current acquisition, so this
            // relies on Acquire having been called for the page that uses this form.
            int currentPageNum = taggedPdeContainerRetriever.CurrentAcquiredPageNum;
            OPAQUE_64_BITS pageCos = taggedPdeContainerRetriever.PageCosObj;

            // The form is repaired only if it has content MCIDs, the tags tree has an entry for
            // this form on this page, and at least one content MCID maps to a non-null object
            // (type 0 is treated as null throughout). Any failed check sends the form straight to
            // the MCID removal at the end.
            bool success = (formXObjMcidsDict.Count > 0 &&
                this._pagesAndMCIDsFromPDSHashtable.ContainsKey(pageCos) && this._pagesAndMCIDsFromPDSHashtable[pageCos].ContainsKey(formCos) &&
                formXObjMcidsDict.Values.Any(obj => CosLayer.CosObjGetType(obj) != 0));

            if(success)
            {
                //Fix the FormXObject Struct Parents entry.
                OPAQUE_64_BITS structParentsEntry = CosNull;
                // Returns the form's key in the parent tree and fills structParentsEntry with its
                // array; -1 means there is no usable entry and is handled like the failed checks
                // above.
                int key = GetFormXObjectStructParentsEntry(formCos, ref structParentsEntry);
                if(key == -1)
                {
                    success = false;
                }
                else
                {
                    // The form's object ID limits the container search to this form's content,
                    // whereas the page path passes -1.
                    int ID = (int)CosLayer.CosObjGetID(formCos);
                    // Keys of this dictionary are the MCIDs the tags tree references; its bool
                    // values are not read here.
                    Dictionary<int, bool> mcidOpDict = this._pagesAndMCIDsFromPDSHashtable[pageCos][formCos];
                    foreach(int mcid in formXObjMcidsDict.Keys)
                    {
                        if(!mcidOpDict.ContainsKey(mcid))
                        {
                            // The MCID is the slot index, so an untagged MCID 3 sets index 3 to
                            // null instead of shrinking the array, and every other MCID keeps its
                            // index.
                            CosLayer.CosArrayPut(structParentsEntry, mcid, CosLayer.CosNewNull());

                            Log(string.Format("Removed entry in StructParents for a FormXObject on page {0} corresponding to mcid {1}. The entry does not exist in the tags tree.", currentPageNum + 1, mcid), "Debug", "Low");

                            //Remove BDC (if present) corresponding to this MCID.
                            IntPtr container = taggedPdeContainerRetriever.GetTaggedPdeContainer(currentPageNum, mcid, ID);
                            // A zero pointer means no tagged container was found for this MCID, so
                            // only the array slot is cleared.
                            if(container != System.IntPtr.Zero)
                            {
                                OPAQUE_64_BITS containerDict = CosNull;
                                UInt16 lastModified = 1;

                                if(PDELayer.PDEContainerGetDict(container, ref containerDict, ref lastModified) == 1)
                                {
                                    OPAQUE_64_BITS mcidObj = CosLayer.CosDictGet(containerDict, MCID);
                                    // Any non-null MCID value is removed here, while the page path
                                    // below removes only integer values.
                                    if(CosLayer.CosObjGetType(mcidObj) != 0)
                                    {
                                        CosLayer.CosDictRemove(containerDict, MCID);
                                        PDELayer.PDEContainerSetDict(container, ref containerDict, lastModified);

                                        Log("Removed MCID from container", "Debug", "Low");
                                        // Setting the flag makes the next Acquire or the final
                                        // Release write the changed content back.
                                        commitLastAcquiredPDEContent |= true;
                                    }
                                }
                            }
                        }
                    }

                    //If the FormXObject has various entries in its StructParents array,
                    //at least one of which corresponds to an MCID, then it's success == true.
                    int i;
                    // Trims null slots from the tail only; nulls before the last non-null entry
                    // stay, so later indexes still match their MCIDs. Example: [a, null, b, null,
                    // null] loses indexes 4 and 3 and stops at b with i = 3, so the array is
                    // stored; [null, null] is emptied, ending with i = 0, which marks the form as
                    // failed.
                    for(i = (int)CosLayer.CosArrayLength(structParentsEntry); i > 0; i--)
                    {
                        OPAQUE_64_BITS entryCos = CosLayer.CosArrayGet(structParentsEntry, i - 1);
                        if(CosLayer.CosObjGetType(entryCos) != 0)
                        {
                            //Found an entry that is not a CosNull, while S (is valid) == true
                            //So we can stop removing from the tail.
                            break;
                        }

                        //This is the last entry, remove it.
                        CosLayer.CosArrayRemoveNth(structParentsEntry, i - 1);
                    }

                    if(i == 0)
                    {
                        //All entries are CosNull, there's nothing in this FormXObject.
                        success = false;
                    }
                    else
                    {
                        //Put the modified Array in the ParentTree
                        PDLayer.PDNumTreePut(this._parentTree, key, structParentsEntry);
                    }
                }
            }

            //If S (is valid) == false, then remove MCIDs from this FormXObject.
            if(!success)
            {
                // Reached when a check or the key lookup failed or the array ended empty. If the
                // retriever finds no PDE form for this page and form, nothing is removed and the
                // commit flag keeps its value.
                IntPtr formPdeContent = taggedPdeContainerRetriever.GetPdeForm(currentPageNum, formCos);
                if(formPdeContent != IntPtr.Zero)
                {
                    RemoveMCIDsFromFormXObject(formPdeContent, pageCos, false);
                    commitLastAcquiredPDEContent |= true;
                }
            }
        }

        /// <summary>
        /// Walks every page in order and makes its StructParents array, its content MCIDs, its
        /// tagged form XObjects and its annotations' StructParent entries agree with the tags tree.
        /// One commitLastAcquiredPDEContent flag collects the edits for the page being processed
        /// and is handed to the next Acquire and to the final Release. As a result, a page's
        /// content is written back only if it changed. _pagesAndIdsHashtable is indexed without a
        /// check, so it needs an entry for every page object, keyed again by the page itself.
        /// </summary>
        private void ReviewStructParentsInPages()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ReviewStructParentsInPages", "Begin");
            int numPages = PDLayer.PDDocGetNumPages(_pdDoc);
            bool commitLastAcquiredPDEContent = false;

            for (int pageNum = 0; pageNum < numPages; pageNum++)
            {
                // Passing the flag here commits the page acquired in the previous iteration, and
                // clearing it right after lets the new page start clean. On page 0 it is still
                // false from its declaration.
                taggedPdeContainerRetriever.Acquire(pageNum, commitLastAcquiredPDEContent);
                commitLastAcquiredPDEContent = false;

                OPAQUE_64_BITS pageCos = taggedPdeContainerRetriever.PageCosObj;

                // The per-page dictionary is keyed by content owner: the page's own key maps to
                // the MCIDs in the page content, and any other key is a form XObject.
                Dictionary<int, OPAQUE_64_BITS> pageMcidsDict = this._pagesAndIdsHashtable[pageCos][pageCos];

                // The same three checks as for forms: the page has content MCIDs, the tags tree
                // has an entry for the page's own content, and one MCID maps to a non-null object.
                bool success = (pageMcidsDict.Count > 0 &&
                    this._pagesAndMCIDsFromPDSHashtable.ContainsKey(pageCos) && this._pagesAndMCIDsFromPDSHashtable[pageCos].ContainsKey(pageCos) &&
                    pageMcidsDict.Values.Any(obj => CosLayer.CosObjGetType(obj) != 0));

                if(success)
                {
                    // The array from GetPageStructParentsEntry is edited in place and put back
                    // into the parent tree further down.
                    OPAQUE_64_BITS structParentsEntry = GetPageStructParentsEntry(pageCos);
                    Dictionary<int, bool> mcidOpDict = this._pagesAndMCIDsFromPDSHashtable[pageCos][pageCos];

                    foreach(int mcid in pageMcidsDict.Keys)
                    {
                        if(!mcidOpDict.ContainsKey(mcid))
                        {
                            // As with forms, the MCID is used as the array index, so the slot is
                            // nulled without shifting other entries.
                            CosLayer.CosArrayPut(structParentsEntry, mcid, CosLayer.CosNewNull());

                            Log(string.Format("Removed entry in StructParents for page {0} corresponding to mcid {1}. The entry does not exist in the tags tree.", pageNum + 1, mcid), "Debug", "Low");

                            // -1 as the object ID asks for a container in the page's own content
                            // rather than in a form.
                            IntPtr container = taggedPdeContainerRetriever.GetTaggedPdeContainer(pageNum, mcid, -1);
                            if(container != System.IntPtr.Zero)
                            {
                                OPAQUE_64_BITS containerDict = CosNull;
                                UInt16 lastModified = 1;

                                if(PDELayer.PDEContainerGetDict(container, ref containerDict, ref lastModified) == 1)
                                {
                                    OPAQUE_64_BITS mcidObj = CosLayer.CosDictGet(containerDict, MCID);
                                    // Only an integer MCID is removed; a container whose MCID has
                                    // another type is left alone and does not set the commit flag.
                                    if(CosLayer.CosObjGetType(mcidObj) == (uint)CosType.CosInteger)
                                    {
                                        CosLayer.CosDictRemove(containerDict, MCID);
                                        PDELayer.PDEContainerSetDict(container, ref containerDict, lastModified);

                                        Log("Removed MCID from container", "Debug", "Low");
                                        commitLastAcquiredPDEContent = true;
                                    }
                                }
                            }
                        }
                    }

                    //If the page has various entries in its StructParents array,
                    //at least one of which corresponds to an MCID, then it's success == true.
                    int i;
                    // The same tail trim as in the form path: trailing nulls are removed, the loop
                    // stops at the last non-null slot, and i is 0 only if the array became empty.
                    for(i = (int)CosLayer.CosArrayLength(structParentsEntry); i > 0; i--)
                    {
                        OPAQUE_64_BITS entryCos = CosLayer.CosArrayGet(structParentsEntry, i - 1);
                        if(CosLayer.CosObjGetType(entryCos) != 0)
                        {
                            //Found an entry that is not a CosNull, while success (is valid) == true
                            //So we can stop removing from the tail.
                            break;
                        }

                        //This is the last entry, remove it.
                        CosLayer.CosArrayRemoveNth(structParentsEntry, i - 1);
                    }

                    if(i == 0)
                    {
                        //All entries are CosNull, there's nothing in this page.
                        success = false;
                    }
                    else
                    {
                        // The parent tree key is the integer in the page's StructParents entry, so
                        // the edited array replaces the one stored under that key.
                        OPAQUE_64_BITS structParentsKeyCos = CosLayer.CosDictGet(pageCos, StructParents);
                        int key = (int)CosLayer.CosIntegerValue(structParentsKeyCos);
                        PDLayer.PDNumTreePut(this._parentTree, key, structParentsEntry);
                    }
                }

                // Reached when any check failed or the array became empty. The page's
                // StructParents entry is removed, every container in the page content loses its
                // MCID, and the content is marked for commit.
                if(!success)
                {
                    Log(string.Format("Removed StructParents for page {0}. No tagged elements exist in page, or no corresponding entry in the ParentTree", pageNum + 1), "Debug", "Low");

                    RemovePageStructParentsEntry(pageCos, pageNum);
                    RemoveMCIDsFromContainersInPage(taggedPdeContainerRetriever.PagePdeContent);
                    commitLastAcquiredPDEContent = true;
                }

                //Review Structparents entries of FormXObjects present on this page.
                if(supportFormXObjectTagging)
                {
                    Dictionary<OPAQUE_64_BITS, Dictionary<int, OPAQUE_64_BITS>> formXObjectWithTaggedContents = this._pagesAndIdsHashtable[pageCos];
                    if(formXObjectWithTaggedContents.Keys.Count > 1)
                    {   //There is more than just the page itself in this dictionary.
                        foreach(OPAQUE_64_BITS formCos in formXObjectWithTaggedContents.Keys)
                        {
                            // CosObjEqual returning 1 identifies the page's own key, which was
                            // handled above.
                            if(CosLayer.CosObjEqual(pageCos, formCos) == 1)
                            {   //Skip processing for the page itself.
                                continue;
                            }

                            //This is for a FormXObject.
                            Dictionary<int, OPAQUE_64_BITS> formXObjMcidsDict = formXObjectWithTaggedContents[formCos];
                            // Forms with no content MCIDs are skipped here;
                            // ReviewStructParentsInFormXObject would treat them as failed and
                            // strip their MCIDs.
                            if(formXObjMcidsDict.Count > 0)
                            {
                                // The flag is passed by reference so edits made inside the form
                                // are committed together with the page.
                                ReviewStructParentsInFormXObject(formCos, formXObjMcidsDict, ref commitLastAcquiredPDEContent);
                            }
                        }
                    }
                }

                //At this point the StructParent entries have been made consistent w.r.t all MCIDs in the tags tree.
                //Now review annotations (if any) in this page.

                IntPtr pdPage = taggedPdeContainerRetriever.PdPage;
                // Annotation review runs for every page, whatever the StructParents review above
                // decided.
                int numAnnots = PDLayer.PDPageGetNumAnnots(pdPage);

                for (int annotId = 0; annotId < numAnnots; annotId++)
                {
                    OPAQUE_64_BITS pdAnnot = PDLayer.PDPageGetAnnot(pdPage, annotId);

                    // Invalid annotations are skipped and keep any StructParent entry they have.
                    if(PDLayer.PDAnnotIsValid(pdAnnot) == 1)
                    {
                        OPAQUE_64_BITS structParent = CosLayer.CosDictGet(pdAnnot, StructParent);
                        // Type 0 means the annotation has no StructParent value, so there is
                        // nothing to remove.
                        if(CosLayer.CosObjGetType(structParent) != 0)
                        {
                            //The dictionary contains a value corresponding to the StructParent key.
                            if(!_annotationsAndParentsHashtable.ContainsKey(pdAnnot) || CosLayer.CosObjGetType((OPAQUE_64_BITS)_annotationsAndParentsHashtable[pdAnnot]) == 0)
                            {
                                //The _annotationsAndParentsHashtable does not contain data corresponding to this annotation, or if it does, then a
                                //parent is not determined for this annotation. Remove the StructParent entry since it is redundant.

                                Log(string.Format("Removed StructParent for annotation at index {1} on page {0}.", (pageNum + 1), annotId), "Debug", "Low");

                                // This edits the annotation dictionary, not the PDE content, so
                                // the commit flag is not set.
                                CosLayer.CosDictRemove(pdAnnot, StructParent);
                            }
                        }
                    }
                }
            }

            // Commits the last page's content if its edits set the flag; every earlier page was
            // committed by the following Acquire.
            taggedPdeContainerRetriever.Release(commitLastAcquiredPDEContent);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ReviewStructParentsInPages", "Finish");
        }

        /// <summary>
        /// Checks every kid of the structure tree root and repairs, detaches or removes the bad
        /// ones. It returns false when the root's kid count cannot be read even after one
        /// TryFixRootElement on index 0. It throws PDSElementInvalidParent when a root kid's parent
        /// entry cannot be fixed. commitLastAcquiredPDEContent collects content edits made by the
        /// repair helpers for the caller.
        /// </summary>
        private bool ValidateStructure(ref bool commitLastAcquiredPDEContent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateStructure", "Begin");
            int numKids = 0;
            bool avoidInfiniteLoop = false;
            bool retry = false;

            // The loop runs at most twice: a first failure triggers one repair of index 0, and a
            // second failure returns false.
            while(!avoidInfiniteLoop)
            {
                try
                {
                    numKids = PDSLayer.PDSTreeRootGetNumKids(_pdsStructTreeRoot);
                    avoidInfiniteLoop = true;
                }
                catch(System.Exception)
                {
                    if(!retry)
                    {
                        TryFixRootElement(_pdsStructTreeRoot, 0, ref commitLastAcquiredPDEContent);
                        retry = true;
                    }
                    else
                    {
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateStructure", "Finish");
                        return false;
                    }
                }
            }

            retry = false;
            // numKids and i are adjusted inside the loop whenever a kid is removed, so the bound
            // is reread from the root rather than kept fixed.
            for (int i = 0; i < numKids; i++)
            {
                OPAQUE_64_BITS kid = CosNull;

                try
                {
                    // A kid of type 0 is handled like a read failure and goes to the catch block
                    // for repair.
                    PDSLayer.PDSTreeRootGetKid(_pdsStructTreeRoot, i, ref kid);
                    if (CosLayer.CosObjGetType(kid) == 0)
                        throw new Exception();
                    // The retry flag is cleared after each good kid, so every index gets its own
                    // repair attempt.
                    retry = false;
                }
                catch(Exception)
                {
                    if(!retry)
                    {
                        int result = TryFixRootElement(this._pdsStructTreeRoot, i, ref commitLastAcquiredPDEContent);
                        // Result 0 moves on to the next index. Result -1 means another root
                        // element was deleted, so the count is reread and i is decremented, which
                        // reads the element that shifted into slot i. Any other result also moves
                        // on.
                        switch(result)
                        {
                            case  0:    break;    //Root element fixed.
                            case -1:    //An additional root element was deleted.
                                        numKids = PDSLayer.PDSTreeRootGetNumKids(_pdsStructTreeRoot);
                                        i--;    //Retry the same element.
                                        break;  //The rest of the elements are shifted towards the head by one position.
                        }
                        continue;
                    }
                    else
                    {
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateStructure", "Finish");
                        return false;
                    }
                }

                // A direct kid cannot be repaired in place, so it is detached from its parent.
                // numKids is then read again from the root.
                if(CosLayer.CosObjIsIndirect(kid) == 0)
                {
                    //If the element is not indirect, break the parent link by brute force.
                    Log("PDS Element is not an indirect dictionary, removing from parent using brute force!", "Debug", "Low");
                    RemoveElementFromParent(_pdsStructTreeRoot, i);

                    //Since the element is not indirect, we cannot fix/restore it. So we can only remove from the tail.
                    //If there was no kid with index i , formerly then the PDSTreeRootGetKid throws an exception.
                    //So from now on, there exists a kid with index 'i', so changing the bounds of the loop is safe.
                    //Terminology: Head means i = 0, Tail means i = numKids.
                    numKids = PDSLayer.PDSTreeRootGetNumKids(_pdsStructTreeRoot);
                    i--;    //Retry the same element.
                }
                else
                {
                    // Validate and fix the parent entry
                    if(!_cosObjectsAndTags.ContainsKey(kid) && !ValidateAndFixParentEntry(kid, _pdsStructTreeRoot))
                    {
                        // Unable to fix the parent entry for the Tag root element; Throwing Exception.
                        throw new PDSElementInvalidParent("Unable to fix parent entry for a root tree tag (index = " + i + ").\nTry deleting the tags root and retagging the document.");
                    }

                    // Runs after the parent entry check, which is skipped for kids already in
                    // _cosObjectsAndTags. On failure the index goes to TryFixRootElement. Only a
                    // -1 result rereads the count and retries index i; any other result moves on
                    // to the next kid.
                    if(!ValidateAndFixElement(kid, 0, ref commitLastAcquiredPDEContent))
                    {
                        //Root element fix failed, remove it.
                        switch(TryFixRootElement(this._pdsStructTreeRoot, i, ref commitLastAcquiredPDEContent))
                        {
                            case -1:    //An additional root element was deleted.
                                        numKids = PDSLayer.PDSTreeRootGetNumKids(_pdsStructTreeRoot);
                                        i--;    //Retry the same element.
                                        break;  //The rest of the elements are shifted towards the head by one position.
                        }
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidateStructure", "Finish");
            return true;
        }

        /// <summary>
        /// Accepts a page tree node only if it is a dictionary whose Type is a name equal to Pages,
        /// whose Kids is an array and whose Count is an integer. The contents of Kids and the Count
        /// value are checked by ValidatePages.
        /// </summary>
        private bool IsValidPagesObj(OPAQUE_64_BITS pagesCos)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidPagesObj", "Begin");
            if (CosLayer.CosObjGetType(pagesCos) == (uint)CosType.CosDict)
            {
                OPAQUE_64_BITS typeCos = CosLayer.CosDictGet(pagesCos, Type);
                OPAQUE_64_BITS kidsCos = CosLayer.CosDictGet(pagesCos, Kids);
                OPAQUE_64_BITS countCos = CosLayer.CosDictGet(pagesCos, Count);
                if (CosLayer.CosObjGetType(typeCos) == (uint)CosType.CosName && CosLayer.CosObjGetType(kidsCos) == (uint)CosType.CosArray &&
                    CosLayer.CosObjGetType(countCos) == (uint)CosType.CosInteger)
                {
                    if (CosLayer.CosNameValue(typeCos) == this.Pages)
                    {
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidPagesObj", "Finish");
                        return true;
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidPagesObj", "Finish");
            return false;
        }

        /// <summary>
        /// Accepts a dictionary whose Type is a name equal to Page; no other key is checked.
        /// </summary>
        private bool IsValidPageObj(OPAQUE_64_BITS pageCos)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidPageObj", "Begin");
            if (CosLayer.CosObjGetType(pageCos) == (uint)CosType.CosDict)
            {
                OPAQUE_64_BITS typeCos = CosLayer.CosDictGet(pageCos, Type);
                if (CosLayer.CosObjGetType(typeCos) == (uint)CosType.CosName)
                {
                    if (CosLayer.CosNameValue(typeCos) == this.Page)
                    {
                        LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidPageObj", "Finish");
                        return true;
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "IsValidPageObj", "Finish");
            return false;
        }

        /// <summary>
        /// Recursively validates a page tree node. It returns false without changes if the node is
        /// not a valid Pages object; otherwise it removes each invalid kid, adds the valid leaf
        /// pages below to CalcCount, fixes this node's Count and returns true. CalcCount is added
        /// to, not set, so callers pass 0, as the nested call does with temp. Example: Kids [Page,
        /// Pages holding 3 valid pages, an integer] with Count 5 drops the integer, totals 1 + 3 =
        /// 4 and rewrites Count to 4.
        /// </summary>
        private bool ValidatePages(OPAQUE_64_BITS pagesCos, ref int CalcCount)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidatePages", "Begin");
            if (!IsValidPagesObj(pagesCos))
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidatePages", "Finish");
                return false;
            }
            OPAQUE_64_BITS kidsCos = CosLayer.CosDictGet(pagesCos, Kids);
            OPAQUE_64_BITS countCos = CosLayer.CosDictGet(pagesCos, Count);

            int numKids = CosLayer.CosArrayLength(kidsCos);

            for (int i = 0; i < numKids; i++)
            {
                OPAQUE_64_BITS kidCos = CosLayer.CosArrayGet(kidsCos, i);
                bool remove = false;

                try
                {
                    if (CosLayer.CosObjGetType(kidCos) != (uint)CosType.CosDict)
                    {
                        remove = true;
                    }
                    else
                    {
                        OPAQUE_64_BITS typeCos = CosLayer.CosDictGet(kidCos, Type);
                        if (CosLayer.CosObjGetType(typeCos) != (uint)CosType.CosName)
                            remove = true;
                        else
                        {
                            // A nested Pages node is counted in its own temp, so its Count is
                            // compared against its subtotal only. A nested node that fails
                            // IsValidPagesObj returns before counting, leaving temp at 0.
                            if (CosLayer.CosNameValue(typeCos) == this.Pages) // Nested pages objects
                            {
                                int temp = 0;
                                remove = !ValidatePages(kidCos, ref temp);
                                CalcCount += temp;
                            }
                            else if (CosLayer.CosNameValue(typeCos) == this.Page)  // Page
                            {
                                remove = !IsValidPageObj(kidCos);
                                if (!remove)
                                    CalcCount++;
                            }
                            else
                            {
                                remove = true;
                            }
                        }
                    }
                }
                catch(Exception)
                {
                    // Any exception while inspecting a kid marks it for removal instead of
                    // stopping the walk.
                    remove = true;
                }

                if(remove)
                {
                    // The number logged is the kid's position in this Kids array plus one, not a
                    // page number in the document.
                    Log(string.Format("Page {0} is corrupt, removing page.", i + 1), "Debug", "Low");
                    // Not a valid page/pages object, remove the page object
                    OPAQUE_64_BITS temp = CosLayer.CosArrayGet(kidsCos, i);
                    // After removal the next kid moves into index i, so numKids and i are both
                    // decremented to read that slot next instead of skipping it.
                    CosLayer.CosArrayRemoveNth(kidsCos, i);
                    CosLayer.CosObjDestroy(temp);
                    numKids = numKids - 1;
                    i = i - 1;
                    _bNeedsSave = true;
                }
            }

            // Removed kids and empty subtrees lower the total, so Count is rewritten whenever it
            // differs from the pages actually found, and _bNeedsSave records the change.
            if (CalcCount != CosLayer.CosIntegerValue(countCos))
            {
                // Fix the page count
                Log(string.Format("Adjusting page count to {0}.", CalcCount), "Debug", "Low");
                CosLayer.CosDictPut(pagesCos, Count, CosLayer.CosNewInteger(_cosDoc, 0, CalcCount));
                _bNeedsSave = true;
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "ValidatePages", "Finish");
            return true;
        }

        /// <summary>
        /// Closes the currently open doc
        /// </summary>
        public void CloseDocument(IntPtr asPathName)
        {
            // When an AVDoc is open, it is closed and the file at asPathName is reopened. _avDoc,
            // the tracker's CurrentAVDoc, _pdDoc, _cosDoc and _cosCatalog are then refreshed from
            // the new document. The path is not released here; the caller keeps ownership of it.
            // Without an AVDoc, only the PDDoc is closed and no field is reassigned.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CloseDocument", "Begin");
            if (_avDoc != System.IntPtr.Zero)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CloseDocument", "AVDoc not null, closing document..");
                AVLayer.AVDocClose(_avDoc, 0);
                activeDocumentTracker.CurrentAVDoc = System.IntPtr.Zero;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CloseDocument", "Closed, getting Default File System");
                IntPtr asDefault = ASLayer.ASGetDefaultFileSys();
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CloseDocument", "Default file system is " + (asDefault == System.IntPtr.Zero ? "null" : "not null") +" opening file..");

                _avDoc = AVLayer.AVDocOpenFromFile(asPathName, asDefault, IntPtr.Zero);
                activeDocumentTracker.CurrentAVDoc = _avDoc;
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CloseDocument", "File is " + (_avDoc == System.IntPtr.Zero ? "null" : "not null") + " releasing path..");

                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CloseDocument", "Path released, getting PDDoc ");
                // Each handle is derived from the one before, so the order matters: PDDoc from
                // AVDoc, CosDoc from PDDoc, then the catalog from CosDoc.
                _pdDoc = AVLayer.AVDocGetPDDoc(_avDoc);
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CloseDocument", "Getting CosDoc .. ");
                _cosDoc = PDLayer.PDDocGetCosDoc(_pdDoc);
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CloseDocument", "Getting CosCatalog .. ");
                _cosCatalog = CosLayer.CosDocGetRoot(_cosDoc);
            }
            else
            {
                // A PDF file was opened, close it. If AVDoc is open, it will take care of closing the PDF doc
                PDLayer.PDDocClose(_pdDoc);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CloseDocument", "Finish");
        }

        /// <summary>
        /// Saves the current doc, and reopens all references with the new document
        /// </summary>
        private void SaveAndReInitialize(bool isModify = false)
        {
            // Saves the document to its own file path, then reopens it through CloseDocument so
            // the document fields point at the saved file. isModify only selects which resource
            // message the ModelException carries when the save fails.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "SaveAndReInitialize", "Begin");
            IntPtr asFile = PDLayer.PDDocGetFile(_pdDoc);
            IntPtr asPath = ASLayer.ASFileAcquirePathName(asFile);
            int PDDocGetFlags = PDLayer.PDDocGetFlags(_pdDoc);
            ELog("Before calling save");
            // The retriever is released without committing and set to null, and a new
            // FormXObjectTracker replaces the old one before the save. Afterwards
            // taggedPdeContainerRetriever is null, so the methods above that use it need it
            // assigned again first.
            if(this.taggedPdeContainerRetriever != null)
            {
                this.taggedPdeContainerRetriever.Release(false);
                this.taggedPdeContainerRetriever = null;
            }
            this.formXObjectTracker = new FormXObjectTracker();
            // A return of 0 means the save failed; the acquired path is released before throwing.
            if (PDLayer.PDDocSaveEx(_pdDoc, 37, asPath, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) == 0)
            {
                ASLayer.ASFileSysReleasePath(IntPtr.Zero, asPath);
                throw new ModelException(isModify ? Properties.Resources.EXCEPTION_UNMODIFIABLE : Properties.Resources.EXCEPTION_SAVE_FAILED);
            }
            // The path is released only after CloseDocument has reopened the file from it.
            CloseDocument(asPath);
            ASLayer.ASFileSysReleasePath(IntPtr.Zero, asPath);
            ELog("Document saved");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "SaveAndReInitialize", "Finish");
        }
    }
}
