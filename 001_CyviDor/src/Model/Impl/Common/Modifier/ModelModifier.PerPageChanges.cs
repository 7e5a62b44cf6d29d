/*
 * Rewrites a page's Acrobat PDE content so that it matches the edited model.
 * UndoAcrobatTextRunMerges splits Acrobat text runs that hold the text of several model runs.
 * AccountForAcrobatTextRunMerges works the other way and folds model runs together where Acrobat
 * holds fewer runs. ApplyContentChangesPerPage walks a page's sorted virtual containers last to
 * first, builds new PDE containers, appends them to the page content and then removes the original
 * elements. Form XObject heads take their own path: an outer wrapper is built, the containers and
 * nested forms inside the form are rebuilt, and InsertFormXObjectCombinedVCListPdeContainers moves
 * them into the right form contents, with each placed container recording its Acrobat parent ID
 * and its index there.
 */
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using LoggerLibrary;
using Newtonsoft.Json.Serialization;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace CyviDor.Model.Impl.Common.Modifier
{
    public sealed partial class ModelModifier
    {
        #region AcquireRun
        // Account for Acrobat textrun merges
        private void AccountForAcrobatTextRunMerges(IntPtr pagePdeContent, IInternalText internalText, IList sortedTextRuns, IDictionary elementIDToPdeElement, IDictionary acquiredParentFormXObjPdeContents, IDictionary structurallyChangedElements)
        {
            // Folds model text runs together where Acrobat holds fewer runs for the text element
            // than sortedTextRuns. Acrobat run i and model run j are walked side by side. When
            // their texts differ, the following model runs are absorbed into run j until the
            // joined text equals Acrobat's or the list ends. Example: Acrobat run 0 reads "Hello
            // world" and the model runs are "Hello " and "world". "world" is appended to the first
            // run, detached and dropped from the info table, and the first run takes Acrobat run
            // 0's text and box.
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AccountForAcrobatTextRunMerges", "Begin");

            IInternalModel im = (IInternalModel)internalText.GetModel();
            ModelElementCollections mec = im.GetModelElementCollections();

            // Fills elementIDToPdeElement for the element's ancestry, recording any parent form
            // contents in acquiredParentFormXObjPdeContents, so that the text's own PDE element
            // can be looked up by its model ID next.
            InternalModelUtil.BuildOriginalPdeElementAncestryChainMap(pagePdeContent, internalText, elementIDToPdeElement, acquiredParentFormXObjPdeContents);
            IntPtr pdeText = (IntPtr)elementIDToPdeElement[internalText.GetID()];
            if (pdeText != InternalModelUtil.NULL)
            {
                int numRuns = PDELayer.PDETextGetNumRuns(pdeText);

                // Only a shortfall of Acrobat runs means merges happened; equal or larger counts
                // leave the model untouched.
                if (numRuns < sortedTextRuns.Count)
                {
                    IntPtr clip = PDELayer.PDEElementGetClip(pdeText);
                    // Clip and matrix are fetched once per element; each rewritten run's box is
                    // clipped and then mapped through this transformation.
                    ASFixedMatrix transformMatrix = InternalModelUtil.GetPdeElementTransformationMatrix(internalText, elementIDToPdeElement, acquiredParentFormXObjPdeContents);
                    ASFixedRect bbox = new ASFixedRect();
                    IntPtr newPdeText = InternalModelUtil.NULL;
                    // i indexes Acrobat runs and j model runs. The inner loop moves j past each
                    // absorbed run, so after a merge the next pass compares Acrobat run i+1 with
                    // the model run after the last absorbed one.
                    for (int i = 0, j = 0; i < numRuns && j < sortedTextRuns.Count; ++i, ++j)
                    {
                        IntPtr textItem = PDELayer.PDETextGetItem(pdeText, (uint)i);
                        bool splittable = true;
                        bool hasUnicodeEncodingIssues = false;
                        int numChars = PDELayer.PDETextRunGetNumChars(pdeText, i);
                        string textStr = InternalModelUtil.GetStringFromPdeTextItem(textItem, ref newPdeText, ref splittable, ref hasUnicodeEncodingIssues, numChars);

                        ITextRun tr = (ITextRun)sortedTextRuns[j];
                        string trText = tr.GetText();
                        if (trText != textStr)
                        {
                            IText trParent = (IText)tr.GetParent();
                            IEnumerableModelElement newParent = trParent.GetParent();

                            // trsCount is the last valid index, so ++j never leaves the list; if
                            // the joined text never matches, every remaining model run is absorbed
                            // into tr.
                            int trsCount = sortedTextRuns.Count - 1;
                            while (trText != textStr && j < trsCount)
                            {
                                ITextRun otherTr = (ITextRun)sortedTextRuns[++j];
                                trText += otherTr.GetText();

                                IText otherTrParent = (IText)otherTr.GetParent();

                                // The absorbed run is unhooked from its own parent and its info
                                // entry removed; only its text lives on, inside tr.
                                otherTrParent.RemoveChildElement(otherTr);
                                IEnumerableModelElement formerParent = otherTrParent.GetParent();

                                mec.modelElementsInfo.Remove(otherTr.GetID());

                                // tr's grandparent is always marked as changed; the absorbed run's
                                // grandparent is marked too when it differs, because runs from
                                // different text elements may be joined.
                                structurallyChangedElements[newParent.GetID()] = newParent;
                                if (formerParent.GetID() != newParent.GetID())
                                    structurallyChangedElements[formerParent.GetID()] = formerParent;
                            }
                            // The new box is that of the whole Acrobat run i rather than a union
                            // of model boxes, so it covers all of the joined text.
                            PDELayer.PDETextGetBBox(pdeText, 1U, i, ref bbox);
                            bbox = InternalModelUtil.GetPdeElementClippedBBox(clip, bbox);
                            ASLayer.ASFixedMatrixTransformRect(ref bbox, ref transformMatrix, ref bbox);

                            // splittable and hasUnicodeEncodingIssues come from reading Acrobat
                            // run i, so the surviving run takes that run's flags along with its
                            // joined text.
                            tr.SetSplittable(splittable);
                            tr.SetText(trText);
                            tr.SetBBox(bbox);
                            tr.SetHasUnicodeEncodingIssues(hasUnicodeEncodingIssues);
                        }
                    }

                    // Indices are renumbered over the unchanged sorted list. Runs whose info entry
                    // was removed above are passed over by the null check, so the survivors get
                    // consecutive indices 0, 1, 2 in sorted order.
                    int index = 0;
                    foreach (ITextRun tr in sortedTextRuns)
                    {
                        ModelElementInfo currInfo = (ModelElementInfo)mec.modelElementsInfo[tr.GetID()];
                        if (currInfo != null)
                        {
                            currInfo.SetIndexWithinAcrobatParent(index++);
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AccountForAcrobatTextRunMerges", "Finish");
        }

        /// <summary>
        /// Turns a list of split parts back into their original runs using
        /// partsIDsToOriginalSplitTextRun. Runs with no entry are kept as they are. A part adds its
        /// original only when that original differs from the original added last. Example: parts
        /// A1, A2, then unsplit X, then A3 give A, X, because X does not change the last added
        /// original. A1, B1, A2 give A, B, A.
        /// </summary>
        private IList ReplacePartsWithOriginalSplitTextRun(IList sortedTextRuns)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ReplacePartsWithOriginalSplitTextRun", "Begin");

            IList originalTextRuns = new ArrayList();
            int sortedTextRunsCount = sortedTextRuns.Count;
            ITextRun lastAddedOriginalTextRun = null;
            for (int i = 0; i < sortedTextRunsCount; ++i)
            {
                ITextRun tr = (ITextRun)sortedTextRuns[i];
                ITextRun originalSplitTextRun = (ITextRun)partsIDsToOriginalSplitTextRun[tr.GetID()];
                if (originalSplitTextRun == null)
                {
                    originalTextRuns.Add(tr);
                }
                else if (originalSplitTextRun != lastAddedOriginalTextRun)
                {
                    lastAddedOriginalTextRun = originalSplitTextRun;
                    originalTextRuns.Add(originalSplitTextRun);
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ReplacePartsWithOriginalSplitTextRun", "Finish");

            return originalTextRuns;
        }

        private void UndoAcrobatTextRunMerges(IntPtr pagePdeContent, VirtualPage vp)
        {
            /* Where Acrobat holds fewer text runs for a text element than the model does, the text of several
             * model text runs has been merged into one Acrobat text run.
             * 
             * This splits the Acrobat text runs again, so that they mirror the text runs of the model.
             */
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UndoAcrobatTextRunMerges", "Begin");
            // Both maps are shared by every text element of the page, so PDE elements and form
            // contents found for one element are reused for the next and released together at the
            // end.
            IDictionary elementIDToPdeElement = new System.Collections.Hashtable();
            IDictionary acquiredParentFormXObjPdeContents = new System.Collections.Hashtable();

            List<int> acrobatParentElementIDs = vp.originalElementIDToSortedOriginalChildrenList.Keys.Cast<int>().ToList();

            foreach (int acrobatParentElementID in acrobatParentElementIDs)
            {
                ModelElementInfo modelElemInfo = model.GetModelElementInfo(acrobatParentElementID);
                // Every parent with an entry in the original children map is considered, but only
                // text elements go on.
                if (modelElemInfo.GetElementType() != ElementType.InternalText)
                {
                    continue;
                }
                IList acrobatParentOriginalChildrenElementsList = (IList)vp.originalElementIDToSortedOriginalChildrenList[acrobatParentElementID];
                // On pages with split runs the child list holds the parts; they are swapped back
                // for their original runs so that each entry stands for one original run.
                if (vp.hasSplitTextRuns)
                {
                    acrobatParentOriginalChildrenElementsList = ReplacePartsWithOriginalSplitTextRun(acrobatParentOriginalChildrenElementsList);
                }

                if (acrobatParentOriginalChildrenElementsList == null || acrobatParentOriginalChildrenElementsList.Count == 0)
                {
                    continue;
                }

                InternalModelUtil.BuildOriginalPdeElementAncestryChainMap(pagePdeContent, (IPageContentElement)modelElemInfo.modelElement, elementIDToPdeElement, acquiredParentFormXObjPdeContents);
                IntPtr pdeText = (IntPtr)elementIDToPdeElement[acrobatParentElementID];
                if (pdeText == IntPtr.Zero)
                {
                    continue;
                }
                int numRuns = PDELayer.PDETextGetNumRuns(pdeText);
                if (numRuns == acrobatParentOriginalChildrenElementsList.Count)    // no textrun merges
                {
                    continue;
                }
                // The element's total char count is read once and bounds every split position
                // below.
                int numChars = PDELayer.PDETextGetNumChars(pdeText);

                // The sum of text element lengths (StringInfo.LengthInTextElements) of model runs
                // 0..i gives the offset where model run i ends within the element's text; that
                // offset is where a split happens.
                int accumulatedLengthInTextElements = 0;
                StringInfo currentStringInfo = new StringInfo();
                IntPtr newPdeText = InternalModelUtil.NULL;
                // numRuns grows when a split succeeds, so the split-off tail becomes Acrobat run
                // i+1 and is compared with model run i+1 next. Example: run 0 "Hello world" (11
                // chars) against "Hello " and "world". At i=0 the offset is 6, the run is split at
                // 6 and numRuns becomes 2. At i=1 Acrobat's "world" matches at offset 11.
                for (int i = 0; i < numRuns && i < acrobatParentOriginalChildrenElementsList.Count; ++i)
                {
                    IntPtr textItem = PDELayer.PDETextGetItem(pdeText, (uint)i);

                    int numCharsCurrRun = PDELayer.PDETextRunGetNumChars(pdeText, i);

                    bool splittable = true;
                    bool hasUnicodeEncodingIssues = false;
                    string textRunStr = InternalModelUtil.GetStringFromPdeTextItem(textItem, ref newPdeText, ref splittable, ref hasUnicodeEncodingIssues, numCharsCurrRun);
                    ITextRun originalChildTextRun = (ITextRun)acrobatParentOriginalChildrenElementsList[i];
                    string childTextRunStr = originalChildTextRun.GetText();

                    currentStringInfo.String = childTextRunStr;
                    accumulatedLengthInTextElements += currentStringInfo.LengthInTextElements;

                    ModelElementInfo originalChildTextRunInfo = model.GetModelElementInfo(originalChildTextRun.GetID());
                    // Each original model run gets index i whether or not its text matches, since
                    // after splitting it lines up with Acrobat run i.
                    originalChildTextRunInfo.SetIndexWithinAcrobatParent(i);

                    if (!string.Equals(childTextRunStr, textRunStr, StringComparison.Ordinal))  // there is textrun merge difference in ith textrun
                    {
                        // An offset at or past the end is clamped to the last char and never below
                        // 0; with 11 chars an offset of 11 becomes 10.
                        if (accumulatedLengthInTextElements >= numChars)
                        {
                            accumulatedLengthInTextElements = Math.Max(numChars - 1, 0);
                        }

                        if (splittable)
                        {
                            int textPdeRunLength = numRuns;
                            PDELayer.PDETextSplitRunAt(pdeText, accumulatedLengthInTextElements);
                            int newTextPdeRunLength = PDELayer.PDETextGetNumRuns(pdeText);
                            // The run count is read again to see whether the split took effect;
                            // only then is numRuns raised, so the loop can reach the new run.
                            if (newTextPdeRunLength > textPdeRunLength)
                            {
                                numRuns = newTextPdeRunLength;
                                continue;
                            }
                        }
                    }
                }
            }
            // Form contents acquired while mapping all text elements are released once, after
            // every element has been handled.
            InternalModelUtil.ReleaseFormXObjPdeContent(acquiredParentFormXObjPdeContents.Values, false);
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "UndoAcrobatTextRunMerges", "Finish");
        }

        #endregion

        #region ApplyPerPageChanges
        /// <summary>
        /// Rebuilds one page's content from its virtual containers, then puts the new containers in
        /// place of the page's original elements.
        /// </summary>
        private void ApplyContentChangesPerPage(VirtualPage vp)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyContentChangesPerPage", "Begin");

            // Split-part text items are created before any container is rebuilt; their PDE texts,
            // kept in splitTextRunToNewPdeText, are released near the end of this method.
            CreateSplitPartsCorrespondingTextItems(vp);

            // Reverse order traversal through the sorted virtual containers
            for (int i = vp.currentSortedVirtualContainers.Count - 1; i >= 0; --i)
            {
                // Containers are handled last to first. The form-head path removes each form from
                // its parent by its recorded index, and working from the back leaves the indices
                // of earlier elements unchanged.
                VirtualContainer vc = (VirtualContainer)vp.currentSortedVirtualContainers[i];
                if (vc != null)
                {
                    if (vc.formXObjHead)
                    {
                        ApplyFormXObjectHeadVirtualContainerChange(vc, vp);
                    }
                    else
                    {
                        // Containers at page level pass -1, whereas containers inside a form are
                        // given that form's flat index by
                        // ApplyFormXObjectHeadVirtualContainerChange.
                        ApplyVirtualContainerChange(vc, vp, -1);
                    }
                }
            }

            // Add the new containers to the page content, then remove the original page elements
            int parentPageID = vp.page.GetID();
            // numElems is read after the changes above and before anything is appended, so it
            // counts exactly the original elements still on the page; new containers go after
            // them.
            int numElems = PDELayer.PDEContentGetNumElems(vp.PagePdeContent);
            int count = 0;

            int sortedVCSize = vp.currentSortedVirtualContainers.Count;
            for (int i = 0; i < sortedVCSize; i++)
            {
                VirtualContainer vc = (VirtualContainer)vp.currentSortedVirtualContainers[i];
                if (vc != null)
                {
                    if (vc.formXObjHead)
                    {
                        if (vc.newPdeContainer != InternalModelUtil.NULL)
                        {
                            // A head with a built container is placed as that container. Without
                            // one, the form element itself, which CreateOuterFormXObjContainer
                            // took out of its parent while holding a reference from PDEAcquire, is
                            // appended here and that reference is released.
                            PDELayer.PDEContentAddElem(vp.PagePdeContent, int.MaxValue - 1, vc.newPdeContainer);
                            PDELayer.PDERelease(vc.newPdeContainer);
                            vc.newPdeContainer = (IntPtr)InternalModelUtil.NULL;
                        }
                        else
                        {
                            IFormXObject formXObject = (IFormXObject)vc.GetFirstElement();
                            IntPtr pdeForm = (IntPtr)vp.elementIDToPdeElement[formXObject.GetID()];
                            PDELayer.PDEContentAddElem(vp.PagePdeContent, int.MaxValue - 1, pdeForm);
                            PDELayer.PDERelease(pdeForm);
                        }

                        // count is the index each new container holds once the originals are
                        // removed. Example: with 5 originals and 3 new containers, they sit at 5,
                        // 6 and 7, then at 0, 1 and 2 after removal, matching count.
                        vc.indexWithinAcrobatParent = count++;
                        vc.acrobatParentID = parentPageID;
                    }
                    else
                    {
                        PDELayer.PDEContentAddElem(vp.PagePdeContent, int.MaxValue - 1, vc.newPdeContainer);
                        PDELayer.PDERelease(vc.newPdeContainer);
                        vc.newPdeContainer = (IntPtr)InternalModelUtil.NULL;
                        vc.indexWithinAcrobatParent = count++;
                        vc.acrobatParentID = parentPageID;
                    }
                }
            }

            // These PDE texts are released only after every container has been placed.
            IDictionaryEnumerator textIDToPdeText = vp.splitTextRunToNewPdeText.GetEnumerator();
            while (textIDToPdeText.MoveNext())
            {
                IntPtr newPdeText = (IntPtr)textIDToPdeText.Value;
                PDELayer.PDERelease(newPdeText);
            }

            // Removing from the highest index down keeps the lower indices valid; only indices
            // below numElems are touched, so the appended containers stay.
            for (int i = numElems - 1; i >= 0; --i)
                PDELayer.PDEContentRemoveElem(vp.PagePdeContent, i);

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyContentChangesPerPage", "Finish");
        }

        /// <summary>
        /// Moves the containers built under a form XObject head into form contents and then clears
        /// the original elements. Entry 0 of combinedVCList is not placed. Every other entry is
        /// appended to the content of its original nearest form XObject, and its index there comes
        /// from that form's formContentIndex counter: on the head, or on the parent form's
        /// container found in modelElementIDToVirtualContainer.
        /// </summary>
        private void InsertFormXObjectCombinedVCListPdeContainers(VirtualContainer headVC, VirtualPage vp)
        {
            IFormXObject formXObject = (IFormXObject)headVC.GetFirstElement();
            InternalModelUtil.AcquiredPdeFormContent formAcquiredFormContent = vp.GetAcquiredPdeFormContentFromElementIDToPdeElementMap(formXObject);

            // Counted before any appending, so the later removal clears only the head form's
            // originals.
            int numElems = PDELayer.PDEContentGetNumElems(formAcquiredFormContent.formPdeContent);
            int numVCs = headVC.combinedVCList.Count;
            for (int i = 1; i < numVCs; ++i)
            {
                VirtualContainer vc = (VirtualContainer)headVC.combinedVCList[i];
                if (vc.nestedFormXObj)
                {
                    IFormXObject nestedFormXObject = (IFormXObject)vc.GetFirstElement();
                    InternalModelUtil.AcquiredPdeFormContent nestedFormAcquiredFormContent = vp.GetAcquiredPdeFormContentFromElementIDToPdeElementMap(nestedFormXObject);

                    /* The number of elements will decrease as they are moved from one container to another,
                     * so numElems must be updated before placing the elements
                     */
                    vc.pdeContentNumElems = PDELayer.PDEContentGetNumElems(nestedFormAcquiredFormContent.formPdeContent);
                    IFormXObject originalFormXObjParent = InternalModelUtil.GetOriginalNearestFormXObject(nestedFormXObject, false);
                    IntPtr parentFormPdeContent = vp.GetAcquiredPdeFormContentFromElementIDToPdeElementMap(originalFormXObjParent).formPdeContent;
                    // A nested form that got wrapper containers is placed as its outermost
                    // wrapper; otherwise the nested form itself is appended and its reference
                    // released.
                    if (vc.newPdeContainer != InternalModelUtil.NULL)
                    {
                        PDELayer.PDEContentAddElem(parentFormPdeContent, int.MaxValue - 1, vc.newPdeContainer);
                        PDELayer.PDERelease(vc.newPdeContainer);
                        vc.newPdeContainer = InternalModelUtil.NULL;
                    }
                    else
                    {
                        PDELayer.PDEContentAddElem(parentFormPdeContent, int.MaxValue - 1, nestedFormAcquiredFormContent.pdeForm);
                        PDELayer.PDERelease(nestedFormAcquiredFormContent.pdeForm);
                    }
                    vc.acrobatParentID = originalFormXObjParent.GetID();
                    if (originalFormXObjParent == formXObject)
                    {
                        vc.indexWithinAcrobatParent = headVC.formContentIndex++;
                    }
                    else
                    {
                        VirtualContainer parentVC = (VirtualContainer)modelElementIDToVirtualContainer[originalFormXObjParent.GetID()];
                        vc.indexWithinAcrobatParent = parentVC.formContentIndex++;
                    }
                }
                else
                {
                    IFormXObject originalFormXObjParent = vc.GetOriginalNearestFormXObject();
                    IntPtr parentFormPdeContent = vp.GetAcquiredPdeFormContentFromElementIDToPdeElementMap(originalFormXObjParent).formPdeContent;
                    PDELayer.PDEContentAddElem(parentFormPdeContent, int.MaxValue - 1, vc.newPdeContainer);

                    PDELayer.PDERelease(vc.newPdeContainer);
                    vc.newPdeContainer = InternalModelUtil.NULL;
                    vc.acrobatParentID = originalFormXObjParent.GetID();
                    if (originalFormXObjParent == formXObject)
                    {
                        vc.indexWithinAcrobatParent = headVC.formContentIndex++;
                    }
                    else
                    {
                        VirtualContainer parentVC = (VirtualContainer)modelElementIDToVirtualContainer[originalFormXObjParent.GetID()];
                        vc.indexWithinAcrobatParent = parentVC.formContentIndex++;
                    }
                }
            }

            // The head form's originals are removed from the highest index down after all appends,
            // so the new containers stay at the end.
            for (int i = numElems - 1; i >= 0; --i)
                PDELayer.PDEContentRemoveElem(formAcquiredFormContent.formPdeContent, i);

            // Each nested form's content is then cleared of its originals, using the count saved
            // before any of its elements were moved out.
            foreach (VirtualContainer vc in headVC.combinedVCList)
            {
                if (vc.nestedFormXObj)
                {
                    IFormXObject nestedFormXObject = (IFormXObject)vc.GetFirstElement();
                    InternalModelUtil.AcquiredPdeFormContent nestedFormAcquiredFormContent = vp.GetAcquiredPdeFormContentFromElementIDToPdeElementMap(nestedFormXObject);
                    for (int i = vc.pdeContentNumElems - 1; i >= 0; --i)
                        PDELayer.PDEContentRemoveElem(nestedFormAcquiredFormContent.formPdeContent, i);
                }
            }
        }
        #endregion

        #region ApplyVirtualContainerChanges
        /// <summary>
        /// Wraps a nested form XObject in copies of the containers in its chain that fall strictly
        /// between its original nearest enclosing form and itself in flat order. The chain is
        /// walked last to first. The first copy becomes newPdeContainer and each later copy goes
        /// inside the previous copy's fresh content, so a chain [A, B] yields B holding A holding
        /// the form.
        /// </summary>
        private void CreateNestedFormXObjContainer(VirtualContainer nestedFormVC, VirtualPage vp)
        {
            IFormXObject nestedFormXObject = (IFormXObject)nestedFormVC.GetFirstElement();
            ModelElementInfo nestedFormXObjectInfo = (ModelElementInfo)elementCollections.modelElementsInfo[nestedFormXObject.GetID()];

            IntPtr pdeContainerWrapper = InternalModelUtil.NULL;
            IList containersList = nestedFormVC.GetOptionalContainersChain();
            int containersListSize = containersList.Count;
            if (containersListSize > 0)
            {
                int nestedFormXObjFlatIndex = nestedFormXObjectInfo.flatIndex;
                IFormXObject originalNearestFormXObject = InternalModelUtil.GetOriginalNearestFormXObject(nestedFormXObject, false);
                int originalNearestFormXObjFlatIndex = ((ModelElementInfo)elementCollections.modelElementsInfo[originalNearestFormXObject.GetID()]).flatIndex;

                for (int i = containersListSize - 1; i >= 0; --i)
                {
                    IPageContentElement ice = (IPageContentElement)containersList[i];
                    ModelElementInfo modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[ice.GetID()];
                    if (modelElementInfo.flatIndex > originalNearestFormXObjFlatIndex && modelElementInfo.flatIndex < nestedFormXObjFlatIndex)
                    {
                        nestedFormVC.createdOCs++;
                        IntPtr pdeOC = (IntPtr)vp.elementIDToPdeElement[ice.GetID()];
                        // The copy is given a new empty content, so it keeps none of its old
                        // children. The content handle is released after being set but is still
                        // used below as the insertion point, held by the container.
                        IntPtr pdeOCClone = PDELayer.PDEElementCopy(pdeOC, 1U);
                        IntPtr newPdeOCContent = PDELayer.PDEContentCreate();

                        PDELayer.PDEContainerSetContent(pdeOCClone, newPdeOCContent);
                        PDELayer.PDERelease(newPdeOCContent);

                        if (nestedFormVC.newPdeContainer == InternalModelUtil.NULL)
                        {
                            nestedFormVC.newPdeContainer = pdeOCClone;
                        }
                        else
                        {
                            PDELayer.PDEContentAddElem(pdeContainerWrapper, -1, pdeOCClone);
                            PDELayer.PDERelease(pdeOCClone);
                        }
                        pdeContainerWrapper = newPdeOCContent;
                    }
                }
            }
            IntPtr pdeElem = (IntPtr)vp.elementIDToPdeElement[nestedFormXObject.GetID()];
            IntPtr parentPdeContent = vp.GetParentPdeContentFromElementIDToPdeElementMap(nestedFormXObject.GetID());
            // PDEAcquire keeps the form element alive through its removal by recorded index. When
            // wrapped, the form goes into the innermost content and the extra reference is
            // released. Otherwise it stays out here, and
            // InsertFormXObjectCombinedVCListPdeContainers appends the nested form because
            // newPdeContainer is still NULL.
            PDELayer.PDEAcquire(pdeElem);
            PDELayer.PDEContentRemoveElem(parentPdeContent, nestedFormXObjectInfo.GetIndexWithinAcrobatParent());
            if (pdeContainerWrapper != InternalModelUtil.NULL)
            {
                PDELayer.PDEContentAddElem(pdeContainerWrapper, int.MaxValue - 1, pdeElem);
                PDELayer.PDERelease(pdeElem);
            }
        }

        /// <summary>
        /// Builds the wrapping for a form XObject head. With usePdeForm and a first leaf container,
        /// an outer container is made first. It is tagged with the leaf's current tag type name,
        /// with the actual text entry updated for figures, or marked Artifact with the leaf's
        /// artifact attributes when no tag is set. Every container in the head's chain is then
        /// copied and nested inside, with no flat index filter, and the form is moved into the
        /// innermost content.
        /// </summary>
        private void CreateOuterFormXObjContainer(VirtualContainer headVC, VirtualPage vp)
        {
            IntPtr pdeContainerWrapper = InternalModelUtil.NULL;
            if (headVC.usePdeForm && headVC.firstLeafVC != null)
            {
                if (headVC.firstLeafVC.currentTag != null)
                {
                    ushort atom = ASLayer.ASAtomFromString(headVC.firstLeafVC.currentTag.GetTagTypeName());
                    headVC.newPdeContainer = PDELayer.PDEContainerCreate(atom, InternalModelUtil.NULL, 0);

                    if (headVC.firstLeafVC.currentTag.GetElementType() == ElementType.Figure)
                    {
                        InternalModelUtil.UpdatePdeContainerActualTextEntry(cosDoc, headVC.newPdeContainer, true);
                    }
                }
                else
                {
                    headVC.newPdeContainer = PDELayer.PDEContainerCreate(ASLayer.ASAtomFromString("Artifact"), InternalModelUtil.NULL, 0);
                    SetArtifactAttributes(headVC.newPdeContainer, headVC.firstLeafVC.currentArtifact);
                }

                // This empty content is the first insertion point, so chain copies nest under the
                // new container rather than becoming the outer one.
                pdeContainerWrapper = PDELayer.PDEContentCreate();
                PDELayer.PDEContainerSetContent(headVC.newPdeContainer, pdeContainerWrapper);
                PDELayer.PDERelease(pdeContainerWrapper);
            }

            IFormXObject formXObject = (IFormXObject)headVC.GetFirstElement();
            ModelElementInfo formXObjectInfo = (ModelElementInfo)elementCollections.modelElementsInfo[formXObject.GetID()];
            IList containersList = headVC.GetOptionalContainersChain();
            int containersListSize = containersList.Count;
            if (containersListSize > 0)
            {
                for (int i = containersListSize - 1; i >= 0; --i)
                {
                    IPageContentElement ice = (IPageContentElement)containersList[i];
                    headVC.createdOCs++;
                    IntPtr pdeOC = (IntPtr)vp.elementIDToPdeElement[ice.GetID()];
                    IntPtr pdeOCClone = PDELayer.PDEElementCopy(pdeOC, 1U);
                    IntPtr newPdeOCContent = PDELayer.PDEContentCreate();

                    PDELayer.PDEContainerSetContent(pdeOCClone, newPdeOCContent);
                    PDELayer.PDERelease(newPdeOCContent);

                    if (headVC.newPdeContainer == InternalModelUtil.NULL)
                    {
                        headVC.newPdeContainer = pdeOCClone;
                    }
                    else
                    {
                        PDELayer.PDEContentAddElem(pdeContainerWrapper, -1, pdeOCClone);
                        PDELayer.PDERelease(pdeOCClone);
                    }
                    pdeContainerWrapper = newPdeOCContent;
                }
            }
            IntPtr pdeElem = (IntPtr)vp.elementIDToPdeElement[formXObject.GetID()];
            IntPtr parentPdeContent = vp.GetParentPdeContentFromElementIDToPdeElementMap(formXObject.GetID());
            PDELayer.PDEAcquire(pdeElem);
            PDELayer.PDEContentRemoveElem(parentPdeContent, formXObjectInfo.GetIndexWithinAcrobatParent());
            // Without any wrapper the form stays detached with the acquired reference held;
            // ApplyContentChangesPerPage appends it to the page later and releases it.
            if (pdeContainerWrapper != InternalModelUtil.NULL)
            {
                // Add elem with wrapping taken into account
                PDELayer.PDEContentAddElem(pdeContainerWrapper, int.MaxValue - 1, pdeElem);
                PDELayer.PDERelease(pdeElem);
            }
        }

        /// <summary>
        /// Builds the outer wrapping. Unless usePdeForm is set, it then rebuilds everything inside
        /// the form: combinedVCList is walked from its end down to index 1, nested forms get their
        /// own wrappers, and other containers are rebuilt with the flat index of their nearest
        /// original form before InsertFormXObjectCombinedVCListPdeContainers places the results.
        /// With usePdeForm the form is kept whole inside its new container.
        /// </summary>
        private void ApplyFormXObjectHeadVirtualContainerChange(VirtualContainer headVC, VirtualPage vp)
        {
            CreateOuterFormXObjContainer(headVC, vp);
            if (!headVC.usePdeForm)
            {
                int size = headVC.combinedVCList.Count;
                // skip over the FormXObject itself, focus on PDEContainers from nested depth (starting from one)
                for (int i = size - 1; i >= 1; --i)
                {
                    VirtualContainer vc = (VirtualContainer)headVC.combinedVCList[i];
                    if (vc.nestedFormXObj)
                    {
                        CreateNestedFormXObjContainer(vc, vp);
                    }
                    else
                    {
                        IFormXObject originalNearestFormXObject = vc.GetOriginalNearestFormXObject();
                        int originalNearestFormXObjFlatIndex = ((ModelElementInfo)elementCollections.modelElementsInfo[originalNearestFormXObject.GetID()]).flatIndex;
                        ApplyVirtualContainerChange(vc, vp, originalNearestFormXObjFlatIndex);
                    }
                }
                InsertFormXObjectCombinedVCListPdeContainers(headVC, vp);
            }
        }
        #endregion
    }
}
