/*
 * Groups page-content leaf elements that share a tag, an artifact and an original container
 * context. Every added leaf is registered in a dictionary, shared across containers, that maps
 * each leaf's ID to its container. The leaf's original nearest container, nearest form XObject,
 * outermost form XObject and optional-content chain are found lazily from the first leaf and
 * cached behind inspected flags; the form-XObject constructor fills most of them up front.
 * IsPotentiallyMergeable compares these cached values between two containers, and Merge appends
 * another container's leaves. VirtualContainerFlatIndexComparer orders containers by their first
 * leaf.
 */
using System.Collections;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model.Impl.Common.Modifier
{
    public class VirtualContainer
    {
        public bool formXObjHead;
        public bool usePdeForm;
        public bool nestedFormXObj;
        public bool nonMergeable;
        public int formContentIndex;
        public int pdeContentNumElems = -1;
        public int createdOCs;
        
        public int indexWithinAcrobatParent = -1;
        public int acrobatParentID = -1;
        
        /// <summary>
        /// Leaves in the order AddModelLeafElement was called, with no sorting here; both
        /// constructors add one element, so index 0 always exists for the lazy lookups and
        /// GetFirstElement.
        /// </summary>
        public IList containerSortedLeafElements = new ArrayList();
        
        /// <summary>
        /// Each inspected flag becomes true once its cached field is final, even when that field is
        /// null, so a null result is not searched for again.
        /// </summary>
        private bool inspectedNearestContainer;
        private bool inspectedNearestFormXObj;
        private bool inspectedOutermostFormXObj;
        
        public readonly int pageNum;
        public readonly ITag currentTag;
        public readonly IArtifact currentArtifact;
        
        private IModelElement originalNearestMarkedContainerOrArtifactOrFormXObject;
        private IFormXObject originalNearestFormXObj;
        private IFormXObject originalOutermostFormXObj;
        
        public IPageContentElement newMarkedContainerOrArtifact;
        /// <summary>
        /// Shared with other containers; each AddModelLeafElement overwrites the entry for that
        /// leaf's ID, so a leaf maps to the container that added it last.
        /// </summary>
        private readonly IDictionary g_ElementIDToVirtualContainer;
        public IList mergedVCs;
        
        public IList formXObjHeadSortedRetainedElements;
        public IDictionary newlyCreatedInternalTextElementsToTextRuns = new Hashtable();
        
        /// <summary>
        /// Null means not yet built; GetOptionalContainersChain builds it on first use.
        /// </summary>
        private IList optionalContainersChain;
        public IList combinedVCList;

        public nint newPdeContainer = System.IntPtr.Zero;
        public VirtualContainer firstLeafVC;
        
        /// <summary>
        /// Created on the first AddTextRunsToNewlyCreatedInternalTextElement call; until then
        /// lookups return null.
        /// </summary>
        private IDictionary textRunsToNewlyCreatedInternalTextElements;

        /// <summary>
        /// Builds a container whose first leaf is a form XObject itself. Nearest container, nearest
        /// form XObject and outermost form XObject are all known up front, so every inspected flag
        /// is set; currentTag and currentArtifact stay null.
        /// </summary>
        public VirtualContainer(IFormXObject originalOutermostFormXObj, IFormXObject originalNearestFormXObj,
            IDictionary modelElementIDToVirtualContainer)
        {
            pageNum = originalOutermostFormXObj.GetPageNumber();
            g_ElementIDToVirtualContainer = modelElementIDToVirtualContainer;
            inspectedNearestFormXObj = true;
            inspectedOutermostFormXObj = true;
            inspectedNearestContainer = true;
            
            this.originalOutermostFormXObj = originalOutermostFormXObj;
            this.originalNearestFormXObj = originalNearestFormXObj;
            originalNearestMarkedContainerOrArtifactOrFormXObject = originalNearestFormXObj;
            
            // When the nearest and outermost form XObjects are the same object, this container is
            // a head and starts combinedVCList with itself; otherwise it is marked nested and
            // combinedVCList stays null.
            if (originalOutermostFormXObj == originalNearestFormXObj)
            {
                formXObjHead = true;
                combinedVCList = new ArrayList();
                combinedVCList.Add(this);
            }
            else
            {
                nestedFormXObj = true;
            }

            // A non-optional form XObject gets the shared empty chain now; an optional one leaves
            // the chain null for BuildOptionalMarkedContainerChain.
            if (!originalNearestFormXObj.IsOptional())
            {
                optionalContainersChain = ModelUtil.EMPTY_LIST;
            }
            
            AddModelLeafElement(originalNearestFormXObj);
        }

        /// <summary>
        /// Builds a container for an ordinary leaf element. The nearest-container lookup is left
        /// for later; on a page with no content form XObjects both form XObject flags are set at
        /// once, so those getters return null without searching.
        /// </summary>
        public VirtualContainer(IPageContentElement element, ITag currentTag, IArtifact currentArtifact,
            IDictionary modelElementIDToVirtualContainer, bool pageHasContentFormXObjs)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualContainer", "VirtualContainer", 
                "Begin");
            
            pageNum = element.GetPageNumber();
            this.currentTag = currentTag;
            this.currentArtifact = currentArtifact;
            this.g_ElementIDToVirtualContainer = modelElementIDToVirtualContainer;

            // Added before any lazy lookup can run, since every lookup starts from
            // containerSortedLeafElements[0].
            AddModelLeafElement(element);
            
            if (!pageHasContentFormXObjs)
            {
                inspectedNearestFormXObj = true;
                inspectedOutermostFormXObj = true;
            }
            
            if (!element.IsOptional())
            {
                optionalContainersChain = ModelUtil.EMPTY_LIST;
            }
            
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualContainer", "VirtualContainer", 
                "Finish");
        }

        public void AddTextRunsToNewlyCreatedInternalTextElement(ITextRun textRun, IInternalText internalText)
        {
            if (textRunsToNewlyCreatedInternalTextElements == null)
            {
                textRunsToNewlyCreatedInternalTextElements = new Hashtable();
            }
            
            textRunsToNewlyCreatedInternalTextElements[textRun] = internalText;
        }

        /// <summary>
        /// Returns null both when no map exists yet and when the run has no entry.
        /// </summary>
        public IInternalText GetNewlyCreatedInternalTextElement(ITextRun textRun)
        {
            if (textRunsToNewlyCreatedInternalTextElements == null)
            {
                return null;
            }
            
            return (IInternalText) textRunsToNewlyCreatedInternalTextElements[textRun];
        }

        /// <summary>
        /// Builds the chain on first call only; afterwards the cached list is returned.
        /// </summary>
        public IList GetOptionalContainersChain()
        {
            if (optionalContainersChain == null)
            {
                BuildOptionalMarkedContainerChain();
            }
            return optionalContainersChain;
        }

        /// <summary>
        /// Finds the nearest marked container, artifact or form XObject of the first leaf once. If
        /// that turns out to be a form XObject and the nearest form XObject was not yet known, it
        /// is cached as that too, sparing a second search.
        /// </summary>
        public IModelElement GetOriginalNearestMarkedContainerOrArtifactOrFormXObject()
        {
            if (!inspectedNearestContainer)
            {
                inspectedNearestContainer = true;
                originalNearestMarkedContainerOrArtifactOrFormXObject =
                    InternalModelUtil.GetOriginalNearestMarkedContainerOrArtifactOrFormXObject(
                        (IPageContentElement) containerSortedLeafElements[0]);
                
                if (!inspectedNearestFormXObj && originalNearestMarkedContainerOrArtifactOrFormXObject != null &&
                        originalNearestMarkedContainerOrArtifactOrFormXObject.GetElementType() == ElementType.FormXObject)
                {
                    inspectedNearestFormXObj = true;
                    originalNearestFormXObj = (IFormXObject) originalNearestMarkedContainerOrArtifactOrFormXObject;
                }
            }
            return originalNearestMarkedContainerOrArtifactOrFormXObject;
        }

        /// <summary>
        /// If the first leaf has no enclosing form XObject, no outermost one can exist either, so
        /// that lookup is marked done and its field stays null.
        /// </summary>
        public IFormXObject GetOriginalNearestFormXObject()
        {
            if (!inspectedNearestFormXObj)
            {
                inspectedNearestFormXObj = true;
                originalNearestFormXObj =
                    InternalModelUtil.GetOriginalNearestFormXObject((IPageContentElement)containerSortedLeafElements[0], false);
                
                if (originalNearestFormXObj == null)
                {
                    inspectedOutermostFormXObj = true;
                }
            }

            return originalNearestFormXObj;
        }
        
        /// <summary>
        /// When the nearest form XObject is already known, the search starts from it and its out
        /// value is discarded. Otherwise one search from the first leaf fills both the outermost
        /// and nearest form XObject caches.
        /// </summary>
        public IFormXObject GetOriginalOutermostFormXObject()
        {
            if (!inspectedOutermostFormXObj)
            {
                inspectedOutermostFormXObj = true;
                if (inspectedNearestFormXObj)
                {
                    originalOutermostFormXObj =
                        InternalModelUtil.GetOriginalOutermostFormXObject(originalNearestFormXObj,
                            out IFormXObject _);
                }
                else
                {
                    inspectedNearestFormXObj = true;
                    originalOutermostFormXObj =
                        InternalModelUtil.GetOriginalOutermostFormXObject((IPageContentElement)containerSortedLeafElements[0],
                            out IFormXObject formXObj);
                    originalNearestFormXObj = formXObj;
                }
            }
            return originalOutermostFormXObj;
        }

        /// <summary>
        /// Reference equality on tag and artifact is required first. Then either both containers
        /// share the same original nearest container, or they share the same nearest form XObject
        /// and ModelUtil.AreEqual accepts their optional chains; &amp;&amp; keeps the chains from
        /// being built when the form XObjects differ.
        /// </summary>
        public bool IsPotentiallyMergeable(VirtualContainer other)
        {
            bool isSameTagArtifact = currentTag == other.currentTag && currentArtifact == other.currentArtifact;
            if (isSameTagArtifact)
            {
                if (GetOriginalNearestMarkedContainerOrArtifactOrFormXObject() ==
                    other.GetOriginalNearestMarkedContainerOrArtifactOrFormXObject())
                {
                    return true;
                }

                return GetOriginalNearestFormXObject() == other.GetOriginalNearestFormXObject() &&
                    ModelUtil.AreEqual(GetOptionalContainersChain(), other.GetOptionalContainersChain());
            }

            return false;
        }

        /// <summary>
        /// Walks up the Acrobat parent chain of the first leaf through modelElementsInfo until a
        /// Page entry. It collects each marked container or artifact that is an optional content
        /// group member, nearest first; the walk relies on every chain ending at a Page entry.
        /// </summary>
        private void BuildOptionalMarkedContainerChain()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", 
                "BuildOptionalMarkedContainerChain", "Begin");
            
            IPageContentElement element = (IPageContentElement) containerSortedLeafElements[0];
            if (element.IsOptional())
            {
                optionalContainersChain = new ArrayList();

                ModelElementCollections modelElementCollections =
                    ((IInternalModel)element.GetModel()).GetModelElementCollections();
                ModelElementInfo modelElementInfo =
                    (ModelElementInfo) modelElementCollections.modelElementsInfo[element.GetID()];
                // The walk starts at the leaf's parent, so the leaf itself is never part of the
                // chain.
                modelElementInfo =
                    (ModelElementInfo) modelElementCollections.modelElementsInfo[modelElementInfo.GetAcrobatParentID()];


                while (modelElementInfo.GetElementType() != ElementType.Page)
                {
                    if (modelElementInfo.GetElementType() == ElementType.MarkedContainer ||
                        modelElementInfo.GetElementType() == ElementType.Artifact)
                    {
                        // Only MarkedContainer and Artifact entries reach this cast, so their
                        // model element is read as an optional content group member.
                        if (((IOptionalContentGroupMember) modelElementInfo.modelElement)
                            .IsOptionalContentGroupMember())
                        {
                            optionalContainersChain.Add(modelElementInfo.modelElement);
                        }
                    }

                    modelElementInfo =
                        (ModelElementInfo) modelElementCollections.modelElementsInfo[
                            modelElementInfo.GetAcrobatParentID()];
                }
            }
            else
            {
                // A non-optional first leaf gets the shared empty list rather than a new one.
                optionalContainersChain = ModelUtil.EMPTY_LIST;
            }
            
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", 
                "BuildOptionalMarkedContainerChain", "Finish");
        }

        /// <summary>
        /// Appends the element and points its ID at this container in the shared dictionary,
        /// replacing any earlier container.
        /// </summary>
        public void AddModelLeafElement(IPageContentElement element)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualContainer", 
                "AddModelLeafElement", "Begin");
            
            containerSortedLeafElements.Add(element);
            g_ElementIDToVirtualContainer[element.GetID()] = this;
            
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualContainer", 
                "AddModelLeafElement", "Finish");
        }

        public IPageContentElement GetFirstElement()
        {
            IPageContentElement firstElement = (IPageContentElement)containerSortedLeafElements[0];
            return firstElement;
        }
        
        public IPageContentElement GetLastElement()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualContainer", "GetLastElement", 
                "Begin");
            
            // Assumes at least one leaf, which both constructors guarantee.
            IPageContentElement lastElement =
                (IPageContentElement)containerSortedLeafElements[containerSortedLeafElements.Count - 1];
            
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualContainer", "GetLastElement", 
                "Finish");
            
            return lastElement;
        }

        /// <summary>
        /// Records other in mergedVCs and appends its leaves after this container's own,
        /// re-pointing each of them to this container. For example, [a, b] merged with [c] gives
        /// [a, b, c] and maps c's ID here. The other container's own list is left as it was.
        /// </summary>
        public void Merge(VirtualContainer other)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualContainer", 
                "AppendModelLeafElements", "Begin");
            
            if (mergedVCs == null)
            {
                mergedVCs = new ArrayList();
            }
            mergedVCs.Add(other);

            foreach (IPageContentElement otherElement in other.containerSortedLeafElements)
            {
                AddModelLeafElement(otherElement);
            }
            
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualContainer", 
                "AppendModelLeafElements", "Finish");
        }
    }
    
    /// <summary>
    /// Orders containers by comparing their first leaves with PageContentFlatIndexComparer, so
    /// leading leaves that are parts of one split run are ordered by part position.
    /// </summary>
    public class VirtualContainerFlatIndexComparer : PageContentFlatIndexComparer
    {
        public VirtualContainerFlatIndexComparer(ModelElementCollections modelElementCollections, 
            IDictionary partsToOriginalSplitTextRun, IDictionary splitTextRunsToParts) :
            base(modelElementCollections, partsToOriginalSplitTextRun, splitTextRunsToParts)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualContainerFlatIndexComparer", 
                "base", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "VirtualContainerFlatIndexComparer", 
                "base", "Finish");
        }

        public override int Compare(object x, object y)
        {
            if (x == y)
            {
                return 0;
            }
            
            VirtualContainer virtualContainerX = (VirtualContainer) x;
            VirtualContainer virtualContainerY = (VirtualContainer) y;
            int compareResult = base.Compare(virtualContainerX.GetFirstElement(), virtualContainerY.GetFirstElement());
            return compareResult;
        }
    }
}
