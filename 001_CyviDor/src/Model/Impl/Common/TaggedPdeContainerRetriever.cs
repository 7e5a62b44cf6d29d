/*
 * Indexes the tagged marked-content containers and form XObjects of the currently acquired page so
 * that callers can turn a key of (page, MCID, containing stream ID) or a form's Cos object into a
 * live PDE pointer. A throwaway partial model supplies model elements that carry an acrobat parent
 * ID, an index within that parent and a flat index. The first lookup on a page walks its PDE
 * content recursively and stores the result as a PageEntry on the partial-model page. That walk
 * also records each form's total transformation matrix. Every lookup requires the requested page
 * to be the acquired one and throws otherwise. Release drops the cached container pointers and, if
 * configured, the whole page entry.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;


namespace CyviDor.Model.Impl.Common
{
    /// <summary>
    /// Finds the tagged PDE containers and form XObjects of an acquired page.
    /// A new partial model is created and used to track conversions from actual PDE element to model element.
    /// </summary>
    public class TaggedPdeContainerRetriever : BasePDPageContentLocker
    {
        /// <summary>
        /// Per-page cache stored as the object of the matching partial-model page, so it lives as
        /// long as that page object keeps it attached.
        /// </summary>
        private class PageEntry
        {
            internal readonly int pageNum;
            internal IDictionary taggedMarkedContainerKeyToContainer = new Hashtable();          // Map(taggedMarkedContainerKey, taggedMarkedContainer)
            internal IDictionary cosToFormXObjs = new Hashtable();                               // Map(cosToFormXObj, formXObj)
            internal IDictionary formXObjCosIDToTransformationMatrix = new Hashtable();          // Map(formXObjCosID, totalTransformationMatrix)
            /// <summary>
            /// Caches, per form Cos object, the Cos ID found for a form with content, or -1, so a
            /// form stream drawn several times on one page is checked for content only once.
            /// </summary>
            internal Dictionary<OPAQUE_64_BITS, int> encounteredFormXObjCosObj = new Dictionary<OPAQUE_64_BITS, int>();

            internal PageEntry(int pageNum)
            {
                this.pageNum = pageNum;
            }
        }
        private readonly bool clearCachedPageInfoOnRelease;
        /// <summary>
        /// Running depth-first counter reset to 0 whenever a page is walked, so flat indices are
        /// per page and count only the containers and forms created.
        /// </summary>
        private int pageContentFlatIndex;
        private IInternalModel partialModel;
        private ModelElementCollections elementCollections;

        public TaggedPdeContainerRetriever(IInternalModel model, bool clearCachedPageInfoOnRelease = false)
            : this(model.GetPDDoc(), model.GetPluginExtension(), clearCachedPageInfoOnRelease)
        {
        }

        public TaggedPdeContainerRetriever(
            IntPtr pdDoc,
            IntPtr pluginExtension,
            bool clearCachedPageInfoOnRelease = false)
            : base(pdDoc, pluginExtension)
        {
            this.clearCachedPageInfoOnRelease = clearCachedPageInfoOnRelease;
        }

        public bool IsInitialized()
        {
            return partialModel != null;
        }

        public void Acquire(int pageNum, bool commitLastAcquiredPDEContent)
        {
            DoAcquire(pageNum, commitLastAcquiredPDEContent);
        }

        public void Release(bool commitLastAcquiredPDEContent)
        {
            DoRelease(commitLastAcquiredPDEContent);
        }

        /// <summary>
        /// Cached PDE pointers are cleared before the base release runs. With
        /// clearCachedPageInfoOnRelease the PageEntry is detached, so the next lookup on this page
        /// rebuilds it. Element info is also removed for the tagged containers and for every form
        /// in AcquiredParentFormXObjPdeContents.
        /// </summary>
        protected override void DoRelease(bool commitLastAcquiredPDEContent)
        {
            if (IsInitialized() && IsAcquired())
            {
                IPage page = partialModel.GetPage(CurrentAcquiredPageNum);
                var entry = (PageEntry) page.GetObject();
                if (entry != null)
                {
                    if (clearCachedPageInfoOnRelease)
                    {
                        page.SetObject(null);
                        foreach (IMarkedContainer markedContainer in entry.taggedMarkedContainerKeyToContainer.Values)
                        {
                            markedContainer.SetObject(null);
                            elementCollections.modelElementsInfo.Remove(markedContainer.GetID());
                        }

                        // This map holds the forms registered during the walk and by GetPdeForm,
                        // and it is read here before base.DoRelease is called.
                        foreach (IFormXObject formXObj in AcquiredParentFormXObjPdeContents.Keys)
                        {
                            elementCollections.modelElementsInfo.Remove(formXObj.GetID());
                        }
                    }
                    else
                    {
                        // The PageEntry, with its keys, form map and matrices, is kept; only
                        // container pointers are dropped, and GetTaggedPdeContainer re-resolves
                        // them on demand.
                        foreach (IMarkedContainer markedContainer in entry.taggedMarkedContainerKeyToContainer.Values)
                        {
                            markedContainer.SetObject(null);
                        }
                    }
                }
            }

            base.DoRelease(commitLastAcquiredPDEContent);
        }

        public IntPtr GetTaggedPdeContainer(int pageNum, in PDSMCInfo mcidInfo)
        {
            // For direct page content the ID becomes (int)uint.MaxValue, which is -1 in the
            // default unchecked context. This matches the -1 that the walk uses for content
            // outside any form; otherwise the containing stream's Cos ID is used.
            return GetTaggedPdeContainer(
                pageNum,
                mcidInfo.mcid,
                (int) (mcidInfo.directContent == 1 ? uint.MaxValue : CosLayer.CosObjGetID(mcidInfo.containingStm)));
        }

        public IntPtr GetTaggedPdeContainer(int pageNum, int mcid, int containingStmID)
        {
            return GetTaggedPdeContainer(new TaggedMarkedContainerKey(pageNum, mcid, containingStmID));
        }

        /// <summary>
        /// Validates the acquired page, builds the page entry if needed, then looks up the key. It
        /// returns NULL for an unknown key.
        /// </summary>
        public IntPtr GetTaggedPdeContainer(TaggedMarkedContainerKey key)
        {
            if (key.pageNum != CurrentAcquiredPageNum)
            {
                throw new ModelException("Page must be acquired before getting a child tagged pdeContainer");
            }

            Init();

            PageEntry pageEntry = GetCurrentPageEntry();

            var markedContainer = (IMarkedContainer) pageEntry.taggedMarkedContainerKeyToContainer[key];
            if (markedContainer != null)
            {
                var acrobatPdeElement = markedContainer.GetObject();
                // After a release clears the object it is null, the test fails, and the pointer is
                // resolved again and cached.
                if (acrobatPdeElement is IntPtr)
                {
                    return (IntPtr) acrobatPdeElement;
                }

                var realAcrobatPDE = GetAcrobatPdeElement(markedContainer);
                markedContainer.SetObject(realAcrobatPDE);
                return realAcrobatPDE;
            }

            return InternalModelUtil.NULL;
        }

        /// <summary>
        /// Resolves through the first form XObject recorded for the Cos object. If that form's
        /// acquired content is no longer in AcquiredParentFormXObjPdeContents, it is resolved again
        /// and re-registered before its pdeForm is returned.
        /// </summary>
        public IntPtr GetPdeForm(int pageNum, OPAQUE_64_BITS formCos)
        {
            if (pageNum != CurrentAcquiredPageNum)
            {
                throw new ModelException("Page must be acquired before getting IntPtr for pdeForm");
            }

            Init();

            PageEntry pageEntry = GetCurrentPageEntry();

            var formXObj = (IFormXObject) pageEntry.cosToFormXObjs[formCos];
            if (formXObj != null)
            {
                var acquiredPdeForm = (InternalModelUtil.AcquiredPdeFormContent) AcquiredParentFormXObjPdeContents[formXObj];
                if (acquiredPdeForm == null)
                {
                    var pdeForm = GetAcrobatPdeElement(formXObj);
                    var pdeFormContent = PDELayer.PDEFormGetContent(pdeForm);
                    acquiredPdeForm = new InternalModelUtil.AcquiredPdeFormContent(formXObj, pdeForm, pdeFormContent);
                    AcquiredParentFormXObjPdeContents[formXObj] = acquiredPdeForm;
                }

                return acquiredPdeForm.pdeForm;
            }

            return InternalModelUtil.NULL;
        }

        public bool GetFormXObjectTransformationMatrix(
            TaggedMarkedContainerKey key,
            ref ASFixedMatrix formTransformationMatrix)
        {
            return GetFormXObjectTransformationMatrix(key.pageNum, key.containingStmID, ref formTransformationMatrix);
        }

        public bool GetFormXObjectTransformationMatrix(
            int pageNum,
            int containingStmID,
            ref ASFixedMatrix formTransformationMatrix)
        {
            if (pageNum != CurrentAcquiredPageNum)
            {
                throw new ModelException(
                    "Page must be acquired before getting a formXObj's transformationMatrix");
            }

            // -1 denotes content that no form encloses, so there is no form matrix to report.
            if (containingStmID == -1)
            {
                return false;
            }

            Init();

            PageEntry pageEntry = GetCurrentPageEntry();

            // Matrices are keyed by form Cos ID, so when one form stream is drawn several times,
            // the last occurrence walked decides the stored matrix.
            if (pageEntry.formXObjCosIDToTransformationMatrix.Contains(containingStmID))
            {
                formTransformationMatrix =
                    (ASFixedMatrix) pageEntry.formXObjCosIDToTransformationMatrix[containingStmID];
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the marked-element output is returned; the artifact and form outputs of the shared
        /// helper are discarded.
        /// </summary>
        private IntPtr GetAcrobatPdeElement(IPageContentElement containerOrFormXObject)
        {
            var markedPDE = InternalModelUtil.NULL;
            var artifactPDE = InternalModelUtil.NULL;
            IFormXObject artifactFormXObj = null; // required param for call but not needed
            IFormXObject formXObj = null; // required param for call but not needed
            InternalModelUtil.GetAcrobatPdeElement(
                PagePdeContent,
                containerOrFormXObject,
                ref markedPDE,
                ref artifactPDE,
                ref artifactFormXObj,
                ref formXObj,
                AcquiredParentFormXObjPdeContents);
            return markedPDE;
        }

        /// <summary>
        /// Runs once and creates a page element for every document page. Each page gets the doc as
        /// acrobat parent, and its index and flat index equal its zero-based number.
        /// </summary>
        private void Init()
        {
            if (partialModel == null)
            {
                IModelElementFactory internalModelFactoryfactory =
                    ((IInternalModelHandler) ModelHandlerProvider.GetModelHandlerImpl(ModelElementFactoryType.Obj))
                    .GetModelElementFactory();
                partialModel = internalModelFactoryfactory.CreateModel();
                elementCollections = partialModel.GetModelElementCollections();
                IInternalDoc doc = (IInternalDoc) partialModel.GetDoc();

                // create pages in the pageless header container so that the PDE objects that are to
                // be converted to model objects will have parents. This is required so that the parent
                // is found by ID to get parent acrobat ID and index so that we can compute flat index.
                int numberOfPages = PDLayer.PDDocGetNumPages(PdDoc);
                doc.SetNumberOfPages(numberOfPages);
                IPages headerPages = doc.GetUntaggedContent().GetPages();
                for (int i = 0; i < numberOfPages; i++)
                {
                    var page = (IPage) ((IModel) partialModel).Create(ElementType.Page, true);
                    page.SetNumber(i);
                    elementCollections.pages.Add(page.GetNumber(), page);
                    headerPages.InternalAppendChildElement(page);
                    var pageInfo = (ModelElementInfo) elementCollections.modelElementsInfo[page.GetID()];
                    pageInfo.SetAcrobatParentID(doc.GetID());
                    pageInfo.SetIndexWithinAcrobatParent(i);
                    pageInfo.flatIndex = i;
                    pageInfo.SetModelParentID(headerPages.GetID());
                }
            }
        }

        /// <summary>
        /// The walk starts with the page's ID as acrobat parent and -1 as stream ID. The flat index
        /// is reset only when a new entry is built, so cached entries keep their numbering.
        /// </summary>
        private PageEntry GetCurrentPageEntry()
        {
            IPage page = partialModel.GetPage(CurrentAcquiredPageNum);
            var entry = (PageEntry) page.GetObject();
            if (entry == null)
            {
                entry = new PageEntry(CurrentAcquiredPageNum);
                page.SetObject(entry);
                pageContentFlatIndex = 0;
                CollectTaggedPdeContainers(PagePdeContent, page.GetID(), -1, entry);
            }

            return entry;
        }

        /// <summary>
        /// Tagged containers are recorded and not descended into. Containers without an MCID are
        /// descended with themselves as acrobat parent. Forms with content are descended with their
        /// Cos ID as the new containing stream ID. Other element types are skipped but still occupy
        /// index i within their parent.
        /// </summary>
        private void CollectTaggedPdeContainers(
            IntPtr pdeElementContent,
            int acrobatParentID,
            int containingStmID,
            PageEntry entry)
        {
            int numberOfContentElements = PDELayer.PDEContentGetNumElems(pdeElementContent);
            for (int i = 0; i < numberOfContentElements; i++)
            {
                IntPtr pdeElement = PDELayer.PDEContentGetElem(pdeElementContent, i);
                int pdeElementType = PDELayer.PDEObjectGetType(pdeElement);

                if (pdeElementType == 12 /*kPDEContainer*/)
                {
                    // Created for tagged and untagged containers alike, so both advance the flat
                    // index and untagged ones can act as parents of nested elements.
                    var container =
                        (IMarkedContainer) CreatePageContentElement(
                            ElementType.MarkedContainer,
                            acrobatParentID,
                            i);

                    TaggedMarkedContainerKey containerKey =
                        GetTaggedMarkedContainerKey(pdeElement, containingStmID);
                    if (containerKey != null)
                    {
                        // If two containers share a key, the first one walked wins. The later one
                        // is still created as a model element but cannot be reached by key.
                        if (!entry.taggedMarkedContainerKeyToContainer.Contains(containerKey))
                        {
                            entry.taggedMarkedContainerKeyToContainer[containerKey] = container;
                            container.SetObject(pdeElement);
                        }
                    }
                    else
                    {
                        CollectTaggedPdeContainers(
                            PDELayer.PDEContainerGetContent(pdeElement),
                            container.GetID(),
                            containingStmID,
                            entry);
                    }
                }
                else if (pdeElementType == 4 /*kPDEForm*/)
                {
                    var cosObj = COS_NULL;
                    PDELayer.PDEFormGetCosObj(pdeElement, ref cosObj);

                    int cosId;
                    // For example, a form drawn twice computes its Cos ID at the first occurrence,
                    // and the second occurrence reads it from this cache.
                    if (!entry.encounteredFormXObjCosObj.TryGetValue(cosObj, out cosId))
                    {
                        // cosId will be -1 if there's no content
                        cosId = InternalModelUtil.GetCosObjIdIfFormXObjectHasContent(pdeElement);
                        entry.encounteredFormXObjCosObj[cosObj] = cosId;
                    }

                    if (cosId != -1)
                    {
                        // Every occurrence of a content-bearing form gets its own model element
                        // and acquired content entry, even when the Cos object repeats.
                        var formXObj =
                            (IFormXObject) CreatePageContentElement(
                                ElementType.FormXObject,
                                acrobatParentID,
                                i);
                        formXObj.SetHasContent(true);
                        IntPtr pdeFormContent = PDELayer.PDEFormGetContent(pdeElement);
                        AcquiredParentFormXObjPdeContents[formXObj] = new InternalModelUtil.AcquiredPdeFormContent(
                            formXObj,
                            pdeElement,
                            pdeFormContent);

                        // Only the first occurrence is kept, and GetPdeForm returns that one.
                        if (!entry.cosToFormXObjs.Contains(cosObj))
                        {
                            entry.cosToFormXObjs[cosObj] = formXObj;
                        }

                        var formTransformationMatrix = default(ASFixedMatrix);
                        PDELayer.PDEFormGetMatrix(pdeElement, ref formTransformationMatrix);

                        // A nested form's matrix is combined with the total matrix of its
                        // enclosing form, which was stored under the enclosing Cos ID before this
                        // recursion. For example, an outer translation of 10 in x and an inner
                        // translation of 5 give a stored translation of 15.
                        if (containingStmID != -1)
                        {
                            var previousFormTransformationMatrix =
                                (ASFixedMatrix) entry.formXObjCosIDToTransformationMatrix[containingStmID];
                            ASLayer.ASFixedMatrixConcat(ref formTransformationMatrix, ref previousFormTransformationMatrix, ref formTransformationMatrix);
                        }

                        // Stored before recursing so that forms nested in this one can find their
                        // parent's total matrix.
                        entry.formXObjCosIDToTransformationMatrix[cosId] = formTransformationMatrix;

                        CollectTaggedPdeContainers(pdeFormContent, formXObj.GetID(), cosId, entry);
                    }
                }
            }
        }

        private IPageContentElement CreatePageContentElement(
            ElementType elementType,
            int acrobatParentID,
            int indexWithinAcrobatParent)
        {
            // The element is placed on the acquired page and given its parent ID, index and the
            // next flat index; the first element on a page gets 0.
            var pageContentElement = (IPageContentElement) ((IModel) partialModel).Create(elementType, true);
            pageContentElement.SetPageNumber(CurrentAcquiredPageNum);

            var modelElementInfo = (ModelElementInfo) elementCollections.modelElementsInfo[pageContentElement.GetID()];
            modelElementInfo.SetAcrobatParentID(acrobatParentID);
            modelElementInfo.SetIndexWithinAcrobatParent(indexWithinAcrobatParent);
            modelElementInfo.flatIndex = pageContentFlatIndex++;
            return pageContentElement;
        }

        /// <summary>
        /// A key is produced only when the container's dictionary has an integer MCID. A null
        /// result tells the caller to treat the container as untagged and descend into it.
        /// </summary>
        private TaggedMarkedContainerKey GetTaggedMarkedContainerKey(IntPtr pdeContainer, int containingStmID)
        {
            var containerDict = COS_NULL;
            ushort attributesRef = 0;
            if (PDELayer.PDEContainerGetDict(pdeContainer, ref containerDict, ref attributesRef) == 1)
            {
                var mcidValue = CosLayer.CosDictGet(containerDict, ASLayer.ASAtomFromString("MCID"));
                if (CosLayer.CosObjGetType(mcidValue) == 1 /* CosPublicInt.CosInteger*/)
                {
                    int mcidInt = CosLayer.CosIntegerValue(mcidValue);
                    return new TaggedMarkedContainerKey(CurrentAcquiredPageNum, mcidInt, containingStmID);
                }
            }

            return null;
        }
    }
}
