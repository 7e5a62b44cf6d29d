/*
 * Writes edited annotations back into the Acrobat page objects and decides which virtual
 * bookmarks, tags and pages really differ from the model as loaded, so that later stages only
 * rewrite what changed. ApplyAnnotationsChanges updates annotations that still have a parent,
 * removes parentless ones from each page and renumbers the remaining ones.
 * BuildPotentiallyChangedPagesCollections fills each VirtualPage with sorted original element
 * lists and per-tagged-container leaf lists. VerifyVirtualTagsChanges reads those leaf lists, so
 * the build has to run before verification. VerifyChanges then prunes bookmarks, tags and pages in
 * that order.
 */
using System;
using System.Collections;

namespace CyviDor.Model.Impl.Common.Modifier
{
    /// <summary>
    /// This class is not thread-safe.
    /// </summary>
    public sealed partial class ModelModifier
    {
        /// <summary>
        /// Pushes queued annotation edits into the Acrobat pages, one page of
        /// pageNumToChangedAnnotations at a time. An annotation that still has a parent gets its
        /// ModelElementInfo parent ID resynchronized and its attributes rewritten on the Acrobat
        /// annotation at its stored index. A parentless annotation is removed from the page, and
        /// the page's annotation list is then compacted, with the new indices written back. All
        /// pages share one PDPageContentLocker, which is released once after the loop.
        /// </summary>
        private void ApplyAnnotationsChanges()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyAnnotationsChanges", "Begin");
            if (pageNumToChangedAnnotations.Count == 0)
            {
                return;
            }

            //Annotations operations should not affect other operations in any ways.        
            PDPageContentLocker pageLocker = new PDPageContentLocker(model);
            IDictionaryEnumerator pageNumToChangedAnnotationsEntries = pageNumToChangedAnnotations.GetEnumerator();

            // Holds the parentless annotations of the current page only; it is cleared after each
            // page's removals, so entries never carry over to the next page.
            ArrayList annotationsToMove = new ArrayList();
            // Built once over elementCollections and reused for every page's sort.
            FlatIndexComparer flatIndexComparer = new FlatIndexComparer(elementCollections);
            while (pageNumToChangedAnnotationsEntries.MoveNext())
            {
                int pageNum = (int)pageNumToChangedAnnotationsEntries.Key;
                // The page is acquired before any of its Acrobat annotations are read or removed.
                pageLocker.Acquire(pageNum, false);
                IList changedAnnotations = (IList)pageNumToChangedAnnotationsEntries.Value;
                foreach (IAnnotation annotation in changedAnnotations)
                {
                    // Removal is deferred until after the attribute pass, so every
                    // SetAnnotationAttributes call on this page still finds its annotation at the
                    // index recorded at load time.
                    if (annotation.GetParent() == null)
                    {
                        annotationsToMove.Add(annotation);
                        //We will Delete good part later.
                        continue;
                    }

                    ModelElementInfo info = model.GetModelElementInfo(annotation.GetID());
                    //Synchronize ModelElementInfo.GetModelParentID() with the possibly changed parent.
                    info.SetModelParentID(annotation.GetParent().GetID());
                    // The stored index is still valid at this point because no annotation on this
                    // page has been removed yet.
                    SetAnnotationAttributes(annotation, pageLocker.GetAcrobatAnnotation(info.GetIndexWithinAcrobatParent()));
                }
                if (annotationsToMove.Count > 0)
                {
                    // Slots in this list are nulled by index rather than removed, so the remaining
                    // entries keep the same positions as on the Acrobat page until compaction.
                    IList destAnnotations = (IList)elementCollections.pageNumToAnnotations[pageNum];
                    if (annotationsToMove.Count > 1)
                    {
                        // The loop below walks the sorted list from its end, so with ascending
                        // order the highest index is removed first. For example, removing indices
                        // 1 and 3 from [a,b,c,d] in the order 3 then 1 leaves [a,c]; removing 1
                        // first would shift d to index 2, and index 3 would then be out of range.
                        annotationsToMove.Sort(flatIndexComparer);
                    }
                    for (int i = annotationsToMove.Count - 1; i >= 0; i--)
                    {
                        IAnnotation annotation = (IAnnotation)annotationsToMove[i];
                        ModelElementInfo info = model.GetModelElementInfo(annotation.GetID());
                        // The Acrobat page removal and the null slot use the same index, which
                        // keeps the two lists aligned for the annotations still to be handled.
                        Acrobat.Sdk.Functions.PDLayer.PDPageRemoveAnnot(pageLocker.PdPage, info.GetIndexWithinAcrobatParent());
                        destAnnotations[info.GetIndexWithinAcrobatParent()] = null;
                    }
                    int annotCount = destAnnotations.Count;
                    // If every annotation on the page was parentless, the page's entry is dropped
                    // from pageNumToAnnotations instead of storing an empty list.
                    if (annotationsToMove.Count == annotCount)
                    {
                        elementCollections.pageNumToAnnotations.Remove(pageNum);
                    }
                    else
                    {
                        //Remove all null's.
                        IList goodAnnotations = new ArrayList();
                        // The new list replaces the old one in the map, while destAnnotations is
                        // still read in the loop below.
                        elementCollections.pageNumToAnnotations[pageNum] = goodAnnotations;
                        int newAnnotationIndex = 0;
                        // Survivors keep their relative order and get consecutive indices. For
                        // example, [a, null, c, null] becomes [a, c], with a at 0 and c at 1, both
                        // as index within the Acrobat parent and as flat index, matching the page
                        // after the removals.
                        for (int i = 0; i < annotCount; i++)
                        {
                            IAnnotation annot = (IAnnotation)destAnnotations[i];

                            if (annot != null)
                            {
                                goodAnnotations.Add(annot);
                                ModelElementInfo sourceElementInfo = model.GetModelElementInfo(annot.GetID());
                                sourceElementInfo.SetIndexWithinAcrobatParent(newAnnotationIndex);
                                sourceElementInfo.flatIndex = newAnnotationIndex;
                                newAnnotationIndex++;
                            }
                        }
                    }
                    // Clearing here gives the next page an empty removal list.
                    annotationsToMove.Clear();
                }
            }
            pageLocker.Release(false);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyAnnotationsChanges", "Finish");
        }

        /// <summary>
        /// Rewrites the Contents entry and the title of an Acrobat annotation dictionary from the
        /// model annotation, then hands subtype-specific data to SetAnnotationExtendedAttributes.
        /// Contents is deleted first, so HasContents false leaves no Contents key at all.
        /// HasContents true with an empty string stores an empty string value, and any other text
        /// stores that text.
        /// </summary>
        private void SetAnnotationAttributes(IAnnotation annotation, Acrobat.Sdk.Structs.OPAQUE_64_BITS pdAnnotCosDict)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetAnnotationAttributes", "Begin");
            // The atom is interned once and used for both the delete and the put.
            ushort atomContents = Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("Contents");
            InternalModelUtil.DestroyCosObjEntryInDictionary(pdAnnotCosDict, atomContents);
            if (annotation.HasContents())
            {
                if (annotation.GetContents() != String.Empty)
                {
                    int buffLen = 0;
                    // GetPDTextBuffer reports the buffer length through buffLen; the buffer is
                    // freed with ASfree right after the string object is put, so each text write
                    // allocates and frees its own buffer.
                    IntPtr buff = InternalModelUtil.GetPDTextBuffer(annotation.GetContents(), ref buffLen);
                    Acrobat.Sdk.Functions.CosLayer.CosDictPut(pdAnnotCosDict, atomContents, Acrobat.Sdk.Functions.CosLayer.CosNewString(cosDoc, 0, buff, buffLen));
                    Acrobat.Sdk.Functions.ASLayer.ASfree(buff);
                }
                else
                {
                    Acrobat.Sdk.Functions.CosLayer.CosDictPut(pdAnnotCosDict, atomContents, Acrobat.Sdk.Functions.CosLayer.CosNewString(cosDoc, 0, InternalModelUtil.NULL, 0));
                }
            }

            // Unlike Contents, the title is always set: an empty title is passed as a zero-length
            // value instead of being removed.
            if (annotation.GetTitle() != String.Empty)
            {
                int buffLen = 0;
                IntPtr buff = InternalModelUtil.GetPDTextBuffer(annotation.GetTitle(), ref buffLen);
                Acrobat.Sdk.Functions.PDLayer.PDAnnotSetTitle(pdAnnotCosDict, buff, buffLen);
                Acrobat.Sdk.Functions.ASLayer.ASfree(buff);
            }
            else
            {
                Acrobat.Sdk.Functions.PDLayer.PDAnnotSetTitle(pdAnnotCosDict, InternalModelUtil.NULL, 0);
            }

            SetAnnotationExtendedAttributes(pdAnnotCosDict, annotation);

            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetAnnotationAttributes", "Finish");
        }

        /// <summary>
        /// Writes subtype-dependent data: the TU tooltip for "Widget" annotations and the action
        /// for "Link" annotations. Other subtypes are left untouched by this method.
        /// </summary>
        private void SetAnnotationExtendedAttributes(Acrobat.Sdk.Structs.OPAQUE_64_BITS pdAnnotCosDict, IAnnotation annotation)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetAnnotationExtendedAttributes", "Begin");
            // Starts as a null Cos object; every path of the Widget branch replaces it before TU
            // is touched.
            Acrobat.Sdk.Structs.OPAQUE_64_BITS tooltipDict = Acrobat.Sdk.Functions.CosLayer.CosNewNull();
            // The tooltip target is the widget's own dictionary in three cases: its Parent entry
            // is not a dictionary, it carries its own FT name, or the model gives no parent
            // identifier. Only a widget with a Parent dictionary, no FT name and a non-empty
            // parent identifier writes to the Parent. For example, a Parent dictionary with no FT
            // and identifier "x" puts TU on the Parent.
            if (annotation.GetSubtype() == "Widget")
            {
                IWidgetAnnotationExtendedAttributes widgetExtAttrs = (IWidgetAnnotationExtendedAttributes)annotation.GetExtendedAttributes();
                ushort atomParent = Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("Parent");
                // Only a value of dictionary type under Parent is treated as a parent field; any
                // other type falls to the standalone case.
                Acrobat.Sdk.Structs.OPAQUE_64_BITS parentCosObj = Acrobat.Sdk.Functions.CosLayer.CosDictGet(pdAnnotCosDict, atomParent);
                if (Acrobat.Sdk.Functions.CosLayer.CosObjGetType(parentCosObj) == (int)Acrobat.Sdk.Enums.eCosType.CosDict)
                {
                    //Only if this is merged field and has changed parent in the input model we should save the tag on parent.
                    ushort atomFT = Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("FT");
                    Acrobat.Sdk.Structs.OPAQUE_64_BITS ft = Acrobat.Sdk.Functions.CosLayer.CosDictGet(pdAnnotCosDict, atomFT);
                    if (Acrobat.Sdk.Functions.CosLayer.CosObjGetType(ft) == (int)Acrobat.Sdk.Enums.eCosType.CosName)
                    {
                        tooltipDict = pdAnnotCosDict;
                    }
                    else
                    {
                        if (widgetExtAttrs.GetWidgetAnnotationParentIdentifier() == String.Empty)
                        {
                            tooltipDict = pdAnnotCosDict;
                        }
                        else
                        {
                            tooltipDict = parentCosObj;
                        }
                    }

                }
                else
                {
                    tooltipDict = pdAnnotCosDict; //No parent - standalone dict.
                }
                ushort atomTU = Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("TU");
                // TU is removed from the chosen dictionary first, so a widget without a tooltip
                // leaves no TU there. An empty tooltip with HasTooltip true stores an empty
                // string, the same pattern as Contents.
                InternalModelUtil.DestroyCosObjEntryInDictionary(tooltipDict, atomTU);
                if (widgetExtAttrs.HasTooltip())
                {
                    if (widgetExtAttrs.GetTooltip() != String.Empty)
                    {
                        int buffLen = 0;
                        IntPtr buff = InternalModelUtil.GetPDTextBuffer(widgetExtAttrs.GetTooltip(), ref buffLen);
                        Acrobat.Sdk.Functions.CosLayer.CosDictPut(tooltipDict, atomTU, Acrobat.Sdk.Functions.CosLayer.CosNewString(cosDoc, 0, buff, buffLen));
                        Acrobat.Sdk.Functions.ASLayer.ASfree(buff);
                    }
                    else
                    {
                        Acrobat.Sdk.Functions.CosLayer.CosDictPut(tooltipDict, atomTU, Acrobat.Sdk.Functions.CosLayer.CosNewString(cosDoc, 0, InternalModelUtil.NULL, 0));
                    }
                }
            }
            else if (annotation.GetSubtype() == "Link")
            {
                // The original action is read before any new one is built, because the
                // IDestination branch reads it and it is destroyed only afterwards. action stays
                // this null object unless a target branch replaces it; the validity check at the
                // end decides whether anything is attached.
                Acrobat.Sdk.Structs.OPAQUE_64_BITS action = Acrobat.Sdk.Functions.CosLayer.CosNewNull();
                //Destoy original one if not new.
                Acrobat.Sdk.Structs.OPAQUE_64_BITS originalAction = Acrobat.Sdk.Functions.PDLayer.PDLinkAnnotGetAction(pdAnnotCosDict);

                ILinkAnnotationExtendedAttributes linkExtAttrs = (ILinkAnnotationExtendedAttributes)annotation.GetExtendedAttributes();
                // With a null target no new action is built, but the original action is still
                // destroyed below if it is valid.
                if (linkExtAttrs.GetTarget() != null)
                {
                    object target = linkExtAttrs.GetTarget();
                    // The checks run in this order, so a target that matches several types takes
                    // the first branch: IScript, then INamedDestination, then IDestination, then
                    // INamedAction, then string.
                    if (target is IScript)
                    {
                        IScript script = target as IScript;
                        // Builds a JavaScript action, sets its JS entry to the script text, and
                        // stores the script type as the S name in the action dictionary.
                        action = Acrobat.Sdk.Functions.PDLayer.PDActionNew(pdDoc, Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("JavaScript"));
                        Acrobat.Sdk.Structs.OPAQUE_64_BITS jsCosObj = Acrobat.Sdk.Functions.PDLayer.PDActionGetCosObj(action);
                        ushort atomJS = Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("JS");
                        int buffLen = 0;
                        IntPtr buff = InternalModelUtil.GetPDTextBuffer(script.GetScript(), ref buffLen);
                        Acrobat.Sdk.Functions.CosLayer.CosDictPut(jsCosObj, atomJS, Acrobat.Sdk.Functions.CosLayer.CosNewString(cosDoc, 0, buff, buffLen));
                        Acrobat.Sdk.Functions.ASLayer.ASfree(buff);
                        ushort atomS = Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("S");
                        Acrobat.Sdk.Functions.CosLayer.CosDictPut(jsCosObj, atomS, Acrobat.Sdk.Functions.CosLayer.CosNewName(cosDoc, 0, Acrobat.Sdk.Functions.ASLayer.ASAtomFromString(script.GetScriptType())));

                    }
                    else if (target is INamedDestination)
                    {
                        // Besides building the action, if the document's named destinations
                        // already hold one with the same name, that destination is written into
                        // the Dests name tree obtained from PDDocCreateNameTree. The key and value
                        // for that entry are built by CreateDestTreeEntry.
                        InternalModelUtil.CreateNewNamedDestinationAction(pdDoc, (target as INamedDestination), ref action);
                        INamedDestination originDest = model.GetDoc().GetNamedDestinations().GetNamedDestinationForName((target as INamedDestination).GetName());
                        if (originDest != null)
                        {
                            Acrobat.Sdk.Structs.OPAQUE_64_BITS treeRootParent = Acrobat.Sdk.Functions.PDLayer.PDDocCreateNameTree(model.GetPDDoc(), Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("Dests"));

                            Acrobat.Sdk.Structs.OPAQUE_64_BITS key = Acrobat.Sdk.Functions.CosLayer.CosNewNull();
                            Acrobat.Sdk.Structs.OPAQUE_64_BITS viewData = Acrobat.Sdk.Functions.CosLayer.CosNewNull();
                            InternalModelUtil.CreateDestTreeEntry(originDest, cosDoc, ref key, ref viewData);
                            Acrobat.Sdk.Functions.PDLayer.PDNameTreePut(treeRootParent, key, viewData);
                        }
                    }
                    else if (target is IDestination)
                    {
                        // When the original action is valid and its subtype is GoToE or GoToR, it
                        // is passed together with the new action to the matching InternalModelUtil
                        // helper. This has to happen before the original is destroyed below.
                        InternalModelUtil.CreateViewDestinationAction(pdDoc, target, ref action);
                        if(Acrobat.Sdk.Functions.PDLayer.PDActionIsValid(originalAction)==1)
                        {
                            ushort subType = Acrobat.Sdk.Functions.PDLayer.PDActionGetSubtype(originalAction);
                            if (subType == Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("GoToE"))
                            {
                                InternalModelUtil.SetGoToEAction(pdDoc, action, originalAction);
                            }
                            else if (subType == Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("GoToR"))
                            {
                                InternalModelUtil.SetGoToRAction(pdDoc, action, originalAction);
                            }
                        }
                    }
                    else if (target is INamedAction)
                    {
                        InternalModelUtil.CreateNamedDestinationAction(pdDoc, (target as INamedAction), ref action);
                    }
                    else if (target is string)
                    {
                        string urlString = target as string;
                        // A string starting with "[", ending with "]" and containing "Fit" or
                        // "XYZ" is treated as an explicit destination. For example, "[3 /XYZ 0 0
                        // 0]" goes to CreateViewDestinationAction, while "[3]" or "chapter/Fit"
                        // fall through to the URI branch.
                        if (urlString.StartsWith("[")&&urlString.EndsWith("]")&&(urlString.Contains("Fit")||urlString.Contains("XYZ")))//Explicit Destination Pattern: [1024 /Fit].
                        {
                            InternalModelUtil.CreateViewDestinationAction(pdDoc, urlString, ref action);
                        }
                        else
                        {
                            //URI type validity check.
                            Uri uri;
                            // With RelativeOrAbsolute, relative strings pass as well, so only
                            // strings that Uri cannot parse at all are rejected; a rejected string
                            // leaves action unchanged.
                            if (Uri.TryCreate(urlString, UriKind.RelativeOrAbsolute, out uri)) 
                            {
                                ushort atomURI = Acrobat.Sdk.Functions.ASLayer.ASAtomFromString("URI");
                                // The URI entry receives the whole target string, unmodified.
                                action = Acrobat.Sdk.Functions.PDLayer.PDActionNew(pdDoc, atomURI);
                                Acrobat.Sdk.Structs.OPAQUE_64_BITS sCosObj = Acrobat.Sdk.Functions.PDLayer.PDActionGetCosObj(action);
                                int buffLen = 0;
                                IntPtr buff = InternalModelUtil.GetPDTextBuffer(urlString, ref buffLen);
                                Acrobat.Sdk.Functions.CosLayer.CosDictPut(sCosObj, atomURI, Acrobat.Sdk.Functions.CosLayer.CosNewString(cosDoc, 0, buff, buffLen));
                                Acrobat.Sdk.Functions.ASLayer.ASfree(buff);
                            }
                        }
                    }
                }
                // For every Link annotation, the valid old action is destroyed after the new one
                // is built, whether or not the new one turned out valid.
                if (Acrobat.Sdk.Functions.PDLayer.PDActionIsValid(originalAction) == 1)
                {
                    Acrobat.Sdk.Functions.PDLayer.PDActionDestroy(originalAction);
                }
                // Only a valid new action is attached to the link.
                if (Acrobat.Sdk.Functions.PDLayer.PDActionIsValid(action) == 1)
                {
                    Acrobat.Sdk.Functions.PDLayer.PDLinkAnnotSetAction(pdAnnotCosDict, action);
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetAnnotationExtendedAttributes", "Finish");
        }

        /// <summary>
        /// Compares a tag's current direct children with the ones recorded at load, position by
        /// position. A run is compared through its markedContainer, so current [run over C1, T2]
        /// equals original [C1, T2]. A different count or any mismatch gives false, and two empty
        /// lists are equal.
        /// </summary>
        private bool AreTagDirectChildrenEqual(IList tagDirectChildren, IList originalDirectChildren)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AreTagDirectChildrenEqual", "Begin");
            int currentChildrenCount = tagDirectChildren.Count;
            if (currentChildrenCount != originalDirectChildren.Count)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AreTagDirectChildrenEqual", "Finish");
                return false;
            }
            for (int i = 0; i < currentChildrenCount; i++)
            {
                object child = tagDirectChildren[i];
                if (child is OriginalTaggedContainerCurrentElementsRun)
                {
                    child = (child as OriginalTaggedContainerCurrentElementsRun).markedContainer; //If it's run, take the container.
                }
                // != on object compares references, so a distinct object with the same content
                // counts as a change.
                if (child != originalDirectChildren[i])
                {
                    LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AreTagDirectChildrenEqual", "Finish");
                    return false;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "AreTagDirectChildrenEqual", "Finish");
            return true;
        }

        /// <summary>
        /// Decides for each virtual tag whether it really changed, and marks the pages whose
        /// content must be rewritten. Added and deleted tags always count as changed; the others
        /// are compared with their original direct children, and their content runs are checked
        /// against the original page leaves. Unchanged tags are dropped from virtualTags, or kept
        /// as ModifyAttributesOnly when the user explicitly changed them. processTagRoot then
        /// records whether the root's direct children differ.
        /// </summary>
        private void VerifyVirtualTagsChanges()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "VerifyVirtualTagsChanges", "Begin");
            if (virtualTags.Count == 0)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "VerifyVirtualTagsChanges", "Finish");
                return;
            }

            IList tagsToDelete = new ArrayList();

            IDictionaryEnumerator virtualTagEntries = virtualTags.GetEnumerator();
            while (virtualTagEntries.MoveNext())
            {
                VirtualTag virtTag = (VirtualTag)virtualTagEntries.Value;
                if (virtTag.changeType == ChangeType.Add || virtTag.changeType == ChangeType.Delete)
                {
                    virtTag.hasChanged = true;
                }
                else
                {
                    // The original children are looked up by tag ID in
                    // elementCollections.tagIDsToDirectChildren.
                    IList originalTagDirectChildren = (IList)elementCollections.tagIDsToDirectChildren[virtTag.tag.GetID()];
                    //An 'Artifact'/'InternalText'/renamed container could be still included into a set at this point.
                    virtTag.hasChanged = !AreTagDirectChildrenEqual(virtTag.tagCurrentDirectChildren, originalTagDirectChildren);
                }
                // Deleted tags skip the page walk. For every other tag, each child can force page
                // rewrites even when the tag's own child list is unchanged.
                if (virtTag.changeType != ChangeType.Delete)
                {
                    foreach (object child in virtTag.tagCurrentDirectChildren)
                    {
                        if (child is OriginalTaggedContainerCurrentElementsRun)
                        {
                            OriginalTaggedContainerCurrentElementsRun run = (OriginalTaggedContainerCurrentElementsRun)child;
                            VirtualPage vp = (VirtualPage)virtualPages[run.markedContainer.GetPageNumber()];
                            // A page already marked is not compared again. The run's leaf elements
                            // are compared with the leaf list that
                            // BuildOriginalTaggedContainersToOriginalLeafChildren built for its
                            // container; a missing list or a difference sets mustRewrite. For
                            // example, original leaves [L1, L2] against a run of [L1] forces a
                            // rewrite.
                            if (!vp.mustRewrite)
                            {
                                IList originalPageContent = (IList)vp.originalDirectlyTaggedContainerToOriginalSortedLeafChildren[run.markedContainer.GetID()];
                                if (originalPageContent == null || !ModelUtil.AreEqual(run.leafModelElementsRun, originalPageContent))
                                {
                                    vp.mustRewrite = true;
                                }
                            }
                            // The tag counts as changed when its run's page must be rewritten,
                            // even if an earlier tag marked that page, or when the run reports
                            // changed tags.
                            if (vp.mustRewrite || run.hasChangedTags)
                            {
                                virtTag.hasChanged = true;
                            }
                        }
                        else if (child is IPageContentElement)
                        {
                            // A page content element directly under a tag always marks the tag
                            // changed and its page for rewrite.
                            virtTag.hasChanged = true;
                            VirtualPage vp = (VirtualPage)virtualPages[((IPageContentElement)child).GetPageNumber()];
                            vp.mustRewrite = true;
                        }
                        else if (child is IText)
                        {
                            //Mark pages it was placed on.
                            virtTag.hasChanged = true;
                            IText text = (IText)child;
                            // A text child can span several pages, so every page that holds any of
                            // its runs is marked.
                            foreach (ITextRun textRun in text)
                            {
                                int pageNum = textRun.GetPageNumber();
                                VirtualPage vp = (VirtualPage)virtualPages[pageNum];
                                vp.mustRewrite = true;
                            }
                        }
                    }
                }
                // Removal is deferred to the loop below because virtualTags is still being
                // enumerated here.
                if (!virtTag.hasChanged)
                {
                    tagsToDelete.Add(virtTag.tag);
                }
            }
            foreach (ITag tag in tagsToDelete)
            {
                VirtualTag virtTag = (VirtualTag)virtualTags[tag.GetID()];
                // A tag the user explicitly changed is kept as an attribute-only update instead of
                // being dropped.
                if (virtTag.userExplicitlyChanged)
                {
                    virtTag.changeType = ChangeType.ModifyAttributesOnly;
                }
                else
                {
                    virtualTags.Remove(tag.GetID());
                }
            }

            // This is reached only when virtualTags was non-empty on entry; the early return
            // leaves processTagRoot as it was.
            processTagRoot = !InternalModelUtil.IsChildrenListEqualDirectChildren((model.GetDoc().GetTags()), elementCollections.rootTagDirectChildren);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "VerifyVirtualTagsChanges", "Finish");
        }

        /// <summary>
        /// Tags must be verified before pages, because VerifyVirtualTagsChanges sets the
        /// mustRewrite flags that VerifyVirtualPagesChanges uses to drop unchanged pages.
        /// </summary>
        private void VerifyChanges()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "VerifyChanges", "Begin");
            VerifyVirtualBookmarksChanges();
            VerifyVirtualTagsChanges();
            VerifyVirtualPagesChanges();
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "VerifyChanges", "Finish");
        }


        /// <summary>
        /// Same pruning as for tags, applied to virtualBookmarks: added and deleted bookmarks count
        /// as changed, and the others are compared with their original children. Unchanged ones are
        /// either downgraded to ModifyAttributesOnly or removed. processBookmarkRoot is set only
        /// when the dictionary was non-empty on entry.
        /// </summary>
        private void VerifyVirtualBookmarksChanges()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "VerifyVirtualBookmarksChanges", "Begin");
            //Root changes if any bookmarks is deleted, for example.
            if (virtualBookmarks.Count == 0)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "VerifyVirtualBookmarksChanges", "Finish");
                return;
            }

            IList bookmarksToDelete = new ArrayList();

            IDictionaryEnumerator bookmarkEntries = virtualBookmarks.GetEnumerator();
            while (bookmarkEntries.MoveNext())
            {
                VirtualBookmark virtBookmark = (VirtualBookmark)bookmarkEntries.Value;
                if (virtBookmark.changeType == ChangeType.Add || virtBookmark.changeType == ChangeType.Delete)
                {
                    virtBookmark.hasChanged = true;
                }
                else
                {
                    // A bookmark with no recorded original children is compared with an empty
                    // list, so one that had no children and still has none counts as unchanged.
                    IList originalBookmarkDirectChildren = (IList)originalBookmarkIDToOriginalChildren[virtBookmark.bookmark.GetID()];
                    if (originalBookmarkDirectChildren == null)
                    {
                        originalBookmarkDirectChildren = ModelUtil.EMPTY_LIST;
                    }
                    virtBookmark.hasChanged = !InternalModelUtil.IsChildrenListEqualDirectChildren(virtBookmark.bookmark, originalBookmarkDirectChildren);
                }
                if (!virtBookmark.hasChanged)
                {
                    bookmarksToDelete.Add(virtBookmark.bookmark);
                }
            }
            foreach (IBookmark bookmark in bookmarksToDelete)
            {
                VirtualBookmark virtBookmark = (VirtualBookmark)virtualBookmarks[bookmark.GetID()];
                if (virtBookmark.userExplicitlyChanged)
                {
                    virtBookmark.changeType = ChangeType.ModifyAttributesOnly;
                }
                else
                {
                    // The bookmark is dropped from both virtualBookmarks and
                    // sortedOriginalVirtualBookmarksList, so the two stay consistent.
                    virtualBookmarks.Remove(bookmark.GetID());
                    sortedOriginalVirtualBookmarksList.Remove(virtBookmark);
                }
            }

            // Root processing needs at least one remaining virtual bookmark and a difference in
            // the root's direct children. If every virtual bookmark was pruned, the value is false
            // even when the root children differ.
            processBookmarkRoot = virtualBookmarks.Count > 0 && !InternalModelUtil.IsChildrenListEqualDirectChildren(model.GetDoc().GetBookmarks(), elementCollections.rootBookmarkDirectChildren);
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "VerifyVirtualBookmarksChanges", "Finish");
        }

        /// <summary>
        /// Moves every virtual page not marked mustRewrite out of virtualPages and into
        /// unChagedVirtualPages, keyed by page number. This runs in two passes, collect and then
        /// remove, because virtualPages is being enumerated during the first pass.
        /// </summary>
        private void VerifyVirtualPagesChanges()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "VerifyVirtualPagesChanges", "Begin");
            if (virtualPages.Count == 0)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "VerifyVirtualPagesChanges", "Finish");
                return;
            }

            IDictionaryEnumerator vpEntries = virtualPages.GetEnumerator();
            while (vpEntries.MoveNext())
            {
                VirtualPage vp = (VirtualPage)vpEntries.Value;
                if (!vp.mustRewrite)
                {
                    unChagedVirtualPages.Add(vp.pageNum, vp);
                }
            }

            // Removal is driven by unChagedVirtualPages, so any page already in that map from
            // earlier is removed from virtualPages too.
            vpEntries = unChagedVirtualPages.GetEnumerator();
            while (vpEntries.MoveNext())
            {
                int pageNum = (int)vpEntries.Key;
                virtualPages.Remove(pageNum);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "VerifyVirtualPagesChanges", "Finish");
        }

        //The goal is to determine which pages have changed so we won't need to touch all the pages.
        private void CollectPotentiallyChangedPages()
        {
            // Runs the collection for pages referenced by changed tags, then the collection for
            // pages with changed artifacts.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "CollectPotentiallyChangedPages", "Begin");
            CollectPagesReferencedByChangedTags();

            CollectPagesWithChangedArtifacts();
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "CollectPotentiallyChangedPages", "Finish");
        }

        //Collect all potentially changed containers and artifacts.
        private void BuildPotentiallyChangedPagesCollections()
        {
            // Fills the per-page collections for each page in virtualPages from
            // elementCollections.modelElementsInfo. These are all original elements, current leaf
            // elements, the directly tagged container keys, and, for each Acrobat parent ID, its
            // original children. The lists are then sorted with pageContentFlatIndexComparer, and
            // the leaf lists of directly tagged containers are built from them. Text elements
            // without a parent go to deletedTextRunGroupings whether or not their page is in
            // virtualPages.
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildPotentiallyChangedPagesCollections", "Begin");
            //Basic information about elements.
            /*
            - Physical Sorted Children (PhysicalLeaf, InternalText or, eventually also FormXObject with content or Container. leaf/nested containers)
                                                    for each potentially change Container (OriginalDirectlyTaggedContainerToOriginalSortedLeafChildren);
            - Linear Sorted Physical Leaves (PhysicalLeaf, InternalText or, eventually also FormXObject with content);
            */
            if (virtualPages.Count == 0)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildPotentiallyChangedPagesCollections", "Finish");
                return;
            }
            IDictionaryEnumerator modelElementEntires = elementCollections.modelElementsInfo.GetEnumerator();
            while (modelElementEntires.MoveNext())
            {
                ModelElementInfo elementInfo = (ModelElementInfo)modelElementEntires.Value;
                if (elementInfo.GetElementType() == ElementType.Text)
                {
                    if (elementInfo.modelElement.GetParent() == null)
                    {
                        deletedTextRunGroupings.Add(elementInfo.modelElement);
                    }
                }
                else if (elementInfo.modelElement is IPageContentElement)
                {
                    IPageContentElement element = (IPageContentElement)elementInfo.modelElement;

                    // The null check skips elements on pages that have no VirtualPage entry.
                    VirtualPage vp = (VirtualPage)virtualPages[element.GetPageNumber()];
                    if (vp != null)
                    {
                        vp.allOriginalElements.Add(element);
                        ElementType type = element.GetElementType();
                        // Only leaves enter currentSortedLeafElements: marked containers,
                        // artifacts, InternalText and form XObjects with content are excluded, and
                        // a leaf without a parent is skipped. A form XObject without content
                        // counts as a leaf.
                        if (!(type == ElementType.MarkedContainer || type == ElementType.Artifact || type == ElementType.InternalText || (type == ElementType.FormXObject && ((IFormXObject)element).HasContent())))
                        {
                            if (element.GetParent() != null)
                            {
                                //Original deleted elements will be marked as NULL anyway.
                                vp.currentSortedLeafElements.Add(element);
                            }
                        }
                        if (type == ElementType.MarkedContainer)
                        {
                            // Directly tagged containers get an empty list here, which
                            // BuildOriginalTaggedContainersToOriginalLeafChildren fills after
                            // sorting.
                            if (((IMarkedContainer)element).IsDirectlyTagged())
                            {
                                vp.originalDirectlyTaggedContainerToOriginalSortedLeafChildren.Add(element.GetID(), new ArrayList());
                            }
                        }

                        //Does it belongs to any parent? If not - move on.
                        if (elementInfo.GetAcrobatParentID() != -1)
                        {
                            //Exclude source text runs and process only text runs groupings and InternalText.
                            if (type != ElementType.TextRun || !splitTextRunsIDsToParts.Contains(element.GetID()))
                            {
                                // A text run whose ID is in splitTextRunsIDsToParts stays out of
                                // its parent's list. Every other element with a parent, including
                                // an unsplit text run, is appended to the list for its Acrobat
                                // parent ID, and that list is created on first use.
                                IList allParentChildren = (IList)vp.originalElementIDToSortedOriginalChildrenList[elementInfo.GetAcrobatParentID()];
                                if (allParentChildren == null)
                                {
                                    allParentChildren = new ArrayList();
                                    vp.originalElementIDToSortedOriginalChildrenList[elementInfo.GetAcrobatParentID()] = allParentChildren;
                                }
                                allParentChildren.Add(element);
                            }
                        }
                    }
                }
            }

            //Sort Physical Children and Linear Physical Leaves.
            modelElementEntires = virtualPages.GetEnumerator();
            // The enumerator variable is reused for virtualPages. Sorting waits until all elements
            // are gathered, because the collecting loop follows the dictionary's enumeration
            // order.
            while (modelElementEntires.MoveNext())
            {
                VirtualPage vp = (VirtualPage)modelElementEntires.Value;

                // Lists with zero or one entry skip the sort.
                if (vp.currentSortedLeafElements.Count > 1)
                {
                    ((ArrayList)vp.currentSortedLeafElements).Sort(pageContentFlatIndexComparer);
                }
                IDictionaryEnumerator allChildrenListsEntries = vp.originalElementIDToSortedOriginalChildrenList.GetEnumerator();
                while (allChildrenListsEntries.MoveNext())
                {
                    ArrayList allChildren = (ArrayList)allChildrenListsEntries.Value;
                    if (allChildren.Count > 1)
                    {
                        allChildren.Sort(pageContentFlatIndexComparer);
                    }
                }

            }
            // This has to follow the sorting above, because it walks the sorted per-parent child
            // lists.
            BuildOriginalTaggedContainersToOriginalLeafChildren();
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildPotentiallyChangedPagesCollections", "Finish");
        }

        /// <summary>
        /// For each directly tagged container on each virtual page, fills its leaf list by walking
        /// the per-parent child lists recursively. It then sorts the list by flat index, so
        /// VerifyVirtualTagsChanges compares runs against leaves in flat-index order, whatever the
        /// nesting.
        /// </summary>
        private void BuildOriginalTaggedContainersToOriginalLeafChildren()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildOriginalTaggedContainersToOriginalLeafChildren", "Begin");
            IDictionaryEnumerator modelElementEntires = virtualPages.GetEnumerator();
            while (modelElementEntires.MoveNext())
            {
                VirtualPage vp = (VirtualPage)modelElementEntires.Value;
                IDictionaryEnumerator taggedContainers = vp.originalDirectlyTaggedContainerToOriginalSortedLeafChildren.GetEnumerator();
                while (taggedContainers.MoveNext())
                {
                    ArrayList taggedContainerLeafChildren = (ArrayList)taggedContainers.Value;
                    BuildOriginalTaggedContainerToOriginalLeafChildren((int)taggedContainers.Key, vp, taggedContainerLeafChildren);
                    if (taggedContainerLeafChildren.Count > 1)
                    {
                        taggedContainerLeafChildren.Sort(pageContentFlatIndexComparer);
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildOriginalTaggedContainersToOriginalLeafChildren", "Finish");
        }

        /// <summary>
        /// Appends to taggedContainerLeafChildren every leaf under containerID. It descends into
        /// nested marked containers and form XObjects with content, and replaces an InternalText by
        /// the children recorded under its own ID. For example, container 5 with children [leaf 7,
        /// container 9, leaf 11], where 9 holds [leaf 10], yields [7, 10, 11]. A container with no
        /// recorded child list adds nothing.
        /// </summary>
        private void BuildOriginalTaggedContainerToOriginalLeafChildren(int containerID, VirtualPage vp, IList taggedContainerLeafChildren)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildOriginalTaggedContainerToOriginalLeafChildren", "Begin");
            IList allTaggedContainerChildren = (IList)vp.originalElementIDToSortedOriginalChildrenList[containerID];
            if (allTaggedContainerChildren == null)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildOriginalTaggedContainerToOriginalLeafChildren", "Finish");
                return;
            }
            int count = allTaggedContainerChildren.Count;
            for (int i = 0; i < count; i++)
            {
                IPageContentElement child = (IPageContentElement)allTaggedContainerChildren[i];
                if (child.GetElementType() == ElementType.MarkedContainer || (child.GetElementType() == ElementType.FormXObject && ((IFormXObject)child).HasContent()))
                {
                    BuildOriginalTaggedContainerToOriginalLeafChildren(child.GetID(), vp, taggedContainerLeafChildren);
                }
                else if (child.GetElementType() == ElementType.InternalText)
                {
                    IList sourceChildren = (IList)vp.originalElementIDToSortedOriginalChildrenList[child.GetID()];
                    ModelUtil.AddAll(sourceChildren, taggedContainerLeafChildren);
                }
                else
                {
                    taggedContainerLeafChildren.Add(child);
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildOriginalTaggedContainerToOriginalLeafChildren", "Finish");
        }
    }
}
