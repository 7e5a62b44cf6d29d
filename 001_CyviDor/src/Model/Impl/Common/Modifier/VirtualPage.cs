/*
 * Holds one page's state for rewriting its content: the page's element lists, maps from element
 * IDs to PDE objects, and flags for split text runs and form XObjects. Acquire and Release forward
 * to the base locker, which also supplies PagePdeContent and the AcquiredParentFormXObjPdeContents
 * cache. BuildOriginalPdeElementsAncestryChainMap fills elementIDToPdeElement from the current
 * leaves. The two lookup methods read that map, so entries they need must already be present.
 */
using System.Collections;
using CyviDor.Acrobat.Sdk.Functions;

namespace CyviDor.Model.Impl.Common.Modifier
{
    public class VirtualPage : BaseModelPageContentLocker
    {
        public bool mustRewrite;
        /// <summary>
        /// Selects which branch BuildOriginalPdeElementsAncestryChainMap takes.
        /// </summary>
        public bool hasSplitTextRuns;
        public readonly bool hasContentFormXObjs;
        /// <summary>
        /// Stays false when the page has no content form XObjects, because the shared check is made
        /// only when hasContentFormXObjs is true.
        /// </summary>
        public readonly bool hasSharedFormXObjs;
        
        public readonly int pageNum;
        public readonly IPage page;
        public int updatedFlatIndex;
        
        private readonly ModelElementCollections elementCollections;
        
        public IList allOriginalElements = new ArrayList();
        public IList currentSortedLeafElements = new ArrayList();
        public IList currentSortedVirtualContainers = new ArrayList();
        
        public IDictionary originalDirectlyTaggedContainerToOriginalSortedLeafChildren = new Hashtable();
        public IDictionary originalElementIDToSortedOriginalChildrenList = new Hashtable();
        /// <summary>
        /// Keys are element IDs and values are boxed native PDE handles, unboxed with (nint) by the
        /// lookup methods.
        /// </summary>
        public IDictionary elementIDToPdeElement = new Hashtable();
        public IDictionary splitTextRunToNewPdeText = new Hashtable();
        public IDictionary splitPartsToNewPdeTextItem = new Hashtable();
        public IDictionary formXObjRetainedElements = new Hashtable();

        public VirtualPage(IPage page) : base((IInternalModel)page.GetModel())
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualPage", 
                "VirtualPage", "Begin");
            
            this.page = page;
            this.pageNum = page.GetNumber();
            this.elementCollections = ((IInternalModel)page.GetModel()).GetModelElementCollections();
            // Both form XObject flags are computed once here from the cloning handler and are
            // readonly afterwards.
            hasContentFormXObjs = elementCollections.formXObjectCloningHandler.HasContentFormXObjects(pageNum);
            if (hasContentFormXObjs)
            {
                hasSharedFormXObjs = elementCollections.formXObjectCloningHandler.HasSharedFormXObjects(pageNum);
            }
            
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualPage", 
                "VirtualPage", "Finish");
        }


        public void Acquire()
        {
            DoAcquire(pageNum, false);
        }

        public void Release(bool commitLastAcquiredPDEContent)
        {
            DoRelease(commitLastAcquiredPDEContent);
        }

        /// <summary>
        /// Resolves the PDE content that holds a child through the child's Acrobat parent. A page
        /// parent gives the page's content, and a marked container or actual artifact gives the
        /// content of its recorded PDE container. Any other parent is looked up in the acquired
        /// form XObject contents.
        /// </summary>
        public nint GetParentPdeContentFromElementIDToPdeElementMap(int childID)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", 
                "GetParentPdeContent", "Begin");
            
            ModelElementInfo childModelElementInfo = (ModelElementInfo) elementCollections.modelElementsInfo[childID];
            ModelElementInfo parentModelElementInfo =
                (ModelElementInfo) elementCollections.modelElementsInfo[childModelElementInfo.GetAcrobatParentID()];

            if (parentModelElementInfo.GetElementType() == ElementType.Page)
            {
                LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", 
                    "GetParentPdeContent", "Finish");
                
                return PagePdeContent;
            }

            if (parentModelElementInfo.GetElementType() == ElementType.MarkedContainer ||
                (parentModelElementInfo.GetElementType() == ElementType.Artifact &&
                 ((IArtifact) parentModelElementInfo.modelElement).IsActualArtifact()))
            {
                // Unboxing requires the parent's ID to be present in elementIDToPdeElement.
                nint pdeElement = (nint) elementIDToPdeElement[parentModelElementInfo.GetElementID()];
                return PDELayer.PDEContainerGetContent(pdeElement);
            }

            // Reached for form XObject parents and for artifacts that are not actual artifacts;
            // the parent's model element is the key into the base's acquired form contents.
            InternalModelUtil.AcquiredPdeFormContent acquiredPdeFormContent =
                (InternalModelUtil.AcquiredPdeFormContent)
                AcquiredParentFormXObjPdeContents[parentModelElementInfo.modelElement];
                
            return acquiredPdeFormContent.formPdeContent;
        }

        /// <summary>
        /// Returns the cached acquired content for a form XObject, or builds one from the PDE form
        /// recorded for its ID. The result is stored in AcquiredParentFormXObjPdeContents, so later
        /// calls and GetParentPdeContentFromElementIDToPdeElementMap see the same entry.
        /// </summary>
        public InternalModelUtil.AcquiredPdeFormContent GetAcquiredPdeFormContentFromElementIDToPdeElementMap(
            IFormXObject formXObject)
        {
            InternalModelUtil.AcquiredPdeFormContent acquiredPdeFormContent =
                (InternalModelUtil.AcquiredPdeFormContent) AcquiredParentFormXObjPdeContents[formXObject];
            if (acquiredPdeFormContent == null)
            {
                nint pdeFormXObject = (nint) elementIDToPdeElement[formXObject.GetID()];
                nint pdeFormContent = PDELayer.PDEFormGetContent(pdeFormXObject);
                acquiredPdeFormContent =
                    new InternalModelUtil.AcquiredPdeFormContent(formXObject, pdeFormXObject, pdeFormContent);
                    
                AcquiredParentFormXObjPdeContents[formXObject] = acquiredPdeFormContent;
            }

            return acquiredPdeFormContent;
        }
        
        /// <summary>
        /// Records PDE ancestry for every current leaf into elementIDToPdeElement and the acquired
        /// form contents. When split text runs exist, each part is traced through its original run.
        /// Leaves absent from partsIDsToOriginalSplitTextRun are traced as they are.
        /// </summary>
        public void BuildOriginalPdeElementsAncestryChainMap(IDictionary partsIDsToOriginalSplitTextRun)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", 
                "BuildOriginalPdeElementsAncestryChainMap", "Begin");
            
            if (!hasSplitTextRuns)
            {
                foreach (IPageContentElement element in currentSortedLeafElements)
                {
                    InternalModelUtil.BuildOriginalPdeElementAncestryChainMap(PagePdeContent, element,
                        elementIDToPdeElement, AcquiredParentFormXObjPdeContents);
                }
            }
            else
            {
                foreach (IPageContentElement element in currentSortedLeafElements)
                {
                    IPageContentElement originalElement =
                        (IPageContentElement)partsIDsToOriginalSplitTextRun[element.GetID()];
                    // A null entry means the leaf is not a split part.
                    if (originalElement == null)
                    {
                        InternalModelUtil.BuildOriginalPdeElementAncestryChainMap(PagePdeContent, element,
                            elementIDToPdeElement, AcquiredParentFormXObjPdeContents);
                    }
                    else
                    {
                        InternalModelUtil.BuildOriginalPdeElementAncestryChainMap(PagePdeContent, originalElement,
                            elementIDToPdeElement, AcquiredParentFormXObjPdeContents);
                    }
                }
            }
            
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", 
                "BuildOriginalPdeElementsAncestryChainMap", "Finish");
        }
    }
}
