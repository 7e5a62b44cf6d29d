using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Linq;

// CommonLook PDF
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Acrobat.Sdk.Functions;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Common.Modifier
{
    /// <summary>
    /// Applies changes made on the in-memory model to the Acrobat SDK objects.
    /// 
    /// The changes are applied only to those objects, which correspond to the 
    /// original changed in-memory elements. 
    /// 
    /// It is important to note that this is a one way modifier; it does not ensure the SDK 
    /// objects are consistent with the subsequent changes the caller might make to the model. 
    /// In order to modify the model a second time, we need to reload another model instance using the 
    /// SDK objects, that this instance has modified.
    /// 
    /// The caller calls this through ModifyModel. 
    /// </summary>
    public sealed partial class ModelModifier
    {
        /// <summary>
        /// This is one of the few places where we are still using 1 as the origin of element indexing. This constant makes things clearer.
        /// </summary>
        private const int FIRST_LEAF_VC_INDEX = 1;

        /// <summary>
        /// This is one of the few places where we are still using 1 as the origin of element indexing. This constant makes things clearer.
        /// </summary>
        private const int FIRST_LEAF_ELEMENT_INDEX = 1;

        /// <summary>
        /// The Cos object type value of a dictionary.
        /// </summary>
        private const int COS_TYPE_DICT = 6;

        private bool processTagRoot;
        private int updatedTagsFlatIndex;
        private bool processBookmarkRoot;
        private int updatedBookmarksFlatIndex;
        private bool changedMetadata;

        private readonly IInternalModel model;
        private readonly ModelElementCollections elementCollections;

        // This is a list of all changed elements, which the model got from other plug-ins. These elements, or their pages,
        // might be partly or fully reattached to new parents or have their attributes changed.
        private readonly IDictionary changedElements;
        private readonly IList sortedCurrentTagsList = new ArrayList();
        
        /// <summary>
        /// The tags from the original document are ordered by their tag flat indices. We build this list for all tags
        /// to hel us into cases where some in-between indices are missing and thus we are unable to tell if a tag with 
        /// gap in the indices precedes, or succeeds some other tag without examinting the Acrobat structure tree again. 
        /// We rely heavilly on the behavior that all removed tags have negative lesser in magnitude indices than all 
        /// tags that are still there after the modifier performs its job.
        /// </summary>
        private readonly IList sortedOriginalVirtualTagsList = new ArrayList();
        
        private readonly IList sortedAddedVirtualTagsList = new ArrayList();
        private readonly IDictionary tagIDToPdsElement = new Hashtable();
        private readonly IList deletedTextRunGroupings = new ArrayList();
        private readonly PageContentFlatIndexComparer pageContentFlatIndexComparer;
        private readonly VirtualContainerFlatIndexComparer virtualContainerFlatIndexComparer;
        private readonly VirtualTagFlatIndexComparer virtualTagFlatIndexComparer;
        private readonly VirtualBookmarkFlatIndexComparer virtualBookmarkFlatIndexComparer;
        private readonly IDictionary modelElementIDToVirtualContainer = new Hashtable();
        private readonly IList sortedCurrentBookmarksList = new ArrayList();
        
        /// <summary>
        /// The bookmarks from the original document are ordered by their bookmark flat indices. We build this list for all bookmarks
        /// to hel us into cases where some in-between indices are missing and thus we are unable to tell if a bookmark with 
        /// gap in the indices precedes, or succeeds some other bookmark without examinting the Acrobat structure tree again. 
        /// We rely heavilly on the behavior that all removed bodymarks have negative lesser in magnitude indices than all 
        /// bookmarks that are still there after the modifier performs its job.
        /// </summary>
        private readonly IList sortedOriginalBookmarksList = new ArrayList();
        
        private readonly IList sortedOriginalVirtualBookmarksList = new ArrayList();
        private readonly IList sortedAddedVirtualBookmarksList = new ArrayList();
        private readonly IDictionary originalBookmarkIDToOriginalChildren = new Hashtable();
        private readonly IDictionary bookmarkIDToBookmarkCosObj = new Hashtable();
        private readonly FormXObjectCloningHandler formXObjectCloningHandler;

        /// <summary>
        /// A map of page numbers to changed virtual tags. A changed virtaul container can come in one of three states - a) it has had changes to itself, 
        /// b) its children have had changes to them or c) it and its children have both had changes. We keep those three types 
        /// together for faster accessing by page.
        /// </summary> 
        private readonly IDictionary virtualTags = new Hashtable();
        
        /// <summary>
        /// A map of page numbers to changed virtual pages. A changed virtaul container can come in one of three states - a) it has had changes to itself, 
        /// b) its children have had changes to them or c) it and its children have both had changes. We keep those three types 
        /// together for faster accessing by page.
        /// </summary> 
        private readonly IDictionary virtualPages = new Hashtable();
        
        /// <summary>
        /// These are pages, which are not modified by user intents, but have had their children modified by other users. We 
        /// keep this collection separately from all other collections in order to be able to quickly remove from it a page
        /// for which the user indeed made a change (this happens when the user attaches/deattaches discovered children or 
        /// changes page big atributes like Tabs, Duration or Transitions).
        /// </summary> 
        private readonly IDictionary unChagedVirtualPages = new Hashtable();
        private readonly IList sortedCurrentVirtualTagsList = new ArrayList();
        private readonly IList sortedCurrentVirtualBookmarksList = new ArrayList();
        
        /// <summary>
        /// This is a map of page numbers to changed virtual bookmarks. A changed virtaul container can come in one of three states - a) it has had changes to itself, 
        /// b) its children have had changes to them or c) it and its children have both had changes. We keep those three types 
        /// together for faster accessing by page.
        /// </summary> 
        private readonly IDictionary virtualBookmarks = new Hashtable();
        
        /// <summary>
        /// These are the PDAcrobatAnnot objects, which had their attributes changed by the user. This is a convinient structure to have
        /// after the user is done with modifying the Acrobat objects.
        /// </summary>
        private readonly IDictionary pageNumToChangedAnnotations = new Hashtable();
        private readonly IDictionary changedAttributesPages = new Hashtable();
        private readonly IDictionary changedRoleMapEntries = new Hashtable();
        private readonly IDictionary changedOCConfigs = new Hashtable();
        private readonly IDictionary changedNamedDestinations = new Hashtable();
        private readonly IDictionary splitTextRunsIDsToParts = new Hashtable();
        private readonly IDictionary partsIDsToOriginalSplitTextRun = new Hashtable();
        private readonly IDictionary structurallyChangedElements = new Hashtable();
        private readonly IDictionary pageNumToUserChangedActualArtifacts = new Hashtable();
        private readonly IDictionary pageNumToUserChangedVirtualArtifacts = new Hashtable();
        private readonly IDictionary pageNumToModifierCreatedArtifacts = new Hashtable();
        private readonly IDictionary detectedArtifactWithChangedCurrentChildren = new Hashtable();
        private IntPtr pdDoc = InternalModelUtil.NULL;
        private IntPtr avDoc = InternalModelUtil.NULL;
        private IntPtr cosDoc = InternalModelUtil.NULL;
        private OPAQUE_64_BITS catalogDict = CosLayer.CosNewNull();
        private IntPtr pluginExtension = InternalModelUtil.NULL;
        private OPAQUE_64_BITS pdsStructTreeRoot = CosLayer.CosNewNull();
        private OPAQUE_64_BITS bookmarkRootCosObj = CosLayer.CosNewNull();

        /// <summary>
        /// A constructor for the modifier, which gets as argument the current in-memory model, as well as external changes map for the model, which 
        /// the modifier should perform on the underlying Acrobat SDK objects.
        /// </summary>
        /// <param name="model">
        /// This is a model with the state, which the modifier should perform on the underlying Acrobat SDK objects.
        /// </param>
        /// <param name="changedElements">
        /// This is a map structure, which maintains contextual information for all changes to existing or newly added elements.
        /// </param>
        public ModelModifier(IInternalModel model, IDictionary changedElements)
        {
            // Logs the start and end of construction only; every Acrobat handle is resolved here,
            // before ModifyModel runs.
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ModelModifier", "Begin");
            this.model = model;
            this.changedElements = changedElements;
            this.elementCollections = model.GetModelElementCollections();

            // Use the Acrobat doc handle only if it is available as no DLL import method goes through without an Acrobat doc handle.
            avDoc = model.GetAVDoc();
            if (avDoc != InternalModelUtil.NULL)
            {
                // The PD document taken from the open AV document is preferred; the model's own PD
                // handle is used only when no AV document exists.
                pdDoc = AVLayer.AVDocGetPDDoc(avDoc);
            }
            else
            {
                // try the PD doc handle
                pdDoc = model.GetPDDoc();
            }
            
            // Every handle below depends on pdDoc, so pdDoc must resolve to a valid document
            // before this point.
            cosDoc = PDLayer.PDDocGetCosDoc(pdDoc);
            catalogDict = CosLayer.CosDocGetRoot(cosDoc);
            pluginExtension = model.GetPluginExtension();
            PDLayer.PDDocGetStructTreeRoot(pdDoc, ref pdsStructTreeRoot);
            bookmarkRootCosObj = PDLayer.PDDocGetBookmarkRoot(pdDoc);
            // The comparers share the split-run maps by reference, so they see the entries
            // PrepareSplitParts adds later without being rebuilt.
            pageContentFlatIndexComparer = new PageContentFlatIndexComparer(elementCollections, 
                                                                            partsIDsToOriginalSplitTextRun, 
                                                                            splitTextRunsIDsToParts);
            virtualContainerFlatIndexComparer = new VirtualContainerFlatIndexComparer(elementCollections, 
                                                                                      partsIDsToOriginalSplitTextRun, 
                                                                                      splitTextRunsIDsToParts);
            virtualTagFlatIndexComparer = new VirtualTagFlatIndexComparer(elementCollections);
            virtualBookmarkFlatIndexComparer = new VirtualBookmarkFlatIndexComparer(elementCollections);
            formXObjectCloningHandler = elementCollections.formXObjectCloningHandler;
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ModelModifier", "Finish");
        }

        /// <summary>
        /// A call to this method performs all the actions on the Acrobat SDK objects, associated with this modifier, as described by the original model instance.
        /// </summary>
        public IList ModifyModel()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ModifyModel", "Begin");
            // Builds every change map and page, tag and bookmark collection from the model first;
            // the Apply* steps below only read these collections and never rebuild them.
            BuildChangedElementsMaps();
            // Split text runs are recorded in splitTextRunsIDsToParts and
            // partsIDsToOriginalSplitTextRun, which the flat index comparers built in the
            // constructor read while sorting.
            PrepareSplitParts();
            // Runs before the pages are collected because it appends new artifacts to the untagged
            // content, and those must already be present when the changed pages are gathered.
            PrepareActualArtifacts();
            CollectPotentiallyChangedPages();
            BuildPotentiallyChangedPagesCollections();
            BuildChangedTagsCurrentContainerList();
            BuildBookmarksCollections();

            // This needs to be run before BuildArtifactsVirtualContainers. The reason for that is that verify changes changes 
            // some user state of certain actual artifacts. The already build virtual containers contain elements, which hold the state user state 
            // of their children, not their own state.
            VerifyChanges();
            // Must follow VerifyChanges, because the containers built here carry their children's
            // user state, and that state is only final once VerifyChanges has adjusted the actual
            // artifacts.
            BuildArtifactsVirtualContainers();
            BuildTagsVirtualContainers();
            BuildChangedPagesRemainingVirtualContainersAndVirtualTags(); 
            PrepareVirtualContainers();
            GC.Collect();

            // Transform structurty-related model changes to the Acrobat tag tree - virtual container
            PDLayer.PDDocAcquire(pdDoc);
            // Metadata, role map, optional content, page attributes, named destinations and
            // bookmarks are written before the tagging changes; the tag tree and annotations are
            // handled last.
            ApplyMetadataChanges();
            ApplyRoleMapChanges();
            ApplyOptionalContentConfigChanges();
            ApplyPagesAttributesChanges();
            ApplyNamedDestinationsChanges();
            ApplyBookmarksChanges();
            ApplyActualArtifactAttributesChanges();
            ApplyTaggingRelatedChanges();
            ApplyAnnotationsChanges();
            PDLayer.PDDocRelease(pdDoc);

            // Rebuilds the model based on the changed Acrobat tag tree and related objects
            UpdateModel();
            GC.Collect();

            // Runs after the rebuild so the merges Acrobat made to adjacent text runs can be
            // matched against the refreshed model.
            AccountForAcrobatTextRunMerges();
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ModifyModel", "Finish");
            // Returns a copy of the values, so changes the caller makes to the list do not reach
            // the internal map.
            return new ArrayList(structurallyChangedElements.Values);
        }

        /// <summary>
        /// Apply attribute changes to Artifacts.
        /// </summary>
        private void ApplyActualArtifactAttributesChanges()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyActualArtifactAttributesChanges", "Begin");
            // Returns early when nothing changed, so no page content is locked without need.
            if (pageNumToUserChangedActualArtifacts.Count == 0)
            {
                ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyActualArtifactAttributesChanges", "Finish");
                return;
            }
            
            var pageContentLocker = new PDPageContentLocker(model);
            IDictionaryEnumerator pageNumToChangedActualArtifactsE = pageNumToUserChangedActualArtifacts.GetEnumerator();
            while (pageNumToChangedActualArtifactsE.MoveNext())
            {
                int pageNum = (int)pageNumToChangedActualArtifactsE.Key;
                
                // A virtualized page holds user-defined virtual artifacts, which
                // ApplyVirtualTagsChanges writes; handling them here as well would write them
                // twice.
                if (virtualPages.Contains(pageNum))
                {
                    // If the page is virtualized we are dealing with a change to a user-defined virtual ARTIFACT. Written to Acrobat in
                    // ApplyVirtualTagsChanges().
                    continue;
                }
                
                // The lock is acquired for each page, but one locker is reused and released once,
                // after the last page.
                pageContentLocker.Acquire(pageNum, true);
                // Checked once per page rather than once per artifact, because the answer depends
                // only on the page.
                bool pageHasSharedFormXObjects = 
                    formXObjectCloningHandler.HasSharedFormXObjects(pageNum);
                
                var pageNumberToArtifacts = 
                    (IDictionary)pageNumToChangedActualArtifactsE.Value;
                foreach (IArtifact actualArtifact in pageNumberToArtifacts.Values)
                {
                    if (pageHasSharedFormXObjects)
                    {
                        // If the page has a form XObject, which it might share with other pages, we need
                        // to unshare it at this stage before we start making changes to it, which might affect
                        // other pages as well.
                        IFormXObject tempOutermostFormXObject;
                        IFormXObject outermosOriginalFormXObject =
                            InternalModelUtil.GetOriginalOutermostFormXObject(actualArtifact, out tempOutermostFormXObject);
                        
                        // If it is the page itself, we do not need to do anything with respect to the form 
                        // XObjects. We only need to unshare any form XObjects, which we find.
                        if (outermosOriginalFormXObject != null)
                        {
                            // The form XObject must be unshared before any attribute is written,
                            // or the edit would also show on every other page that uses it.
                            formXObjectCloningHandler.EnsureUnsharedFormXObject(outermosOriginalFormXObject, pageContentLocker);
                        }
                    }

                    // The content element is resolved only after unsharing, so it refers to the
                    // page's own copy of the form XObject.
                    IntPtr artifactPDeElement = pageContentLocker.GetAcrobatPdeElement((IPageContentElement)actualArtifact);
                    SetArtifactAttributes(artifactPDeElement, actualArtifact);
                }
            }

            // A single release, matching the acquires on each page inside the loop.
            pageContentLocker.Release(true);
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyActualArtifactAttributesChanges", "Finish");
        }

        /// <summary>
        /// We need to account for the user potentially creating new Artifacts.
        /// </summary>
        private void PrepareActualArtifacts()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "PrepareActualArtifacts", "Begin");
            // Maps an original actual artifact to the children the user moved under it from some
            // other parent.
            IDictionary newParentArtifactsToNewChildren = new Hashtable();
            // Collects the moved children of one artifact; it is replaced with a new list once
            // handed over, so each artifact keeps its own list.
            IList currParentElements = new ArrayList();
            foreach (IPage pageContainer in model.GetDoc().GetUntaggedContent().GetPages())
            {
                var pageNum = pageContainer.GetNumber();
                var untaggedContents = pageContainer.GetArtifacts();

                foreach (IArtifact actualArtifact in untaggedContents)
                {
                    // Only actual artifacts are handled here; virtual artifacts are built later as
                    // virtual containers.
                    if (!actualArtifact.IsActualArtifact())
                    {
                        continue;
                    }

                    int artifactID = actualArtifact.GetID();

                    foreach (IModelElement childElement in actualArtifact)
                    {
                        ModelElementInfo childElementInfo = 
                            (ModelElementInfo)elementCollections.modelElementsInfo[childElement.GetID()];
                        
                        int currParentID = childElementInfo.GetModelParentID();
                        // When the recorded model parent differs from this artifact, the child was
                        // attached to it by the user and is now its new content.
                        if (currParentID != artifactID)
                        {
                            currParentElements.Add(childElement);
                        }
                        else
                        {
                            // the childElement is likely a text, but we need
                            // to take into account that it might potentially contains new text runs
                            // the user attaches to it
                            if (childElementInfo.GetElementType() != ElementType.Text)
                            {
                                continue;
                            }
                            
                            var textElement = (IText)childElement;
                            int textElementID = textElement.GetID();
                            
                            foreach (ITextRun textRun in textElement)
                            {
                                ModelElementInfo childTextRunInfo = 
                                    (ModelElementInfo)elementCollections.modelElementsInfo[textRun.GetID()];
                                
                                int currTextRunParentID = childTextRunInfo.GetModelParentID();
                                
                                // The parent of a text run is the text element, not the artifact,
                                // so a moved run is found by comparing it against the text
                                // element's ID.
                                if (currTextRunParentID != textElementID)
                                {
                                    currParentElements.Add(textRun);    
                                }
                            }
                        }
                    }
                    
                    // An artifact with no moved children is left out, so no replacement artifact
                    // is created for it.
                    if (currParentElements.Count > 0)
                    {
                        newParentArtifactsToNewChildren.Add(actualArtifact, currParentElements);
                        currParentElements = new ArrayList();
                    }
                }

                if (newParentArtifactsToNewChildren.Count > 0)
                {
                    // we need to make a new collection, since we must map the newly created artifact to our existing artifact
                    IDictionary newCreatedArtifactToOriginalArtifact = new Hashtable();
                    
                    // keep these modifications
                    // level: pageNum(key) -> newArtifact(key) -> origArtifact(value)
                    pageNumToModifierCreatedArtifacts.Add(pageNum, 
                                                          newCreatedArtifactToOriginalArtifact);

                    IDictionaryEnumerator newParentArtifactsToNewChildrenE = 
                        newParentArtifactsToNewChildren.GetEnumerator();
                    
                    while (newParentArtifactsToNewChildrenE.MoveNext())
                    {
                        var origArtifact = (IArtifact)newParentArtifactsToNewChildrenE.Key;
                        var newChildObjects = (IList)newParentArtifactsToNewChildrenE.Value;
                        IText newChildTextContainer = null;
                        
                        // A new artifact receives the moved children, copying its type, subtype
                        // and attached value from the original so the artifact keeps the same
                        // attributes.
                        var newParentArtifact = 
                            (IArtifact)model.Create(ElementType.Artifact, true);
                        newParentArtifact.SetPageNumber(pageNum);
                        newParentArtifact.SetArtifactType(origArtifact.GetArtifactType());
                        newParentArtifact.SetSubtype(origArtifact.GetSubtype());
                        newParentArtifact.SetAttached(origArtifact.GetAttached());

                        // Appended internally to the page's untagged content so the new artifact
                        // is treated as existing content during the later stages.
                        untaggedContents.InternalAppendChildElement(newParentArtifact);
                        
                        newCreatedArtifactToOriginalArtifact.Add(newParentArtifact, origArtifact);
                        
                        foreach(IModelElement newChildOfArtifact in newChildObjects)
                        {
                            if (newChildOfArtifact.GetElementType() == ElementType.TextRun)
                            {
                                // we need to account for the text container as well
                                if (newChildTextContainer == null)
                                {
                                    newChildTextContainer = (IText)model.Create(ElementType.Text, true);
                                    newParentArtifact.InternalAppendChildElement(newChildTextContainer);
                                }
                                // A text run must sit inside a text element, so runs are never
                                // appended straight to the artifact.
                                newChildTextContainer.AppendChildElement(newChildOfArtifact);
                            }
                            else
                            {
                                newParentArtifact.AppendChildElement(newChildOfArtifact);    
                            }
                        }
                    }
                    
                    // refresh the model elements for the next time we encounter an artifact
                    // with the user having modified the artifact itself or of its children
                    newParentArtifactsToNewChildren = new Hashtable();
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "PrepareActualArtifacts", "Finish");
        }

        /// <summary>
        /// Sorts and merges the virtual containers before the changes are applied.
        /// </summary>
        private void PrepareVirtualContainers()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "PrepareVirtualContainers", "Begin");
            // Sort the original virtual containers of the virtual pages from the starting point of the model document order. 
            SortVirtualContainersOnContentOrder();
            
            // Merge the sorted list of changed virtual pages' with the sorted list of containers of all virtual pages.
            MergeSortedVirtualContainers();
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "PrepareVirtualContainers", "Finish");
        }

        /// <summary>
        /// Applies changs to the tag tree, brought by the user made changes to the model.
        /// </summary>
        private void ApplyTaggingRelatedChanges()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyTaggingRelatedChanges", "Begin");
            
            // prepare Acrobat tags
            PrepareTags();
            
            ApplyVirtualPagesChanges();
            
            UpdateVirtualPages();
            ApplyVirtualTagsChanges();
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyTaggingRelatedChanges", "Finish");
        }

        /// <summary>
        /// Applies changes to the optional content (layer) properties in the cos object tree.
        /// </summary>
        private void ApplyOptionalContentConfigChanges()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyOptionalContentConfigChanges", "Begin");
            if (changedOCConfigs.Count > 0)
            {
                // Looks up OCProperties, its default config D and its Configs array; the model's
                // OC configs come from these entries.
                OPAQUE_64_BITS ocPropsDict = CosLayer.CosDictGet(catalogDict, ASLayer.ASAtomFromString("OCProperties"));
                OPAQUE_64_BITS defaultDict = CosLayer.CosDictGet(ocPropsDict, ASLayer.ASAtomFromString("D"));
                OPAQUE_64_BITS configsArray = CosLayer.CosDictGet(ocPropsDict, ASLayer.ASAtomFromString("Configs"));
                int ocContainerID = model.GetDoc().GetOptionalContentConfigs().GetID();
                IDictionaryEnumerator changedOCConfigEnumerator = changedOCConfigs.GetEnumerator();
                while (changedOCConfigEnumerator.MoveNext())
                {
                    var ocConfig = (IOptionalContentConfig)changedOCConfigEnumerator.Value;
                    var ocConfigInfo 
                        = (ModelElementInfo)elementCollections.modelElementsInfo[ocConfig.GetID()];
                    // A config whose model parent is the OC configs container is one of the
                    // alternate entries in Configs; any other config is written to the default
                    // dictionary D.
                    if (ocConfigInfo.GetModelParentID() == ocContainerID)
                    {
                        // The Acrobat index stored in the element info locates the matching array
                        // entry; it is written only when that entry is a dictionary.
                        OPAQUE_64_BITS acrobatConfig = CosLayer.CosArrayGet(configsArray, ocConfigInfo.GetIndexWithinAcrobatParent());
                        if (CosLayer.CosObjGetType(acrobatConfig) == COS_TYPE_DICT)
                        {
                            SetOptionalContentConfigAttributes(acrobatConfig, ocConfig);
                        }
                    }
                    else
                    {
                        SetOptionalContentConfigAttributes(defaultDict, ocConfig);
                    }
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyOptionalContentConfigChanges", "Finish");
        }

        /// <summary>
        /// Changes the optional content config attributes.
        /// </summary>
        /// <param name="configDict">Config dict.</param>
        /// <param name="occ">Occ.</param>
        private void SetOptionalContentConfigAttributes(OPAQUE_64_BITS configDict, IOptionalContentConfig occ)
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetOptionalContentConfigAttributes", "Begin");
            if (!occ.HasAutoState())
            {
                // AS is removed when the config has no automatic state, and is left as it is
                // otherwise.
                InternalModelUtil.DestroyCosObjEntryInDictionary(configDict, ASLayer.ASAtomFromString("AS"));
            }
            var nameTypeString = ASLayer.ASAtomFromString("Name");
            // Name is always removed first, so a config that lost its name ends up with no Name
            // entry.
            InternalModelUtil.DestroyCosObjEntryInDictionary(configDict, nameTypeString);
            if (occ.HasName())
            {
                var textBufferLength = 0;
                IntPtr textBuffer = InternalModelUtil.GetPDTextBuffer(occ.GetName(), ref textBufferLength);
                CosLayer.CosDictPut(configDict, nameTypeString, CosLayer.CosNewString(cosDoc, 0, textBuffer, textBufferLength));
                // The text buffer from GetPDTextBuffer is freed after CosNewString has been given
                // it.
                ASLayer.ASfree(textBuffer);
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "SetOptionalContentConfigAttributes", "Finish");
        }

        /// <summary>
        /// Changes the Acrobat role map.
        /// </summary>
        private void ApplyRoleMapChanges()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyRoleMapChanges", "Begin");
            if (changedRoleMapEntries.Count > 0)
            {
                OPAQUE_64_BITS roleMapDict = CosLayer.CosNewNull();
                // Any existing role map is removed and a new one is created, so entries deleted in
                // the model do not survive; the whole map is rebuilt from the model.
                if (PDSLayer.PDSTreeRootGetRoleMap(pdsStructTreeRoot, ref roleMapDict) == 1)
                {
                    PDSLayer.PDSTreeRootRemoveRoleMap(pdsStructTreeRoot);
                }
                PDSLayer.PDSTreeRootCreateRoleMap(pdsStructTreeRoot, ref roleMapDict);
                IRoleMap roleMap = model.GetDoc().GetRoleMap();
                var roleMapID = roleMap.GetID();
                int childIndex = 0;
                foreach (IEntry entry in roleMap)
                {
                    ushort customTag = InternalModelUtil.GetPdsElementTypeAtomFromString(entry.GetCustomTag());
                    ushort mappedTo = ASLayer.ASAtomFromString(entry.GetMappedTo());
                    PDSLayer.PDSRoleMapMap(roleMapDict, customTag, mappedTo);
                    var entryInfo = (ModelElementInfo)elementCollections.modelElementsInfo[entry.GetID()];
                    // The Acrobat parent, model parent and index are reset to match the rebuilt
                    // map, so the indices run 0, 1, 2 in model order.
                    entryInfo.SetAcrobatParentID(roleMapID);
                    entryInfo.SetIndexWithinAcrobatParent(childIndex++);
                    entryInfo.SetModelParentID(roleMapID);
                }
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyRoleMapChanges", "Finish");
        }

        /// <summary>
        /// Changes the page's attributes.
        /// </summary>
        private void ApplyPagesAttributesChanges()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyPagesAttributesChanges", "Begin");
            IDictionaryEnumerator changedAttributesPagesE = changedAttributesPages.GetEnumerator();
            while (changedAttributesPagesE.MoveNext())
            {
                var changedPage = (IPage)changedAttributesPagesE.Value;
                IntPtr acrobatPage = PDLayer.PDDocAcquirePage(pdDoc, changedPage.GetNumber());
                OPAQUE_64_BITS acrobatPageCos = PDLayer.PDPageGetCosObj(acrobatPage);

                // Tabs and Dur are always removed first, so a value cleared in the model drops the
                // entry from the page.
                ushort tabsType = ASLayer.ASAtomFromString("Tabs");
                // Got to remove the entry in case it has changed.
                InternalModelUtil.DestroyCosObjEntryInDictionary(acrobatPageCos, tabsType);
                // An empty string means the page has no Tabs entry.
                if (changedPage.GetTabs() != String.Empty)
                {
                    ushort addedTabs = ASLayer.ASAtomFromString(changedPage.GetTabs());
                    CosLayer.CosDictPut(acrobatPageCos, tabsType, CosLayer.CosNewName(cosDoc, 0, addedTabs));
                }
                
                ushort durationType = ASLayer.ASAtomFromString("Dur");
                // Got to remove the entry in case it has changed.
                InternalModelUtil.DestroyCosObjEntryInDictionary(acrobatPageCos, durationType);
                // A duration of -1 means the page has no duration, so no Dur entry is written
                // back.
                if (changedPage.GetDuration() != -1d)
                {
                    // The duration in seconds is stored as an Acrobat fixed-point number, the form
                    // CosNewFixed takes.
                    var fixedAmountOfSeconds = ASLayer.ASFloatToFixed(changedPage.GetDuration());
                    CosLayer.CosDictPut(acrobatPageCos, durationType, CosLayer.CosNewFixed(cosDoc, 0, fixedAmountOfSeconds));
                }
                
                // A transition is only cleared here; an existing transition is not rewritten.
                if (!changedPage.HasTransition())
                {
                    PDLayer.PDPageSetTransition(acrobatPage, PDLayer.PDTransNull());
                }
                
                // Each page acquired above is released on the same pass through the loop.
                PDLayer.PDPageRelease(acrobatPage);
            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyPagesAttributesChanges", "Finish");
        }

        /// <summary>
        /// Changes the Acrobat document meta data.
        /// </summary>
        private void ApplyMetadataChanges()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyMetadataChanges", "Begin");
            // Only runs when changedMetadata was set while the change maps were built; otherwise
            // every catalog and info entry is left untouched.
            if (changedMetadata)
            {
                IMetaData metaData = model.GetDoc().GetMetadata();
                InternalModelUtil.SetMetaDataKeyValue(pdDoc, "Author", metaData.GetAuthor());
                InternalModelUtil.SetMetaDataKeyValue(pdDoc, "Subject", metaData.GetSubject());
                InternalModelUtil.SetMetaDataKeyValue(pdDoc, "Title", metaData.GetTitle());
                InternalModelUtil.SetDisplayDocTitleValue(cosDoc, 
                                                          catalogDict, 
                                                          metaData.IsDisplayDocTitle());
                InternalModelUtil.SetSuspectsValue(cosDoc, 
                                                   catalogDict, 
                                                   metaData.HasSuspects());
                InternalModelUtil.SetIsMarkedValue(cosDoc, 
                                                   catalogDict, 
                                                   metaData.IsMarked());
                
                // Got to remove the entry in case it has changed.
                InternalModelUtil.DestroyCosObjEntryInDictionary(catalogDict, ASLayer.ASAtomFromString("Lang"));
                if (metaData.HasLanguage())
                {
                    InternalModelUtil.SetMetaDataLanguageValue(cosDoc, 
                                                               catalogDict, 
                                                               metaData.GetLanguage());
                }

                // Starts with no flags and ORs in one flag for each standard met, so the value
                // written back lists every claimed standard.
                var standardCompliant = InternalModelUtil.StandardCompliant.None;

                if (metaData.IsPdfUACompliant())
                {
                    standardCompliant = standardCompliant | InternalModelUtil.StandardCompliant.PdfUA;
                    // The PDF/UA state is written on its own in both branches, as well as being
                    // part of the combined flag set.
                    InternalModelUtil.SetPdfUACompliant(pdDoc, true);
                }
                else
                {
                    InternalModelUtil.SetPdfUACompliant(pdDoc, false);
                }

                if(metaData.IsSection508Compliant())
                    standardCompliant = standardCompliant | InternalModelUtil.StandardCompliant.Section508;

                if(metaData.IsOBNERIACompliant())
                    standardCompliant = standardCompliant | InternalModelUtil.StandardCompliant.OBNERIA;

                if(metaData.IsWCAG2Compliant())
                    standardCompliant = standardCompliant | InternalModelUtil.StandardCompliant.WCAG2;

                if(metaData.IsOBNERIA2018Compliant())
                    standardCompliant = standardCompliant | InternalModelUtil.StandardCompliant.OBNERIA2018;

                if(metaData.IsWCAG2_1Compliant())
                    standardCompliant = standardCompliant | InternalModelUtil.StandardCompliant.WCAG2_1;

                if(metaData.IsWCAG2_2Compliant())
                    standardCompliant = standardCompliant | InternalModelUtil.StandardCompliant.WCAG2_2;

                InternalModelUtil.SetStandardCompliant(pdDoc, standardCompliant, "PDF");

                InternalModelUtil.SetMetaDataKeyValue(pdDoc, "Keywords", metaData.GetKeywords());

            }
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyMetadataChanges", "Finish");
        }

        /// <summary>
        /// Changes the Acrobat named destinations.
        /// </summary>
        private void ApplyNamedDestinationsChanges()
        {
            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyNamedDestinationsChanges", "Begin");
            if (changedNamedDestinations.Count > 0)
            {
                // Clear old tree too
                OPAQUE_64_BITS namesDictionary = CosLayer.CosDictGet(catalogDict, ASLayer.ASAtomFromString("Names"));
                if (CosLayer.CosObjGetType(namesDictionary) == COS_TYPE_DICT)
                {
                    OPAQUE_64_BITS destsDictionary = CosLayer.CosDictGet(namesDictionary, ASLayer.ASAtomFromString("Dests"));
                    if (CosLayer.CosObjGetType(destsDictionary) == COS_TYPE_DICT)
                    {
                        PDLayer.PDDocRemoveNameTree(model.GetPDDoc(), ASLayer.ASAtomFromString("Dests"));
                    }
                }

                // A catalog-level Dests dictionary is also removed, so the only copy of the
                // destinations left is the rebuilt tree.
                OPAQUE_64_BITS oldDestsDictionary = CosLayer.CosDictGet(catalogDict, ASLayer.ASAtomFromString("Dests"));
                if (CosLayer.CosObjGetType(oldDestsDictionary) == COS_TYPE_DICT)
                {
                    CosLayer.CosDictRemove(catalogDict, ASLayer.ASAtomFromString("Dests"));
                }

                // Build new tree
                INamedDestinations namedDestinations = model.GetDoc().GetNamedDestinations();
                // With no named destinations left, no new tree is created and the document ends up
                // with none.
                if (namedDestinations.GetChildrenCount() > 0)
                {
                    OPAQUE_64_BITS dermomDests = PDLayer.PDDocCreateNameTree(model.GetPDDoc(), ASLayer.ASAtomFromString("Dests"));
                    foreach (INamedDestination namedDestination in namedDestinations)
                    {
                        OPAQUE_64_BITS keyCosString = CosLayer.CosNewNull();
                        OPAQUE_64_BITS destCosArray = CosLayer.CosNewNull();
                        InternalModelUtil.CreateDestTreeEntry(namedDestination, cosDoc, ref keyCosString, ref destCosArray);
                        PDLayer.PDNameTreePut(dermomDests, keyCosString, destCosArray);
                    }
                }

                // Set PF target state to null if the corresponding named destination has been removed
                // Purposefully extracting the collections of all link annotations and bookmarks pointing to named destinations
                // to avoid  repeated search across doc pages depending on the number of removed named destinations
                IEnumerable<IAnnotation> linkAnnotations = InternalModelUtil.GetAnnotations(model).Cast<IAnnotation>()
                                                                            .Where(annot => annot.GetSubtype() == "Link");
                IEnumerable<IBookmark> bookmarksWithNamedDestinations = InternalModelUtil.GetBookmarks(model)
                                                                                         .Cast<IBookmark>().Where(bookmark => bookmark.GetDestination() is INamedDestination);

                // Every changed named destination is treated as a possible deletion; it only
                // counts as deleted when no destination with the same name remains.
                IDictionaryEnumerator deletedNamedDestinations = changedNamedDestinations.GetEnumerator();
                while (deletedNamedDestinations.MoveNext())
                {
                    var removedNamedDestination = (INamedDestination)deletedNamedDestinations.Value;
                    var namedDestinationName = removedNamedDestination.GetName();
                    INamedDestination matchedNamedDestination = namedDestinations.GetNamedDestinationForName(namedDestinationName);
                    if (matchedNamedDestination != null)
                    {
                        // Another named destination with the same name still exists in the refreshed document model.
                        continue;
                    }
                    
                    // Only Link annotations whose target is a named destination with the deleted
                    // name are matched; their target is set to null.
                    IEnumerable<IAnnotation> linkAnnotationsWithTargetNamedDestination = linkAnnotations.Where(annot => annot.GetExtendedAttributes() is ILinkAnnotationExtendedAttributes &&
                                                                                                                  (annot.GetExtendedAttributes() as ILinkAnnotationExtendedAttributes).GetTarget() is INamedDestination &&
                                                                                                                  ((annot.GetExtendedAttributes() as ILinkAnnotationExtendedAttributes).GetTarget() as INamedDestination).GetName() == removedNamedDestination.GetName());
                    foreach (IAnnotation linkAnnotation in linkAnnotationsWithTargetNamedDestination)
                    {
                        (linkAnnotation.GetExtendedAttributes() as ILinkAnnotationExtendedAttributes).SetTarget(null);
                    }
                    
                    foreach (IBookmark bookmark in bookmarksWithNamedDestinations)
                    {
                        INamedDestination namedBookmarkDestination = bookmark.GetDestination() as INamedDestination;
                        // A bookmark that points to the deleted name gets a null destination, so
                        // it does not point to a destination that no longer exists.
                        if (namedBookmarkDestination.GetName() == removedNamedDestination.GetName())
                            bookmark.SetDestination(null);
                    }
                }
            }

            ActionLogger.GetInstance.Log("CyviDor", "ModelModifier", "ApplyNamedDestinationsChanges", "Finish");
        }
    }
}
