/*
 * Writes the changes made to a virtual tag model back into the Acrobat document's structure tree
 * and page content. AddVirtualTagsModifiedCurrentDirectChildren fills each non-deleted tag's
 * tagModifiedCurrentDirectChildren list, and AddPdsElementCurrentKids,
 * UpdatePdeContainerActualTextEntry and UpdatePdeContainerMCTag later read that list, so it must
 * be built first. Deleted tags are detached from their parent element or from the tree root, and
 * original kids are stripped from structure elements. Kids are appended to their new parents, and
 * attributes and marked-content tags are rewritten. Changed pages get their content rewritten, and
 * Acrobat text-run merges are then accounted for on both changed and unchanged pages. The methods
 * share state through sortedOriginalVirtualTagsList, tagIDToPdsElement, elementCollections,
 * virtualPages and unChagedVirtualPages.
 */
using System;
using System.Collections; 
using CyviDor.Acrobat.Sdk;
using CyviDor.Acrobat.Sdk.Functions;
using System.Collections.Generic;
using CyviDor.Acrobat.Sdk.Structs;
using System.Windows.Forms;


namespace CyviDor.Model.Impl.Common.Modifier
{
    public sealed partial class ModelModifier
    {
        // Index value asking Acrobat to append the kid at the end.
        private const int AppendKidIndex = 2147483646;

        /// ------------------------------
        /// HandleTagAttributes
        /// ------------------------------
        private void HandleTagAttributes()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleTagAttributes", "Begin");
            
            
            // Walks the original tags in sorted order. Only Modify and ModifyAttributesOnly tags
            // have their attributes written, because added tags live in sortedAddedVirtualTagsList
            // and are not visited here.
            for (int i = sortedOriginalVirtualTagsList.Count, j = 0; j < i; j++)
            {
                VirtualTag vt = (VirtualTag)sortedOriginalVirtualTagsList[j];
                if (vt.changeType == ChangeType.Modify || vt.changeType == ChangeType.ModifyAttributesOnly)
                {
                    // Hands the model tag and its existing structure element to
                    // SetPdsElementAttributes, so the element must already be set on the virtual
                    // tag.
                    SetPdsElementAttributes(vt.tag, vt.pdsElement);
                }
            }


            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleTagAttributes", "Finish");
        }

        /// ------------------------------
        /// HandleModifiedTags
        /// ------------------------------
        private void HandleModifiedTags(PDPageContentLocker pdPageLocker)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleModifiedTags", "Begin");

            int i;

            // Handle all modified or added tag roots.
            if (processTagRoot)
            {
                // Starts as a Cos null and is overwritten for each root before use.
                OPAQUE_64_BITS cosChild = CosLayer.CosNewNull();
                // Appends each top-level tag of the model document to the structure tree root in
                // enumeration order. Each tag's structure element is looked up by tag ID, so every
                // root must have an entry in tagIDToPdsElement.
                foreach (ITag root in model.GetDoc().GetTags())
                {
                    cosChild = (OPAQUE_64_BITS)tagIDToPdsElement[root.GetID()];
                    PDSLayer.PDSTreeRootInsertKid(pdsStructTreeRoot, cosChild, AppendKidIndex);
                }
            }

            // Modify and ModifyPageReferencesOnly tags get their current kids re-attached.
            // ModifyAttributesOnly tags keep their kids, but their marked content may still need
            // updating when the element type changed.
            int count = sortedOriginalVirtualTagsList.Count;
            for (i = 0; i < count; i++)
            {
                VirtualTag vt = (VirtualTag)sortedOriginalVirtualTagsList[i];
                if (vt.changeType == ChangeType.Modify || vt.changeType == ChangeType.ModifyPageReferencesOnly)
                {
                    AddPdsElementCurrentKids(vt, pdPageLocker);
                }
                else if (vt.changeType == ChangeType.ModifyAttributesOnly)
                {
                    // The stored element info still holds the type the tag had before the change,
                    // which is compared with the tag's current type.
                    ModelElementInfo oldTag = (ModelElementInfo)elementCollections.modelElementsInfo[vt.tag.GetID()];

                    // Example: P changed to Figure takes the first branch and adds ActualText, and
                    // Figure changed to P takes the second and removes it. Only the third branch,
                    // such as P changed to H1, sets the marked-content tag to the new tag name.
                    if (oldTag.GetElementType() != vt.tag.GetElementType())
                    {
                        if (vt.tag.GetElementType() == ElementType.Figure)
                        {
                            UpdatePdeContainerActualTextEntry(vt, true, pdPageLocker);
                        }
                        else if (oldTag.GetElementType() == ElementType.Figure)
                        {
                            UpdatePdeContainerActualTextEntry(vt, false, pdPageLocker);
                        }
                        else
                        {
                            UpdatePdeContainerMCTag(vt, pdPageLocker);
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleModifiedTags", "Finish");
        }

        /// ------------------------------
        /// UpdatePdeContainerActualTextEntry
        /// ------------------------------
        private void UpdatePdeContainerActualTextEntry(VirtualTag vt, bool add, PDPageContentLocker pdPageLocker)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdatePdeContainerActualTextEntry", "Begin");

            // Only direct children that are IMarkedContainer are touched. Virtual containers and
            // nested tags in the list are skipped.
            for (int i = vt.tagModifiedCurrentDirectChildren.Count, j = 0; j < i; j++)
            {
                IMarkedContainer mc = vt.tagModifiedCurrentDirectChildren[j] as IMarkedContainer;
                if (mc != null)
                {
                    // The child's page is acquired before its PDE element is requested, because
                    // the element is fetched through the locker for that page.
                    pdPageLocker.Acquire(mc.GetPageNumber(), true);
                    IntPtr pdeElement = pdPageLocker.GetAcrobatPdeElement(mc);
                    // The add flag selects between adding and removing the ActualText entry on the
                    // container.
                    InternalModelUtil.UpdatePdeContainerActualTextEntry(cosDoc, pdeElement, add);
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdatePdeContainerActualTextEntry", "Finish");
        }

        /// ------------------------------
        /// UpdatePdeContainerMCTag
        /// ------------------------------
        private void UpdatePdeContainerMCTag(VirtualTag vt, PDPageContentLocker pdPageLocker)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdatePdeContainerActualTextEntry", "Begin");

            // The atom depends only on the tag's type name, so it is computed once and reused for
            // every child.
            ushort mCTag = ASLayer.ASAtomFromString(vt.tag.GetTagTypeName());

            for (int i = vt.tagModifiedCurrentDirectChildren.Count, j = 0; j < i; j++)
            {
                IMarkedContainer mc = vt.tagModifiedCurrentDirectChildren[j] as IMarkedContainer;
                if (mc != null)
                {
                    pdPageLocker.Acquire(mc.GetPageNumber(), true);
                    IntPtr pdeElement = pdPageLocker.GetAcrobatPdeElement(mc);
                    PDELayer.PDEContainerSetMCTag(pdeElement, mCTag);
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UpdatePdeContainerActualTextEntry", "Finish");
        }

        /// ------------------------------
        /// AddPdsElementCurrentKids
        /// ------------------------------
        private void AddPdsElementCurrentKids(VirtualTag vt, PDPageContentLocker pdPageLocker)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddPdsElementCurrentKids", "Begin");

            OPAQUE_64_BITS paCosContainer;
            // Null Cos object that seeds paCosContainer before each PDEFormGetCosObj call fills it
            // by reference. It is also passed as the last argument of every
            // PDSElementInsertMCAsKidEx call.
            OPAQUE_64_BITS paCosFormXobj = CosLayer.CosNewNull();

            // Children are appended one by one at the end, so the order of
            // tagModifiedCurrentDirectChildren becomes the order of the structure element's kids.
            // j is the position in that list.
            for (int i = vt.tagModifiedCurrentDirectChildren.Count, j = 0; j < i; j++)
            {
                // Attach the new kid. (marked content)
                object tagChild = vt.tagModifiedCurrentDirectChildren[j];

                // A VirtualContainer child holds rebuilt content. Any other entry is treated as a
                // model element: an annotation, a directly tagged marked container, or a nested
                // tag.
                VirtualContainer childContainer = tagChild as VirtualContainer;

                if (childContainer != null)
                {
                    pdPageLocker.Acquire(childContainer.pageNum, true);
                    // The kid that is inserted is the container's new marked container or
                    // artifact, not the original content.
                    IntPtr markedContainer = pdPageLocker.GetAcrobatPdeElement(childContainer.newMarkedContainerOrArtifact);

                    // With usePdeForm the marked content is inserted against the page alone.
                    // Otherwise, when the original content sat inside a form XObject, the Ex call
                    // also passes that form's Cos object so the kid refers to content in the
                    // form's stream.
                    if (childContainer.usePdeForm)
                    {
                        PDSLayer.PDSElementInsertMCAsKid(vt.pdsElement, pdPageLocker.PageCosObj, markedContainer, AppendKidIndex);
                    }
                    else
                    {
                        IFormXObject formXObj = childContainer.GetOriginalNearestFormXObject();

                        // When there is no nearest original form XObject, the plain page-level
                        // insert is used, the same as the usePdeForm case.
                        if (formXObj != null)
                        {
                            paCosContainer = paCosFormXobj;
                            IntPtr pdeformXObj = pdPageLocker.GetAcrobatPdeElement(formXObj);
                            PDELayer.PDEFormGetCosObj(pdeformXObj, ref paCosContainer);

                            PDSLayer.PDSElementInsertMCAsKidEx(vt.pdsElement, pdPageLocker.PageCosObj, markedContainer, AppendKidIndex, paCosContainer, paCosFormXobj);
                        }
                        else
                        {
                            PDSLayer.PDSElementInsertMCAsKid(vt.pdsElement, pdPageLocker.PageCosObj, markedContainer, AppendKidIndex);
                        }
                    }
                }
                else
                {
                    // Entries that are not VirtualContainers are cast to IModelElement, so the
                    // list must hold nothing else.
                    IModelElement currectTagChild = (IModelElement)tagChild;

                    // Annotations are added through PDSElementInsertOBJAsKid.
                    if (currectTagChild.GetElementType() == ElementType.Annotation)
                    {
                        IAnnotation annot = (IAnnotation)currectTagChild;

                        pdPageLocker.Acquire(annot.GetPageNumber(), true);
                        OPAQUE_64_BITS acrAnnot = pdPageLocker.GetAcrobatAnnotation(annot);

                        PDSLayer.PDSElementInsertOBJAsKid(vt.pdsElement, pdPageLocker.PageCosObj, acrAnnot, AppendKidIndex);
                    }
                    // Directly paired marked contents, such as artifacts and as-is elements.
                    else if (currectTagChild.GetElementType() == ElementType.MarkedContainer)
                    {
                        // Marked content that stays directly tagged is retagged in place, with no
                        // rebuilt container.
                        IMarkedContainer markedContainer = (IMarkedContainer)currectTagChild;
                        pdPageLocker.Acquire(markedContainer.GetPageNumber(), true);
                        IntPtr markedContainerElem = pdPageLocker.GetAcrobatPdeElement(markedContainer);
                        

                        // Set mc tag and add it as kid to its new parent.
                        PDELayer.PDEContainerSetMCTag(markedContainerElem, ASLayer.ASAtomFromString(vt.tag.GetTagTypeName()));
                        // Set ActualText value if any.
                        if (vt.tag.GetElementType() == ElementType.Figure)
                        {
                            InternalModelUtil.UpdatePdeContainerActualTextEntry(cosDoc, markedContainerElem, true);
                        }
                        else
                        {
                            InternalModelUtil.UpdatePdeContainerActualTextEntry(cosDoc, markedContainerElem, false);
                        }

                        // The model object is given the same MC tag and tag ID as the Acrobat
                        // element, so later lookups see the new parent.
                        markedContainer.SetMCTag(vt.tag.GetTagTypeName());
                        markedContainer.SetTagID(vt.tag.GetID());

                        IFormXObject originalFormXobj = null;
                        // The nearest original form XObject is looked up only when the cloning
                        // handler reports content form XObjects on that page. Otherwise it stays
                        // null and the page-level insert is used.
                        if (formXObjectCloningHandler.HasContentFormXObjects(markedContainer.GetPageNumber()))
                        {
                            originalFormXobj = InternalModelUtil.GetOriginalNearestFormXObject(markedContainer, false);
                        }

                        if (originalFormXobj != null)
                        {
                            paCosContainer = paCosFormXobj;
                            IntPtr pdfFormXObj = pdPageLocker.GetAcrobatPdeElement(originalFormXobj);
                            PDELayer.PDEFormGetCosObj(pdfFormXObj, ref paCosContainer);

                            PDSLayer.PDSElementInsertMCAsKidEx(vt.pdsElement, pdPageLocker.PageCosObj, markedContainerElem,
                                AppendKidIndex, paCosContainer, paCosFormXobj);
                        }
                        else
                        {
                            PDSLayer.PDSElementInsertMCAsKid(vt.pdsElement, pdPageLocker.PageCosObj, markedContainerElem, AppendKidIndex);
                        }
                    }
                    else
                    {
                        // A nested tag's structure element is found by tag ID and appended as a
                        // kid. Its element info then records this tag as its Acrobat parent and j
                        // as its index.
                        OPAQUE_64_BITS cosChild = (OPAQUE_64_BITS)tagIDToPdsElement[currectTagChild.GetID()];
                        PDSLayer.PDSElementInsertKid(vt.pdsElement, cosChild, AppendKidIndex);

                        ModelElementInfo childInfo = (ModelElementInfo)elementCollections.modelElementsInfo[currectTagChild.GetID()];

                        childInfo.SetAcrobatParentID(vt.tag.GetID());
                        // Example: a nested tag listed third after two marked containers gets
                        // index 2. j counts every entry in the list, not only structure-element
                        // kids.
                        childInfo.SetIndexWithinAcrobatParent(j);
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddPdsElementCurrentKids", "Finish");
        }

        /// ------------------------------
        /// RemovePdsElementOriginalKidsOfModifiedTag
        /// ------------------------------
        private void RemovePdsElementOriginalKidsOfModifiedTag(VirtualTag vt, PDPageContentLocker pdPageLocker)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "RemovePdsElementOriginalKidsOfModifiedTag", "Begin");

            // We need to remove pds element original kids if any.
            int numKids = PDSLayer.PDSElementGetNumKids(vt.pdsElement);
            // With no kids, nothing is removed and the model children are never read.
            if (numKids == 0)
            {
                return;
            }

            OPAQUE_64_BITS cosNull = CosLayer.CosNewNull();
            // Atoms for the three kid kinds returned by PDSElementGetKidWithMCInfo. Any other kind
            // is left in place.
            ushort MCTag = ASLayer.ASAtomFromString("MC");
            ushort OBJRTag = ASLayer.ASAtomFromString("OBJR");
            ushort StructElemTag = ASLayer.ASAtomFromString("StructElem");

            OPAQUE_64_BITS childStructElem = cosNull;
            OPAQUE_64_BITS relevantCosObj = cosNull;
            IntPtr objrRefPdeElement = InternalModelUtil.NULL;
            PDSMCInfo mcInfo = new PDSMCInfo() { size = InternalModelUtil.PDSMCInfoSize }; 

            // We need to get the model children now.
            IList modelChildren = (IList)elementCollections.tagIDsToDirectChildren[vt.tag.GetID()];
            // Only a deleted tag whose recorded type is Figure also strips ActualText from the
            // marked content it loses.
            bool isAccountingForActualTextRemoval = false;

            if (vt.changeType == ChangeType.Delete)
            {
                isAccountingForActualTextRemoval = ((ModelElementInfo)elementCollections.modelElementsInfo[vt.tag.GetID()]).GetElementType() == ElementType.Figure;
            }

            // index is the kid position read on each pass. Removing a kid shifts the rest down, so
            // index only advances past kids that are kept.
            int index = 0;
            for (int i = 0; i < numKids; i++)
            {
                // Resetting to NULL cosObject values and such.
                childStructElem = cosNull;
                relevantCosObj = cosNull;
                objrRefPdeElement = InternalModelUtil.NULL;
                // A fresh PDSMCInfo with its size field set is built for every kid, so no values
                // carry over from the previous kid.
                mcInfo = new PDSMCInfo() { size = InternalModelUtil.PDSMCInfoSize }; 
                

                ushort mcType = PDSLayer.PDSElementGetKidWithMCInfo(vt.pdsElement, index, ref childStructElem,
                    ref mcInfo, ref objrRefPdeElement, ref relevantCosObj);

                if (mcType == MCTag)
                {
                    int pageNum = PDLayer.PDPageNumFromCosObj(mcInfo.page);
                    pdPageLocker.Acquire(pageNum, true);

                    // i - index counts the kids removed so far, which pairs each removed MC kid
                    // with a model child by position. Example: kids MC, X, MC: pass 0 removes the
                    // first MC, pass 1 skips X and sets index to 1, pass 2 reads kid 1 and uses
                    // model child 2 - 1 = 1.
                    IMarkedContainer mc = (IMarkedContainer)modelChildren[i - index];
                    IntPtr markedContainerElem = pdPageLocker.GetAcrobatPdeElement(mc);

                    // Direct content is removed against the page object. Content that is not
                    // direct is removed against its containing stream.
                    PDSLayer.PDSElementRemoveKidMC(vt.pdsElement, mcInfo.directContent == 1 ? mcInfo.page : mcInfo.containingStm, markedContainerElem);

                    if (isAccountingForActualTextRemoval)
                    {
                        InternalModelUtil.UpdatePdeContainerActualTextEntry(cosDoc, markedContainerElem, false);
                    }
                }
                else if (mcType == OBJRTag)
                {
                    // Object-reference kids, such as annotations, are removed through the child
                    // structure element returned for them.
                    PDSLayer.PDSElementRemoveKidOBJ(vt.pdsElement, childStructElem);
                }
                else if (mcType == StructElemTag)
                {
                    PDSLayer.PDSElementRemoveKid(vt.pdsElement, childStructElem);
                }
                else
                {
                    index++;
                }
            }


            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "RemovePdsElementOriginalKidsOfModifiedTag", "Finish");
        }

        /// ------------------------------
        /// HandleAddedTags
        /// ------------------------------
        private void HandleAddedTags(PDPageContentLocker pdPageLocker)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleAddedTags", "Begin");

            // Handle added tags..
            for (int i = sortedAddedVirtualTagsList.Count, j = 0; j < i; j++)
            {
                VirtualTag vt = (VirtualTag)sortedAddedVirtualTagsList[j];

                AddPdsElementCurrentKids(vt, pdPageLocker);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleAddedTags", "Finish");
        }

        /// ------------------------------
        /// HandleDeletedTags
        /// ------------------------------
        private void HandleDeletedTags()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleDeletedTags", "Begin");

            // Handle the case where we have potentially deleted tags, we remove their topmost pds elements from structure tree..
            for (int i = sortedOriginalVirtualTagsList.Count - 1; i > - 1; i--)
            {
                VirtualTag vt = (VirtualTag)sortedOriginalVirtualTagsList[i];

                if (vt.changeType == ChangeType.Delete)
                {
                    ModelElementInfo vtInfo = (ModelElementInfo)elementCollections.modelElementsInfo[vt.tag.GetID()];
                    // The parent is the recorded Acrobat parent, not the model parent. A parent of
                    // type Tags means the element hangs directly from the structure tree root.
                    ModelElementInfo parentInfo = (ModelElementInfo)elementCollections.modelElementsInfo[vtInfo.GetAcrobatParentID()];

                    if (parentInfo.GetElementType() == ElementType.Tags)
                    {
                        PDSLayer.PDSTreeRootRemoveKid(pdsStructTreeRoot, vt.pdsElement);
                    }
                    else
                    {
                        // For any other parent, its structure element is found in
                        // tagIDToPdsElement by the recorded parent ID.
                        OPAQUE_64_BITS parentPdsElement = (OPAQUE_64_BITS)tagIDToPdsElement[vtInfo.GetAcrobatParentID()];
                        PDSLayer.PDSElementRemoveKid(parentPdsElement, vt.pdsElement);
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "HandleDeletedTags", "Finish");
        }

        /// ------------------------------
        /// AddVirtualTagsModifiedCurrentDirectChildren
        /// ------------------------------
        private void AddVirtualTagsModifiedCurrentDirectChildren()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddVirtualTagsModifiedCurrentDirectChildren", "Begin");

            // Collects pages reached only through ModifyPageReferencesOnly tags that are not yet
            // tracked as changed or unchanged pages.
            IDictionary newlyDiscoverdUnChagedVirtualPages = new Hashtable();
            IDictionaryEnumerator enumerator = virtualTags.GetEnumerator();
            while (enumerator.MoveNext())
            {
                VirtualTag vt = (VirtualTag)enumerator.Value;

                // Deleted tags are skipped, so their child lists stay empty.
                if (vt.changeType == ChangeType.Delete)
                {
                    continue;
                }

                AddVirtualTagModifiedCurrentDirectChildren(vt, newlyDiscoverdUnChagedVirtualPages);
            }

            if (newlyDiscoverdUnChagedVirtualPages.Count > 0)
            {
                enumerator = newlyDiscoverdUnChagedVirtualPages.GetEnumerator();

                while (enumerator.MoveNext())
                {
                    VirtualPage vp = (VirtualPage)enumerator.Value;
                    // The new pages are merged into unChagedVirtualPages. Pages already there are
                    // never collected, so Add sees no duplicate keys from this source.
                    unChagedVirtualPages.Add(vp.pageNum, vp);
                }

                // Child lists are built only for the newly found pages.
                BuildOriginalElementIDToSortedOriginalChildrenListForNewlyDiscoverdUnChagedVirtualPages(newlyDiscoverdUnChagedVirtualPages);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddVirtualTagsModifiedCurrentDirectChildren", "Finish");
        }

        /// ------------------------------
        /// BuildOriginalElementIDToSortedOriginalChildrenListForNewlyDiscoverdUnChagedVirtualPages
        /// ------------------------------
        private void BuildOriginalElementIDToSortedOriginalChildrenListForNewlyDiscoverdUnChagedVirtualPages(IDictionary newlyDiscoverdUnChagedVirtualPages)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildOriginalElementIDToSortedOriginalChildrenListForNewlyDiscoverdUnChagedVirtualPages", "Begin");

            IDictionaryEnumerator enumerator = elementCollections.modelElementsInfo.GetEnumerator();
            while (enumerator.MoveNext())
            {
                ModelElementInfo modelInf = (ModelElementInfo)enumerator.Value;
                // Elements with no Acrobat parent, recorded as -1, have no original parent list to
                // join.
                if (modelInf.GetAcrobatParentID() == -1)
                {
                    continue;
                }

                IPageContentElement modelEntity = modelInf.modelElement as IPageContentElement;
                if (modelEntity != null)
                {
                    // Elements on pages outside the new set get null from the Hashtable and are
                    // skipped.
                    VirtualPage vp = (VirtualPage)newlyDiscoverdUnChagedVirtualPages[modelEntity.GetPageNumber()];
                    if (vp != null)
                    {
                        // Text runs listed in splitTextRunsIDsToParts are left out. Every other
                        // page-content element is grouped under its Acrobat parent ID.
                        if (modelInf.GetElementType() != ElementType.TextRun || splitTextRunsIDsToParts.Contains(modelEntity.GetID()) == false)
                        {
                            IList list = (IList)vp.originalElementIDToSortedOriginalChildrenList[modelInf.GetAcrobatParentID()];
                            if (list == null)
                            {
                                list = new ArrayList();
                                vp.originalElementIDToSortedOriginalChildrenList[modelInf.GetAcrobatParentID()] = list;
                            }

                            list.Add(modelEntity);
                        }
                    }
                }
            }

            enumerator = newlyDiscoverdUnChagedVirtualPages.GetEnumerator();

            while (enumerator.MoveNext())
            {
                VirtualPage vp = (VirtualPage)enumerator.Value;
                IDictionaryEnumerator enumeratorInner = vp.originalElementIDToSortedOriginalChildrenList.GetEnumerator();
                while (enumeratorInner.MoveNext())
                {
                    ArrayList array = (ArrayList)enumeratorInner.Value;
                    // Each list is sorted with pageContentFlatIndexComparer. A list of one is left
                    // as is.
                    if (array.Count > 1)
                    {
                        array.Sort(pageContentFlatIndexComparer);
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildOriginalElementIDToSortedOriginalChildrenListForNewlyDiscoverdUnChagedVirtualPages", "Finish");
        }

        /// -------------------------------
        /// AddVirtualTagModifiedCurrentDirectChildren
        /// -------------------------------
        private void AddVirtualTagModifiedCurrentDirectChildren(VirtualTag vt, IDictionary newlyDiscoverdUnChagedVirtualPages)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddVirtualTagModifiedCurrentDirectChildren", "Begin");

            // These trackers collapse consecutive children that share a container. Example: runs
            // r1 and r2 in container A, then r3 in B, give the list [A, B].
            VirtualContainer lastVirtualContainer = null;
            IMarkedContainer lastMarkedContainer = null;

            // The two trackers are updated separately, so a sequence A, marked container M, A adds
            // only A and M, because A still matches lastVirtualContainer.
            foreach (IModelElement tagChild in vt.tag)
            {
                if (tagChild.GetElementType() == ElementType.Text)
                {
                    IText text = (IText)tagChild;

                    foreach (ITextRun textRun in text)
                    {
                        // A text run that was moved into a virtual container is represented by
                        // that container. Otherwise its original directly tagged marked container
                        // is used.
                        VirtualContainer vc = (VirtualContainer)modelElementIDToVirtualContainer[textRun.GetID()];
                        if (vc != null)
                        {
                            if (lastVirtualContainer != vc)
                            {
                                lastVirtualContainer = vc;
                                vt.tagModifiedCurrentDirectChildren.Add(vc);
                            }
                        }
                        else
                        {
                            IMarkedContainer mc = InternalModelUtil.GetOriginalDirectlyTaggedMarkedContainer(textRun);
                            if (lastMarkedContainer != mc)
                            {
                                lastMarkedContainer = mc;
                                vt.tagModifiedCurrentDirectChildren.Add(mc);
                            }
                        }
                    }
                }
                else if (tagChild is IPageContentElement)
                {
                    VirtualContainer vc = (VirtualContainer)modelElementIDToVirtualContainer[tagChild.GetID()];
                    if (vc != null)
                    {
                        if (lastVirtualContainer != vc)
                        {
                            lastVirtualContainer = vc;
                            vt.tagModifiedCurrentDirectChildren.Add(vc);
                        }
                    }
                    else
                    {
                        IMarkedContainer mc = InternalModelUtil.GetOriginalDirectlyTaggedMarkedContainer((IPageContentElement)tagChild);
                        if (lastMarkedContainer != mc)
                        {
                            lastMarkedContainer = mc;
                            vt.tagModifiedCurrentDirectChildren.Add(mc);
                        }
                    }
                }
                else
                {
                    // Any child that is neither Text nor an IPageContentElement is added as is and
                    // resets both trackers, so a container seen again after it is added again.
                    lastVirtualContainer = null;
                    lastMarkedContainer = null;

                    vt.tagModifiedCurrentDirectChildren.Add(tagChild);
                }
            }

            // this section will consider tags having no direct children but only page references are changed...
            if (vt.changeType == ChangeType.ModifyPageReferencesOnly)
            {
                foreach (object o in vt.tagModifiedCurrentDirectChildren)
                {
                    IMarkedContainer mc = o as IMarkedContainer;

                    if (mc != null)
                    {
                        int pageNum = mc.GetPageNumber();

                        if (virtualPages.Contains(pageNum) == false && unChagedVirtualPages.Contains(pageNum) == false && newlyDiscoverdUnChagedVirtualPages.Contains(pageNum) == false)
                        {
                            VirtualPage vp = new VirtualPage(model.GetPage(pageNum));
                            newlyDiscoverdUnChagedVirtualPages[pageNum] = vp;
                        }
                    }
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddVirtualTagModifiedCurrentDirectChildren", "Finish");
        }

        /// ------------------------------
        /// UnshareFormXObjects
        /// ------------------------------
        private void UnshareFormXObjects(VirtualPage vp)
        {
            // Pages without shared form XObjects need no work.
            if (vp.hasSharedFormXObjs == false)
            {
                return;
            }

            ICollection tplevelFormXObjs = formXObjectCloningHandler.GetTopLevelFormXObjects(vp.pageNum);
            if (tplevelFormXObjs != null)
            {
                foreach (IFormXObject x in tplevelFormXObjs)
                {
                    VirtualContainer vc = (VirtualContainer)modelElementIDToVirtualContainer[x.GetID()];
                    // Top-level forms whose virtual container uses a PDE form are left alone. The
                    // others are made unshared for this page through the cloning handler.
                    if (!vc.usePdeForm)
                    {
                        formXObjectCloningHandler.EnsureUnsharedFormXObject(x, vp);
                    }
                }
            }
        }

        private void ApplyVirtualPagesChanges()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyVirtualPagesChanges", "Begin");

            IDictionaryEnumerator enumerator = virtualPages.GetEnumerator();
            int processedPages = 0;

            try
            {
                // Steps for each changed page run in a fixed order: acquire the page, unshare
                // forms, undo Acrobat's text-run merges, build the original ancestry map, apply
                // content changes, then release with true.
                while (enumerator.MoveNext())
                {
                    VirtualPage vp = (VirtualPage)enumerator.Value;

                    vp.Acquire();

                    UnshareFormXObjects(vp);

                    // Remove the old merges of the Acrobat page content, since they will be repeated.
                    UndoAcrobatTextRunMerges(vp.PagePdeContent, vp);

                    vp.BuildOriginalPdeElementsAncestryChainMap(partsIDsToOriginalSplitTextRun);

                    ApplyContentChangesPerPage(vp);

                    vp.Release(true);
                    processedPages++;
                }
            }
            catch (Exception)
            {
                // The exception is rethrown unchanged. The remaining pages are not processed, and
                // Release is not called for the page that failed.
                throw;
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyVirtualPagesChanges", "Finish");
        }

        private void AccountForAcrobatTextRunMerges()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AccountForAcrobatTextRunMerges", "Begin");

            // Changed pages are handled first, then unchanged pages.
            AccountForAcrobatTextRunMergesOfChangedPages();
            AccountForAcrobatTextRunMergesOfUnChangedPages();

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AccountForAcrobatTextRunMerges", "Finish");
        }

        private void AccountForAcrobatTextRunMergesOfChangedPages()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AccountForAcrobatTextRunMergesOfChangedPages", "Begin");

            if (virtualPages.Count == 0)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AccountForAcrobatTextRunMergesOfChangedPages", "Finish");
                return;
            }

            IDictionaryEnumerator vpsEnumerator = virtualPages.GetEnumerator();
            while (vpsEnumerator.MoveNext())
            {
                VirtualPage vp = (VirtualPage)vpsEnumerator.Value;
                // For this page, maps each newly created internal text ID to its original sorted
                // text runs, drawn from every container's
                // newlyCreatedInternalTextElementsToTextRuns.
                IDictionary structurallyChangesOriginalElementIDsToSortedOriginalChildrenList = new Hashtable();

                for (int i = vp.currentSortedVirtualContainers.Count, j = 0; j < i; j++)
                {
                    VirtualContainer vc = (VirtualContainer)vp.currentSortedVirtualContainers[j];
                    // Null slots in currentSortedVirtualContainers are skipped.
                    if (vc != null)
                    {
                        IDictionaryEnumerator vcChangesEnumerator = vc.newlyCreatedInternalTextElementsToTextRuns.GetEnumerator();
                        while (vcChangesEnumerator.MoveNext())
                        {
                            IInternalText internalText = (IInternalText)vcChangesEnumerator.Key;
                            IList originalSortedTextRuns = (IList)vcChangesEnumerator.Value;

                            // Hashtable.Add throws ArgumentException if two containers report the
                            // same internal text ID.
                            structurallyChangesOriginalElementIDsToSortedOriginalChildrenList.Add(internalText.GetID(), originalSortedTextRuns);
                        }
                    }
                }

                // A page with no such entries is never acquired.
                if (structurallyChangesOriginalElementIDsToSortedOriginalChildrenList.Count > 0)
                {
                    AccountForAcrobatTextRunMergesOfPage(vp.pageNum, structurallyChangesOriginalElementIDsToSortedOriginalChildrenList, structurallyChangedElements);
                }
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AccountForAcrobatTextRunMergesOfChangedPages", "Finish");
        }

        private void AccountForAcrobatTextRunMergesOfUnChangedPages()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AccountForAcrobatTextRunMergesOfUnChangedPages", "Begin");

            if (unChagedVirtualPages.Count == 0)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AccountForAcrobatTextRunMergesOfUnChangedPages", "Finish");
                return;
            }

            IDictionaryEnumerator vpsEnumerator = unChagedVirtualPages.GetEnumerator();
            while (vpsEnumerator.MoveNext())
            {
                VirtualPage vp = (VirtualPage)vpsEnumerator.Value;
                // Uses the per-parent lists built for unchanged pages, keyed by Acrobat parent ID.
                AccountForAcrobatTextRunMergesOfPage(vp.pageNum, vp.originalElementIDToSortedOriginalChildrenList, structurallyChangedElements);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AccountForAcrobatTextRunMergesOfUnChangedPages", "Finish");
        }

        /// --------------
        /// AccountForAcrobatTextRunMergesOfPage
        /// --------------
        private void AccountForAcrobatTextRunMergesOfPage(int pageNum, IDictionary elementIDToSortedOriginalChildrenList, IDictionary structurallyChangedElements)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "AccountForAcrobatTextRunMergesOfPage", "Begin");

            // Used to avoid repeating the call to PDFormGetPDEContent with the same FormXObject.
            IDictionary cachedPdeContentsToSourceFormXObjects = new Hashtable();
            // Used to serve as collector of all formXObjs .PdeContent values encountered while walking the content at hand.
            IDictionary pdeContentsToFormXObjDicts = new Hashtable();

            // The page and its PDE content are acquired once and shared by every parent processed
            // below. They are released only after the loop.
            IntPtr pdPage = PDLayer.PDDocAcquirePage(pdDoc, pageNum);
            IntPtr pdeContent = PDLayer.PDPageAcquirePDEContent(pdPage, pluginExtension);

            IDictionaryEnumerator enumerator = elementIDToSortedOriginalChildrenList.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int parentID = (int)enumerator.Key;
                ModelElementInfo parentInfo = model.GetModelElementInfo(parentID);

                // Only parents that exist, are InternalText and have a model parent (not -1) are
                // processed. All other keys are skipped.
                if (parentInfo == null || parentInfo.GetElementType() != ElementType.InternalText || parentInfo.GetModelParentID() == -1)
                {
                    continue;
                }

                IList originalSortedChildren = (IList)enumerator.Value;

                AccountForAcrobatTextRunMerges(pdeContent, (IInternalText)parentInfo.modelElement, originalSortedChildren,
                    cachedPdeContentsToSourceFormXObjects, pdeContentsToFormXObjDicts, structurallyChangedElements);
            }

            // Releasing all PdeContents.
            InternalModelUtil.ReleaseFormXObjPdeContent(pdeContentsToFormXObjDicts.Values, false);

            PDLayer.PDPageReleasePDEContent(pdPage, pluginExtension);
            PDLayer.PDPageRelease(pdPage);

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "InternalModelUtil", "AccountForAcrobatTextRunMergesOfPage", "Finish");
        }
    }
}
