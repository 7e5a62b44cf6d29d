/*
 * Walks the PDE content of a page or form XObject and repairs its marked-content tagging. Each
 * container's MCID is checked against a registry keyed by page, then by content stream, then by
 * MCID, and against the parent-tree array. MCIDs are stripped when they repeat, sit under a tagged
 * parent, have the wrong type or point to a bad parent entry. Empty text runs, empty text elements
 * and empty or unreadable forms are removed. A form XObject is decoded only the first time the
 * tracker sees it, either keeping its StructParents key or dropping it and validating its content
 * against a throwaway array. When ParentTreeNextKey is missing or invalid, the static
 * bStaticDeleteParentTree flag is set, which makes EnsureNumTreeExists drop the tree and gives
 * forms fresh keys.
 */
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using Debugger = System.Diagnostics.Debugger;
using Environment = System.Environment;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using LoggerLibrary;

namespace CyviDor.Acrobat.StructureValidator
{
    public partial class IntegrityValidator
    {
        /// <summary>
        /// Validates the container's MCID first. A container left with no usable MCID (absent or
        /// just stripped) may have the containers directly inside it flattened, and in that case
        /// the method returns without descending. Otherwise, or after a logged exception, its
        /// content is validated recursively with the same parent flags.
        /// </summary>
        private void HandleContainerElement(IntPtr elem, OPAQUE_64_BITS cosPage, int pageNum, OPAQUE_64_BITS containingStm, IntPtr parentContent, OPAQUE_64_BITS numTreeEntry, FormXObjectHead head, FormXObjectInstance formInstance, bool parentFormXObjRemoveMCID, bool parentContainerHasMCID, int index)
        {
            OPAQUE_64_BITS cosContainer = CosNull;
            // Passed by ref and overwritten by PDEContainerGetDict; the value read there is handed
            // on so a later PDEContainerSetDict keeps the container's inline/indirect form.
            UInt16 isInline = 1;
            IntPtr containerContent = IntPtr.Zero;
            try
            {
                if (PDELayer.PDEContainerGetDict(elem, ref cosContainer, ref isInline) == 1)
                {
                    OPAQUE_64_BITS objMCID = CosLayer.CosDictGet(cosContainer, MCID);
                    int mcid = TryValidateMCID(objMCID, cosPage, pageNum, containingStm, numTreeEntry, cosContainer, elem, isInline, parentFormXObjRemoveMCID, parentContainerHasMCID);
                    // A negative result covers an absent MCID, an MCID that TryValidateMCID just
                    // removed, and a raw negative integer, which is returned unchanged.
                    if (mcid < 0) {
                        containerContent = PDELayer.PDEContainerGetContent(elem);
                        // Flattening moves child elements to the end of this content, so a descent
                        // at this point would work on a list whose order has already changed.
                        if (CleanupArtifactContainersRecursive(containerContent, parentContent)) {
                            Log(String.Format("Container {0} on page {1} artifact contains a tag. Removing tag if present.", index, pageNum + 1), "Debug", "Low");
                            // Due to the above missmarking and reparenting, a full page markup cycle is now required to ensure order. Handing to Validate Page accomplishes this.
                            return;
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Errors are logged, not rethrown, so one bad container does not stop validation
                // of the rest of the page.
                ELog(String.Format("Error processing container {0}: {1}", index, e.Message));
            }
            // Reuses the content fetched for the artifact check; it is fetched here when the
            // dictionary read failed, the MCID was valid, or an exception came first.
            if (containerContent == IntPtr.Zero) containerContent = PDELayer.PDEContainerGetContent(elem);
            ValidateContent(cosPage, pageNum, containingStm, containerContent, numTreeEntry, head, formInstance, parentFormXObjRemoveMCID, parentContainerHasMCID);
        }

        /// <summary>
        /// Checks only the direct elements of content, not nested containers or forms, and returns
        /// on the first soft mask found; empty content gives false.
        /// </summary>
        private bool HasSoftMaskInContent(IntPtr content)
        {
            int numElements = PDELayer.PDEContentGetNumElems(content);
            for (int elemIdx = numElements - 1; elemIdx >= 0; elemIdx--)
            {
                IntPtr elem = PDELayer.PDEContentGetElem(content, elemIdx);
                int pdType = PDELayer.PDEObjectGetType(elem);
                if (pdType == (int)Sdk.Enums.ePDEType.kPDESoftMask) return true;
            }
            return false;
        }

        /// <summary>
        /// Only FormXObjectInvalidContent (no content or no Cos object) causes removal, and index
        /// must still point at this form in parentContent; any other exception reaches the caller.
        /// </summary>
        private void HandleFormElement(IntPtr elem, OPAQUE_64_BITS cosPage, int pageNum, FormXObjectHead head, FormXObjectInstance formInstance, bool parentContainerHasMCID, IntPtr parentContent, int index)
        {
            try
            {
                ValidateFormXObject(elem, cosPage, pageNum, head, formInstance, parentContainerHasMCID);
            }
            catch (FormXObjectInvalidContent)
            {
                Log(String.Format("Removed empty/corrupt Form XObject from page {0}", pageNum + 1), "Debug", "Medium");
                PDELayer.PDEContentRemoveElem(parentContent, index);
            }
        }

        /// <summary>
        /// An element with no runs is removed at once. Otherwise runs with no characters are
        /// removed from the last to the first, so the indices of runs not yet visited stay valid.
        /// Example: with runs 0..2 where runs 0 and 2 are empty, run 2 goes, then run 0, and run 1
        /// remains. If every run was empty the element itself is then removed.
        /// </summary>
        private void HandleTextElement(IntPtr elem, int pageNum, IntPtr parentContent, int index)
        {
            int numRuns = PDELayer.PDETextGetNumRuns(elem);
            if (numRuns == 0)
            {
                PDELayer.PDEContentRemoveElem(parentContent, index);
                Log(String.Format("Removed empty/corrupt Text element from page {0}", pageNum + 1), "Debug", "Medium");
            } else
            {
                for (int run = numRuns - 1; run >= 0; run--)
                {
                    int numChars = PDELayer.PDETextRunGetNumChars(elem, run);
                    if (numChars == 0)
                    {
                        PDELayer.PDETextRemove(elem, 1, run, 1);
                        Log(String.Format("Removed empty/corrupt TextRun element from page {0}", pageNum + 1), "Debug", "Medium");
                    }
                }
                // The run count is read again because the loop above may have removed every run.
                if (PDELayer.PDETextGetNumRuns(elem) == 0)
                {
                    PDELayer.PDEContentRemoveElem(parentContent, index);
                    Log(String.Format("Removed empty/corrupt Text element from page {0}", pageNum + 1), "Debug", "Medium");
                }
            }
        }

        /// <summary>
        /// Handles the depth recursion and elevation for the artifact container seeking removal of potential struc tags
        /// </summary>
        /// <param name="content">Content to process</param>
        /// <param name="parentContent">Parent Content; nothing is processed when it is missing.</param>
        private bool CleanupArtifactContainersRecursive(IntPtr content, IntPtr parentContent)
        {
            // Handles only containers that are direct children of content: each one's elements are
            // moved to the end of content and the emptied container is deleted. parentContent is
            // checked only for being zero.
            if (content == IntPtr.Zero || parentContent == IntPtr.Zero) return false;
            bool removed = false;
            int numElems = PDELayer.PDEContentGetNumElems(content);
            // Walks backwards, so deleting index i and appending at the end never shifts an index
            // still to be visited; moved elements land past the walked range and are not
            // inspected, so containers nested deeper are moved but not flattened.
            for (int i = numElems-1; i >= 0; i--)
            {
                IntPtr pElem = PDELayer.PDEContentGetElem(content, i);
                if (PDELayer.PDEObjectGetType(pElem) != (int)Sdk.Enums.ePDEType.kPDEContainer) continue;
                IntPtr pContainedContent = PDELayer.PDEContainerGetContent(pElem);
                if (pContainedContent == IntPtr.Zero) continue;
                // Always takes element 0 and then removes it, so the child's elements keep their
                // order when appended at index int.MaxValue - 1, past any existing element.
                while (PDELayer.PDEContentGetNumElems(pContainedContent) > 0)
                {
                    IntPtr pContainedContentElem = PDELayer.PDEContentGetElem(pContainedContent, 0);
                    PDELayer.PDEContentAddElem(content, int.MaxValue - 1, pContainedContentElem);
                    PDELayer.PDEContentRemoveElem(pContainedContent, 0);
                }
                // Removes the container itself once it is empty; removed reports that at least one
                // container was flattened.
                PDELayer.PDEContentRemoveElem(content, i);
                removed = true;
            }
            return removed;
        }

        /// <summary>
        /// Returns the container's MCID when it is kept, or -1 when it is absent or stripped. A
        /// kept MCID of zero or more is recorded with its parent-tree entry in
        /// _pagesAndIdsHashtable[cosPage][containingStm], and that nested entry must already exist
        /// or the lookup throws.
        /// </summary>
        private int TryValidateMCID(OPAQUE_64_BITS mcidObj, OPAQUE_64_BITS cosPage, int pageNum, OPAQUE_64_BITS containingStm, OPAQUE_64_BITS numTreeEntry, OPAQUE_64_BITS mcDict, IntPtr elem, UInt16 isInline, bool parentFormXObjRemoveMCID, bool parentContainerHasMCID)
        {
            int mcid = -1;
            if (CosLayer.CosObjGetType(mcidObj) == 1)
            {
                mcid = (int)CosLayer.CosIntegerValue(mcidObj);

                // Under a tagged container, or inside a form whose tagging is being dropped, the
                // MCID is removed and its parent-tree slot is set to null so no structure element
                // keeps pointing at it.
                if (parentFormXObjRemoveMCID || parentContainerHasMCID)
                {
                    // MCID has a tagged parent. Remove MCID
                    Log(String.Format("MCID {0} on page {1} has a tagged parent. Removing MCID",
                                            mcid, pageNum + 1), "Debug", "Low");
                    CosLayer.CosDictRemove(mcDict, MCID);
                    // The changed dictionary is written back to the container; without this step
                    // the removal would not reach the content stream.
                    PDELayer.PDEContainerSetDict(elem, ref mcDict, isInline);

                    CosLayer.CosArrayPut(numTreeEntry, mcid, CosLayer.CosNewNull());
                    return -1;
                }

                if (mcid >= 0)
                {
                    // A repeat within the same page and stream keeps the first owner's parent-tree
                    // slot untouched and only strips this container's MCID.
                    if (_pagesAndIdsHashtable[cosPage][containingStm].ContainsKey(mcid))
                    {
                        Log(String.Format("MCID {0} on page {1} already defined. Removing MCID",
                            mcid, pageNum + 1), "Debug", "Low");
                        CosLayer.CosDictRemove(mcDict, MCID);
                        PDELayer.PDEContainerSetDict(elem, ref mcDict, isInline);
                        return -1;

                    }

                    // The MCID is used as an index into the array held under the page's or form's
                    // StructParents key.
                    OPAQUE_64_BITS parent = CosLayer.CosArrayGet(numTreeEntry, mcid);
                    if (!IsValidParentEntry(parent, mcid, pageNum))
                    {
                        CosLayer.CosArrayPut(numTreeEntry, mcid, CosLayer.CosNewNull());
                        return -1;
                    }

                    // Recording the MCID here is what lets a later container with the same MCID in
                    // this stream be detected as a repeat.
                    _pagesAndIdsHashtable[cosPage][containingStm][mcid] = parent;
                }
            }
            else if (CosLayer.CosObjGetType(mcidObj) != CosLayer.NULL)
            {
                Log(String.Format("MCID is not of a valid type on page {0}. Removing MCID", pageNum + 1), "Debug", "Low");

                CosLayer.CosDictRemove(mcDict, MCID);
                PDELayer.PDEContainerSetDict(elem, ref mcDict, isInline);
                return -1;
            }
            return mcid;
        }

        /// <summary>
        /// A parent entry passes only when it is a dictionary whose Type key is either absent or
        /// the name StructElem.
        /// </summary>
        private bool IsValidParentEntry(OPAQUE_64_BITS parent, int mcid, int pageNum)
        {
            if (CosLayer.CosObjGetType(parent) != CosLayer.DICT)
            {
                Log(String.Format("Invalid ParentTree entry for MCID {0} on page {1} (not a dictionary).",
                        mcid, pageNum + 1), "Debug", "Low");
                return false;
            }

            OPAQUE_64_BITS type = CosLayer.CosDictGet(parent, Type);
            if (CosLayer.CosObjGetType(type) != CosLayer.NULL &&
                CosLayer.CosObjGetType(type) != CosLayer.NAME)
            {
                Log(String.Format("Invalid ParentTree entry type for MCID {0} on page {1}.",
                    mcid, pageNum + 1), "Debug", "Low");
                return false;
            }

            if (CosLayer.CosObjGetType(type) == CosLayer.NAME)
            {
                UInt16 value = CosLayer.CosNameValue(type);
                if (value != StructElem)
                {
                    Log(String.Format("ParentTree entry for MCID {0} on page {1} is not StructElem.",
                        mcid, pageNum + 1), "Debug", "Low");
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Throws FormXObjectInvalidContent when the form has no content or no Cos object. When
        /// tagging of forms is off, or the form is empty, all its MCIDs are stripped. Otherwise it
        /// is registered with the tracker and decoded only when a new instance is created. Past the
        /// Cos check, each path releases formContent exactly once.
        /// </summary>
        private void ValidateFormXObject(IntPtr pdeForm, OPAQUE_64_BITS cosPage, int pageNum, FormXObjectHead head, FormXObjectInstance formInstance, bool parentContainerHasMCID)
        {
            IntPtr formContent = PDELayer.PDEFormGetContent(pdeForm);
            if (formContent == NULL)
            {
                throw new FormXObjectInvalidContent("");
            }

            OPAQUE_64_BITS formCos = CosNull;
            PDELayer.PDEFormGetCosObj(pdeForm, ref formCos);
            if (CosLayer.CosObjGetType(formCos) == CosLayer.NULL)
            {
                throw new FormXObjectInvalidContent("");
            }

            if (!supportFormXObjectTagging)
            {
                RemoveMCIDsFromFormXObject(pdeForm, cosPage, true);
                PDELayer.PDERelease(formContent);
            }
            else
            {
                bool formXObjHasContent;
                // Content emptiness is cached per form Cos object, so
                // InternalModelUtil.IsFormXObjectHasContent runs once however often the form is
                // drawn.
                if (!formXObjectTracker.encounteredFormXObjCosObj.TryGetValue(formCos, out formXObjHasContent))
                {
                    formXObjHasContent = (InternalModelUtil.IsFormXObjectHasContent(pdeForm));
                    formXObjectTracker.encounteredFormXObjCosObj[formCos] = formXObjHasContent;
                }

                if (!formXObjHasContent)
                {
                    RemoveMCIDsFromFormXObject(pdeForm, cosPage, true);
                    PDELayer.PDERelease(formContent);
                    Log(String.Format("Removed empty/corrupt Form XObject from page {0}", pageNum + 1), "Debug", "Medium");
                }
                else
                {
                    int instanceResult;
                    // A null head means the form is reached directly from page content; otherwise
                    // it is nested inside a form that is already being decoded.
                    if (head == null)
                    {
                        // Reference to a head/headInstance; only track if we're at toplevel
                        instanceResult = formXObjectTracker.AddHead(formCos, pageNum);
                    }
                    else
                    {
                        // Reference to a formInstance; only track if we're at toplevel
                        instanceResult = formXObjectTracker.AddInstance(head, formInstance, formCos);
                    }

                    // Any other tracker result means this form was seen in the same context
                    // already; its content is only released, not validated again.
                    if (instanceResult == FormXObjectTracker.INSTANCE_NEWLY_CREATED)
                    {
                        // We have not encountered this FormXObject before; decode it
                        FormXObjectInstance instance;
                        if (head == null)
                        {
                            // Toplevel FormXObject
                            head = formXObjectTracker.heads[formCos];
                            instance = head.headInstance;
                        }
                        else
                        {
                            // Subdata FormXObject
                            instance = formXObjectTracker.instances[formCos];
                        }

                        try
                        {
                            // It is our interpretation that i a form x object does not include
                            // an structparent or structparents value that it is not viable to 
                            // assume association to the parent tree or page structure.  Therefore
                            // we mark it to be removed and revalidate it with each occurance.
                            // We are also applying this logic when a form is contained within
                            // a container with tagging.  This is a ContentExtender scenario.
                            bool remove = (RemoveFormXObjectStructParentRelatedEntry(instance.formCos, StructParent) || parentContainerHasMCID);
                            // An integer StructParent entry or a tagged enclosing container makes
                            // the form's tagging unusable; StructParents is then also dropped and
                            // the instance gets no tree entry.
                            if (remove)
                            {
                                instance.initialStructParentValue = -1;
                                instance.entryInTree = CosNull;
                                RemoveFormXObjectStructParentRelatedEntry(instance.formCos, StructParents);
                            }
                            else
                            {
                                // A result of -1 from the StructParents check also counts as
                                // removal, so both paths decide remove the same way.
                                instance.initialStructParentValue = ValidateFormXObjectStructParentsEntry(formCos, ref instance.entryInTree);
                                remove = (instance.initialStructParentValue == -1);
                            }

                            // A fresh registry for this form's stream on this page; MCIDs inside
                            // the form are checked for repeats only against each other.
                            _pagesAndIdsHashtable[cosPage][instance.formCos] = new Dictionary<int, OPAQUE_64_BITS>();

                            // When tagging is dropped, a new empty array stands in for the tree
                            // entry, so the nulling that TryValidateMCID does for each stripped
                            // MCID never touches the real parent tree.
                            ValidateContent(cosPage, pageNum, instance.formCos, formContent,
                                            remove ? CosLayer.CosNewArray(_cosDoc, 0, 1) : instance.entryInTree,
                                            head, instance, remove, parentContainerHasMCID);

                            if (remove)
                            {
                                // Clears the registry so no MCID from a form whose tagging was
                                // dropped stays recorded for the page.
                                _pagesAndIdsHashtable[cosPage][formCos].Clear();
                            }
                        }
                        finally
                        {
                            // Runs even when validation throws, so the instance is marked
                            // completed and the edited content is written back and released on
                            // every path.
                            instance.completed = true;
                            PDELayer.PDEFormSetContent(pdeForm, formContent);
                            PDELayer.PDERelease(formContent);
                        }
                    }
                    else
                    {
                        PDELayer.PDERelease(formContent);
                    }
                }
            }
        }

        /// <summary>
        /// Deletes the given key from the form dictionary whenever it holds any non-null value, but
        /// returns true only for an integer value. Any exception is rethrown as ParentTreeException
        /// carrying only the message.
        /// </summary>
        private bool RemoveFormXObjectStructParentRelatedEntry(OPAQUE_64_BITS formCos, UInt16 entryAtom)
        {
            try
            {
                OPAQUE_64_BITS structParents = CosLayer.CosDictGet(formCos, entryAtom);
                int structParentsType = CosLayer.CosObjGetType(structParents);
                if (structParentsType != CosLayer.NULL)
                {
                    Log("Removing StructParents in Form XObject..", "Debug", "Low");
                    CosLayer.CosDictRemove(formCos, entryAtom);

                    if (structParentsType == CosLayer.INTEGER)
                    {
                        int structParentsEntry = (int)CosLayer.CosIntegerValue(structParents);

                        // Always rebuild parent tree for form xobj entries as each page now has a unique instance.
                        OPAQUE_64_BITS entryInTree = CosNull;
                        // Example: key 5 recorded for something other than a form keeps its tree
                        // entry, yet the form's key is still deleted and true is returned;
                        // unrecorded keys and keys recorded for forms are removed from the tree
                        // when present.
                        if (!_StructParentsEntries.ContainsKey(structParentsEntry) || _StructParentsEntries[structParentsEntry] == FORMXOBJ_ENTRY)
                        {// mixed parent tree reference cannot remove entry
                            if (PDLayer.PDNumTreeGet(_parentTree, structParentsEntry, ref entryInTree) == 1)
                            {
                                PDLayer.PDNumTreeRemove(_parentTree, structParentsEntry);
                            }
                        }
                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new ParentTreeException(ex.Message);
            }
        }

        /// <summary>
        /// Same steps as the form variant, except the page's integer key is always removed from the
        /// parent tree when present, whatever _StructParentsEntries says.
        /// </summary>
        private bool RemovePageStructParentsEntry(OPAQUE_64_BITS cosPage, int pageNum)
        {
            try
            {
                OPAQUE_64_BITS structParents = CosLayer.CosDictGet(cosPage, StructParents);
                int structParentsType = CosLayer.CosObjGetType(structParents);
                if (structParentsType != CosLayer.NULL)
                {
                    Log(String.Format("Removing parentTree entry and StructParents from page {0}", pageNum + 1), "Debug", "Low");

                    CosLayer.CosDictRemove(cosPage, StructParents);

                    if (structParentsType == CosLayer.INTEGER)
                    {
                        int structParentsEntry = (int)CosLayer.CosIntegerValue(structParents);
                        OPAQUE_64_BITS entryInTree = CosNull;

                        if (PDLayer.PDNumTreeGet(_parentTree, structParentsEntry, ref entryInTree) == 1)
                        {
                            PDLayer.PDNumTreeRemove(_parentTree, structParentsEntry);
                        }

                        return true;
                    }
                }
                return false;
            }
            catch (Exception ex)
            {
                throw new ParentTreeException(ex.Message);
            }
        }

        /// <summary>
        /// Returns a usable StructParents key with entryInTree set to its array, or -1 after
        /// deleting any unusable key; entryInTree is reset first so no value from the caller leaks
        /// through.
        /// </summary>
        private int ValidateFormXObjectStructParentsEntry(OPAQUE_64_BITS formCos, ref OPAQUE_64_BITS entryInTree)
        {
            try
            {
                entryInTree = CosNull;
                OPAQUE_64_BITS structParents = CosLayer.CosDictGet(formCos, StructParents);
                int structParentsType = CosLayer.CosObjGetType(structParents);
                if (structParentsType == CosLayer.INTEGER)
                {
                    // On full tagging pass, always rebuild parent tree for form xobj entries as each page now has a 
                    //     unique instance.
                    if (bStaticDeleteParentTree)
                    {
                        // This should be more stable than removing the head over and over to ensure
                        // delvelopment remains on the same parent tree instance.
                        int structParentsEntry = _lastEntryInParentTree + 1;

                        // set new StructParents key in the form dictionary                            
                        structParents = CosLayer.CosNewInteger(_cosDoc, 0, (_lastEntryInParentTree + 1));
                        CosLayer.CosDictPut(formCos, StructParents, structParents);

                        // add new entry in the parent tree                            
                        _StructParentsEntries[_lastEntryInParentTree + 1] = FORMXOBJ_ENTRY;
                        _lastEntryInParentTree++;
                        UpdateParentTreeNextKey();

                        // set new array for the parent int
                        entryInTree = CosLayer.CosNewArray(_cosDoc, 0, 1);

                        // add the tracking entry for the parent tree
                        PDLayer.PDNumTreePut(_parentTree, structParentsEntry, entryInTree);

                        return structParentsEntry;
                    }
                    else // continue as normal
                    {
                        // Keeps the form's existing key only if no earlier page or form has
                        // claimed it and the tree holds a non-empty array under it.
                        int structParentsEntry = (int)CosLayer.CosIntegerValue(structParents);
                        if (_StructParentsEntries.ContainsKey(structParentsEntry))
                        {   // mixed parent tree reference cannot use it
                            Log("Removing StructParents in Form XObject..", "Debug", "Low");
                            CosLayer.CosDictRemove(formCos, StructParents);

                            // Only a tree entry claimed by a form is removed; an entry that
                            // belongs to a page stays in the tree.
                            if (_StructParentsEntries[structParentsEntry] == FORMXOBJ_ENTRY)
                            {
                                PDLayer.PDNumTreeRemove(_parentTree, structParentsEntry);
                            }

                            return -1;
                        }

                        // Verify that this structure parents really exists
                        if (PDLayer.PDNumTreeGet(_parentTree, structParentsEntry, ref entryInTree) != 1)
                        {
                            Log("Removing StructParents in Form XObject..", "Debug", "Low");
                            CosLayer.CosDictRemove(formCos, StructParents);
                            return -1;
                        }

                        // Claiming the key here means that a later form with the same key hits the
                        // check above and loses its StructParents.
                        if (CosLayer.CosObjGetType(entryInTree) == CosLayer.ARRAY &&
                            CosLayer.CosArrayLength(entryInTree) > 0)
                        {
                            // this formXObj SP now referred to as shared by the parent tree.
                            _StructParentsEntries[structParentsEntry] = FORMXOBJ_ENTRY;
                            return structParentsEntry;
                        }
                        else
                        {	// structural parent tree entry exists, but assigned to an empty array; treat it as missing entry
                            Log("Removing StructParents in Form XObject..", "Debug", "Low");
                            entryInTree = CosNull;
                            PDLayer.PDNumTreeRemove(_parentTree, structParentsEntry);
                            CosLayer.CosDictRemove(formCos, StructParents);
                            return -1;
                        }
                    }
                }
                else if (structParentsType != CosLayer.NULL)
                {
                    Log("Removing StructParents in Form XObject..", "Debug", "Low");
                    CosLayer.CosDictRemove(formCos, StructParents);
                }
                return -1;
            }
            catch (Exception ex)
            {
                throw new ParentTreeException(ex.Message);
            }
        }

        #region RemoveMCIDs
        /// <summary>
        /// Strips integer MCIDs from every container at any depth, without touching parent-tree
        /// slots, and enters nested forms only when removeFromNestedFormXObjs is set. Walking
        /// backwards keeps the indices still to be visited valid after a form is removed.
        /// </summary>
        private void RemoveMCIDsFromFormXObjectContent(IntPtr content, OPAQUE_64_BITS cosPage, bool removeFromNestedFormXObjs)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveMCIDsFromContent", "Begin");
            //go through all the content recursively
            int numElements = PDELayer.PDEContentGetNumElems(content);

            for (int elemIdx = numElements - 1; elemIdx >= 0; elemIdx--)
            {
                OPAQUE_64_BITS cosContainer = CosNull;
                UInt16 isInline = 1;
                IntPtr elem = PDELayer.PDEContentGetElem(content, elemIdx);


                int pdType = PDELayer.PDEObjectGetType(elem);

                if (pdType == (int)Sdk.Enums.ePDEType.kPDEContainer)
                {

                    if (PDELayer.PDEContainerGetDict(elem, ref cosContainer, ref isInline) == 1)
                    {
                        OPAQUE_64_BITS objMCID = CosLayer.CosDictGet(cosContainer, MCID);

                        if (CosLayer.CosObjGetType(objMCID) == CosLayer.INTEGER)
                        {
                            Log("Found MCID in a Form XObject entry, removing.", "Debug", "Low");
                            CosLayer.CosDictRemove(cosContainer, MCID);
                            PDELayer.PDEContainerSetDict(elem, ref cosContainer, isInline);
                        }
                    }

                    IntPtr pContent;
                    pContent = PDELayer.PDEContainerGetContent(elem);
                    // Recursion goes through containers only; a nested form is handled by
                    // RemoveMCIDsFromFormXObject, which in turn calls back into this method for
                    // its own content.
                    RemoveMCIDsFromFormXObjectContent(pContent, cosPage, removeFromNestedFormXObjs);
                }
                else if (pdType == (int)Sdk.Enums.ePDEType.kPDEForm && removeFromNestedFormXObjs)
                {
                    //remove mcid from nested form xobject
                    try
                    {
                        RemoveMCIDsFromFormXObject(elem, cosPage, removeFromNestedFormXObjs);
                    }
                    catch (FormXObjectInvalidContent)
                    {
                        this.Log(String.Format("Removed empty/corrupt Form XObject from page {0}", PDLayer.PDPageNumFromCosObj(cosPage) + 1), "Debug", "Medium");
                        // A nested form with no content is removed from the enclosing content
                        // instead of stopping the whole strip.
                        PDELayer.PDEContentRemoveElem(content, elemIdx);
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveMCIDsFromContent", "Finish");
        }

        /// <summary>
        /// Throws FormXObjectInvalidContent when the form has no content. Otherwise it forgets the
        /// MCIDs recorded for this form on the page, strips them from the content, writes the
        /// content back and releases it, then drops StructParent and StructParents together with
        /// their form-owned tree entries.
        /// </summary>
        private void RemoveMCIDsFromFormXObject(IntPtr pdeFrom, OPAQUE_64_BITS cosPage, bool removeFromNestedFormXObjs)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveMCIDsFromFormXObject", "Begin");
            IntPtr pdeFormContent = PDELayer.PDEFormGetContent(pdeFrom);
            if (pdeFormContent == IntPtr.Zero)
                throw new FormXObjectInvalidContent("");

            OPAQUE_64_BITS cosForm = CosNull;
            PDELayer.PDEFormGetCosObj(pdeFrom, ref cosForm);

            // The page's registry must exist, or this lookup throws; a form seen for the first
            // time has no entry yet, so the guard skips the clear.
            if(_pagesAndIdsHashtable[cosPage].ContainsKey(cosForm))
            {
                _pagesAndIdsHashtable[cosPage][cosForm].Clear();
            }

            RemoveMCIDsFromFormXObjectContent(pdeFormContent, cosPage, removeFromNestedFormXObjs);
            PDELayer.PDEFormSetContent(pdeFrom, pdeFormContent);
            PDELayer.PDERelease(pdeFormContent);

            // The two results are ignored; the keys are deleted whether or not they were integers.
            RemoveFormXObjectStructParentRelatedEntry(cosForm, StructParent);
            RemoveFormXObjectStructParentRelatedEntry(cosForm, StructParents);
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "RemoveMCIDsFromFormXObject", "Finish");
        }
        #endregion

        /// <summary>
        /// Checks whether the PNK has been deleted and we are to delete the whole parent tree
        /// </summary>
        /// <returns>True - if the PNK is valid, False if we are to rebuild the parent tree</returns>
        private bool CheckParentTreeNextKey()
        {
            // A valid integer leaves bStaticDeleteParentTree unchanged, and its value is not
            // range-checked. The flag is set but never cleared here, and because it is static it
            // carries over to every later validator.
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CheckParentTreeNextKey", "Begin");
            OPAQUE_64_BITS pkObj = CosLayer.CosDictGet(_pdsStructTreeRoot, ParentTreeNextKey);
            if (CosLayer.CosObjGetType(pkObj) == CosLayer.NULL)
            {
                //PNK is not defined, have to build entire tree
                bStaticDeleteParentTree = true;
                ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CheckParentTreeNextKey", "Finish");
                return false;
            }
            else if (CosLayer.CosObjGetType(pkObj) != CosLayer.INTEGER)
            {
                //remove invalid PNK, have to build entire tree
                CosLayer.CosDictRemove(_pdsStructTreeRoot, ParentTreeNextKey);
                bStaticDeleteParentTree = true;
                ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CheckParentTreeNextKey", "Finish");
                return false;
            }
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "CheckParentTreeNextKey", "Finish");
            // The integer itself is not compared with the largest key in the tree; only its
            // presence and type are checked.
            return true;
        }

        /// <summary>
        /// Removes the numbertree with the specified name when the parent tree is to be rebuilt and creates a new one if it isn't valid
        /// </summary>
        /// <param name="treeName">Treename to check</param>
        /// <returns>OPAQUE handle of the valid number tree, or CosNull if a new number tree could not be created</returns>
        private OPAQUE_64_BITS EnsureNumTreeExists(UInt16 treeName)
        {
            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "EnsureNumTreeExists", "Begin");
            // Runs first so that a missing or invalid ParentTreeNextKey sets the flag before the
            // tree is read; its return value is not used.
            CheckParentTreeNextKey();

            // On a rebuild the stored tree is deleted, so the lookup below finds nothing and a new
            // tree is always created.
            if (IntegrityValidator.bStaticDeleteParentTree)
                CosLayer.CosDictRemove(_pdsStructTreeRoot, treeName);

            OPAQUE_64_BITS parentTree = CosLayer.CosDictGet(_pdsStructTreeRoot, treeName);
            if (CosLayer.CosObjGetType(parentTree) != CosLayer.DICT ||
                                    PDLayer.PDNumTreeIsValid(parentTree) != 1)
            {

                //if ParentTree is invalid we create a new one
                Log("Invalid ParentTree, creating a new one", "Debug", "Low");
                // Resetting the counter to -1 makes the first key handed out by
                // ValidateFormXObjectStructParentsEntry equal 0.
                parentTree = PDLayer.PDNumTreeNew(_pdDoc);
                _lastEntryInParentTree = -1;
                //add a new ParentTree to the structure tree root dictionary
                if ((PDLayer.PDNumTreeIsValid(parentTree) != 1))
                {
                    Log("Failed to create a new parent tree. Bailing out.", "Exception", "High");
                    ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "EnsureNumTreeExists", "Finish");
                    return CosNull;
                }
                // The new tree is attached to the structure tree root only after it passes the
                // validity check; on failure the root is left without this tree and CosNull is
                // returned.
                CosLayer.CosDictPut(_pdsStructTreeRoot, treeName, parentTree);

            }

            ActionLogger.GetInstance.Log("CyviDor", "IntegrityValidator", "EnsureNumTreeExists", "Finish");
            return parentTree;
        }
    }
}
