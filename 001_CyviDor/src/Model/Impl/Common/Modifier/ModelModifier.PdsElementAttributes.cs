/*
 * Decides which pages must have their content rewritten after tag or artifact edits, and rewrites
 * the PDF structure elements behind changed tags. The two page-collection passes share the
 * virtualPages table, keyed by page number, and mark pages through mustRewrite. The artifact pass
 * skips pages that are already flagged and reuses a page's cached shared-form-XObject flag.
 * PrepareTags runs in a fixed order: it builds sorted tag lists, detaches structure kids under a
 * page content lock and then releases the lock. SetPdsElementAttributes strips and rewrites each
 * text entry of an element, then dispatches to a typed overload by element type to set its
 * extended attributes.
 */
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using LoggerLibrary;
using System;
using System.Collections;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Linq;

namespace CyviDor.Model.Impl.Common.Modifier
{
    sealed public partial class ModelModifier
    {
        #region helper methods

        /// <summary>
        /// Walks every virtual tag. For a tag that existed before, it registers the pages of its
        /// recorded direct children that are marked containers. For a tag that was not deleted, it
        /// registers the pages of its current children. It also flags a page for rewrite when a
        /// text run under one of those children is recorded with a different parent text.
        /// </summary>
        [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "Used 'Log Instrumented Parsers' to log the method, T4 complexity analysis reveals false-flag.")]
        private void CollectPagesReferencedByChangedTags()
        {

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "CollectPagesReferencedByChangedTags", "Begin");

            IDictionaryEnumerator virtualTagsEnum = virtualTags.GetEnumerator();
            while (virtualTagsEnum.MoveNext())
            {
                VirtualTag virtualTag = (VirtualTag)virtualTagsEnum.Value;

                // Only tags other than Add have an entry in tagIDsToDirectChildren, which holds
                // the children recorded for the original tag; added tags are handled by the
                // current-children loop below.
                if (virtualTag.changeType != ChangeType.Add) //this is processed in the next match
                {
                    // The Assert only runs in debug builds. In release builds a tag ID with no
                    // entry yields null here, and the foreach below would then throw.
                    IList? tagChildren = (IList?)elementCollections.tagIDsToDirectChildren[virtualTag.tag.GetID()];
                    Debug.Assert(tagChildren != null);

                    foreach (IModelElement child in tagChildren)
                    {
                        if (child.GetElementType() == ElementType.MarkedContainer) //either an object or an artifact marked content
                        {
                            int pageNum = ((IMarkedContainer)child).GetPageNumber();
                            if (!virtualPages.Contains(pageNum))
                            {
                                // Only registers the page; mustRewrite is not set by this branch,
                                // so the page is tracked without being forced into a rewrite.
                                virtualPages[pageNum] = new VirtualPage(model.GetPage(pageNum));
                            }

                            continue;
                        }
                    }
                }

                // A deleted tag has no current children to inspect, so only its original
                // children's pages were registered above.
                if (virtualTag.changeType == ChangeType.Delete)
                {
                    continue;
                }

                foreach (IModelElement child in virtualTag.tag) //either an object or an artifact marked content
                {
                    // An image or text page-content element lives on a single page, so registering
                    // that page is enough. Children that are neither this nor Text are skipped by
                    // the check below.
                    if (child is IPageContentElement) //image or text
                    {
                        int pageNum = ((IPageContentElement)child).GetPageNumber();
                        if (!virtualPages.Contains(pageNum))
                        {
                            virtualPages[pageNum] = new VirtualPage(model.GetPage(pageNum));
                        }

                        continue;
                    }

                    if (child.GetElementType() != ElementType.Text)
                    {
                        continue;
                    }

                    IText text = (IText)child;
                    int textID = text.GetID();
                    // A text can span pages, so each run's page is looked up and flagged on its
                    // own.
                    foreach (ITextRun textRun in text)
                    {
                        int pageNum = textRun.GetPageNumber();
                        VirtualPage? virtualPage = (VirtualPage?)virtualPages[pageNum];
                        if (virtualPage == null)
                        {
                            virtualPage = new VirtualPage(model.GetPage(pageNum));
                            virtualPages[pageNum] = virtualPage;
                        }

                        // A page that is already flagged needs no further checks, which also means
                        // a later run can never reset the flag to false.
                        if (virtualPage.mustRewrite)
                        {
                            continue;
                        }

                        ModelElementInfo textRunInfo = (ModelElementInfo)elementCollections.modelElementsInfo[textRun.GetID()]!;
                        // Flags the page when the run's recorded parent is not the text it sits in
                        // now. For example, a run recorded under text 12 but iterated here under
                        // text 15 sets mustRewrite to true.
                        virtualPage.mustRewrite = textRunInfo.GetModelParentID() != textID;
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "CollectPagesReferencedByChangedTags", "Finish");
        }

        /// <summary>
        /// Flags each page of the document's untagged content that needs rewriting. A page is
        /// flagged if it has modifier-created or user-changed artifacts, or if any of its artifacts
        /// fails both skip tests below. Pages are registered in virtualPages only when flagged.
        /// </summary>
        private void CollectPagesWithChangedArtifacts()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "CollectPagesWithChangedArtifacts", "Begin");

            IDoc doc = model.GetDoc();
            IUntaggedContent docArtifacts = doc.GetUntaggedContent();
            IPages pages = docArtifacts.GetPages();
            foreach (IPage page in pages)
            {
                int pageNum = page.GetNumber();
                VirtualPage? virtualPage = (VirtualPage?)virtualPages[pageNum];
                // Skips pages the tag pass already flagged.
                if (virtualPage != null && virtualPage.mustRewrite) //already detected above
                {
                    continue;
                }

                // Both tables are keyed by page number, and either kind of artifact change forces
                // a rewrite of the whole page.
                if (pageNumToModifierCreatedArtifacts.Contains(pageNum) || pageNumToUserChangedVirtualArtifacts.Contains(pageNum))
                {
                    if (virtualPage == null)
                    {
                        virtualPage = new VirtualPage(page);
                        virtualPages[pageNum] = virtualPage;
                    }

                    virtualPage.mustRewrite = true;

                    continue;
                }

                // A registered page carries its own hasSharedFormXObjs value; otherwise
                // formXObjectCloningHandler is asked for this page number.
                bool pageHasSharedFormXObjects = virtualPage == null ? formXObjectCloningHandler.HasSharedFormXObjects(pageNum) : virtualPage.hasSharedFormXObjs;

                IArtifacts pageArtifacts = page.GetArtifacts();
                foreach (IArtifact pageArtifact in pageArtifacts)
                {
                    // An actual artifact can stay as it is only when it holds no nested tagged
                    // container and its current children keep their recorded parents and order.
                    if (pageArtifact.IsActualArtifact() && (!pageArtifact.IsActualArtifactWithNestedTaggedContainer()) && (!IsArtifactWithChangedCurrentChildren(pageArtifact)))
                    {
                        continue;
                    }

                    // Content that is not an actual artifact can stay only when it sits in a
                    // shared form XObject and its children are unchanged. Any artifact that passes
                    // neither test forces the rewrite.
                    if (!pageArtifact.IsActualArtifact() && pageHasSharedFormXObjects && formXObjectCloningHandler.IsInSharedFormXObject(pageArtifact) && !IsArtifactWithChangedCurrentChildren(pageArtifact))
                    {
                        continue;
                    }

                    if (virtualPage == null)
                    {
                        virtualPage = new VirtualPage(page);
                        virtualPages[pageNum] = virtualPage;
                    }

                    virtualPage.mustRewrite = true;
                    // One artifact that needs rewriting is enough for the page, so the rest are
                    // not examined.
                    break;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "CollectPagesWithChangedArtifacts", "Finish");
        }

        /// <summary>
        /// Memoizes the check per artifact object in detectedArtifactWithChangedCurrentChildren.
        /// Both true and false results are stored, so Contains is tested rather than a null lookup,
        /// and each artifact is examined at most once.
        /// </summary>
        private bool IsArtifactWithChangedCurrentChildren(IArtifact artifact)
        {
            if (detectedArtifactWithChangedCurrentChildren.Contains(artifact))
            {
                return (bool)detectedArtifactWithChangedCurrentChildren[artifact]!;
            }

            bool artifactWithChggedCurrChildren = CheckArtifactWithChangedCurrentChildren(artifact);
            detectedArtifactWithChangedCurrentChildren[artifact] = artifactWithChggedCurrChildren;

            return artifactWithChggedCurrChildren;
        }

        /// <summary>
        /// Returns true as soon as a child or text run has a recorded parent other than its current
        /// one, or as soon as flat indexes stop strictly increasing in current iteration order.
        /// Otherwise it returns false, which is also the result for an artifact with no children.
        /// </summary>
        private bool CheckArtifactWithChangedCurrentChildren(IArtifact artifact)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "IsArtifactWithChangedCurrentChildren", "Begin");

            int artifactID = artifact.GetID();
            // -1 lets a first element with flatIndex 0 pass the ordering check.
            int prevFlatIndex = -1;
            foreach (IModelElement child in artifact)
            {
                ModelElementInfo childInfo = (ModelElementInfo)elementCollections.modelElementsInfo[child.GetID()]!;
                Debug.Assert(childInfo != null);

                if (childInfo.GetModelParentID() != artifactID)
                {
                    ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "IsArtifactWithChangedCurrentChildren", "Finish");
                    return true;
                }

                // Non-text children are ordered by their own flat index. Text children are ordered
                // through their runs, which share the same prevFlatIndex, so the order is checked
                // across the whole artifact.
                if (childInfo.GetElementType() != ElementType.Text) //image - no inner structure
                {
                    // A reorder shows up as a non-increasing index. For example, children with
                    // indexes 3, 7 and 5 return true at 5, because 5 <= 7.
                    if (childInfo.flatIndex <= prevFlatIndex)
                    {
                        ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "IsArtifactWithChangedCurrentChildren", "Finish");
                        return true;
                    }

                    prevFlatIndex = childInfo.flatIndex;

                    continue;
                }

                IText text = (IText)child;
                int textID = text.GetID();
                foreach (ITextRun textRun in text)
                {
                    ModelElementInfo textRunInfo = (ModelElementInfo)elementCollections.modelElementsInfo[textRun.GetID()]!;
                    Debug.Assert(textRunInfo != null);

                    // A run moved into this text from another text counts as a change, just like a
                    // moved child.
                    if (textRunInfo.GetModelParentID() != textID)
                    {
                        ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "IsArtifactWithChangedCurrentChildren", "Finish");
                        return true;
                    }

                    // Runs from consecutive texts are compared in one sequence. For example, runs
                    // 4 and 5 in the first text followed by run 2 in the second text return true.
                    if (textRunInfo.flatIndex <= prevFlatIndex)
                    {
                        ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "IsArtifactWithChangedCurrentChildren", "Finish");
                        return true;
                    }

                    prevFlatIndex = textRunInfo.flatIndex;
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "IsArtifactWithChangedCurrentChildren", "Finish");
            return false;
        }

        /// <summary>
        /// Does nothing when there are no virtual tags. Otherwise the sorted lists must be built
        /// before the removal steps read them. The page content lock is created before any
        /// structure kids are detached and is released only after deleted tags are handled.
        /// </summary>
        private void PrepareTags()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "PrepareTags", "Begin");

            if (virtualTags.Count == 0)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "PrepareTags", "Finish");
                return;
            }

            BuildTagsCollections();
            AddVirtualTagsModifiedCurrentDirectChildren();
            BuildPdsElementsAncestryChainMap();

            // The lock is passed to the removal step and stays held through HandleDeletedTags.
            PDPageContentLocker pdPageLocker = new(model);
            RemovePdsElementKidsOfModifiedTags(pdPageLocker);
            HandleDeletedTags();
            pdPageLocker.Release(true);

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "PrepareTags", "Finish");
        }

        private void BuildTagsCollections()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildTagsCollections", "Begin");

            // sortedCurrentTagsList must be filled first, because BuildSortedAddedVirtualTagsList
            // takes its order from it.
            InternalModelUtil.BuildSortedCurrentTagsList(model.GetDoc().GetTags(), sortedCurrentTagsList);
            BuildSortedOriginalVirtualTagsList();
            BuildSortedAddedVirtualTagsList();

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildTagsCollections", "Finish");
        }

        /// <summary>
        /// Collects every virtual tag that is not Add and orders them with
        /// virtualTagFlatIndexComparer. The list is appended to, not cleared, here.
        /// </summary>
        private void BuildSortedOriginalVirtualTagsList()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildSortedOriginalVirtualTagsList", "Begin");

            IDictionaryEnumerator virtualTagEnum = virtualTags.GetEnumerator();
            while (virtualTagEnum.MoveNext())
            {
                VirtualTag virtualTag = (VirtualTag)virtualTagEnum.Value;
                if (virtualTag.changeType == ChangeType.Add)
                {
                    continue;
                }

                sortedOriginalVirtualTagsList.Add(virtualTag);
            }
            // Lists of zero or one entry are already ordered. The cast requires the field to hold
            // an ArrayList.
            if (sortedOriginalVirtualTagsList.Count > 1)
            {
                ((ArrayList)sortedOriginalVirtualTagsList).Sort(virtualTagFlatIndexComparer);
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildSortedOriginalVirtualTagsList", "Finish");
        }

        /// <summary>
        /// Added tags have no entry in the original order, so they are taken in the order of
        /// sortedCurrentTagsList. Current tags with no virtual entry, or whose change is not Add,
        /// are skipped.
        /// </summary>
        private void BuildSortedAddedVirtualTagsList()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildSortedAddedVirtualTagsList", "Begin");

            foreach (ITag tag in sortedCurrentTagsList)
            {
                VirtualTag? virtualTag = (VirtualTag?)virtualTags[tag.GetID()];
                if (virtualTag == null)
                {
                    continue;
                }

                if (virtualTag.changeType != ChangeType.Add)
                {
                    continue;
                }

                sortedAddedVirtualTagsList.Add(virtualTag);
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "BuildSortedAddedVirtualTagsList", "Finish");
        }

        /// <summary>
        /// Detaches the original structure kids of every Modify, ModifyPageReferencesOnly or Delete
        /// tag, walking the sorted original list from last to first. When processTagRoot is set, it
        /// also detaches each direct child of the structure tree root.
        /// </summary>
        private void RemovePdsElementKidsOfModifiedTags(PDPageContentLocker pdPageLocker)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "RemovePdsElementKidsOfModifiedTags", "Begin");

            int numVirtTags = sortedOriginalVirtualTagsList.Count;
            for (int i = numVirtTags - 1; i >= 0; i--)
            {
                VirtualTag virtualTag = (VirtualTag)sortedOriginalVirtualTagsList[i]!;
                // This condition is true exactly for the three change types above. The list holds
                // no Add tags, so in effect any other change type is skipped.
                if (!(virtualTag.changeType == ChangeType.Modify || virtualTag.changeType == ChangeType.ModifyPageReferencesOnly) && virtualTag.changeType != ChangeType.Delete)
                {
                    continue;
                }

                RemovePdsElementOriginalKidsOfModifiedTag(virtualTag, pdPageLocker);
            }

            /*the struct tree root is never removed from the model
              and it is destroyed when the acrobat document is saved
              so here we remove all attached kids of the struct tree root if the doc has structure*/
            if (processTagRoot)
            {
                OPAQUE_64_BITS pdsChild = CosLayer.CosNewNull();
                numVirtTags = elementCollections.rootTagDirectChildren.Count;
                for (int i = 0; i < numVirtTags; i++)
                {
                    ITag rootChild = (ITag)elementCollections.rootTagDirectChildren[i]!;
                    // Each root child's element handle comes from tagIDToPdsElement by tag ID, so
                    // every root child must have an entry there.
                    pdsChild = (OPAQUE_64_BITS)tagIDToPdsElement[rootChild.GetID()]!;
                    PDSLayer.PDSTreeRootRemoveKid(pdsStructTreeRoot, pdsChild);
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "RemovePdsElementKidsOfModifiedTags", "Finish");
        }

        /// <summary>
        /// The new element handle is returned through the ref parameter after the tag's attributes
        /// are applied to it.
        /// </summary>
        private void CreatePdsElement(ITag tag, ref OPAQUE_64_BITS newPdsElement)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "CreatePdsElement", "Begin");

            PDSLayer.PDSElementCreate(pdDoc, ref newPdsElement);
            SetPdsElementAttributes(tag, newPdsElement);

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "CreatePdsElement", "Finish");
        }

        /// <summary>
        /// Each text entry follows the same pattern. The existing dictionary entry is removed
        /// first. A non-empty value is converted to a PD text buffer, set and then freed. A value
        /// that is present but empty is set with NULL and length 0. When the tag has no value, the
        /// entry stays removed.
        /// </summary>
        private void SetPdsElementAttributes(ITag tag, OPAQUE_64_BITS pdsElement)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementAttributes", "Begin");

            // 1 - Remove extended attributes if the element type changed
            ModelElementInfo info = (ModelElementInfo)elementCollections.modelElementsInfo[tag.GetID()]!;
            // The info holds the element type recorded for this tag. When it differs from the
            // tag's current type, the old type's extended attributes are cleared. For example, a
            // tag that changed from Table to Figure loses its Table attributes before the Figure
            // ones are set.
            if (info.GetElementType() != tag.GetElementType())
            {
                InternalModelUtil.ClearPdsElementExtendedAttributes(info.GetElementType(), pdsElement);
            }

            // 2 - Set the type
            PDSLayer.PDSElementSetType(pdsElement, InternalModelUtil.GetPdsElementTypeAtomFromString(tag.GetTagTypeName()));

            // 3 - Set the actual text
            int bufferLen = 0;
            // The buffer and its length are reused for each text entry and reset before every
            // conversion.
            nint buffer = InternalModelUtil.NULL;
            InternalModelUtil.DestroyCosObjEntryInDictionary(pdsElement, ASLayer.ASAtomFromString("ActualText"));
            if (tag.HasActualText())
            {
                if (tag.GetActualText() != String.Empty)
                {
                    buffer = InternalModelUtil.GetPDTextBuffer(tag.GetActualText(), ref bufferLen);
                    PDSLayer.PDSElementSetActualText(pdsElement, buffer, bufferLen);
                    // Each buffer is freed right after the setter that consumes it.
                    ASLayer.ASfree(buffer);
                }
                else
                {
                    PDSLayer.PDSElementSetActualText(pdsElement, InternalModelUtil.NULL, 0);
                }
            }

            // 4 - Set the alternate text
            InternalModelUtil.DestroyCosObjEntryInDictionary(pdsElement, ASLayer.ASAtomFromString("Alt"));
            if (tag.HasAltText())
            {
                if (tag.GetAltText() != String.Empty)
                {
                    bufferLen = 0;
                    buffer = InternalModelUtil.GetPDTextBuffer(tag.GetAltText(), ref bufferLen);
                    PDSLayer.PDSElementSetAlt(pdsElement, buffer, bufferLen);
                    ASLayer.ASfree(buffer);
                }
                else
                {
                    PDSLayer.PDSElementSetAlt(pdsElement, InternalModelUtil.NULL, 0);
                }
            }

            // 5 - Set the language
            InternalModelUtil.DestroyCosObjEntryInDictionary(pdsElement, ASLayer.ASAtomFromString("Lang"));
            if (tag.HasLanguage())
            {
                if (tag.GetLanguage() != String.Empty)
                {
                    bufferLen = 0;
                    buffer = InternalModelUtil.GetPDTextBuffer(tag.GetLanguage(), ref bufferLen);
                    PDSLayer.PDSElementSetLanguage(pdsElement, buffer, bufferLen);
                    ASLayer.ASfree(buffer);
                }
                else
                {
                    PDSLayer.PDSElementSetLanguage(pdsElement, InternalModelUtil.NULL, 0);
                }
            }

            // 6 - Set the title
            PDSLayer.PDSElementSetTitle(pdsElement, InternalModelUtil.NULL, 0);
            InternalModelUtil.DestroyCosObjEntryInDictionary(pdsElement, ASLayer.ASAtomFromString("T"));
            if (tag.HasTitle())
            {
                if (tag.GetTitle() != String.Empty)
                {
                    bufferLen = 0;
                    buffer = InternalModelUtil.GetPDTextBuffer(tag.GetTitle(), ref bufferLen);
                    PDSLayer.PDSElementSetTitle(pdsElement, buffer, bufferLen);
                    ASLayer.ASfree(buffer);
                }
                else
                {
                    PDSLayer.PDSElementSetTitle(pdsElement, InternalModelUtil.NULL, 0);
                }
            }

            // 7 - Set the expansion text
            ushort EAtom = ASLayer.ASAtomFromString("E");
            InternalModelUtil.DestroyCosObjEntryInDictionary(pdsElement, EAtom);
            // Unlike the entries above, an empty expansion text writes nothing, so E ends up
            // absent. A non-empty value is stored directly as a Cos string under E.
            if (tag.HasExpansionText() && tag.GetExpansionText() != String.Empty)
            {
                bufferLen = 0;
                buffer = InternalModelUtil.GetPDTextBuffer(tag.GetExpansionText(), ref bufferLen);
                OPAQUE_64_BITS strObj = CosLayer.CosNewString(cosDoc, 0, buffer, bufferLen);
                CosLayer.CosDictPut(pdsElement, EAtom, strObj);
                ASLayer.ASfree(buffer);
            }

            // 8 - Set the tags pdf id
            PDSLayer.PDSElementClearID(pdsElement);
            // The ID is always cleared first, so a null, empty or whitespace-only PDF ID leaves
            // the element with no ID.
            if (!string.IsNullOrWhiteSpace(tag.GetPdfID()))
            {
                bufferLen = 0;
                buffer = InternalModelUtil.GetPDTextBuffer(tag.GetPdfID(), ref bufferLen);
                PDSLayer.PDSElementSetID(pdsElement, buffer, bufferLen);
                ASLayer.ASfree(buffer);
            }

            // 9 - Set the extended attributes
            SetPdsElementExtendedAttributes(tag, pdsElement);

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementAttributes", "Finish");
        }

        /// <summary>
        /// Picks the typed overload from the tag's current element type. Types not listed get no
        /// extended attributes here. Each cast requires GetExtendedAttributes to return the
        /// interface that matches that type.
        /// </summary>
        private void SetPdsElementExtendedAttributes(ITag tag, OPAQUE_64_BITS pdsElement)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Begin");

            // Set the extended attributes for each of the tags attributes with extended attributes
            switch (tag.GetElementType())
            {
                case ElementType.Table:
                    SetPdsElementExtendedAttributes(pdsElement, (ITableTagExtendedAttributes)tag.GetExtendedAttributes()!);
                    break;
                case ElementType.Figure:
                case ElementType.Link:
                case ElementType.Quote:
                case ElementType.Code:
                case ElementType.Annot:
                case ElementType.Formula:
                case ElementType.Note:
                case ElementType.Reference:
                    SetPdsElementExtendedAttributes(pdsElement, (IBoundedTagExtendedAttributes)tag.GetExtendedAttributes()!);
                    break;
                case ElementType.TD:
                case ElementType.TH:
                    SetPdsElementExtendedAttributes(pdsElement, (ITableCellTagExtendedAttributes)tag.GetExtendedAttributes()!);
                    break;
                case ElementType.Form:
                    SetPdsElementExtendedAttributes(pdsElement, (IFormTagExtendedAttributes)tag.GetExtendedAttributes()!);
                    break;
                case ElementType.L:
                    SetPdsElementExtendedAttributes(pdsElement, (IListTagExtendedAttributes)tag.GetExtendedAttributes()!);
                    break;
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Finish");
        }

        /// <summary>
        /// An empty list numbering removes the directly attached List attribute dictionary.
        /// Otherwise the existing dictionary is reused, or a new one is created, and ListNumbering
        /// is written as a name.
        /// </summary>
        private void SetPdsElementExtendedAttributes(OPAQUE_64_BITS pdsElement, IListTagExtendedAttributes extendedAttributes)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Begin");

            if (extendedAttributes.GetListNumbering() == String.Empty)
            {
                InternalModelUtil.RemoveDirectlyAttachedAttributeObjectDictionary(pdsElement, ASLayer.ASAtomFromString("List"));
            }
            else
            {
                OPAQUE_64_BITS listAttribObj = CosLayer.CosNewNull();
                ushort listAtom = ASLayer.ASAtomFromString("List");
                if (!InternalModelUtil.GetDirectlyAttachedAttributeObjectDictionary(pdsElement, listAtom, ref listAttribObj))
                {
                    listAttribObj = InternalModelUtil.CreatePdsAttributeObjectDictionary(pdDoc, pdsElement, listAtom);
                }
                CosLayer.CosDictPut(listAttribObj, ASLayer.ASAtomFromString("ListNumbering"), CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString(extendedAttributes.GetListNumbering()!)));

                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Finish");
            }
        }

        /// <summary>
        /// Writes the table cell attributes into the directly attached Table attribute dictionary,
        /// creating it when it is missing. RowSpan and ColSpan are always written. Headers is
        /// removed and then rebuilt only when linked headers exist.
        /// </summary>
        private void SetPdsElementExtendedAttributes(OPAQUE_64_BITS pdsElement, ITableCellTagExtendedAttributes extendedAttributes)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Begin");

            OPAQUE_64_BITS tableAttribObj = CosLayer.CosNewNull();
            ushort tableAtom = ASLayer.ASAtomFromString("Table");
            if (!InternalModelUtil.GetDirectlyAttachedAttributeObjectDictionary(pdsElement, tableAtom, ref tableAttribObj))
            {
                tableAttribObj = InternalModelUtil.CreatePdsAttributeObjectDictionary(pdDoc, pdsElement, tableAtom);
            }
            CosLayer.CosDictPut(tableAttribObj, ASLayer.ASAtomFromString("RowSpan"), CosLayer.CosNewInteger(cosDoc, 0, extendedAttributes.GetRowSpan()));
            CosLayer.CosDictPut(tableAttribObj, ASLayer.ASAtomFromString("ColSpan"), CosLayer.CosNewInteger(cosDoc, 0, extendedAttributes.GetColumnSpan()));
            ushort HeadersAtom = ASLayer.ASAtomFromString("Headers");
            InternalModelUtil.DestroyCosObjEntryInDictionary(tableAttribObj, HeadersAtom);
            if (extendedAttributes.GetLinkedHeaders()!.Any())
            {
                string[] headerIds = extendedAttributes.GetLinkedHeaders()!.ToArray();
                // The array is sized to the header count and filled in order, one Cos string per
                // header ID, and each text buffer is freed once its string is made.
                OPAQUE_64_BITS headerIdsArray = CosLayer.CosNewArray(cosDoc, 0, headerIds.Length);
                int strLen = 0;
                for (int i = 0; i < headerIds.Length; i++)
                {
                    strLen = 0;
                    nint headerId = InternalModelUtil.GetPDTextBuffer(headerIds[i], ref strLen);
                    CosLayer.CosArrayPut(headerIdsArray, i, CosLayer.CosNewString(cosDoc, 0, headerId, strLen));
                    ASLayer.ASfree(headerId);
                }
                CosLayer.CosDictPut(tableAttribObj, HeadersAtom, headerIdsArray);
            }
            // Only header cells carry Scope. It is removed first and rewritten only when the cell
            // has one, using a separate name value for an empty scope.
            if (extendedAttributes is ITableHeaderCellTagExtendedAttributes extendedHeaders)
            {
                ushort ScopeAtom = ASLayer.ASAtomFromString("Scope");
                InternalModelUtil.DestroyCosObjEntryInDictionary(tableAttribObj, ScopeAtom);
                if (extendedHeaders.HasScope())
                {
                    if (extendedHeaders.GetScope() != String.Empty)
                    {
                        CosLayer.CosDictPut(tableAttribObj, ScopeAtom, CosLayer.CosNewName(cosDoc, 0, ASLayer.ASAtomFromString(extendedHeaders.GetScope()!)));
                    }
                    else
                    {
                        CosLayer.CosDictPut(tableAttribObj, ScopeAtom, CosLayer.CosNewName(cosDoc, 0, ushort.MaxValue));
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetPdsElementExtendedAttributes", "Finish");
        }
        #endregion
    }
}
