/*
 * Groups page content elements under tags or artifacts as virtual containers, then writes those
 * groups back into page content through the Acrobat PDE and Cos layers. The build methods make one
 * VirtualContainer per page-content child of a changed tag or page artifact and append it to its
 * page's currentSortedVirtualContainers list. Sorting orders each container's leaves and each
 * page's containers by flat index, and the merge pass relies on that order. Merging folds adjacent
 * compatible containers into an earlier one and moves containers from form XObjects into the form
 * head's combinedVCList. ApplyVirtualContainerChange then builds the new PDE container for one
 * virtual container. The shared state is virtualPages, virtualTags,
 * modelElementIDToVirtualContainer, partsIDsToOriginalSplitTextRun and elementCollections.
 */
namespace CyviDor.Model.Impl.Common.Modifier
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;

    using CyviDor.Model;
    using CyviDor.Acrobat.Sdk.Functions;
    using CyviDor.Acrobat.Sdk.Structs;

    using Newtonsoft.Json;

    using LoggerLibrary;

    public sealed partial class ModelModifier
    {
        /// <summary>
        /// Builds vc.newPdeContainer and fills it with the container's leaf elements. Tagged
        /// content gets a new marked container named after the tag type. An actual artifact gets a
        /// deep copy of its existing PDE element, and any other artifact gets a new "Artifact"
        /// container. Copies of the optional-content chain are nested inside, and the leaves go
        /// into the innermost content. An ocMinFlatIndexThreshold of -1 recreates every chain
        /// entry; any other value recreates only entries whose flat index is above it.
        /// </summary>
        private void ApplyVirtualContainerChange(VirtualContainer vc, VirtualPage vp, int ocMinFlatIndexThreshold)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyVirtualContainerChange", "Begin");

            IntPtr pdeContent;

            // The tag branch comes first, so the artifact branch runs only when currentTag is null
            // and then expects currentArtifact to be set.
            if (vc.currentTag != null)
            {
                ushort tagTypeAtom = ASLayer.ASAtomFromString(vc.currentTag.GetTagTypeName());
                vc.newPdeContainer = PDELayer.PDEContainerCreate(tagTypeAtom, InternalModelUtil.NULL, 0);
                // Figure tags get one extra step: UpdatePdeContainerActualTextEntry is called on
                // the new container with the flag set to true.
                if (vc.currentTag.GetElementType() == ElementType.Figure)
                {
                    InternalModelUtil.UpdatePdeContainerActualTextEntry(cosDoc, vc.newPdeContainer, true);
                }
            }
            else
            {
                if (vc.currentArtifact.IsActualArtifact())
                {
                    // The artifact's current PDE element is found by model ID and copied with 1 as
                    // the second argument, so its content comes along with the copy.
                    IntPtr pdeArtifactToCopy = (IntPtr) vp.elementIDToPdeElement[vc.currentArtifact.GetID()];
                    vc.newPdeContainer = PDELayer.PDEElementCopy(pdeArtifactToCopy, 1);
                    // For optional content group members, the copy drops its OCMD;
                    // optional-content nesting is rebuilt from the containers chain below instead.
                    if (vc.currentArtifact.IsOptionalContentGroupMember())
                    {
                        PDELayer.PDEElementRemoveOCMD(vc.newPdeContainer);
                    }
                }
                else
                {
                    vc.newPdeContainer = PDELayer.PDEContainerCreate(ASLayer.ASAtomFromString("Artifact"), InternalModelUtil.NULL, 0);
                }

                // Both the copied and the new artifact containers get Type, Subtype and Attached
                // rewritten from the model artifact.
                SetArtifactAttributes(vc.newPdeContainer, vc.currentArtifact);
            }

            // The container keeps its own reference to the new content, so the local reference is
            // released while pdeContent stays the insertion target for what follows.
            pdeContent = PDELayer.PDEContentCreate();
            PDELayer.PDEContainerSetContent(vc.newPdeContainer, pdeContent);
            PDELayer.PDERelease(pdeContent);

            // The chain is walked from its last entry to its first, and each copy's fresh content
            // becomes the next insertion target. The last chain entry therefore ends up outermost.
            // Example: with chain [A, B] and threshold -1, B's copy goes into the new container,
            // A's copy goes inside B's copy, and the leaves go into A's copy.
            System.Collections.IList elementsInContainerOrder = vc.GetOptionalContainersChain();
            int i;
            for (i = elementsInContainerOrder.Count - 1; i >= 0; i--)
            {
                IModelElement element = (IModelElement) elementsInContainerOrder[i];

                // createdOCs counts how many chain containers were actually recreated under the
                // threshold rule.
                if (ocMinFlatIndexThreshold == -1 || ((ModelElementInfo) elementCollections.modelElementsInfo[element.GetID()]).flatIndex > ocMinFlatIndexThreshold)
                {
                    vc.createdOCs++;

                    IntPtr pdeOrderContainerToCopy = (IntPtr)vp.elementIDToPdeElement[element.GetID()];

                    // passing "true" in the following call to "PDEElementCopy()" is necessary in order to
                    // clone the content in the case when the model element's content is null, which is in
                    // turn necessary in order to set the new clips on the text element
                    IntPtr pdeOrderContainer = PDELayer.PDEElementCopy(pdeOrderContainerToCopy, 1);
                    // Each copy gets new empty content, so none of the original children come
                    // along; only the copied container itself is kept as a wrapper.
                    IntPtr pdeOrderContent = PDELayer.PDEContentCreate();
                    PDELayer.PDEContainerSetContent(pdeOrderContainer, pdeOrderContent);
                    PDELayer.PDERelease(pdeOrderContent);
                    PDELayer.PDEContentAddElem(pdeContent, -1, pdeOrderContainer);
                    PDELayer.PDERelease(pdeOrderContainer);

                    pdeContent = pdeOrderContent;
                }
            }

            // Leaves are visited from last to first. Each is inserted at index -1, which is before
            // the first element, so the final content ends up in ascending flat-index order.
            int nbOfElements = vc.containerSortedLeafElements.Count;
            IInternalText internalTextElem = null;

            // prevVCInTextRunClip holds the clip of the current text group. A run with a different
            // clip starts a new PDEText item.
            IntPtr prevVCInTextRunClip = InternalModelUtil.NULL;

            // Runs are appended in reverse visiting order, so this list is reversed whenever a
            // group closes to restore content order.
            System.Collections.ArrayList textRunsToReverseOrder = null;

            IntPtr newPDETextItem = InternalModelUtil.NULL;

            for (i = nbOfElements - 1; i >= 0; i--)
            {
                IPageContentElement pce = (IPageContentElement) vc.containerSortedLeafElements[i];
                if (pce.GetElementType() == ElementType.TextRun)
                {
                    ITextRun textRun = (ITextRun) pce;

                    IntPtr textRunInVCClip;
                    // A split part takes its clip from the Acrobat parent of the original run it
                    // was split from. Other runs use the clip of their own Acrobat parent.
                    if (partsIDsToOriginalSplitTextRun.Contains(textRun.GetID()))
                    {
                        ITextRun originalTextRun = (ITextRun) partsIDsToOriginalSplitTextRun[textRun.GetID()];
                        ModelElementInfo originalInfo = (ModelElementInfo) elementCollections.modelElementsInfo[originalTextRun.GetID()];
                        IntPtr pdeOriginalTextRunParent = (IntPtr) vp.elementIDToPdeElement[originalInfo.GetAcrobatParentID()];
                        textRunInVCClip = PDELayer.PDEElementGetClip(pdeOriginalTextRunParent);
                    }
                    else
                    {
                        ModelElementInfo meInfo = (ModelElementInfo) elementCollections.modelElementsInfo[textRun.GetID()];
                        IntPtr pdeTextRunParent = (IntPtr) vp.elementIDToPdeElement[meInfo.GetAcrobatParentID()];
                        textRunInVCClip = PDELayer.PDEElementGetClip(pdeTextRunParent);
                    }

                    // Example: runs r1 and r2 with clip C and r3 with clip D are visited as r3,
                    // r2, r1. r3 opens an item with clip D. r2 differs from D and opens a new item
                    // with clip C. r1 matches C and joins r2's item.
                    if (internalTextElem == null || prevVCInTextRunClip != textRunInVCClip)
                    {
                        newPDETextItem = PDELayer.PDETextCreate();

                        PDELayer.PDEContentAddElem(pdeContent, -1, newPDETextItem);
                        // The content holds the new item after the add, so the local reference is
                        // released, but newPDETextItem still serves as the PDETextAdd target for
                        // the group.
                        PDELayer.PDERelease(newPDETextItem);

                        if (textRunInVCClip != InternalModelUtil.NULL)
                        {
                            PDELayer.PDEElementSetClip(newPDETextItem, textRunInVCClip);
                        }

                        prevVCInTextRunClip = textRunInVCClip;

                        // There is one InternalText model element per group. It takes its page
                        // number and optional flag from the first run visited, which is the last
                        // run of the group in content order.
                        internalTextElem = (IInternalText) model.Create(ElementType.InternalText, true);
                        internalTextElem.SetPageNumber(textRun.GetPageNumber());
                        internalTextElem.SetOptional(textRun.IsOptional());
                        textRunsToReverseOrder = new System.Collections.ArrayList();

                        vc.newlyCreatedInternalTextElementsToTextRuns.Add(internalTextElem, textRunsToReverseOrder);
                    }

                    vc.AddTextRunsToNewlyCreatedInternalTextElement(textRun, internalTextElem);
                    textRunsToReverseOrder.Add(textRun);

                    IntPtr pdeTextItem;
                    // A split part that has its own text item in splitPartsToNewPdeTextItem copies
                    // from that item. Other runs copy from their mapped element, and a zero
                    // pointer adds no text.
                    if (vp.splitPartsToNewPdeTextItem.Contains(textRun.GetID()))
                    {
                        // the case of multiple emc + splittings
                        pdeTextItem = (IntPtr) vp.splitPartsToNewPdeTextItem[textRun.GetID()];
                    }
                    else
                    {
                        pdeTextItem = (IntPtr) vp.elementIDToPdeElement[textRun.GetID()];

                        if (pdeTextItem == IntPtr.Zero)
                        {
                            continue;
                        }
                    }

                    // The font, text state, graphics state and text matrix are read from the
                    // source item and passed to PDETextAdd, so the copied run keeps the source
                    // item's appearance.
                    IntPtr pdeFont = PDELayer.PDETextItemGetFont(pdeTextItem);

                    PDETextState pdeTextState = new PDETextState();
                    PDELayer.PDETextItemGetTextState(pdeTextItem, ref pdeTextState,
                        InternalModelUtil.PDETextStateSize);
                    PDEGraphicState pdeTextGState = new PDEGraphicState();
                    PDELayer.PDETextItemGetGState(pdeTextItem, ref pdeTextGState,
                        InternalModelUtil.PDEGraphicStateSize);

                    ASFixedMatrix pdeTextMatrix = new ASFixedMatrix();
                    PDELayer.PDETextItemGetTextMatrix(pdeTextItem, 0, ref pdeTextMatrix);

                    ASFixedMatrix textMatrix = new ASFixedMatrix();
                    uint textStrLenWithouthNullTerm = PDELayer.PDETextItemGetTextLen(pdeTextItem);

                    // The buffer is three bytes longer than the text. The 32-bit zero written at
                    // offset len-1 clears its last four bytes. Example: length 5 gives an 8-byte
                    // buffer, and bytes 4 to 7 are zeroed before up to 7 bytes are copied in.
                    uint textStrLenForMalloc = textStrLenWithouthNullTerm + 3;

                    IntPtr chars = ASLayer.ASmalloc(textStrLenForMalloc);
                    Marshal.WriteInt32(chars, (int) textStrLenWithouthNullTerm - 1, 0);
                    PDELayer.PDETextItemCopyText(pdeTextItem, chars, textStrLenWithouthNullTerm + 2);
                    // Only the text length without the terminator is passed. Index -1 puts the run
                    // before the others already in the item, so the reverse visiting order again
                    // yields content order.
                    PDELayer.PDETextAdd(newPDETextItem, 1, -1, chars, (int) textStrLenWithouthNullTerm,
                        pdeFont, ref pdeTextGState, InternalModelUtil.PDEGraphicStateSize,
                        ref pdeTextState, InternalModelUtil.PDETextStateSize, ref pdeTextMatrix,
                        ref textMatrix);
                    ASLayer.ASfree(chars);
                }
                else
                {
                    // A non-text leaf closes any open text group. Its run list is reversed into
                    // content order, and the group state is cleared so the next text run opens a
                    // fresh item.
                    if (internalTextElem != null)
                    {
                        if (textRunsToReverseOrder.Count > 1)
                        {
                            textRunsToReverseOrder.Reverse();
                        }

                        textRunsToReverseOrder = null;

                        internalTextElem = null;
                        prevVCInTextRunClip = InternalModelUtil.NULL;
                        newPDETextItem = InternalModelUtil.NULL;
                    }

                    // A non-text leaf is moved rather than copied. It is acquired first so that
                    // removing it from its original parent content does not free it, then added to
                    // the new content, and the extra reference is released.
                    IntPtr pdeObj = (IntPtr) vp.elementIDToPdeElement[pce.GetID()];
                    IntPtr parentPdeContent = vp.GetParentPdeContentFromElementIDToPdeElementMap(pce.GetID());
                    ModelElementInfo meInfo = (ModelElementInfo) elementCollections.modelElementsInfo[pce.GetID()];

                    PDELayer.PDEAcquire(pdeObj);

                    // The removal uses the stored index within the Acrobat parent. Because leaves
                    // go from last to first, later siblings in a shared parent are removed before
                    // earlier ones, and the earlier stored indexes stay valid.
                    PDELayer.PDEContentRemoveElem(parentPdeContent, meInfo.GetIndexWithinAcrobatParent());

                    PDELayer.PDEContentAddElem(pdeContent, -1, pdeObj);
                    PDELayer.PDERelease(pdeObj);
                }
            }

            // The last open group is never closed by a non-text leaf, so it is reversed here as
            // well.
            if (textRunsToReverseOrder != null && textRunsToReverseOrder.Count > 1)
            {
                textRunsToReverseOrder.Reverse();
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyVirtualContainerChange", "Finish");

            return;
        }

        /// <summary>
        /// Makes the PDE container's dictionary match the model artifact. Each of Type, Subtype and
        /// Attached is deleted first and written again only when the model value is not empty, so
        /// an empty value removes the key. Attached is split on ModelUtil.CommaSeparator with empty
        /// pieces dropped, and each piece becomes a name in a Cos array.
        /// </summary>
        private void SetArtifactAttributes(IntPtr pdeArtifactContainer, IArtifact artifact)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetArtifactAttributes", "Begin");

            OPAQUE_64_BITS cosArtifactDict = CosLayer.CosNewNull();
            ushort keysUsed = 0;
            int result = PDELayer.PDEContainerGetDict(pdeArtifactContainer, ref cosArtifactDict, ref keysUsed);
            // A result of 0 means the container has no dictionary yet, so a new Cos dictionary
            // with room for three entries is created and attached.
            if (result == 0)
            {
                cosArtifactDict = CosLayer.CosNewDict(this.cosDoc, 0, 3);
                PDELayer.PDEContainerSetDict(pdeArtifactContainer, ref cosArtifactDict, 1);
            }

            // remove previous type: the artifact might be converted to another type
            ushort type = ASLayer.ASAtomFromString("Type");
            // The old Type is removed even when a new one follows, because the artifact may have
            // changed type.
            InternalModelUtil.DestroyCosObjEntryInDictionary(cosArtifactDict, type);
            if (artifact.GetArtifactType() != string.Empty)
            {
                ushort artifactTypeAtom = ASLayer.ASAtomFromString(artifact.GetArtifactType());
                CosLayer.CosDictPut(cosArtifactDict, type, CosLayer.CosNewName(cosDoc, 0, artifactTypeAtom));
            }

            ushort subtype = ASLayer.ASAtomFromString("Subtype");
            InternalModelUtil.DestroyCosObjEntryInDictionary(cosArtifactDict, subtype);
            if (artifact.GetSubtype() != string.Empty)
            {
                ushort subtypeAtom = ASLayer.ASAtomFromString(artifact.GetSubtype());
                CosLayer.CosDictPut(cosArtifactDict, subtype, CosLayer.CosNewName(cosDoc, 0, subtypeAtom));
            }

            ushort attached = ASLayer.ASAtomFromString("Attached");
            InternalModelUtil.DestroyCosObjEntryInDictionary(cosArtifactDict, attached);
            if (artifact.GetAttached() != string.Empty)
            {
                string[] attachedEdgeNames = artifact.GetAttached().Split(ModelUtil.CommaSeparator,
                    StringSplitOptions.RemoveEmptyEntries);
                // The array is sized to the piece count and put into the dictionary before being
                // filled. Each name is stored at its split position, so edge order follows the
                // string.
                OPAQUE_64_BITS cosAttachedEdgesArray = CosLayer.CosNewArray(cosDoc, 0,
                    attachedEdgeNames.Length);
                CosLayer.CosDictPut(cosArtifactDict, attached, cosAttachedEdgesArray);
                for (int i = 0; i < attachedEdgeNames.Length; i++)
                {
                    ushort atomAttachedEdge = ASLayer.ASAtomFromString(attachedEdgeNames[i]);
                    CosLayer.CosArrayPut(cosAttachedEdgesArray, i,
                        CosLayer.CosNewName(cosDoc, 0, atomAttachedEdge));
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetArtifactAttributes", "Finish");
        }

        /// <summary>
        /// For each virtual page, merges its sorted containers first and then decides on shared
        /// form XObjects. The second step reads the combinedVCList and firstLeafVC values that the
        /// first step fills in.
        /// </summary>
        private void MergeSortedVirtualContainers()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "MergeSortedVirtualContainers", "Begin");

            System.Collections.IDictionaryEnumerator dictEnumerator = virtualPages.GetEnumerator();
            while (dictEnumerator.MoveNext())
            {
                VirtualPage vp = (VirtualPage) dictEnumerator.Value;

                MergeSortedVirtualContainersPerPage(vp);
                MergeFormXObjSortedVirtualContainersPerPage(vp);
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "MergeSortedVirtualContainers", "Finish");
        }

        /// <summary>
        /// Only runs for pages with shared form XObjects. For each shared top-level form, it checks
        /// the containers combined under the form's head container. When they agree and cloning can
        /// be avoided, the head is marked usePdeForm and every combined container that is not a
        /// nested form is merged into it.
        /// </summary>
        private void MergeFormXObjSortedVirtualContainersPerPage(VirtualPage vp)
        {
            if (!vp.hasSharedFormXObjs)
            {
                return;
            }

            System.Collections.ICollection topLevelFormXObjs = formXObjectCloningHandler.GetTopLevelFormXObjects(vp.pageNum);
            if (topLevelFormXObjs == null)
            {
                return;
            }
            foreach (IFormXObject fXObj in topLevelFormXObjs)
            {
                if (!formXObjectCloningHandler.IsShared(fXObj))
                {
                    continue;
                }

                VirtualContainer vc = (VirtualContainer) modelElementIDToVirtualContainer[fXObj.GetID()];

                // A form with no leaf container is marked to keep its PDE form, and the method
                // returns at once.
                if (vc.firstLeafVC == null)
                {
                    vc.usePdeForm = true;
                    return;
                }

                // 1. try to merge this vc with its partnerOrigin list
                int nbOfCombinedVCs = vc.combinedVCList.Count;

                bool artifactsAreTheSame = true;
                bool hasTaggedContent = false;
                bool hasNonMergeable = false;
                for (int j = 1; j < nbOfCombinedVCs; j++)
                {
                    VirtualContainer vcPrime = (VirtualContainer)vc.combinedVCList[j];

                    if (vcPrime.nestedFormXObj)
                    {
                        continue;
                    }

                    // A container the page merge pass flagged as mergeable but not adjacent stops
                    // the whole form from being merged.
                    if (vcPrime.nonMergeable)
                    {
                        hasNonMergeable = true;
                        break;
                    }

                    if (vc.firstLeafVC.currentTag != vcPrime.currentTag ||
                            vc.firstLeafVC.currentArtifact != vcPrime.currentArtifact)
                    {
                        artifactsAreTheSame = false;
                    }

                    if (vcPrime.currentTag != null)
                    {
                        hasTaggedContent = true;
                    }
                }

                if (hasNonMergeable)
                {
                    continue;
                }

                // Differing tags or artifacts rule out the merge only when tagged content is
                // involved. Differing untagged artifacts are left to the attribute comparison in
                // CanAvoidCloningFormXObject.
                if (!artifactsAreTheSame && (vc.firstLeafVC.currentTag != null || hasTaggedContent))
                {
                    continue;
                }



                // 2. do not clone the form xobject
                if (CanAvoidCloningFormXObject(vp, vc))
                {
                    vc.usePdeForm = true;

                    for (int j = 1; j < nbOfCombinedVCs; j++)
                    {
                        VirtualContainer vcPrime = (VirtualContainer)vc.combinedVCList[j];

                        if (vcPrime.nestedFormXObj)
                        {
                            continue;
                        }

                        vc.Merge(vcPrime);
                    }
                }
            }
        }

        /// <summary>
        /// Returns true as soon as a text-run leaf turns out to be a part produced by splitting an
        /// original run.
        /// </summary>
        private bool HasSplitTextRuns(VirtualContainer vc)
        {
            foreach (IModelElement element in vc.containerSortedLeafElements)
            {
                if (element.GetElementType() == ElementType.TextRun) {
                    if (partsIDsToOriginalSplitTextRun.Contains(element.GetID()))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Looks at the container's original nearest marked container, artifact or form XObject.
        /// Returns true only when that element is an artifact marked as actual.
        /// </summary>
        private bool HasOriginalActualArtifact(VirtualContainer vc)
        {
            IModelElement original = vc.GetOriginalNearestMarkedContainerOrArtifactOrFormXObject();
            if (original != null && original.GetElementType() == ElementType.Artifact) {
                if (((IArtifact) original).IsActualArtifact())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Decides whether a shared form can be kept instead of cloned. With split runs on the
        /// page, any combined container holding a split part says no. For a tagged head, a combined
        /// or merged container originating from an actual artifact says no, and so does a tag order
        /// violation. For an artifact head, other artifacts must be non-actual and match the head's
        /// Type, Subtype and Attached.
        /// </summary>
        private bool CanAvoidCloningFormXObject(VirtualPage vp, VirtualContainer headVC)
        {
            int nbOfCombinedVCs = headVC.combinedVCList.Count;

            if (vp.hasSplitTextRuns)
            {
                for (int j = 1; j < nbOfCombinedVCs; j++)
                {
                    VirtualContainer vcPrime = (VirtualContainer)headVC.combinedVCList[j];

                    if (vcPrime.nestedFormXObj)
                    {
                        continue;
                    }
                    if (HasSplitTextRuns(vcPrime))
                    {
                        return false;
                    }
                }
            }

            if (headVC.firstLeafVC.currentTag != null)
            {
                for (int j = 1; j < nbOfCombinedVCs; j++)
                {
                    VirtualContainer vcPrime = (VirtualContainer)headVC.combinedVCList[j];

                    if (vcPrime.nestedFormXObj)
                    {
                        continue;
                    }

                    if (HasOriginalActualArtifact(vcPrime))
                    {
                        return false;
                    }

                    if (vcPrime.mergedVCs != null)
                    {
                        foreach (VirtualContainer mergedVC in vcPrime.mergedVCs)
                        {
                            if (HasOriginalActualArtifact(mergedVC))
                            {
                                return false;
                            }
                        }
                    }
                }

                if (ViolateTagOrdering(headVC))
                {
                    return false;
                }
            }
            else
            {
                // Virtual container's current artifact not null

                IArtifact point = headVC.firstLeafVC.currentArtifact;

                IFormXObject tmp;
                // An actual head artifact whose original outermost form XObject is the head's
                // first element rules out keeping the form.
                if (point.IsActualArtifact() && InternalModelUtil.GetOriginalOutermostFormXObject(point, out tmp)
                            == headVC.GetFirstElement())
                {
                    return false;
                }

                // The Hashtable serves as a set keyed by object reference. It gathers the current
                // artifact and any original artifacts of the combined and merged containers.
                System.Collections.IDictionary artifactsSet = new System.Collections.Hashtable();

                for (int j = 1; j < nbOfCombinedVCs; j++)
                {
                    VirtualContainer vcPrime = (VirtualContainer)headVC.combinedVCList[j];

                    if (vcPrime.nestedFormXObj)
                    {
                        continue;
                    }

                    artifactsSet[vcPrime.currentArtifact] = vcPrime.currentArtifact;

                    IModelElement original = vcPrime.GetOriginalNearestMarkedContainerOrArtifactOrFormXObject();
                    if (original != null && original.GetElementType() == ElementType.Artifact) {
                        artifactsSet[original] = original;
                    }

                    if (vcPrime.mergedVCs != null)
                    {
                        foreach (VirtualContainer mergedVC in vcPrime.mergedVCs)
                        {
                            original = mergedVC.GetOriginalNearestMarkedContainerOrArtifactOrFormXObject();
                            if (original != null && original.GetElementType() == ElementType.Artifact) {
                                artifactsSet[original] = original;
                            }
                        }
                    }
                }

                // With a single distinct artifact there is nothing to compare. Example: head
                // artifact P and a non-actual Q with equal Type, Subtype and Attached give a count
                // of 2, and the result stays true.
                if (artifactsSet.Count > 1)
                {
                    System.Collections.IDictionaryEnumerator enu = artifactsSet.GetEnumerator();
                    while (enu.MoveNext())
                    {
                        IArtifact artifact = (IArtifact) enu.Key;
                        if (artifact == point)
                        {
                            continue;
                        }

                        // Different artifacts or an actual one => cannot merge the form
                        // xobject
                        if (artifact.IsActualArtifact() || !HaveSameAttributes(point, artifact))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Flattens the head tag's children into a list, expanding Text children into their runs.
        /// It then concatenates the leaves of the combined containers that are not nested forms.
        /// The combined list must appear as a contiguous stretch of the tag list that starts where
        /// its first element appears. Example: tag [a,b,c,d] with combined [b,c] gives false, while
        /// combined [b,d] gives true.
        /// </summary>
        private bool ViolateTagOrdering(VirtualContainer headVC)
        {
            ITag headVCTag = headVC.firstLeafVC.currentTag;

            System.Collections.IList headTagContentInOrder = new System.Collections.ArrayList();
            // build headVC content in order
            foreach (IModelElement childElem in headVCTag)
            {
                if (childElem.GetElementType() == ElementType.Text)
                {
                    IText text = (IText) childElem;
                    foreach (ITextRun textRun in text)
                    {
                        headTagContentInOrder.Add(textRun);
                    }
                }
                else
                {
                    headTagContentInOrder.Add(childElem);
                }
            }

            // build the combinedVCList containing all vcs in order
            System.Collections.IList currentVCContentInOrder = new System.Collections.ArrayList();
            int nbOfCombinedVCs = headVC.combinedVCList.Count;
            for (int j = 1; j < nbOfCombinedVCs; j++)
            {
                VirtualContainer vcPrime = (VirtualContainer)headVC.combinedVCList[j];
                if (vcPrime.nestedFormXObj)
                {
                    continue;
                }

                foreach (IPageContentElement pce in vcPrime.containerSortedLeafElements)
                {
                    currentVCContentInOrder.Add(pce);
                }
            }

            IModelElement firstTagChildModelElemOfCurrentTargetedVC = (IModelElement) currentVCContentInOrder[0];

            int currentVCContentCount = currentVCContentInOrder.Count;
            int headTagCount = headTagContentInOrder.Count;

            // A combined list longer than the whole tag content cannot fit inside it.
            if (currentVCContentCount > headTagCount)
            {
                // the case when a tag content is merged into another tag's content first artifact(s) plus the latter tag content itself
                // by content ordering
                return true;
            }

            for (int k = 0; k < headTagCount; k++)
            {
                // Only the first match is used. If the first combined element is not in the tag
                // content at all, the method returns false.
                if (headTagContentInOrder[k] == firstTagChildModelElemOfCurrentTargetedVC)
                {
                    // The combined list must fit in the rest of the tag list from position k.
                    // Example: with four tag items and k = 2, at most two combined items fit.
                    if (currentVCContentCount > (headTagCount - k))
                    {
                        return true;
                    }

                    for (int j = 1; j < currentVCContentCount; j++)
                    {
                        if (currentVCContentInOrder[j] != headTagContentInOrder[j+k])
                        {
                            return true;
                        }
                    }

                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Compares the artifacts' type, subtype and attached strings by value; all three must be
        /// equal.
        /// </summary>
        private bool HaveSameAttributes(IArtifact firstArtifact, IArtifact artifact)
        {
            return firstArtifact.GetArtifactType() == artifact.GetArtifactType() &&
                firstArtifact.GetSubtype() == artifact.GetSubtype() &&
                firstArtifact.GetAttached() == artifact.GetAttached();
        }

        /// <summary>
        /// Walks the page's containers in content order and keeps firstVC as the current merge
        /// target. A merged container is folded into firstVC and its slot set to null. A container
        /// that stays becomes the new firstVC. A form head or a nested form container resets
        /// firstVC, and nested ones are moved into their outermost original form's combinedVCList.
        /// </summary>
        private void MergeSortedVirtualContainersPerPage(VirtualPage vp)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "MergeSortedVirtualContainersPerPage", "Begin");

            VirtualContainer firstVC = null;

            int nbOfVCsPerPage = vp.currentSortedVirtualContainers.Count;

            // note that the virtual containers are already sorted in content order per page
            // the next step is to merge virtual containers if they are mergeable
            // after merging all the pCurrentContainer lists will contain only active virtual containers
            for (int i = 0; i < nbOfVCsPerPage; i++)
            {
                VirtualContainer vc = (VirtualContainer) vp.currentSortedVirtualContainers[i];

                // containers in formXObjects
                if (vc.formXObjHead)
                {
                    firstVC = null;
                    continue;
                }

                // content formXObject not head
                // Recall that firstVC is always not a formXObject
                if (vc.nestedFormXObj)
                {
                    firstVC = null;

                    // no need to hold this virtual container any more since the ModelElementIDToVirtualContainer map will hold it
                    vp.currentSortedVirtualContainers[i] = null;

                    IFormXObject outermostOrigFormXObject = vc.GetOriginalOutermostFormXObject();
                    VirtualContainer current = (VirtualContainer) modelElementIDToVirtualContainer[outermostOrigFormXObject.GetID()];
                    current.combinedVCList.Add(vc);
                    continue;
                }

                // Without a merge target, this container becomes one. With content forms on the
                // page, it may also be moved into its outermost form's combinedVCList and become
                // that form's firstLeafVC if the form has none; it stays the target even when its
                // slot is nulled.
                if (firstVC == null)
                {
                    if (vp.hasContentFormXObjs)
                    {
                        // try to group virtual containers contained in the same replacement content form by adding them to the form's list
                        // virtual containers contained in the original content formXObject are taken care in the previous pass - filter first
                        IFormXObject outermostOrigFormXObject = vc.GetOriginalOutermostFormXObject();
                        if (outermostOrigFormXObject != null)
                        {
                            VirtualContainer currentHeadVC = (VirtualContainer) modelElementIDToVirtualContainer[outermostOrigFormXObject.GetID()];
                            if (currentHeadVC.firstLeafVC == null)
                            {
                                currentHeadVC.firstLeafVC = vc;
                            }
                            currentHeadVC.combinedVCList.Add(vc);

                            // no need to hold this virtual container since the formXObjMergedVCs map is holding it
                            vp.currentSortedVirtualContainers[i] = null;
                        }
                    }

                    firstVC = vc;

                    continue;
                }

                // try to merge
                bool isMergeable = firstVC.IsPotentiallyMergeable(vc);
                // Even when the containers are mergeable, they merge only when their boundary
                // leaves are adjacent in the model tree. Leaves that are split parts are never
                // merged here.
                if (isMergeable)
                {
                    IModelElement lastLeaf = firstVC.GetLastElement();
                    IModelElement firstElemNextLeaf = vc.GetFirstElement();

                    if (vp.hasSplitTextRuns && (
                                partsIDsToOriginalSplitTextRun.Contains(lastLeaf.GetID()) ||
                                partsIDsToOriginalSplitTextRun.Contains(firstElemNextLeaf.GetID())))
                    {
                        // do nothing, we cannot merge since this case will be handled in the second pass
                        // explanation of second pass here OC in terms of semantics: when merging in 2nd pass if any of the two
                        // was marked as OC => discard the second OC being a breaker <=> defaulted to non OC (7.11.5)
                    }
                    else if (lastLeaf.GetElementType() == ElementType.TextRun && firstElemNextLeaf.GetElementType() == ElementType.TextRun)
                    {
                        // for text runs, merge only when they follow each other directly
                        ITextRun leafTr = (ITextRun) lastLeaf;
                        ITextRun nextLeafTr = (ITextRun) firstElemNextLeaf;
                        // Runs under the same Text parent merge only when the next container's
                        // first run is the direct next sibling of the last run.
                        if (leafTr.GetParent() == nextLeafTr.GetParent())
                        {
                            // text elements
                            if (leafTr.GetNextSibling() == nextLeafTr)
                            {
                                firstVC.Merge(vc);
                                vp.currentSortedVirtualContainers[i] = null;
                            }
                        }
                        else
                        {
                            // multiple text elements
                            if (leafTr.GetParent().GetNextSibling() == nextLeafTr.GetParent())
                            {
                                // Runs under consecutive Text parents merge only when the earlier
                                // run ends its parent and the later run starts its parent.
                                if (leafTr.GetParent().GetLastChildElement() == leafTr && nextLeafTr.GetParent().GetFirstChildElement() == nextLeafTr)
                                {
                                    firstVC.Merge(vc);
                                    vp.currentSortedVirtualContainers[i] = null;
                                }
                            }
                        }
                    }
                    // always merge if no TRs involved merge two immediate sibling (no TRs)
                    else if (lastLeaf.GetElementType() != ElementType.TextRun && firstElemNextLeaf.GetElementType() != ElementType.TextRun)
                    {
                        if (lastLeaf.GetNextSibling() == firstElemNextLeaf)
                        {
                            firstVC.Merge(vc);
                            vp.currentSortedVirtualContainers[i] = null;
                        }
                    }
                    // case in which two tag contents are merged and the first is last 
                    // tr and the second an image or an artifact
                    else if (lastLeaf.GetElementType() == ElementType.TextRun)
                    {
                        // A text run followed by a non-text leaf merges when the run ends its Text
                        // parent and that parent's next sibling is the leaf.
                        if (lastLeaf.GetParent().GetNextSibling() == firstElemNextLeaf)
                        {
                            // text element parent/figure artifact sibling
                            if (lastLeaf.GetParent().GetLastChildElement() == lastLeaf)
                            {
                                firstVC.Merge(vc);
                                vp.currentSortedVirtualContainers[i] = null;
                            }
                        }
                    }
                    else
                    {
                        // case in which two tag contents are merged and the first content is an artifact and the second is not a TR
                        if (lastLeaf.GetNextSibling() == firstElemNextLeaf.GetParent())
                        {
                            // A non-text leaf followed by a run merges when the run starts its
                            // Text parent and that parent is the leaf's next sibling.
                            if (firstElemNextLeaf.GetParent().GetFirstChildElement() == firstElemNextLeaf)
                            {
                                firstVC.Merge(vc);
                                vp.currentSortedVirtualContainers[i] = null;
                            }
                        }
                    }
                }

                // A non-null slot means no merge happened here. When the pair was mergeable but
                // not adjacent, nonMergeable is set, and the form pass later skips any form that
                // holds such a container.
                if (vp.currentSortedVirtualContainers[i] != null)
                {
                    if (isMergeable)
                    {
                        vc.nonMergeable = true;
                    }

                    if (vp.hasContentFormXObjs)
                    {
                        // see previous comment: try to group virtual containers contained in the same replacement content form by adding them to the form's list
                        IFormXObject outermostOrigFormXObject = vc.GetOriginalOutermostFormXObject();
                        if (outermostOrigFormXObject != null)
                        {
                            VirtualContainer current = (VirtualContainer) modelElementIDToVirtualContainer[outermostOrigFormXObject.GetID()];
                            current.combinedVCList.Add(vc);

                            // no need to hold this virtual container any more since the ModelElementIDToVirtualContainer map will hold it
                            vp.currentSortedVirtualContainers[i] = null;
                        }
                    }

                    firstVC = vc;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "MergeSortedVirtualContainersPerPage", "Finish");
        }

        /// <summary>
        /// Sorts every virtual page's container list. It must run before the merge pass, which
        /// expects content order.
        /// </summary>
        private void SortVirtualContainersOnContentOrder()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SortVirtualContainersOnContentOrder", "Begin");

            System.Collections.IDictionaryEnumerator dictEnumerator = virtualPages.GetEnumerator();
            while (dictEnumerator.MoveNext())
            {
                VirtualPage vp = (VirtualPage) dictEnumerator.Value;
                SortVirtualContainersListPerPageOnContentOrder(vp.currentSortedVirtualContainers);
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SortVirtualContainersOnContentOrder", "Finish");
        }

        /// <summary>
        /// Sorts the leaves inside each container and then the containers themselves by flat index.
        /// Both lists are cast to ArrayList, so they must be ArrayList instances. Lists with one
        /// entry or none are left as they are.
        /// </summary>
        private void SortVirtualContainersListPerPageOnContentOrder(System.Collections.IList virtualContainersPerPage)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SortVirtualContainersListPerPageOnContentOrder", "Begin");

            foreach (VirtualContainer vc in virtualContainersPerPage)
            {
                if (vc.containerSortedLeafElements.Count > 1)
                {
                    ((ArrayList) vc.containerSortedLeafElements).Sort(pageContentFlatIndexComparer);
                }
            }

            if (virtualContainersPerPage.Count > 1)
            {
                ((ArrayList) virtualContainersPerPage).Sort(virtualContainerFlatIndexComparer);
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SortVirtualContainersListPerPageOnContentOrder", "Finish");
        }

        /// <summary>
        /// Looks up the page by vc.pageNum. A missing key gives null from the Hashtable, so callers
        /// make sure the page exists before calling.
        /// </summary>
        private void AddToVirtualContainersListPerPageMap(VirtualContainer vc)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddToVirtualContainersListPerPageMap", "Begin");

            VirtualPage vp = (VirtualPage) virtualPages[vc.pageNum];

            vp.currentSortedVirtualContainers.Add(vc);

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AddToVirtualContainersListPerPageMap", "Finish");
        }

        /// <summary>
        /// Only tags whose change type is Add or Modify produce containers. A page-content child
        /// gets one container when its page is among virtualPages. Text children go through
        /// BuildTextElementVirtualContainers with the tag, and any other child is skipped.
        /// </summary>
        private void BuildTagsVirtualContainers()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildTagsVirtualContainers", "Begin");

            System.Collections.IDictionaryEnumerator dictEnumerator = virtualTags.GetEnumerator();
            while (dictEnumerator.MoveNext())
            {
                VirtualTag vt = (VirtualTag) dictEnumerator.Value;

                if (vt.changeType == ChangeType.Add || vt.changeType == ChangeType.Modify)
                {
                    foreach (IModelElement tChildElem in vt.tag)
                    {
                        IPageContentElement pageContentElem = tChildElem as IPageContentElement;
                        if (pageContentElem != null)
                        {
                            VirtualPage vp = (VirtualPage) virtualPages[pageContentElem.GetPageNumber()];

                            // a Tag element can appear without containing marked contents, Figure elements can refer
                            // to another element etc. 
                            if (vp != null)
                            {
                                VirtualContainer vc = new VirtualContainer(pageContentElem, vt.tag, null, modelElementIDToVirtualContainer, vp.hasContentFormXObjs);

                                AddToVirtualContainersListPerPageMap(vc);
                            }
                        }
                        else if (tChildElem.GetElementType() == ElementType.Text)
                        {
                            IText text = (IText) tChildElem;
                            BuildTextElementVirtualContainers(text, vt.tag, null);
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildTagsVirtualContainers", "Finish");
        }

        /// <summary>
        /// Each artifact child on each virtual page becomes a container. Text children go through
        /// BuildTextElementVirtualContainers with the artifact, and every other child is cast to
        /// IPageContentElement. The early return logs Finish so the Begin and Finish entries stay
        /// paired.
        /// </summary>
        private void BuildArtifactsVirtualContainers()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildArtifactsVirtualContainers", "Begin");

            if (virtualPages.Count == 0)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildArtifactsVirtualContainers", "Finish");
                return;
            }

            System.Collections.IDictionaryEnumerator dictEnumerator = virtualPages.GetEnumerator();
            while (dictEnumerator.MoveNext())
            {
                VirtualPage vp = (VirtualPage) dictEnumerator.Value;
                foreach (IArtifact artifact in vp.page.GetArtifacts())
                {
                    foreach (IModelElement childElem in artifact)
                    {
                        if (childElem.GetElementType() == ElementType.Text)
                        {
                            IText text = (IText) childElem;
                            BuildTextElementVirtualContainers(text, null, artifact);
                        }
                        else
                        {
                            VirtualContainer vc = new VirtualContainer((IPageContentElement) childElem, null, artifact, modelElementIDToVirtualContainer, vp.hasContentFormXObjs);
                            AddToVirtualContainersListPerPageMap(vc);
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildArtifactsVirtualContainers", "Finish");
        }

        /// <summary>
        /// Calls BuildChangedTagCurrentContainerList for every virtual tag, whatever its change
        /// type.
        /// </summary>
        private void BuildChangedTagsCurrentContainerList()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildChangedTagsCurrentContainerList", "Begin");

            System.Collections.IDictionaryEnumerator dictEnumerator = virtualTags.GetEnumerator();
            while (dictEnumerator.MoveNext())
            {
                VirtualTag vt = (VirtualTag) dictEnumerator.Value;
                BuildChangedTagCurrentContainerList(vt);
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildChangedTagsCurrentContainerList", "Finish");
        }
    }
}
