using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;

using LoggerLibrary;

using CyviDor.Acrobat.Sdk.Callbacks;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;

namespace CyviDor.Model.Impl.Common.Builder
{
    /// <summary>
    /// Holds the SDK handles, the configuration and the cross-pass lookup tables for one model
    /// build; apart from the constructor, BuildModel and AbnormalExitCleanup, every member is a
    /// private pass or helper.
    /// </summary>
    public sealed class ModelBuilder
    {
        private const string SolutionName = "CyviDor";

        /// <summary>
        /// The SDK returns booleans as integers, so results are compared with these values rather
        /// than used as bool; PDBeadEqual's result is compared with PD_FALSE to keep the bead loop
        /// going.
        /// </summary>
        private const int PD_TRUE = 1;
        private const int PD_FALSE = 0;

        /// <summary>
        /// Cos object type codes matched against CosObjGetType results throughout; stream objects
        /// have no constant here, which is why CreateAnnotation casts to eCosType to recognise a
        /// stream appearance.
        /// </summary>
        private const int CosNullType = 0;
        private const int CosIntegerType = 1;
        private const int CosFixedType = 2;
        private const int CosBooleanType = 3;
        private const int CosNameType = 4;
        private const int CosStringType = 5;
        private const int CosDictType = 6;
        private const int CosArrayType = 7;

        /// <summary>
        /// Values passed to or compared with the SDK: PDDocNeedsSave is cleared after a build,
        /// PDAnnotHidden is tested as a mask on annotation flags, and kPDEImage is compared with
        /// PDEObjectGetType to tell image XObjects from other XObjects.
        /// </summary>
        private const int PDDocNeedsSave = 1;
        private const uint PDAnnotHidden = 2;
        private const int kPDEImage = 3;

        /// <summary>
        /// Field-flag masks tested with a bitwise AND against a widget's Ff value to choose the
        /// field type name for Btn and Ch fields.
        /// </summary>
        private const int kAFFieldRadio = 32768;
        private const int kAFFieldPushButton = 65536;
        private const int kAFFieldCombo = 131072;
        private const int kAFFieldRadiosInUnison = 33554432;

        /// <summary>
        /// Copied from the model-building configuration in the constructor.
        /// supportFormXObjectTagging gates content detection and cloning-handler registration for
        /// form XObjects, and together with retrieveMcKidPtrFromFile it decides whether a tagged
        /// container's PDE pointer is fetched through the page locker.
        /// </summary>
        private readonly bool supportFormXObjectTagging;
        private readonly bool retrieveMcKidPtrFromFile;

        /// <summary>
        /// Cos handles start as Cos null and are filled in BuildModel; pdsClassMap is read only
        /// when pdsStructTreeRootHasClassMap is true, and each class-map fallback in the attribute
        /// readers checks that flag first.
        /// </summary>
        private OPAQUE_64_BITS pdsClassMap = CosLayer.CosNewNull();
        private OPAQUE_64_BITS catalogDict = CosLayer.CosNewNull();
        private OPAQUE_64_BITS pdsStructTreeRoot = CosLayer.CosNewNull();
        private bool pdsStructTreeRootHasClassMap = false;
        private readonly short fontColorFixedTransformPrecision;

        /// <summary>
        /// Native SDK handles. pdDoc comes from the model but is replaced by the view document's
        /// PDDoc when an AVDoc is open; avPageView is set only in that case.
        /// </summary>
        private IntPtr pluginExtension = InternalModelUtil.NULL;
        private IntPtr pdDoc = InternalModelUtil.NULL;
        private IntPtr avDoc = InternalModelUtil.NULL;
        private IntPtr cosDoc = InternalModelUtil.NULL;
        private IntPtr avPageView = InternalModelUtil.NULL;

        /// <summary>
        /// Running positions handed out as flatIndex values. pageFlatIndex, tagFlatIndex and
        /// bookmarkFlatIndex count across the whole document, pageContentFlatIndex and
        /// pageAnnotationFlatIndex restart at zero for each page in BuildUntaggedContent, and the
        /// two children counters give each enumeration callback its entry's index.
        /// </summary>
        private int pageFlatIndex = 0;
        private int pageContentFlatIndex = 0;
        private int pageAnnotationFlatIndex = 0;
        private int tagFlatIndex = 0;
        private int bookmarkFlatIndex = 0;
        private int roleMapChildrenCount = 0;
        private int namedDestinationsChildrenCount = 0;

        /// <summary>
        /// Maps a table cell tag to the header ID strings read from its attributes; filled while
        /// tags are created and turned into linked-header lists by SetTableCellTagsLinkedHeaders
        /// once every tag exists.
        /// </summary>
        private readonly IDictionary tableCellTagsToLinkedHeaderIDs = new Hashtable();
        /// <summary>
        /// Maps a header cell's non-empty PDF ID to its tag; Hashtable.Add throws ArgumentException
        /// if two header cells share an ID.
        /// </summary>
        private readonly IDictionary tableHeaderCellTagsPdfIDToTag = new Hashtable();
        /// <summary>
        /// Maps a TaggedMarkedContainerKey of page number, MCID and containing stream ID to the
        /// tagged container built in the tag pass; BuildArtifacts looks containers up here when it
        /// meets them in page content.
        /// </summary>
        private readonly IDictionary taggedMarkedContainerKeyToContainer = new Hashtable();
        /// <summary>
        /// Maps a tagged container's model ID to the ordered list of content found inside it;
        /// UpdateTaggedContainerChildrenInfo walks the list in order, and a form XObject is always
        /// listed before the content drawn inside it.
        /// </summary>
        private readonly IDictionary taggedContainerToChildren = new Hashtable();
        /// <summary>
        /// Holds, per leaf or text-run ID from the tag pass, the clipped box in the coordinates of
        /// its nearest tagged form XObject; the box is transformed and set on the element later in
        /// UpdateTaggedContainerChildrenInfo.
        /// </summary>
        private readonly IDictionary<int, LeafElementBBoxInfo> taggedLeafElementIDToBBoxInfo = new Dictionary<int, LeafElementBBoxInfo>();
        /// <summary>
        /// Holds each tagged form XObject's own matrix and the ID of its nearest enclosing tagged
        /// form, to be combined with parent matrices once they are known.
        /// </summary>
        private readonly IDictionary<int, FormXObjectMatrixInfo> taggedFormXObjIDToSimpleMatrixInfo = new Dictionary<int, FormXObjectMatrixInfo>();
        /// <summary>
        /// Maps a form XObject's model ID to its matrix combined with every enclosing form's
        /// matrix. An entry must exist before content inside that form is processed, because
        /// lookups use the Dictionary indexer, which throws KeyNotFoundException for a missing key.
        /// </summary>
        private readonly IDictionary<int, ASFixedMatrix> formXObjIDToTransformedMatrix = new Dictionary<int, ASFixedMatrix>();
        /// <summary>
        /// Maps a form XObject's Cos dictionary to the first model element created for it, so later
        /// references to the same form copy its properties instead of reading them again.
        /// </summary>
        private readonly IDictionary<OPAQUE_64_BITS, IFormXObject> formCosToformXObj = new Dictionary<OPAQUE_64_BITS, IFormXObject>();

        private readonly IInternalModel model;
        private readonly IRoleMap roleMap;
        private readonly ModelElementCollections elementCollections;
        private readonly FontBuilder fontBuilder;
        private readonly ModelBuildingConfig modelBuildingConfig;

        // ------------------------------------------------------------------------------------

        public ModelBuilder(IInternalModel model)
        {
            // Captures the model, role map, document handles and configuration values, creates the
            // font builder and installs a new form XObject cloning handler on the shared element
            // collections; DoBuildModel initialises that handler after all passes when form
            // XObject tagging is supported.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "Constructor", "Inside model builder constructor");
            this.model = model;
            this.roleMap = model.GetDoc().GetRoleMap();
            this.pluginExtension = model.GetPluginExtension();
            this.avDoc = model.GetAVDoc();
            this.pdDoc = model.GetPDDoc();
            this.modelBuildingConfig = model.GetModelBuildingConfig();
            this.fontColorFixedTransformPrecision = modelBuildingConfig.fontColorFixedTransformPrecision;
            this.supportFormXObjectTagging = modelBuildingConfig.supportFormXObjectTagging;
            this.retrieveMcKidPtrFromFile = modelBuildingConfig.retrieveMcKidPtrFromFile;
            this.elementCollections = model.GetModelElementCollections();
            this.fontBuilder = new FontBuilder(model);
            this.elementCollections.formXObjectCloningHandler = new FormXObjectCloningHandler(model, modelBuildingConfig.cloneIndirectFormXObjectReferences);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "Constructor", "Finished model builder constructor");
        }

        // ------------------------------------------------------------------------------------

        public void BuildModel()
        {
            // Runs the whole build between a PDDocAcquire and PDDocRelease pair and records
            // whether the document can be modified, which later decides whether the current page's
            // rotation may be changed.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildModel", "Begin");

            // At least one of the two handles is needed; with neither, the build stops with a
            // ModelException before anything is acquired.
            if(avDoc == IntPtr.Zero && pdDoc == IntPtr.Zero)
                throw new ModelException("No open PDF document");

            // When a view document is open its PDDoc replaces any handle the model supplied, and
            // only then is a page view available for the zoom and rotation work in DoBuildModel.
            if(avDoc != IntPtr.Zero)
                pdDoc = AVLayer.AVDocGetPDDoc(avDoc);

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildModel", "Inside Build Model");

            cosDoc = PDLayer.PDDocGetCosDoc(pdDoc);
            catalogDict = CosLayer.CosDocGetRoot(cosDoc);

            if(avDoc != IntPtr.Zero)
                avPageView = AVLayer.AVDocGetPageView(avDoc);

            // The class map flag stays false unless PDSTreeRootGetClassMap reports success, which
            // keeps every attribute reader away from pdsClassMap in that case.
            PDLayer.PDDocGetStructTreeRoot(pdDoc, ref pdsStructTreeRoot);
            pdsStructTreeRootHasClassMap = PDSLayer.PDSTreeRootGetClassMap(pdsStructTreeRoot, ref pdsClassMap) == PD_TRUE;

            // Balanced by the PDDocRelease below on success; if DoBuildModel throws, that release
            // is skipped and AbnormalExitCleanup performs it.
            PDLayer.PDDocAcquire(pdDoc);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildModel", "Checking if document is modifiable");

            this.model.SetModifiable(InternalModelUtil.IsAcrobatDocumentModifiable(pdDoc));

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildModel", "Calling DoBuildModel");

            this.DoBuildModel();

            // Building writes to the document: the current page's rotation may be set to 0 and
            // later restored, and an ID entry is put into tagged annotation dictionaries and taken
            // out again during the page pass, so the needs-save flag is cleared afterwards.
            PDLayer.PDDocClearFlags(pdDoc, PDDocNeedsSave);
            PDLayer.PDDocRelease(pdDoc);

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildModel", "Finish");
        }

        // Called when the CommonLook plugin exit is abnormal
        public void AbnormalExitCleanup()
        {
            // Performs the same flag clearing and release that BuildModel skips when DoBuildModel
            // throws; it works on whatever pdDoc BuildModel set, so it pairs with a BuildModel
            // call that reached PDDocAcquire.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "AbnormalExitCleanup", "Begin");
            PDLayer.PDDocClearFlags(pdDoc, PDDocNeedsSave);
            PDLayer.PDDocRelease(pdDoc);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "AbnormalExitCleanup", "Finish");
        }

        private void DoBuildModel()
        {
            // Saves the current view state, runs the build passes in dependency order and then
            // restores the current page's rotation.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Begin");
            IntPtr pdPage = IntPtr.Zero;
            // -1 marks that no rotation was saved, so the restore step at the end is skipped when
            // no AVDoc is open.
            Int16 pageRotation = -1;
            int pageNum = -1;

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Before setting layout, zoom and rotation");

            // With a view, the original layout mode, zoom, zoom type and the current page's
            // rotation are stored on the document before the view is changed; the current page's
            // rotation is then set to 0 only when the document is modifiable.
            if(avDoc != IntPtr.Zero)
            {
                IInternalDoc internalDoc = (IInternalDoc)model.GetDoc();
                internalDoc.SetOriginalLayoutMode(AVLayer.AVPageViewGetLayoutMode(avPageView));
                internalDoc.SetOriginalZoom(AVLayer.AVPageViewGetZoom(avPageView));
                internalDoc.SetOriginalZoomType((Int32)AVLayer.AVPageViewGetZoomType(avPageView));

                pdPage = AVLayer.AVPageViewGetPage(avPageView);

                internalDoc.SetOriginalRotate(PDLayer.PDPageGetRotate(pdPage));

                //set modification for text buffer parameters as explained in the documentation for learnmode
                AVLayer.AVPageViewSetLayoutMode(avPageView, 1);
                AVLayer.AVPageViewZoomTo(avPageView, eAVZoomType.AVZoomNoVary, 65536);

                // The page number and rotation are kept so the rotation can be put back and
                // recorded on the page model at the end of this method.
                pageNum = AVLayer.AVPageViewGetPageNum(avPageView);
                pageRotation = PDLayer.PDPageGetRotate(pdPage);
                if(model.IsModifiable())
                    PDLayer.PDPageSetRotate(pdPage, 0);
            }
            else
            {
                // Without a view only page 0's rotation is stored as the original rotation; the
                // page is released at once and pdPage cleared, so the restore block at the end
                // does nothing.
                pdPage = PDLayer.PDDocAcquirePage(pdDoc, 0);
                IInternalDoc internalDoc = (IInternalDoc)model.GetDoc();
                internalDoc.SetOriginalRotate(PDLayer.PDPageGetRotate(pdPage));
                PDLayer.PDPageRelease(pdPage);
                pdPage = IntPtr.Zero;
            }

            // The order below matters: BuildTags must precede BuildUntaggedContent because the
            // page walk finds tagged containers and tagged annotations recorded by the tag pass,
            // SetTableCellTagsLinkedHeaders needs every tag's header IDs, and
            // AddRootBookmarkDirectChildren needs the finished bookmark tree.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Building MetaData");
            BuildMetaData();

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Building NamedDestinations");
            BuildNamedDestinations();

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Building Bookmarks");
            BuildBookmarks();

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Building Rolemaps");
            BuildRoleMap();

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Building OptionalContent Configs");
            BuildOptionalContentConfigs();

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Building Threads");
            BuildThreads();

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Building Tags");
            // Fills the tagged-container key table, the per-container child lists and the
            // annotation ID entries that the untagged pass below looks up.
            BuildTags();

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Building Untagged Content");
            BuildUntaggedContent();

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Building Linked Headers");
            SetTableCellTagsLinkedHeaders();

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Adding Direct Children of Root bookmarks");
            AddRootBookmarkDirectChildren();

            // Initialised only after the passes, because CreatePageContentElement registers each
            // form XObject occurrence that has content with this handler during both the tag and
            // the page pass.
            if (supportFormXObjectTagging )
            {
                this.elementCollections.formXObjectCloningHandler.Init();
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Setting page rotation back");
            // The restore requires the page view, a saved rotation and a modifiable document, the
            // same conditions under which the rotation was set to 0.
            if(pdPage != IntPtr.Zero && pageRotation != -1 && model.IsModifiable())
            {
                PDLayer.PDPageSetRotate(pdPage, pageRotation);

                //Also set  current page original rotation by getting the page from model
                IPage current = model.GetPage(pageNum);
                // CreatePage read this page's rotation while it was 0, so the page model's
                // original rotation is overwritten with the saved value; a page saved at 90 would
                // otherwise record 0.
                current.SetOriginalRotate(pageRotation);
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildModel", "Finish");
        }

        private void SetTableCellTagsLinkedHeaders()
        {
            // Turns the header ID lists recorded while reading TD and TH attributes into each cell
            // tag's linked headers, dropping repeated IDs while keeping first-seen order; IDs
            // ["h1", "h2", "h1"] become ["h1", "h2"].
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetTableCellTagsLinkedHeaders", "Begin");
            IDictionaryEnumerator cellEntries = tableCellTagsToLinkedHeaderIDs.GetEnumerator();
            while(cellEntries.MoveNext())
            {
                ITag cellTag = (ITag)cellEntries.Key;
                IList headerIDs = (IList)cellEntries.Value;
                IList collectedIDs = new ArrayList();
                CollectHeaderIDs(headerIDs, collectedIDs);

                // The foreach casts each collected entry to string while copying into the typed
                // list handed to the cell's extended attributes.
                List<string> linkedHeaders = new List<string>();
                foreach(string headerID in collectedIDs)
                {
                    linkedHeaders.Add(headerID);
                }

                ((ITableCellTagExtendedAttributes)cellTag.GetExtendedAttributes()).SetLinkedHeaders(linkedHeaders);
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetTableCellTagsLinkedHeaders", "Finish");
        }

        private void CollectHeaderIDs(IList headerIDs, IList collectedIDs)
        {
            // Appends each ID not already present, so the result keeps only first occurrences in
            // their original order; an empty input leaves collectedIDs empty.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CollectHeaderIDs", "Begin");
            foreach(string headerID in headerIDs)
            {
                if(!collectedIDs.Contains(headerID))
                {
                    collectedIDs.Add(headerID);
                }
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CollectHeaderIDs", "Finish");
        }

        private void BuildThreads()
        {
            // Builds one thread element per valid article thread and one bead element per bead, in
            // file order, under the document's threads container.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildThreads", "Begin");
            
            var internalThreads = (IInternalThreads)model.GetDoc().GetThreads();

            int parentID = internalThreads.GetID();

            int pdThreadCnt = PDLayer.PDDocGetNumThreads(pdDoc);
            // i is the thread's position in the document and becomes its index within the Acrobat
            // parent even when invalid threads before it were skipped; if thread 0 is invalid, the
            // first model thread gets index 1.
            for(int i = 0; i < pdThreadCnt; i++)
            {
                OPAQUE_64_BITS pdThread = PDLayer.PDDocGetThread(pdDoc, i);

                if(PDLayer.PDThreadIsValid(pdThread) == PD_TRUE)
                {    
                    IInternalThread internalThread = (IInternalThread)model.Create(ElementType.Thread, true);
                    var modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[internalThread.GetID()];
                    modelElementInfo.SetIndexWithinAcrobatParent(i);
                    modelElementInfo.SetModelParentID(parentID);
                    internalThreads.AppendThread(internalThread);

                    // Beads form a ring: the walk starts at the first bead and stops when
                    // PDBeadGetNext comes back to it or yields an invalid bead; a thread whose
                    // first bead is Cos null gets no beads.
                    OPAQUE_64_BITS pdBead = PDLayer.PDThreadGetFirstBead(pdThread);
                    if(CosLayer.CosObjGetType(pdBead) != CosNullType)
                    {
                        int beadCntr = 0;
                        int threadID = internalThread.GetID();
                        OPAQUE_64_BITS pdFirstBead = pdBead;
                        do
                        {
                            IBead internalBead = (IBead)model.Create(ElementType.Bead, true);
                            var modelElementInfo2 = (ModelElementInfo)elementCollections.modelElementsInfo[internalBead.GetID()];
                            modelElementInfo2.SetIndexWithinAcrobatParent(beadCntr++);
                            modelElementInfo2.SetModelParentID(threadID);
                            internalThread.AppendBead(internalBead);

                            // Each bead's page is acquired only to read its number and released
                            // right after, so no bead page stays acquired across iterations.
                            IntPtr pdBeadPage = PDLayer.PDBeadAcquirePage(pdBead, pdDoc);
                            int beadPageNum = PDLayer.PDPageGetNumber(pdBeadPage);
                            internalBead.SetPageNumber(beadPageNum);
                            internalBead.SetBBox(InternalModelUtil.GetBBox(pdBead, PDLayer.PDBeadGetRect));
                            PDLayer.PDPageRelease(pdBeadPage);

                            pdBead = PDLayer.PDBeadGetNext(pdBead);
                        }
                        while(PDLayer.PDBeadEqual(pdFirstBead, pdBead) == PD_FALSE && PDLayer.PDBeadIsValid(pdBead) == PD_TRUE);
                    }
                }
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildThreads", "Finish");
        }

        private void BuildOptionalContentConfigs()
        {
            // Reads /OCProperties from the catalog; nothing is set when it is absent or not a
            // dictionary.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildOptionalContentConfigs", "Begin");
            IInternalDoc doc = (IInternalDoc)model.GetDoc();
            OPAQUE_64_BITS pdOCProperties = CosLayer.CosDictGet(catalogDict, ASLayer.ASAtomFromString("OCProperties"));
            if(CosLayer.CosObjGetType(pdOCProperties) == CosDictType)
            {
                doc.SetHasOptionalContentProperties(true);

                // The /D entry fills the document's single default configuration object rather
                // than a new element, and its presence flag is set with it.
                OPAQUE_64_BITS pdOCProperties_d = CosLayer.CosDictGet(pdOCProperties, ASLayer.ASAtomFromString("D"));
                if(CosLayer.CosObjGetType(pdOCProperties_d) == CosDictType)
                {
                    doc.SetHasDefaultOptionalContentConfig(true);
                    InternalModelUtil.PopulateOptionalContentConfigValues(pdOCProperties_d, doc.GetDefaultOptionalContentConfig());
                }

                OPAQUE_64_BITS pdOCProperties_configs = CosLayer.CosDictGet(pdOCProperties, ASLayer.ASAtomFromString("Configs"));
                if( CosLayer.CosObjGetType(pdOCProperties_configs) == CosArrayType)
                {
                    var internalOCConfigs = (IInternalOptionalContentConfigs)doc.GetOptionalContentConfigs();
                    int parentID = internalOCConfigs.GetID();
                    int numConfigs = CosLayer.CosArrayLength(pdOCProperties_configs);
                    for(int i = 0; i < numConfigs; i++)
                    {
                        // One config element is created per /Configs array slot, even when the
                        // slot is not a dictionary, so element indices always equal array
                        // positions; non-dictionary slots stay unpopulated.
                        var internalConfig = (IOptionalContentConfig)model.Create(ElementType.OCConfig, true);
                        var modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[internalConfig.GetID()];
                        modelElementInfo.SetIndexWithinAcrobatParent(i);
                        modelElementInfo.SetModelParentID(parentID);
                        internalOCConfigs.AppendOptionalContentConfig(internalConfig);

                        OPAQUE_64_BITS pdConfig = CosLayer.CosArrayGet(pdOCProperties_configs, i);
                        if(CosLayer.CosObjGetType(pdConfig) == CosDictType)
                        {
                            InternalModelUtil.PopulateOptionalContentConfigValues(pdConfig, internalConfig);
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildOptionalContentConfigs", "Finish");
        }

        private void AddRootBookmarkDirectChildren()
        {
            // Copies the elements enumerated from the document's bookmark container into
            // rootBookmarkDirectChildren; running after BuildBookmarks, it sees the finished tree.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "AddRootBookmarkDirectChildren", "Begin");
            var internalBookmarks = model.GetDoc().GetBookmarks();
            foreach(IBookmark child in internalBookmarks)
            {
                elementCollections.rootBookmarkDirectChildren.Add(child);
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "AddRootBookmarkDirectChildren", "Finish");
        }

        private void BuildMetaData()
        {
            // Reads the info-dictionary entries, language, display and marked flags and, when an
            // XMP packet exists, the Dublin Core title flag and compliance claims; the compliance
            // properties are only ever set to true here.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildMetaData", "Begin");
            var internalMetaData = model.GetDoc().GetMetadata();
            internalMetaData.SetAuthor(InternalModelUtil.GetMetaDataKeyValue(pdDoc, "Author"));
            internalMetaData.SetKeywords(InternalModelUtil.GetMetaDataKeyValue(pdDoc, "Keywords"));
            internalMetaData.SetSubject(InternalModelUtil.GetMetaDataKeyValue(pdDoc, "Subject"));
            internalMetaData.SetTitle(InternalModelUtil.GetMetaDataKeyValue(pdDoc, "Title"));

            // A null language means the catalog has none, and then neither the language nor its
            // presence flag is set.
            string language = InternalModelUtil.GetLanguage(catalogDict);
            if(language != null)
            {
                internalMetaData.SetHasLanguage(true);
                internalMetaData.SetLanguage(language);
            }

            internalMetaData.SetDisplayDocTitle(InternalModelUtil.GetDisplayDocTitleValue(catalogDict));
            internalMetaData.SetHasSuspects(InternalModelUtil.GetSuspectsValue(catalogDict));

            if(InternalModelUtil.HasXMP(catalogDict))
            {
                // The XMP packet is stored as read, then scanned for a Dublin Core title and for
                // compliance claims.
                string xmp = InternalModelUtil.GetXMP(pdDoc);
                internalMetaData.SetXMP(xmp);             

                if(InternalModelUtil.HasDCTitle(xmp))
                {
                    internalMetaData.SetHasDCTitle(true);
                }

                // IsStandardCompliant returns a flags value; each set flag turns on its own
                // compliance property independently, so one packet may claim several standards at
                // once.
                var std = InternalModelUtil.IsStandardCompliant(xmp);
                if(std != 0)
                {
                    if(std.HasFlag(InternalModelUtil.StandardCompliant.Section508))
                        internalMetaData.SetSection508Compliant(true);
                    if(std.HasFlag(InternalModelUtil.StandardCompliant.PdfUA))
                        internalMetaData.SetPdfUACompliant(true);
                    if(std.HasFlag(InternalModelUtil.StandardCompliant.OBNERIA))
                        internalMetaData.SetOBNERIACompliant(true);
                    if(std.HasFlag(InternalModelUtil.StandardCompliant.WCAG2))
                        internalMetaData.SetWCAG2Compliant(true);
                    if (std.HasFlag(InternalModelUtil.StandardCompliant.OBNERIA2018))
                        internalMetaData.SetOBNERIA2018Compliant(true);
                    if (std.HasFlag(InternalModelUtil.StandardCompliant.WCAG2_1))
                        internalMetaData.SetWCAG2_1Compliant(true);
                    if (std.HasFlag(InternalModelUtil.StandardCompliant.WCAG2_2))
                        internalMetaData.SetWCAG2_2Compliant(true);
                    
                }

                // A second PDF/UA check runs only when the flags did not already report PDF/UA, so
                // either detection path is enough to set it.
                if (!internalMetaData.IsPdfUACompliant() && InternalModelUtil.IsPDFUACompliant(xmp))
                    internalMetaData.SetPdfUACompliant(true);

            }

            internalMetaData.SetHasDisplayDocTitle(InternalModelUtil.GetHasDisplayDocTitleValue(catalogDict));
            internalMetaData.SetMarked(InternalModelUtil.GetIsMarkedValue(catalogDict));
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildMetaData", "Finish");
        }

        private void BuildBookmarks()
        {
            // Starts the recursive bookmark walk at the document's bookmark root, attaching
            // top-level bookmarks to the document's bookmark container.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildBookmarks", "Begin");
            OPAQUE_64_BITS pdBookmarkRoot = PDLayer.PDDocGetBookmarkRoot(pdDoc);
            DoBuildBookmarks(model.GetDoc().GetBookmarks(), pdBookmarkRoot);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildBookmarks", "Finish");
        }

        private void DoBuildBookmarks(IModelElementContainer parentBookmarkElement, OPAQUE_64_BITS parentBookmarkCosObj)
        {
            // Depth-first walk: each child is created, appended and fully expanded before its next
            // sibling, so flat indices follow pre-order; root children A (with A1, A2) and B get 0
            // for A, 1 for A1, 2 for A2 and 3 for B.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildBookmarks", "Begin");
            int parentID = parentBookmarkElement.GetID();
            int indexWithinParent = 0;
            // The sibling loop ends at the first Cos null or invalid bookmark, so siblings after
            // an invalid one are not read.
            for(OPAQUE_64_BITS child = PDLayer.PDBookmarkGetFirstChild(parentBookmarkCosObj);
                    CosLayer.CosObjGetType(child) != CosNullType && PDLayer.PDBookmarkIsValid(child) == PD_TRUE;
                    child = PDLayer.PDBookmarkGetNext(child))
            {
                // The parent's model ID serves both as Acrobat parent and model parent, and
                // indexWithinParent counts siblings from zero at each level.
                IBookmark bookmark = CreateBookmark(child, parentID, indexWithinParent++, parentID);
                parentBookmarkElement.InternalAppendChildElement(bookmark);
                DoBuildBookmarks(bookmark, child);
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "DoBuildBookmarks", "Finish");
        }

        private IBookmark CreateBookmark(OPAQUE_64_BITS bookmarkObj, int acrobatParentID, int indexWithinAcrobatParent, int modelParentID)
        {
            // Creates a bookmark element with its title, the action subtype name and, for go-to
            // actions, a destination, then records its parent links and the next document-wide
            // bookmark flat index.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateBookmark", "Begin");
            IBookmark bookmark = (IBookmark)model.Create(ElementType.Bookmark, true);
            bookmark.SetTitle(InternalModelUtil.GetString(bookmarkObj, PDLayer.PDBookmarkGetTitle));

            OPAQUE_64_BITS action = PDLayer.PDBookmarkGetAction(bookmarkObj);
            if(PDLayer.PDActionIsValid(action) == PD_TRUE)
            {
                ushort subType = PDLayer.PDActionGetSubtype(action);
                bookmark.SetBookmarkType(InternalModelUtil.GetString(subType));
                // Only GoTo, GoToR and GoToE actions get a destination; other action types keep
                // just the subtype name set above, and a bookmark without a valid action gets
                // neither.
                if(subType == ASLayer.ASAtomFromString("GoTo")
                        || subType == ASLayer.ASAtomFromString("GoToR")
                        || subType == ASLayer.ASAtomFromString("GoToE"))
                {
                    bookmark.SetDestination(InternalModelUtil.GetActionViewDestination(model, pdDoc, action));
                }
            }

            var modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[bookmark.GetID()];
            modelElementInfo.SetAcrobatParentID(acrobatParentID);
            modelElementInfo.SetIndexWithinAcrobatParent(indexWithinAcrobatParent);
            modelElementInfo.SetModelParentID(modelParentID);
            modelElementInfo.flatIndex = bookmarkFlatIndex++;
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateBookmark", "Finish");
            return bookmark;
        }

        private ushort RoleMapEnumProcCallback(OPAQUE_64_BITS keyObj, OPAQUE_64_BITS value, IntPtr clientData)
        {
            // Called by CosObjEnumFunction once per role map entry; roleMapChildrenCount gives
            // each entry its index in enumeration order, and returning 1 lets the enumeration
            // continue with the next entry.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "RoleMapEnumProcCallback", "Begin");
            int newParentID = roleMap.GetID();
            IEntry roleMapEntry = CreateRoleMapEntry(keyObj, value, newParentID, roleMapChildrenCount++, newParentID);
            roleMap.InternalAppendChildElement(roleMapEntry);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "RoleMapEnumProcCallback", "Finish");
            return 1;
        }

        private void BuildRoleMap()
        {
            // Enumerates the role map dictionary only when the tree root reports one; the delegate
            // built here is what the native enumeration calls back for each key and value.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildRoleMap", "Begin");
            OPAQUE_64_BITS pdRoleMap = CosLayer.CosNewNull();

            if(PDSLayer.PDSTreeRootGetRoleMap(pdsStructTreeRoot, ref pdRoleMap) == PD_TRUE)
            {
                IntPtr clientData = InternalModelUtil.NULL;
                CosObjEnumProc roleMapEnumProc = new CosObjEnumProc(RoleMapEnumProcCallback);
                CosLayer.CosObjEnumFunction(pdRoleMap, roleMapEnumProc, clientData);
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildRoleMap", "Finish");
        }

        private IEntry CreateRoleMapEntry(OPAQUE_64_BITS keyObj, OPAQUE_64_BITS value, int acrobatParentID, int indexWithinAcrobatParent, int modelParentID)
        {
            // The key name becomes the entry's custom tag and the value name its mapped-to string;
            // both are read with CosNameValue, so both are taken as Cos names.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateRoleMapEntry", "Begin");
            IEntry entry = (IEntry)model.Create(ElementType.Entry, true);
            ushort keyName = CosLayer.CosNameValue(keyObj);
            entry.SetCustomTag(InternalModelUtil.GetPdsElementTypeNameFromAtom(keyName));

            ushort valName = CosLayer.CosNameValue(value);
            entry.SetMappedTo(InternalModelUtil.GetString(valName));

            var modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[entry.GetID()];
            modelElementInfo.SetAcrobatParentID(acrobatParentID);
            modelElementInfo.SetIndexWithinAcrobatParent(indexWithinAcrobatParent);
            modelElementInfo.SetModelParentID(modelParentID);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateRoleMapEntry", "Finish");
            return entry;
        }

        private void BuildUntaggedContent()
        {
            // Records document-wide facts, then walks every page in order to create its page
            // element, its annotations and its content, placing all content not claimed by the tag
            // pass into artifacts.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildUntaggedContent", "Begin");
            IInternalDoc doc = (IInternalDoc)model.GetDoc();
            int pageCnt = PDLayer.PDDocGetNumPages(pdDoc);
            doc.SetNumberOfPages(pageCnt);

            //set session id
            doc.SetSessionID(InternalModelUtil.GetSessionID());

            // Set PDF Version
            doc.SetPdfVersion(InternalModelUtil.GetPdfVersion(pdDoc, this.catalogDict));

            //set acrobat file path
            var asText = ASLayer.ASTextNew();
            // The file path is converted through an ASText object to a UTF-16 string; the ASText
            // is destroyed only after Marshal.PtrToStringUni has copied the string out.
            ASLayer.ASFileSysDisplayASTextFromPath(InternalModelUtil.NULL, this.model.GetASPathName(), asText);
            var asTextUnicode = ASLayer.ASTextGetUnicode(asText);
            doc.SetAcrobatFilePath(Marshal.PtrToStringUni(asTextUnicode));
            ASLayer.ASTextDestroy(asText);

            var pages = doc.GetUntaggedContent().GetPages();
            for(int i = 0; i < pageCnt; i++)
            {
                // Content and annotation flat indices restart for every page, so they order
                // elements within one page only.
                pageContentFlatIndex = 0;
                pageAnnotationFlatIndex = 0;
                IntPtr pdPage = PDLayer.PDDocAcquirePage(pdDoc, i);
                try
                {
                    // The page index serves as page number and as index within the pages
                    // container, and the page is registered by number before its annotations and
                    // content are built.
                    IPage page = CreatePage(pdPage, i, pages.GetID(), i);
                    elementCollections.pages.Add(page.GetNumber(), page);
                    // Annotations are read before the page content and use their own counter, so
                    // their order has no effect on content flat indices.
                    BuildUntaggedAnnotations(pdPage, page);
                    // The acquired content is walked with containing stream -1 and no enclosing
                    // form, matching the -1 stream ID the tag pass uses for content drawn directly
                    // on the page.
                    IntPtr pdeContent = PDLayer.PDPageAcquirePDEContent(pdPage, pluginExtension);
                    BuildArtifacts(pdeContent, page, page, null, false, -1, -1);

                    pages.InternalAppendChildElement(page);
                    var modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[page.GetID()];
                    modelElementInfo.SetModelParentID(pages.GetID());
                }
                catch(Exception e)
                {
                    // On failure the content and page are released before the exception is
                    // rethrown, so a failing page does not leave them acquired; on success the
                    // same releases run after the try block.
                    PDLayer.PDPageReleasePDEContent(pdPage, pluginExtension);
                    PDLayer.PDPageRelease(pdPage);
                    throw e;
                }

                PDLayer.PDPageReleasePDEContent(pdPage, pluginExtension);
                PDLayer.PDPageRelease(pdPage);
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildUntaggedContent", "Finish");
        }

        private IPage CreatePage(IntPtr pdPage, int pageNum, int acrobatParentID, int indexWithinAcrobatParent)
        {
            // Creates a page element, copies its tab order name, any of the five page boxes the
            // SDK reports, its display duration, transition flag and rotation, and gives it the
            // next document-wide page flat index; its model parent is set by the caller after
            // appending.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreatePage", "Begin");
            IPage page = (IPage)model.Create(ElementType.Page, true);
            page.SetNumber(pageNum);
            OPAQUE_64_BITS pdPageCosObj = PDLayer.PDPageGetCosObj(pdPage);

            OPAQUE_64_BITS pdTabs = CosLayer.CosDictGet(pdPageCosObj, ASLayer.ASAtomFromString("Tabs"));
            if(CosLayer.CosObjGetType(pdTabs) == CosNameType)
            {
                page.SetTabs(InternalModelUtil.GetString(CosLayer.CosNameValue(pdTabs)));
            }

            ASFixedRect bbox = new ASFixedRect();
            // Each box is set only when PDPageGetBox reports success, so boxes the page lacks stay
            // unset on the model.
            if(PDLayer.PDPageGetBox(pdPage, ASLayer.ASAtomFromString("MediaBox"), ref bbox) == PD_TRUE)
            {
                page.SetMediaBox(bbox);
            }

            bbox = new ASFixedRect();
            if(PDLayer.PDPageGetBox(pdPage, ASLayer.ASAtomFromString("CropBox"), ref bbox) == PD_TRUE)
            {
                page.SetCropBox(bbox);
            }

            bbox = new ASFixedRect();
            if(PDLayer.PDPageGetBox(pdPage, ASLayer.ASAtomFromString("BleedBox"), ref bbox) == PD_TRUE)
            {
                page.SetBleedBox(bbox);
            }

            bbox = new ASFixedRect();
            if(PDLayer.PDPageGetBox(pdPage, ASLayer.ASAtomFromString("ArtBox"), ref bbox) == PD_TRUE)
            {
                page.SetArtBox(bbox);
            }

            bbox = new ASFixedRect();
            if(PDLayer.PDPageGetBox(pdPage, ASLayer.ASAtomFromString("TrimBox"), ref bbox) == PD_TRUE)
            {
                page.SetTrimBox(bbox);
            }

            page.SetDuration(ASLayer.ASFixedToFloat(PDLayer.PDPageGetDuration(pdPage)));
            page.SetHasTransition(PDLayer.PDPageHasTransition(pdPage) == PD_TRUE);

            // For the page shown in the view this reads 0 when DoBuildModel cleared its rotation;
            // DoBuildModel overwrites the value with the saved rotation after all passes.
            page.SetOriginalRotate(PDLayer.PDPageGetRotate(pdPage));

            var modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[page.GetID()];
            modelElementInfo.SetAcrobatParentID(acrobatParentID);
            modelElementInfo.SetIndexWithinAcrobatParent(indexWithinAcrobatParent);
            modelElementInfo.flatIndex = pageFlatIndex++;

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreatePage", "Finish");
            return page;
        }

        private void BuildUntaggedAnnotations(IntPtr pdPage, IPage page)
        {
            // Builds the page's annotation list in annotation-array order; annotations already
            // created by the tag pass are reused and only get page-side position data, while the
            // rest become untagged annotations under the page's annotations container.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildUntaggedAnnotations", "Begin");
            int pageElementID = page.GetID();
            int annotationsID = page.GetAnnotations().GetID();
            int pageNumber = page.GetNumber();

            var annotations = page.GetAnnotations();

            int pdAnnotCnt = PDLayer.PDPageGetNumAnnots(pdPage);
            if(pdAnnotCnt > 0)
            {
                IList annotList = new ArrayList();
                // The list is registered only when the page has annotations, so pages without any
                // have no pageNumToAnnotations entry.
                elementCollections.pageNumToAnnotations[pageNumber] = annotList;
                for(int i = 0; i < pdAnnotCnt; i++)
                {
                    OPAQUE_64_BITS pdAnnot = PDLayer.PDPageGetAnnot(pdPage, i);
                    // The tag pass wrote the model ID into each tagged annotation's dictionary;
                    // reading it here also removes it, and -1 means the annotation was not reached
                    // from a tag.
                    int id = RemoveCommonLookTaggedEntry(pdAnnot);
                    if(id != -1)
                    {
                        // A tagged annotation keeps its tag as model parent and is not appended to
                        // the page's annotations container; it only gets the page as Acrobat
                        // parent, its array index and a flat index, and joins the page's
                        // annotation list.
                        var modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[id];
                        modelElementInfo.SetAcrobatParentID(pageElementID);
                        modelElementInfo.SetIndexWithinAcrobatParent(i);
                        modelElementInfo.flatIndex = pageAnnotationFlatIndex++;
                        annotList.Add(modelElementInfo.modelElement);
                        continue;
                    }

                    // Both branches draw from the same counter, so flat indices follow the
                    // annotation array: annotations [tagged X, untagged Y] give X 0 and Y 1.
                    IAnnotation annotation = CreateAnnotation(pdAnnot, pageNumber, pageElementID, i, annotationsID);
                    annotations.InternalAppendChildElement(annotation);
                    var modelElementInfo1 = (ModelElementInfo)elementCollections.modelElementsInfo[annotation.GetID()];
                    modelElementInfo1.flatIndex = pageAnnotationFlatIndex++;
                    annotList.Add(annotation);
                }
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildUntaggedAnnotations", "Finish");
        }

        private IArtifact CreateArtifact(IntPtr pdeArtifact, int pageNum, int acrobatParentID, int indexWithinAcrobatParent, int modelParentID, bool optional)
        {
            // Creates an artifact under the page's artifacts container. A NULL PDE pointer makes a
            // grouping artifact for loose content; a real Artifact container also gets its
            // optional-content state and the Type, Subtype and Attached entries of its property
            // dictionary.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateArtifact", "Begin");
            IArtifact artifact = (IArtifact)model.Create(ElementType.Artifact, true);
            artifact.SetPageNumber(pageNum);
            artifact.SetOptional(optional);
            var modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[artifact.GetID()];
            modelElementInfo.SetAcrobatParentID(acrobatParentID);
            modelElementInfo.SetIndexWithinAcrobatParent(indexWithinAcrobatParent);
            modelElementInfo.SetModelParentID(modelParentID);

            if(pdeArtifact != InternalModelUtil.NULL)
            {
                artifact.SetActualArtifact(true);

                // Membership in an optional content group marks the artifact optional whatever the
                // caller passed.
                if(InternalModelUtil.IsOptionalContentGroupMember(pdeArtifact, PDELayer.PDEElementGetOCMD))
                {
                    optional = true;
                    artifact.SetOptionalContentGroupMember(true);
                    artifact.SetOptional(true);
                }

                OPAQUE_64_BITS pdeArtifactDict = CosLayer.CosNewNull();
                ushort type = 0;
                // Properties come only from a dictionary attached to the marked content; without
                // one, type, subtype and attached stay unset.
                if(PDELayer.PDEContainerGetDict(pdeArtifact, ref pdeArtifactDict, ref type) == PD_TRUE)
                {
                    OPAQUE_64_BITS pdeArtifactType = CosLayer.CosDictGet(pdeArtifactDict, ASLayer.ASAtomFromString("Type"));
                    if(CosLayer.CosObjGetType(pdeArtifactType) == CosNameType)
                    {
                        artifact.SetArtifactType(InternalModelUtil.GetString(CosLayer.CosNameValue(pdeArtifactType)));
                    }

                    OPAQUE_64_BITS pdeArtifactSubtype = CosLayer.CosDictGet(pdeArtifactDict, ASLayer.ASAtomFromString("Subtype"));
                    if(CosLayer.CosObjGetType(pdeArtifactSubtype) == CosNameType)
                    {
                        artifact.SetSubtype(InternalModelUtil.GetString(CosLayer.CosNameValue(pdeArtifactSubtype)));
                    }

                    OPAQUE_64_BITS pdeArtifactAttached = CosLayer.CosDictGet(pdeArtifactDict, ASLayer.ASAtomFromString("Attached"));
                    if(CosLayer.CosObjGetType(pdeArtifactAttached) == CosArrayType)
                    {
                        // Attached names are joined with commas and no spaces; [/Top /Left]
                        // becomes "Top,Left".
                        StringBuilder valueString = new StringBuilder();
                        for(int i = 0, cnt = CosLayer.CosArrayLength(pdeArtifactAttached); i < cnt; ++i)
                        {
                            string subValue = InternalModelUtil.GetString(CosLayer.CosNameValue(CosLayer.CosArrayGet(pdeArtifactAttached, i)));
                            valueString.Append(subValue);
                            if(i + 1 < cnt)
                            {
                                valueString.Append(',');
                            }
                        }
                        artifact.SetAttached(valueString.ToString());
                    }
                }
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateArtifact", "Finish");
            return artifact;
        }

        private IMarkedContainer GetTaggedMarkedContainer(IntPtr pdeContainer, int pageNum, int containingStmID)
        {
            // Finds the container the tag pass created for this marked content by reading its MCID
            // and building the same key the tag pass used. Returns null when there is no property
            // dictionary, no integer MCID or no stored container, since the Hashtable indexer
            // returns null for a missing key.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "GetTaggedMarkedContainer", "Begin");
            OPAQUE_64_BITS pdeDict = CosLayer.CosNewNull();
            ushort type = 0;
            if(PDELayer.PDEContainerGetDict(pdeContainer, ref pdeDict, ref type) == PD_TRUE)
            {
                OPAQUE_64_BITS pdeMCID = CosLayer.CosDictGet(pdeDict, ASLayer.ASAtomFromString("MCID"));
                if(CosLayer.CosObjGetType(pdeMCID) == CosIntegerType)
                {
                    int mcid = CosLayer.CosIntegerValue(pdeMCID);
                    // containingStmID is -1 for content drawn on the page and a form XObject's Cos
                    // object ID inside a form; the tag pass produces -1 for direct content by
                    // casting uint.MaxValue to int, which gives -1 in the default unchecked
                    // context, so both sides build equal keys.
                    var key = new TaggedMarkedContainerKey(pageNum, mcid, containingStmID);
                    IMarkedContainer value = (IMarkedContainer)taggedMarkedContainerKeyToContainer[key];
                    ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "GetTaggedMarkedContainer", "Finish");
                    return value;
                }
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "GetTaggedMarkedContainer", "Finish");
            return null;
        }

        private void UpdateTaggedContainerChildrenInfo(IMarkedContainer markedContainer, bool setAsOptional, int nearestUntaggedFormXObjID)
        {
            // Called when the page walk reaches a tagged container: gives each element in the
            // container's recorded child list its flat index in that order, passes optional state
            // down, and finishes bounding boxes and form matrices whose enclosing untagged
            // transforms are only now known from formXObjIDToTransformedMatrix.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "UpdateTaggedContainerChildrenInfo", "Begin");
            IList taggedContainerChildrenList = (IList)taggedContainerToChildren[markedContainer.GetID()];
            // textID remembers the last text element seen, so each text element gets its flat
            // index once, just before its first run; runs r1, r2 of T followed by r3 of U give T,
            // r1, r2, U, r3.
            int textID = -1;
            for(int i = 0, cnt = taggedContainerChildrenList.Count; i < cnt; i++)
            {
                IPageContentElement child = (IPageContentElement)taggedContainerChildrenList[i];
                ElementType elementType = child.GetElementType();
                // Form XObjects with content appear in the list before the content drawn inside
                // them, so their accumulated matrix is stored here before any later item looks up
                // this form's ID.
                if(elementType == ElementType.FormXObject && ((IFormXObject)child).HasContent())
                {
                    if(setAsOptional)
                    {
                        child.SetOptional(true);
                    }

                    var formXObjChildElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[child.GetID()];
                    formXObjChildElementModelInfo.flatIndex = pageContentFlatIndex++;

                    // The info record is updated in place: the form's own matrix is combined with
                    // the nearest enclosing tagged form's accumulated matrix if it has one, else
                    // with the nearest untagged form from the page walk, else kept as is; the
                    // result is stored for deeper forms.
                    FormXObjectMatrixInfo info = taggedFormXObjIDToSimpleMatrixInfo[child.GetID()];
                    // This form XObject is directly under a tagged MC, so concatenate the simple transform information with the matrix of its nearest untagged parent form XObject
                    if(info.nearestFormXObjID != -1)
                    {
                        ASFixedMatrix parentFormMatrix = formXObjIDToTransformedMatrix[info.nearestFormXObjID];
                        ASLayer.ASFixedMatrixConcat(ref info.formMatrix, ref parentFormMatrix, ref info.formMatrix);
                    }
                    // This form XObject is directly under a tagged MC inside an untagged parent form XObject, so concatenate the simple transform information with the matrix of its nearest untagged parent form XObject
                    else if(nearestUntaggedFormXObjID != -1 )
                    {
                        ASFixedMatrix parentFormMatrix = formXObjIDToTransformedMatrix[nearestUntaggedFormXObjID];
                        ASLayer.ASFixedMatrixConcat(ref info.formMatrix, ref parentFormMatrix, ref info.formMatrix);
                    }

                    //store the tarnformMatrix for future use
                    this.formXObjIDToTransformedMatrix[child.GetID()] = info.formMatrix;
                }
                else if(elementType == ElementType.TextRun)
                {
                    ITextRun textRun = (ITextRun)child;
                    if(setAsOptional)
                    {
                        textRun.SetOptional(true);
                    }

                    var textRunModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[textRun.GetID()];
                    // Text elements themselves are not in the list, since GroupTextRuns added only
                    // their runs; the text is reached through the run's Acrobat parent ID set in
                    // CreateTextRun.
                    if(textRunModelInfo.GetAcrobatParentID() != textID)
                    {
                        textID = textRunModelInfo.GetAcrobatParentID();
                        var textModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[textRunModelInfo.GetAcrobatParentID()];
                        if(setAsOptional)
                        {
                            ((IInternalText)textModelInfo.modelElement).SetOptional(true);
                        }
                        textModelInfo.flatIndex = pageContentFlatIndex++;
                    }

                    textRunModelInfo.flatIndex = pageContentFlatIndex++;

                    // The same choice as for forms: the nearest tagged form's matrix first, then
                    // the untagged one from the page walk, otherwise the clipped box is used
                    // unchanged.
                    LeafElementBBoxInfo info = taggedLeafElementIDToBBoxInfo[child.GetID()];
                    // This text run is under a tagged MC, so transform its clipped BBox with the matrix of its nearest untagged parent form XObject
                    if(info.nearestFormXObjID != -1)
                    {
                        ASFixedMatrix parentFormMatrix = formXObjIDToTransformedMatrix[info.nearestFormXObjID];
                        ASLayer.ASFixedMatrixTransformRect(ref info.clippedBBox, ref parentFormMatrix, ref info.clippedBBox);
                    }
                    // This text run is under a tagged MC inside an untagged parent form XObject, so transform its clipped BBox with the matrix of the untagged parent form XObject
                    else if(nearestUntaggedFormXObjID != -1)
                    {
                        ASFixedMatrix parentFormMatrix = formXObjIDToTransformedMatrix[nearestUntaggedFormXObjID];
                        ASLayer.ASFixedMatrixTransformRect(ref info.clippedBBox, ref parentFormMatrix, ref info.clippedBBox);

                    }

                    textRun.SetBBox(info.clippedBBox);
                }
                else
                {
                    if(setAsOptional)
                    {
                        child.SetOptional(true);
                    }

                    var childElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[child.GetID()];
                    childElementModelInfo.flatIndex = pageContentFlatIndex++;

                    // A nested container gets the same optional flag and untagged form ID, and its
                    // children are numbered right after it.
                    if(elementType == ElementType.MarkedContainer)
                    {
                        UpdateTaggedContainerChildrenInfo((IMarkedContainer)child, setAsOptional, nearestUntaggedFormXObjID);
                    }
                    else
                    {
                        // Other leaves use the clipped box recorded in the tag pass; the
                        // Dictionary indexer throws KeyNotFoundException if no box was recorded
                        // for this ID.
                        LeafElementBBoxInfo info = taggedLeafElementIDToBBoxInfo[child.GetID()];
                        // This leaf element is under a tagged MC, so transform its clipped BBox with the matrix of its nearest untagged parent form XObject
                        if(info.nearestFormXObjID != -1)
                        {
                            ASFixedMatrix parentFormMatrix = formXObjIDToTransformedMatrix[info.nearestFormXObjID];
                            ASLayer.ASFixedMatrixTransformRect(ref info.clippedBBox, ref parentFormMatrix, ref info.clippedBBox);
                        }
                        // This leaf element is under a tagged MC inside an untagged parent form XObject, so transform its clipped BBox with the matrix of the untagged parent form XObject
                        else if(nearestUntaggedFormXObjID != -1)
                        {
                            ASFixedMatrix parentFormMatrix = formXObjIDToTransformedMatrix[nearestUntaggedFormXObjID];
                            ASLayer.ASFixedMatrixTransformRect(ref info.clippedBBox, ref parentFormMatrix, ref info.clippedBBox);
                        }

                        child.SetBBox(info.clippedBBox);
                    }

                }
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "UpdateTaggedContainerChildrenInfo", "Finish");
        }

        private void BuildArtifacts(IntPtr pdeContent, IModelElement contentOwnerModelElement, IPage page, IArtifact artifact, bool optional, int containingStmID, int nearestFormXObjID)
        {
            // Walks one PDE content list of a page, container or form XObject in drawing order.
            // Tagged containers from the tag pass are positioned, real Artifact containers and
            // untagged containers are descended into, form XObjects with content are descended
            // into with their accumulated matrix, and all other elements are collected into
            // artifacts. artifact is the one currently collecting loose elements, or null when the
            // next loose element must start a new one.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildArtifacts", "Begin");
            int pageNum = page.GetNumber();
            int ownerID = contentOwnerModelElement.GetID();
            IArtifacts pageArtifacts = page.GetArtifacts();
            int pageArtifactsID = pageArtifacts.GetID();
            // 0 stands for no current artifact and is replaced once an artifact is created below.
            int artifactID = artifact == null ? 0 : artifact.GetID();

            int cnt = PDELayer.PDEContentGetNumElems(pdeContent);
            for(int i = 0; i < cnt; i++)
            {
                IntPtr pdeElement = PDELayer.PDEContentGetElem(pdeContent, i);

                // Elements whose type maps to None get no model element; their position still
                // counts in i, so indices keep matching the PDE list.
                ElementType type = InternalModelUtil.GetPDEContentElementType(pdeElement);
                if(type != ElementType.None)
                {
                    if(type == ElementType.MarkedContainer)
                    {
                        // Any marked container ends the current run of loose content; [path, path,
                        // container, path] yields one artifact holding two paths, then the
                        // container, then a second artifact holding one path.
                        artifact = null;
                        // The stored container already has its tag and child list from the tag
                        // pass; here it only gets its page-side parent, index and flat index.
                        IMarkedContainer taggedMarkedContainer = GetTaggedMarkedContainer(pdeElement, pageNum, containingStmID);
                        if(taggedMarkedContainer != null)
                        {
                            var modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[taggedMarkedContainer.GetID()];
                            modelElementInfo.SetAcrobatParentID(ownerID);
                            modelElementInfo.SetIndexWithinAcrobatParent(i);
                            modelElementInfo.flatIndex = pageContentFlatIndex++;

                            // Flags the original actual-artifact ancestor of the tagged container,
                            // if there is one, as holding nested tagged content.
                            HandleTaggedMarkedContainerNestedInArtifact(taggedMarkedContainer);

                            // Optional state from an enclosing container is pushed onto a tagged
                            // container that is not optional yet, and then onto all its recorded
                            // children.
                            bool setTaggedContainerChildrenAsOptional = false;
                            if(optional && !taggedMarkedContainer.IsOptional())
                            {
                                setTaggedContainerChildrenAsOptional = true;
                                taggedMarkedContainer.SetOptional(true);
                            }

                            UpdateTaggedContainerChildrenInfo(taggedMarkedContainer, setTaggedContainerChildrenAsOptional, nearestFormXObjID);
                        }
                        else
                        {
                            // Untagged marked content named Artifact becomes a real artifact, and
                            // its content is walked with that artifact as owner and collector, so
                            // loose elements inside join it instead of forming a separate
                            // artifact.
                            if(PDELayer.PDEContainerGetMCTag(pdeElement) == ASLayer.ASAtomFromString("Artifact"))
                            {
                                IArtifact newArtifact = CreateArtifact(pdeElement, pageNum, ownerID, i, pageArtifactsID, optional);
                                pageArtifacts.InternalAppendChildElement(newArtifact);
                                var artifactInfo = (ModelElementInfo)elementCollections.modelElementsInfo[newArtifact.GetID()];
                                artifactInfo.flatIndex = pageContentFlatIndex++;
                                BuildArtifacts(PDELayer.PDEContainerGetContent(pdeElement), newArtifact, page, newArtifact, newArtifact.IsOptional(), containingStmID, nearestFormXObjID);
                            }
                            else
                            {
                                // Other untagged marked content becomes a marked container with no
                                // model parent; its content is walked with no collector, so loose
                                // elements inside form new artifacts whose Acrobat parent is this
                                // container.
                                IMarkedContainer markedContainer = (IMarkedContainer)CreatePageContentElement(pdeElement, ElementType.MarkedContainer, pageNum, ownerID, i, -1, optional);
                                var markerModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[markedContainer.GetID()];
                                markerModelInfo.flatIndex = pageContentFlatIndex++;
                                BuildArtifacts(PDELayer.PDEContainerGetContent(pdeElement), markedContainer, page, null, markedContainer.IsOptional(), containingStmID, nearestFormXObjID);
                            }
                        }
                    }
                    else
                    {
                        IPageContentElement pageContentElement = CreatePageContentElement(pdeElement, type, pageNum, ownerID, i, -1, optional);
                        // Form XObjects without content fall to the leaf branch and are collected
                        // like any other drawn element.
                        if(type == ElementType.FormXObject && ((IFormXObject)pageContentElement).HasContent())
                        {
                            ASFixedMatrix matrix = new ASFixedMatrix();
                            PDELayer.PDEFormGetMatrix(pdeElement, ref matrix);

                            //assess the transforMatrix if it's the nested form-xobject
                            if(nearestFormXObjID != -1)
                            {
                                // For a nested form, the parent form's accumulated matrix, stored
                                // when the parent was met, is combined with this form's matrix; at
                                // top level the form's own matrix is stored unchanged.
                                ASFixedMatrix parentFormMatrix = formXObjIDToTransformedMatrix[nearestFormXObjID];
                                ASLayer.ASFixedMatrixConcat(ref matrix, ref parentFormMatrix, ref matrix);
                            }

                            //store the transforMatrix for future use
                            formXObjIDToTransformedMatrix[pageContentElement.GetID()] = matrix;

                            var formXObjPCEModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[pageContentElement.GetID()];
                            formXObjPCEModelInfo.flatIndex = pageContentFlatIndex++;
                            OPAQUE_64_BITS pdeFormDict = CosLayer.CosNewNull();
                            PDELayer.PDEFormGetCosObj(pdeElement, ref pdeFormDict);
                            IntPtr pdeFormContent = PDELayer.PDEFormGetContent(pdeElement);
                            // The form's content is walked with the form's Cos object ID as
                            // containing stream, so tagged containers inside it match keys built
                            // from that stream in the tag pass, and with this form as nearest
                            // form. The current artifact is passed in, but an artifact the inner
                            // call creates stays local to that call.
                            BuildArtifacts(pdeFormContent, pageContentElement, page, artifact, pageContentElement.IsOptional(), (int)CosLayer.CosObjGetID(pdeFormDict), pageContentElement.GetID());
                            // The content obtained with PDEFormGetContent is released once the
                            // walk of it returns.
                            PDELayer.PDERelease(pdeFormContent);
                        }
                        else
                        {
                            // The grouping artifact is created lazily at the first loose element
                            // after a marked container or at the start of the list; its Acrobat
                            // parent and index are those of that first element.
                            if(artifact == null)
                            {
                                artifact = CreateArtifact(InternalModelUtil.NULL, pageNum, ownerID, i, pageArtifactsID, optional);
                                pageArtifacts.InternalAppendChildElement(artifact);
                                artifactID = artifact.GetID();
                                var artifactModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[artifactID];
                                artifactModelInfo.flatIndex = pageContentFlatIndex++;
                            }

                            ((ModelElementInfo)elementCollections.modelElementsInfo[pageContentElement.GetID()]).SetModelParentID(artifactID);
                            // The element's model parent becomes the artifact, and its flat index
                            // is taken after the artifact's own, so an artifact always precedes
                            // its content.
                            artifact.InternalAppendChildElement(pageContentElement);

                            var pageContentElementModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[pageContentElement.GetID()];
                            pageContentElementModelInfo.flatIndex = pageContentFlatIndex++;

                            if(type == ElementType.InternalText)
                            {
                                IInternalText text = (IInternalText)pageContentElement;
                                IDictionary<int, LeafElementBBoxInfo> textRunIDToBBoxInfo = new Dictionary<int, LeafElementBBoxInfo>();
                                // Run boxes go into a fresh local dictionary rather than the
                                // tag-pass table, because untagged runs get their boxes set right
                                // below.
                                BuildText(pdeElement, text, optional, nearestFormXObjID, textRunIDToBBoxInfo);

                                // Each run's clipped box is mapped through the enclosing form's
                                // accumulated matrix, if any, and set; runs take flat indices
                                // after their text element.
                                foreach(ITextRun textRun in text)
                                {
                                    LeafElementBBoxInfo info = textRunIDToBBoxInfo[textRun.GetID()];
                                    if(nearestFormXObjID != -1)
                                    {
                                        ASFixedMatrix parentFormMatrix = formXObjIDToTransformedMatrix[nearestFormXObjID];
                                        ASLayer.ASFixedMatrixTransformRect(ref info.clippedBBox, ref parentFormMatrix, ref info.clippedBBox);
                                    }
                                    textRun.SetBBox(info.clippedBBox);
                                    var textRunModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[textRun.GetID()];
                                    textRunModelInfo.flatIndex = pageContentFlatIndex++;
                                }

                                // Moves the runs into a Text group, merging with the previous
                                // sibling when that is already a Text group; null means no extra
                                // list needs the runs.
                                GroupTextRuns(text, null);
                            }
                            else
                            {
                                // The clipped box is built from the element's clip and its box; a
                                // form XObject without content uses PDEFormGetBBox instead of
                                // PDEElementGetBBox.
                                var clippedBBox = InternalModelUtil.GetPdeElementClippedBBox(PDELayer.PDEElementGetClip(pdeElement),
                                type != ElementType.FormXObject ? InternalModelUtil.GetBBox(pdeElement, PDELayer.PDEElementGetBBox) : InternalModelUtil.GetBBox(pdeElement, PDELayer.PDEFormGetBBox));

                                if(nearestFormXObjID != -1)
                                {
                                    ASFixedMatrix parentFormMatrix = formXObjIDToTransformedMatrix[nearestFormXObjID];
                                    ASLayer.ASFixedMatrixTransformRect(ref clippedBBox, ref parentFormMatrix, ref clippedBBox);
                                }
                                pageContentElement.SetBBox(clippedBBox);
                            }
                        }
                    }
                }
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildArtifacts", "Finish");
        }

        private void HandleTaggedMarkedContainerNestedInArtifact(IMarkedContainer taggedMarkedContainer)
        {
            // Looks up the original actual-artifact ancestor and marks it as holding a nested
            // tagged container; nothing changes when there is no such ancestor.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "HandleTaggedMarkedContainerNestedInArtifact", "Begin");
            IArtifact originalActualArtifactAncestor = InternalModelUtil.GetOriginalActualArtifactAncestor(taggedMarkedContainer);
            if(originalActualArtifactAncestor != null)
            {
                originalActualArtifactAncestor.SetActualArtifactWithNestedTaggedContainer(true);
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "HandleTaggedMarkedContainerNestedInArtifact", "Finish");
        }

        private void GroupTextRuns(IInternalText text, IList textRunList)
        {
            // Replaces a transient InternalText element with a Text group holding its runs. When
            // the previous sibling is already a Text group the runs are appended to it and the
            // InternalText is removed, so consecutive text objects merge: siblings [Text G,
            // InternalText T with r1, r2] leave G holding its own runs plus r1, r2. Otherwise a
            // new Text group takes the InternalText's place and its model parent.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "GroupTextRuns", "Begin");
            IText newGroup;
            var prev = text.GetPreviousSibling();
            if(prev == null || prev.GetElementType() != ElementType.Text)
            {
                newGroup = (IText)model.Create(ElementType.Text, true);
                ((IModelElementContainer)text.GetParent()).ReplaceChildElement(newGroup, text);
                var newGroupModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[newGroup.GetID()];
                var childModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[text.GetID()];
                newGroupModelInfo.SetModelParentID(childModelInfo.GetModelParentID());
            }
            else
            {
                newGroup = (IText)prev;
                ((IModelElementContainer)text.GetParent()).RemoveChildElement(text);
            }

            // Runs are copied out first because the second loop removes them from text, and
            // removing inside an enumeration of text would change the collection being walked; the
            // optional list also receives them here, which is how tagged runs reach a container's
            // child list.
            IList textRuns = new ArrayList();
            foreach(ITextRun textRun in text)
            {
                textRuns.Add(textRun);
                if(textRunList != null)
                {
                    textRunList.Add(textRun);
                }
            }

            int parentID = newGroup.GetID();
            foreach(ITextRun textRun in textRuns)
            {
                var textRunModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[textRun.GetID()];
                // Each run's model parent becomes the group, while its Acrobat parent still names
                // the text element BuildText filled.
                textRunModelInfo.SetModelParentID(parentID);
                text.RemoveChildElement(textRun);
                newGroup.InternalAppendChildElement(textRun);
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "GroupTextRuns", "Finish");
        }

        private void BuildTags()
        {
            // Builds a tag for each kid of the structure tree root in order; each becomes a direct
            // child of the document's tags container, is recorded in rootTagDirectChildren, and is
            // expanded recursively through its kids.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildTags", "Begin");
            // When buidling the model first time lock all pages (except for a very few when putting a tagged content inside artifact)
            var pdPageLocker = new TaggedPdeContainerRetriever(this.model, false);
            int entryCnt = PDSLayer.PDSTreeRootGetNumKids(pdsStructTreeRoot);
            OPAQUE_64_BITS pdsElement = CosLayer.CosNewNull();
            ITags tags = model.GetDoc().GetTags();
            int parentID = tags.GetID();
            for(int i = 0; i < entryCnt; i++)
            {
                PDSLayer.PDSTreeRootGetKid(pdsStructTreeRoot, i, ref pdsElement);
                ITag root = CreateTag(pdsElement, parentID, i, parentID);
                tags.InternalAppendChildElement(root);
                elementCollections.rootTagDirectChildren.Add(root);
                BuildTag(pdsElement, root, pdPageLocker);
            }
            // Ends the locker's work for the pass, covering the pages it acquired while
            // marked-content kids were resolved.
            pdPageLocker.Release(false);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildTags", "Finish");
        }

        private void BuildTag(OPAQUE_64_BITS pdsElement, ITag tag, TaggedPdeContainerRetriever pdPageLocker)
        {
            // Reads each kid of a structure element together with its marked-content info and
            // turns it into a tagged container with its content, a tagged annotation or a child
            // tag, adding each to the tag's direct-children list in kid order.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildTag", "Begin");
            // The list was registered by CreateTag; the Hashtable indexer would give null
            // otherwise, so CreateTag must run for a tag before BuildTag.
            IList taggedChildrenList = (IList)elementCollections.tagIDsToDirectChildren[tag.GetID()];
            ushort keyType = 0;
            OPAQUE_64_BITS childKeyObj = CosLayer.CosNewNull();
            OPAQUE_64_BITS childValueObj = childKeyObj;
            OPAQUE_64_BITS childContainingSTMObj = childKeyObj;
            IntPtr value = InternalModelUtil.NULL;
            int parentID = tag.GetID();
            PDSMCInfo mcInfo = new PDSMCInfo();
            mcInfo.size = InternalModelUtil.PDSMCInfoSize;

            int kidCount = PDSLayer.PDSElementGetNumKids(pdsElement);

            for(int i = 0; i < kidCount; i++)
            {
                // keyType is the kind of the kid as an atom; mcInfo, value and
                // childContainingSTMObj are output values that matter only for the matching kind.
                keyType = PDSLayer.PDSElementGetKidWithMCInfo(pdsElement, i, ref childValueObj, ref mcInfo, ref value, ref childContainingSTMObj);

                //skip handling such tagged stuffs: StructParent(s), StructParents(s) and StructParent(s) as in in 6.15.01.03_D6 document 
                if(keyType == 0 || keyType == 65535)
                {
                    continue;
                }
                else if(keyType == ASLayer.ASAtomFromString("MC"))
                {
                    // The page is acquired through the locker before its content is read; the
                    // locker's Release call at the end of BuildTags ends that.
                    int pageNum = PDLayer.PDPageNumFromCosObj(mcInfo.page);
                    pdPageLocker.Acquire(pageNum, false);
                    // Direct page content gets -1 here, since uint.MaxValue cast to int is -1 in
                    // the default unchecked context, and content in a form XObject gets the
                    // containing stream's Cos object ID; the page walk builds the same values.
                    TaggedMarkedContainerKey key = new TaggedMarkedContainerKey(pageNum, mcInfo.mcid, (int)(mcInfo.directContent == 1 ? uint.MaxValue : CosLayer.CosObjGetID(mcInfo.containingStm)));

                    // With both options on, the PDE container pointer comes from the locker for
                    // this key instead of the one returned with the kid.
                    if (this.supportFormXObjectTagging && this.retrieveMcKidPtrFromFile)
                    {
                        value = pdPageLocker.GetTaggedPdeContainer(key);
                    }

                    // The container is registered under its key with an empty child list, which
                    // the content walk below fills.
                    IMarkedContainer markedContainer = CreateTaggedMarkedContainer(value, pageNum, key, parentID);
                    taggedChildrenList.Add(markedContainer);
                    // The container's content starts with no enclosing tagged form (-1) and
                    // inherits the container's optional state.
                    BuildPageContentInTagStream(PDELayer.PDEContainerGetContent(value), markedContainer, tag, (IList)taggedContainerToChildren[markedContainer.GetID()], markedContainer.IsOptional(), -1);
                }
                else if(keyType == ASLayer.ASAtomFromString("OBJR"))
                {
                    // An invalid annotation reference is skipped without a model element.
                    if(PDLayer.PDAnnotIsValid(childValueObj) == PD_TRUE)
                    {
                        OPAQUE_64_BITS pdAnnot = PDLayer.PDAnnotFromCosObj(childValueObj);
                        // The page number of a referenced annotation comes from the containing
                        // object returned with the kid.
                        int pageNum = PDLayer.PDPageNumFromCosObj(childContainingSTMObj);
                        IAnnotation annotation = CreateTaggedAnnotation(pdAnnot, pageNum, parentID);
                        taggedChildrenList.Add(annotation);
                        tag.InternalAppendChildElement(annotation);
                    }
                }
                else if(keyType == ASLayer.ASAtomFromString("StructElem"))
                {
                    // i counts every kid, including containers, annotations and skipped entries,
                    // so a child tag's index is its kid position: with kids [MC, StructElem] the
                    // child tag gets 1.
                    ITag child = CreateTag(childValueObj, parentID, i, parentID);
                    tag.InternalAppendChildElement(child);
                    taggedChildrenList.Add(child);
                    BuildTag(childValueObj, child, pdPageLocker);
                }
                else
                {
                    // Any other kid type aborts the whole build with a ModelException.
                    throw new ModelException("Unexpected tag child type");
                }
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildTag", "Finish");
        }

        private void BuildPageContentInTagStream(IntPtr pdeContent, IPageContentElement contentOwnerModelElement, ITag tag, IList taggedContainerChildrenList, bool optional, int nearestTaggedFormXObjID)
        {
            // Walks the content of a tagged container, or of a form XObject inside one. Nested
            // containers get their own child lists, form XObjects with content are placed in the
            // current list just before their own content, and leaves become direct children of the
            // tag. Leaf boxes and form matrices are only recorded with nearestTaggedFormXObjID,
            // because matrices of untagged forms around the container are computed only in the
            // page pass.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildPageContentInTagStream", "Begin");
            int pageNum = contentOwnerModelElement.GetPageNumber();
            int tagID = tag.GetID();
            int ownerID = contentOwnerModelElement.GetID();
            int cnt = PDELayer.PDEContentGetNumElems(pdeContent);
            for(int i = 0; i < cnt; i++)
            {
                IntPtr pdeElement = PDELayer.PDEContentGetElem(pdeContent, i);
                ElementType type = InternalModelUtil.GetPDEContentElementType(pdeElement);
                if(type != ElementType.None)
                {
                    if(type == ElementType.MarkedContainer)
                    {
                        // A nested container inherits the enclosing optional state and is listed
                        // in the parent's list before its own list is filled, the order
                        // UpdateTaggedContainerChildrenInfo relies on.
                        IMarkedContainer taggedMarkedContainer = (IMarkedContainer)CreatePageContentElement(pdeElement, ElementType.MarkedContainer, pageNum, ownerID, i, -1, optional);
                        taggedContainerChildrenList.Add(taggedMarkedContainer);
                        IList list = new ArrayList();
                        taggedContainerToChildren.Add(taggedMarkedContainer.GetID(), list);
                        BuildPageContentInTagStream(PDELayer.PDEContainerGetContent(pdeElement), taggedMarkedContainer, tag, list, taggedMarkedContainer.IsOptional(), nearestTaggedFormXObjID);
                    }
                    else
                    {
                        IPageContentElement pageContentElement = CreatePageContentElement(pdeElement, type, pageNum, ownerID, i, -1, optional);
                        if(type == ElementType.FormXObject && ((IFormXObject)pageContentElement).HasContent())
                        {
                            ASFixedMatrix matrix = new ASFixedMatrix();
                            PDELayer.PDEFormGetMatrix(pdeElement, ref matrix);
                            // The form's own matrix is saved with the ID of the nearest enclosing
                            // tagged form, -1 at the top of a container.
                            taggedFormXObjIDToSimpleMatrixInfo[pageContentElement.GetID()] = new FormXObjectMatrixInfo(nearestTaggedFormXObjID, matrix);

                            taggedContainerChildrenList.Add(pageContentElement);
                            IntPtr pdeFormContent = PDELayer.PDEFormGetContent(pdeElement);
                            // The form's content goes into the same list and is walked with this
                            // form as nearest tagged form; the content is released afterwards.
                            BuildPageContentInTagStream(pdeFormContent, pageContentElement, tag, taggedContainerChildrenList, optional, pageContentElement.GetID());
                            PDELayer.PDERelease(pdeFormContent);
                        }
                        else
                        {
                            ((ModelElementInfo)elementCollections.modelElementsInfo[pageContentElement.GetID()]).SetModelParentID(tagID);
                            // Leaves, including text and form XObjects without content, are
                            // appended directly to the tag with the tag as model parent, while
                            // their Acrobat parent stays the container or form that drew them.
                            tag.InternalAppendChildElement(pageContentElement);

                            if(type == ElementType.InternalText)
                            {
                                IInternalText text = (IInternalText)pageContentElement;
                                // Run boxes go into the shared tag-pass table and are set later in
                                // UpdateTaggedContainerChildrenInfo; GroupTextRuns adds the runs
                                // to the container's child list.
                                BuildText(pdeElement, text, optional, nearestTaggedFormXObjID, taggedLeafElementIDToBBoxInfo);
                                GroupTextRuns(text, taggedContainerChildrenList);
                            }
                            else
                            {
                                ASFixedRect clippedBBox = InternalModelUtil.GetPdeElementClippedBBox(PDELayer.PDEElementGetClip(pdeElement),
                                       type != ElementType.FormXObject ? InternalModelUtil.GetBBox(pdeElement, PDELayer.PDEElementGetBBox) : InternalModelUtil.GetBBox(pdeElement, PDELayer.PDEFormGetBBox));

                                // Only the clipped box and the nearest tagged form are recorded
                                // now; the final box is set when the page walk reaches the
                                // container.
                                taggedLeafElementIDToBBoxInfo[pageContentElement.GetID()] = new LeafElementBBoxInfo(nearestTaggedFormXObjID, clippedBBox);
                                taggedContainerChildrenList.Add(pageContentElement);
                            }
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildPageContentInTagStream", "Finish");
        }

        private void BuildText(IntPtr pdeText, IInternalText text, bool optional, int nearestFormXObjID, IDictionary<int, LeafElementBBoxInfo> leafElementIDToBBoxInfo)
        {
            // Creates one text run per run in the PDE text element, each with the box of that run
            // clipped by the element's clip; boxes go into the given dictionary, not onto the
            // runs, so the caller decides when to transform and set them.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildText", "Begin");
            IntPtr clip = PDELayer.PDEElementGetClip(pdeText);
            int pageNum = text.GetPageNumber();
            int textID = text.GetID();
            int textRunCnt = PDELayer.PDETextGetNumRuns(pdeText);
            ASFixedRect runBBox = new ASFixedRect();
            for(int i = 0; i < textRunCnt; i++)
            {
                IntPtr textItem = PDELayer.PDETextGetItem(pdeText, (uint)i);
                // runBBox is reused across iterations; each call overwrites it with the current
                // run's box before clipping.
                PDELayer.PDETextGetBBox(pdeText, 1, i, ref runBBox);
                ASFixedRect clippedBBox = InternalModelUtil.GetPdeElementClippedBBox(clip, runBBox);

                int numChars = PDELayer.PDETextRunGetNumChars(pdeText, i);
                ITextRun textRun = CreateTextRun(textItem, pageNum, textID, i, optional, numChars);
                leafElementIDToBBoxInfo[textRun.GetID()] = new LeafElementBBoxInfo(nearestFormXObjID, clippedBBox);

                text.InternalAppendChildElement(textRun);
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildText", "Finish");
        }

        private ITextRun CreateTextRun(IntPtr pdeTextItem, int pageNum, int textID, int indexWithinText, bool optional, int numChars)
        {
            // Reads the run's string and font from the PDE text item, then sets text, splitting
            // and encoding flags, font ID, render mode, character count and orientation; the model
            // parent set here is the text element, later changed to the Text group by
            // GroupTextRuns.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateTextRun", "Begin");
            IntPtr pdFont = InternalModelUtil.NULL;
            bool textSplittable = true;
            bool hasUnicodeEncodingIssues = false;
            // pdFont is an output of this call and is then used to resolve the run's font, so the
            // string must be read before the font lookup.
            string text = InternalModelUtil.GetStringFromPdeTextItem(pdeTextItem, ref pdFont, ref textSplittable, ref hasUnicodeEncodingIssues, numChars);

            ITextRun textRun = (ITextRun)model.Create(ElementType.TextRun, true);
            textRun.SetSplittable(textSplittable);
            textRun.SetPageNumber(pageNum);
            textRun.SetOptional(optional);
            textRun.SetText(text);
            textRun.SetHasUnicodeEncodingIssues(hasUnicodeEncodingIssues);

            int renderMode = -1;
            TextOrientation textOrientation = TextOrientation.Horizontal;
            // renderMode starts at -1 and orientation at horizontal, and keep those values if the
            // helper does not write them.
            var font = GetTextRunFontAndRenderMode(pdeTextItem, pdFont, ref renderMode, ref textOrientation);
            textRun.SetFontID(font.GetID());
            textRun.SetRenderMode(renderMode);
            textRun.SetNumOfChars(numChars);
            textRun.SetTextOrientation(textOrientation);

            var textRunModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[textRun.GetID()];
            textRunModelInfo.SetAcrobatParentID(textID);
            textRunModelInfo.SetIndexWithinAcrobatParent(indexWithinText);
            textRunModelInfo.SetModelParentID(textID);

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateTextRun", "Finish");
            return textRun;
        }

        private IFont GetTextRunFontAndRenderMode(IntPtr pdeTextItem, IntPtr pdFont, ref int renderMode, ref TextOrientation textOrientation)
        {
            // Reads basic font data and the render mode for a run and gets the matching font from
            // the font builder; a font without a parent is appended to the document's fonts
            // container, and the parent check keeps a font that already has one from being
            // appended again.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "GetTextRunFontAndRenderMode", "Begin");
            var basicFontInfo = new InternalModelUtil.BasicFontInfo();
            InternalModelUtil.GetBasicTextRunFontInfoAndRenderMode(pdeTextItem, pdFont, basicFontInfo, ref renderMode, ref textOrientation, fontColorFixedTransformPrecision);
            var font = fontBuilder.GetFont(pdFont, basicFontInfo);
            if(font.GetParent() == null)
            {
                var fontModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[font.GetID()];
                var docFonts = (IInternalFonts)model.GetDoc().GetFonts();
                fontModelInfo.SetModelParentID(docFonts.GetID());
                docFonts.AppendFont(font);
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "GetTextRunFontAndRenderMode", "Finish");
            return font;
        }

        private IPageContentElement CreatePageContentElement(IntPtr pdeElement, ElementType elementType, int pageNum, int acrobatParentID, int indexWithinAcrobatParent, int modelParentID, bool optional)
        {
            // Creates any page content element with page number, optional state and parent links.
            // Marked containers, XObjects and form XObjects also get optional-content membership,
            // and form XObjects get transparency group, Ref and content state, read once per Cos
            // dictionary.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreatePageContentElement", "Begin");
            IPageContentElement pageContentElement = (IPageContentElement)model.Create(elementType, true);
            pageContentElement.SetPageNumber(pageNum);
            if(elementType == ElementType.MarkedContainer || elementType == ElementType.XObject || elementType == ElementType.FormXObject)
            {
                // Membership makes the element optional even when the caller passed false.
                if(InternalModelUtil.IsOptionalContentGroupMember(pdeElement, PDELayer.PDEElementGetOCMD))
                {
                    optional = true;
                    ((IOptionalContentGroupMember)pageContentElement).SetOptionalContentGroupMember(true);
                }

                if(elementType == ElementType.FormXObject)
                {
                    IFormXObject formXObject = (IFormXObject)pageContentElement;
                    OPAQUE_64_BITS pdeFormDict = CosLayer.CosNewNull();
                    PDELayer.PDEFormGetCosObj(pdeElement, ref pdeFormDict);

                    //check if the form-xobject already exists
                    IFormXObject existingFormXObject;
                    // A form met before copies transparency group and Ref state from the first
                    // element for the same Cos dictionary; with tagging support its content state
                    // is copied too and this element is also registered with the cloning handler,
                    // so each model occurrence of a form with content is known there.
                    if(this.formCosToformXObj.TryGetValue(pdeFormDict, out existingFormXObject))
                    {
                        formXObject.SetHasTransparencyGroup(existingFormXObject.HasTransparencyGroup());
                        formXObject.SetRef(existingFormXObject.IsRef());

                        if (this.supportFormXObjectTagging && existingFormXObject.HasContent())
                        {
                            formXObject.SetHasContent(true);
                            this.elementCollections.formXObjectCloningHandler.AddContentFormXObject(pdeFormDict, formXObject);
                        }
                    }
                    else
                    {
                        // The first element for a form is stored before its properties are read,
                        // so later references reuse these results.
                        this.formCosToformXObj[pdeFormDict] = formXObject;

                        //get hastransparencygroup info
                        formXObject.SetHasTransparencyGroup(PDELayer.PDEFormHasXGroup(pdeElement) == PD_TRUE);

                        //get isref info
                        OPAQUE_64_BITS formRef = CosLayer.CosDictGet(pdeFormDict, ASLayer.ASAtomFromString("Ref"));
                        // A form counts as a reference XObject when its dictionary has a /Ref
                        // entry that is a dictionary.
                        formXObject.SetRef(CosLayer.CosObjGetType(formRef) == CosDictType);

                        //get hascontent info for unique indirect form xObjects (if supportFormXObjectTagging is enabled)
                        if (this.supportFormXObjectTagging && !formXObject.IsRef())
                        {
                            // Content is looked for only in non-reference forms when tagging is
                            // supported; a form has content when HasLeafElement finds a leaf in
                            // it, and the content is released after the check. Forms without
                            // content are not descended into by either walk.
                            IntPtr pdeFormContent = PDELayer.PDEFormGetContent(pdeElement);
                            if (InternalModelUtil.HasLeafElement(pdeFormContent))
                            {

                                formXObject.SetHasContent(true);
                                this.elementCollections.formXObjectCloningHandler.AddContentFormXObject(pdeFormDict, formXObject);
                            }
                            PDELayer.PDERelease(pdeFormContent);
                        }
                    }

                }
                else if(elementType == ElementType.XObject)
                {
                    ((IXObject)pageContentElement).SetImage(PDELayer.PDEObjectGetType(pdeElement) == kPDEImage);
                }
            }
            // Set after the membership check, so optional is true when either the caller or the
            // group membership says so.
            pageContentElement.SetOptional(optional);

            var pageContentElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[pageContentElement.GetID()];
            pageContentElementInfo.SetAcrobatParentID(acrobatParentID);
            pageContentElementInfo.SetIndexWithinAcrobatParent(indexWithinAcrobatParent);
            pageContentElementInfo.SetModelParentID(modelParentID);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreatePageContentElement", "Finish");
            return pageContentElement;
        }

        private IMarkedContainer CreateTaggedMarkedContainer(IntPtr pdeContainer, int pageNum, TaggedMarkedContainerKey key, int tagID)
        {
            // Creates the container for a marked-content kid with no page-side parent, index or
            // optional state; BuildArtifacts sets those when it meets the container in page
            // content. An empty child list is registered for the content walk and the key is
            // stored for that lookup; Hashtable.Add throws ArgumentException if two kids produce
            // the same key.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateTaggedMarkedContainer", "Begin");
            IMarkedContainer container = (IMarkedContainer)CreatePageContentElement(pdeContainer, ElementType.MarkedContainer, pageNum, -1, -1, -1, false);
            container.SetMCTag(InternalModelUtil.GetString(PDELayer.PDEContainerGetMCTag(pdeContainer)));
            container.SetTagID(tagID);
            taggedContainerToChildren.Add(container.GetID(), new ArrayList());
            taggedMarkedContainerKeyToContainer.Add(key, container);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateTaggedMarkedContainer", "Finish");
            return container;
        }

        private void AddCommonLookTaggedEntry(OPAQUE_64_BITS cosDict, int modelElementID)
        {
            // Writes the element's model ID as an integer entry into the dictionary under the
            // literal key below, so the page pass can recognise the annotation.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "AddCommonLookTaggedEntry", "Begin");
            CosLayer.CosDictPut(cosDict, ASLayer.ASAtomFromString("CommonLookTaggedElementID"), CosLayer.CosNewInteger(cosDoc, 0, modelElementID));
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "AddCommonLookTaggedEntry", "Finish");
        }

        private int RemoveCommonLookTaggedEntry(OPAQUE_64_BITS cosDict)
        {
            // Reads the integer ID entry and removes it from the dictionary, returning the ID, or
            // -1 when the entry is absent or not an integer; the removal undoes the write made in
            // the tag pass.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "RemoveCommonLookTaggedEntry", "Begin");
            OPAQUE_64_BITS commonlookTaggedElementID = CosLayer.CosDictGet(cosDict, ASLayer.ASAtomFromString("CommonLookTaggedElementID"));
            if(CosLayer.CosObjGetType(commonlookTaggedElementID) == CosIntegerType)
            {
                int modelElementID = CosLayer.CosIntegerValue(commonlookTaggedElementID);
                CosLayer.CosDictRemove(cosDict, ASLayer.ASAtomFromString("CommonLookTaggedElementID"));
                CosLayer.CosObjDestroy(commonlookTaggedElementID);
                ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "RemoveCommonLookTaggedEntry", "Finish");
                return modelElementID;
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "RemoveCommonLookTaggedEntry", "Finish");
            return -1;
        }

        private IAnnotation CreateTaggedAnnotation(OPAQUE_64_BITS pdAnnot, int pageNum, int modelParentID)
        {
            // Creates an annotation with no page-side parent or index, which the page pass fills
            // in when it meets the annotation in its page's list, and marks its dictionary with
            // the model ID so it can be found then.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateTaggedAnnotation", "Begin");
            IAnnotation annotation = CreateAnnotation(pdAnnot, pageNum, -1, -1, modelParentID);
            AddCommonLookTaggedEntry(pdAnnot, annotation.GetID());
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateTaggedAnnotation", "Finish");
            return annotation;
        }

        private IAnnotation CreateAnnotation(OPAQUE_64_BITS pdAnnot, int pageNum, int acrobatParentID, int indexWithinAcrobatParent, int modelParentID)
        {
            // Creates an annotation element and copies its subtype, hidden flag, appearance and
            // contents presence, title, rectangle and optional-content state; widgets and links
            // also get their extended attributes.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateAnnotation", "Begin");
            IAnnotation annotation = (IAnnotation)model.Create(ElementType.Annotation, true);
            annotation.SetPageNumber(pageNum);
            ushort subType = PDLayer.PDAnnotGetSubtype(pdAnnot);
            string subTypeString = InternalModelUtil.GetString(subType);
            annotation.SetSubtype(subTypeString);

            uint flags = PDLayer.PDAnnotGetFlags(pdAnnot);
            annotation.SetHidden((flags & PDAnnotHidden) == PDAnnotHidden);

            OPAQUE_64_BITS pdAnnotCosObj = PDLayer.PDAnnotGetCosObj(pdAnnot);

            // A normal appearance counts only when /AP /N is a dictionary or a stream.
            OPAQUE_64_BITS pdAnnotAP = CosLayer.CosDictGet(pdAnnotCosObj, ASLayer.ASAtomFromString("AP"));
            if(CosLayer.CosObjGetType(pdAnnotAP) == CosDictType)
            {
                OPAQUE_64_BITS normalAppearance = CosLayer.CosDictGet(pdAnnotAP, ASLayer.ASAtomFromString("N"));
                var normalAppearanceType = (eCosType)CosLayer.CosObjGetType(normalAppearance);
                annotation.SetHasNormalAppearance(normalAppearanceType == eCosType.CosDict || normalAppearanceType == eCosType.CosStream);
            }

            // Contents are stored only when /Contents is a string, together with its presence
            // flag.
            OPAQUE_64_BITS pdAnnotContents = CosLayer.CosDictGet(pdAnnotCosObj, ASLayer.ASAtomFromString("Contents"));
            if(CosLayer.CosObjGetType(pdAnnotContents) == CosStringType)
            {
                annotation.SetHasContents(true);
                annotation.SetContents(InternalModelUtil.GetString(pdAnnotContents));
            }

            annotation.SetTitle(InternalModelUtil.GetString(pdAnnot, PDLayer.PDAnnotGetTitle));
            annotation.SetBBox(InternalModelUtil.GetBBox(pdAnnot, PDLayer.PDAnnotGetRect));

            if(InternalModelUtil.IsOptionalContentGroupMember(pdAnnot, PDLayer.PDAnnotGetOCMD))
            {
                annotation.SetOptionalContentGroupMember(true);
                annotation.SetOptional(true);
            }

            // Widgets are read from the annotation's Cos dictionary and links through the
            // annotation handle; the overload is chosen by the cast interface type.
            if(subTypeString == "Widget")
            {
                SetExtendedAttributes(pdAnnotCosObj, (IWidgetAnnotationExtendedAttributes)annotation.GetExtendedAttributes());
            }
            else if(subTypeString == "Link")
            {
                SetExtendedAttributes(pdAnnot, (ILinkAnnotationExtendedAttributes)annotation.GetExtendedAttributes());
            }

            var annotationModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[annotation.GetID()];
            annotationModelInfo.SetAcrobatParentID(acrobatParentID);
            annotationModelInfo.SetIndexWithinAcrobatParent(indexWithinAcrobatParent);
            annotationModelInfo.SetModelParentID(modelParentID);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateAnnotation", "Finish");
            return annotation;
        }

        private void SetExtendedAttributes(OPAQUE_64_BITS pdAnnot, ILinkAnnotationExtendedAttributes linkAnnotationExtendedAttributes)
        {
            // Reads a link's action into the link attributes: a destination for go-to actions, a
            // named action element, a cleaned URI with its IsMap flag, or a script element; other
            // action types leave the target unset.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Begin");
            OPAQUE_64_BITS pdActionObj = PDLayer.PDLinkAnnotGetAction(pdAnnot);
            linkAnnotationExtendedAttributes.SetMap(false);
            if(PDLayer.PDActionIsValid(pdActionObj) == PD_TRUE)
            {
                ushort type = PDLayer.PDActionGetSubtype(pdActionObj);
                if(type == ASLayer.ASAtomFromString("GoTo")
                    || type == ASLayer.ASAtomFromString("GoToR")
                    || type == ASLayer.ASAtomFromString("GoToE"))
                {
                    linkAnnotationExtendedAttributes.SetTarget(InternalModelUtil.GetActionViewDestination(model, pdDoc, pdActionObj));
                }
                else if(type == ASLayer.ASAtomFromString("Named"))
                {
                    INamedAction namedAction = (INamedAction)model.Create(ElementType.NamedAction, true);
                    namedAction.SetNamedAction(InternalModelUtil.GetNamedAction(pdDoc, pdActionObj));
                    linkAnnotationExtendedAttributes.SetTarget(namedAction);
                }
                else if(type == ASLayer.ASAtomFromString("URI"))
                {
                    // Get the underlying URI string
                    OPAQUE_64_BITS pdActionObjCos = PDLayer.PDActionGetCosObj(pdActionObj);
                    if(CosLayer.CosObjGetType(pdActionObjCos) == CosDictType)
                    {
                        string uriString = InternalModelUtil.GetString(pdActionObjCos, ASLayer.ASAtomFromString("URI"));
                        // Some PDFs seem to add these characters at random places within the links. Continuing to do this may eventually lead to more module troubles down the line so erase those characters here itself.
                        if(!string.IsNullOrWhiteSpace(uriString))
                        {
                            uriString = uriString.Replace("â•‰", string.Empty).Replace(" ", string.Empty).Trim();
                        }
                        linkAnnotationExtendedAttributes.SetTarget(uriString);
                        // IsMap is set only when present as a boolean; otherwise it keeps the
                        // false set at the start.
                        OPAQUE_64_BITS isMapObj = CosLayer.CosDictGet(pdActionObjCos, ASLayer.ASAtomFromString("IsMap"));
                        if(CosLayer.CosObjGetType(isMapObj) == CosBooleanType)
                        {
                            linkAnnotationExtendedAttributes.SetMap(CosLayer.CosBooleanValue(isMapObj) == PD_TRUE);
                        }
                    }
                }
                else if(type == ASLayer.ASAtomFromString("JavaScript"))
                {
                    // Get the underlying JavaScript
                    OPAQUE_64_BITS pdActionObjCos = PDLayer.PDActionGetCosObj(pdActionObj);
                    if(CosLayer.CosObjGetType(pdActionObjCos) == CosDictType)
                    {
                        // The action's /S name is read and used as the script type, and /JS
                        // supplies the script text of the new script element.
                        OPAQUE_64_BITS jsNameObj = CosLayer.CosDictGet(pdActionObjCos, ASLayer.ASAtomFromString("S"));
                        string jsNameString = InternalModelUtil.GetString(CosLayer.CosNameValue(jsNameObj));
                        linkAnnotationExtendedAttributes.SetTarget(jsNameString);

                        string jsString = InternalModelUtil.GetString(pdActionObjCos, ASLayer.ASAtomFromString("JS"));
                        IScript script = (IScript)model.Create(ElementType.Script, true);
                        script.SetScritpType(jsNameString);
                        script.SetScript(jsString);
                        linkAnnotationExtendedAttributes.SetTarget(script);
                    }
                }
            }

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Finish");
        }

        private string GetFullFieldName(OPAQUE_64_BITS pdAnnotCosDict)
        {
            // Builds the dotted full field name by prefixing the names of all /Parent ancestors,
            // with a field lacking /T contributing an empty part. A widget "city" under a root
            // field "address" gives "address.city"; a widget without /T under "name" gives
            // "name.".
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "GetFullFieldName", "Begin");
            string name = string.Empty;
            ushort type = ASLayer.ASAtomFromString("T");
            OPAQUE_64_BITS pdNameCosObj = CosLayer.CosDictGet(pdAnnotCosDict, type);
            if(CosLayer.CosObjGetType(pdNameCosObj) == CosStringType)
            {
                name = InternalModelUtil.GetString(pdNameCosObj);
            }

            OPAQUE_64_BITS pdParentCosObj = CosLayer.CosDictGet(pdAnnotCosDict, ASLayer.ASAtomFromString("Parent"));
            if(CosLayer.CosObjGetType(pdParentCosObj) == CosDictType)
            {
                string ret = GetFullFieldName(pdParentCosObj) + '.' + name;
                ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "GetFullFieldName", "Finish");
                return ret;
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "GetFullFieldName", "Finish");
            return name;
        }

        private void SetExtendedAttributes(OPAQUE_64_BITS pdAnnotCosDict, IWidgetAnnotationExtendedAttributes widgetAnnotationExtendedAttributes)
        {
            // Reads a widget's field data, looking at the widget's dictionary first and then only
            // at its direct /Parent for TU, FT and Ff; without a field type it returns after
            // setting the tooltip and field name, leaving field flags and type unset.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Begin");
            OPAQUE_64_BITS pdParentCosObj = CosLayer.CosDictGet(pdAnnotCosDict, ASLayer.ASAtomFromString("Parent"));
            bool parentExists = CosLayer.CosObjGetType(pdParentCosObj) == CosDictType;
            if(parentExists)
            {
                // The parent identifier is the string form of the parent dictionary and is set
                // only when a parent exists.
                widgetAnnotationExtendedAttributes.SetWidgetAnnotationParentIdentifier(InternalModelUtil.ToString(pdParentCosObj));
            }

            string tu = string.Empty;
            ushort tuKey = ASLayer.ASAtomFromString("TU");
            OPAQUE_64_BITS tuValue = CosLayer.CosDictGet(pdAnnotCosDict, tuKey);
            if(CosLayer.CosObjGetType(tuValue) == CosStringType)
            {
                widgetAnnotationExtendedAttributes.SetHasTooltip(true);
                tu = InternalModelUtil.GetString(tuValue);
            }
            else if(parentExists)
            {
                tuValue = CosLayer.CosDictGet(pdParentCosObj, tuKey);
                if(CosLayer.CosObjGetType(tuValue) == CosStringType)
                {
                    widgetAnnotationExtendedAttributes.SetHasTooltip(true);
                    tu = InternalModelUtil.GetString(tuValue);
                }
            }
            // The tooltip is always set, as an empty string when neither the widget nor its parent
            // has a TU string; the presence flag tells an empty TU apart from none.
            widgetAnnotationExtendedAttributes.SetTooltip(tu);

            //set fieldname (T) if non-empty
            string fieldName = this.GetFullFieldName(pdAnnotCosDict);
            // An empty or whitespace-only full name leaves both the field name and its presence
            // flag unset.
            if(!string.IsNullOrWhiteSpace(fieldName))
            {
                widgetAnnotationExtendedAttributes.SetHasFieldName(true);
                widgetAnnotationExtendedAttributes.SetFieldName(fieldName);
            }

            string ft = string.Empty;
            ushort ftKey = ASLayer.ASAtomFromString("FT");
            OPAQUE_64_BITS ftValue = CosLayer.CosDictGet(pdAnnotCosDict, ftKey);
            if(CosLayer.CosObjGetType(ftValue) == CosNameType)
            {
                ft = InternalModelUtil.GetString(CosLayer.CosNameValue(ftValue));
            }
            else if(parentExists)
            {
                ftValue = CosLayer.CosDictGet(pdParentCosObj, ftKey);
                if(CosLayer.CosObjGetType(ftValue) == CosNameType)
                {
                    ft = InternalModelUtil.GetString(CosLayer.CosNameValue(ftValue));
                }
            }

            if(ft == string.Empty)
            {
                ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Finish");
                return;
            }

            int ff = 0;
            ushort ffKey = ASLayer.ASAtomFromString("Ff");
            OPAQUE_64_BITS ffValue = CosLayer.CosDictGet(pdAnnotCosDict, ffKey);
            if(CosLayer.CosObjGetType(ffValue) == CosIntegerType)
            {
                ff = CosLayer.CosIntegerValue(ffValue);
            }
            else if(parentExists)
            {
                ffValue = CosLayer.CosDictGet(pdParentCosObj, ffKey);
                if(CosLayer.CosObjGetType(ffValue) == CosIntegerType)
                {
                    ff = CosLayer.CosIntegerValue(ffValue);
                }
            }

            // Ff defaults to 0 when neither dictionary holds an integer, and is stored before the
            // type mapping.
            widgetAnnotationExtendedAttributes.SetFieldFlags(ff);
            string fieldType = string.Empty;
            if(ft == "Tx")
            {
                fieldType = "Text Field";
            }
            else if(ft == "Btn")
            {
                // The radio flags are checked before the push-button flag, so a button with both
                // is "Radio Button" and a button with neither is "Checkbox"; choice fields are
                // "Combobox" with the combo flag, else "List"; any other FT leaves the type empty.
                if((ff & kAFFieldRadio) != 0 || (ff & kAFFieldRadiosInUnison) != 0)
                {
                    fieldType = "Radio Button";
                }
                else if((ff & kAFFieldPushButton) != 0)
                {
                    fieldType = "Push Button";
                }
                else
                {
                    fieldType = "Checkbox";
                }
            }
            else if(ft == "Ch")
            {
                if((ff & kAFFieldCombo) != 0)
                {
                    fieldType = "Combobox";
                }
                else
                {
                    fieldType = "List";
                }
            }
            else if(ft == "Sig")
            {
                fieldType = "Signature";
            }
            widgetAnnotationExtendedAttributes.SetFieldType(fieldType);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Finish");
        }

        private ITag CreateTag(OPAQUE_64_BITS pdsElement, int acrobatParentID, int indexWithinAcrobatParent, int modelParentID)
        {
            // Creates a tag for a structure element. Its type comes from the element's type name
            // resolved through the role map and falls back to the generic Tag type when that gives
            // 0 or a non-tag type; optional texts, PDF ID, type-specific attributes, parent links
            // and the next pre-order tag flat index follow.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateTag", "Begin");
            ushort type = PDSLayer.PDSElementGetType(pdsElement);
            string name = InternalModelUtil.GetPdsElementTypeNameFromAtom(type);
            ElementType elementType = ModelUtil.GetElementType(name, roleMap);
            if(elementType == 0 || !ModelUtil.IsTagType(elementType))
            {
                elementType = ElementType.Tag;
            }

            ITag tag = (ITag)model.Create(elementType, true);
            tag.SetTagTypeName(name, elementType);
            // Registers the empty direct-children list BuildTag fills; Hashtable.Add would throw
            // if the ID already had one.
            elementCollections.tagIDsToDirectChildren.Add(tag.GetID(), new ArrayList());

            OPAQUE_64_BITS pdsElementCosObj = PDSLayer.PDSElementGetCosObj(pdsElement);
            OPAQUE_64_BITS pdsTitle = CosLayer.CosDictGet(pdsElementCosObj, ASLayer.ASAtomFromString("T"));
            // The title is read with PDSElementGetTitle only after /T is found to be a string.
            if(CosLayer.CosObjGetType(pdsTitle) == CosStringType)
            {
                tag.SetHasTitle(true);
                tag.SetTitle(InternalModelUtil.GetString(pdsElement, PDSLayer.PDSElementGetTitle));
            }

            if(PDSLayer.PDSElementHasActualText(pdsElement) == PD_TRUE)
            {
                tag.SetHasActualText(true);
                tag.SetActualText(InternalModelUtil.GetString(pdsElement, PDSLayer.PDSElementGetActualText));
            }

            if(PDSLayer.PDSElementHasAlt(pdsElement) == PD_TRUE)
            {
                tag.SetHasAltText(true);
                tag.SetAltText(InternalModelUtil.GetString(pdsElement, PDSLayer.PDSElementGetAlt));
            }

            if(PDSLayer.PDSElementHasLanguage(pdsElement) == PD_TRUE)
            {
                tag.SetHasLanguage(true);
                tag.SetLanguage(InternalModelUtil.GetString(pdsElement, PDSLayer.PDSElementGetLanguage));
            }

            OPAQUE_64_BITS pdsExpanded = CosLayer.CosDictGet(pdsElementCosObj, ASLayer.ASAtomFromString("E"));
            if(CosLayer.CosObjGetType(pdsExpanded) == CosStringType)
            {
                tag.SetHasExpansionText(true);
                tag.SetExpansionText(InternalModelUtil.GetString(pdsExpanded));
            }

            // Set before the type-specific attributes because the table-cell reader uses the PDF
            // ID to index header cells.
            tag.SetPdfID(InternalModelUtil.GetString(pdsElement, PDSLayer.PDSElementGetID));

            // Figure, Note, Quote, Reference, Link, Annot and Formula share the Layout reader;
            // Table uses it plus a summary; TD and TH share the cell reader, which checks for
            // header attributes itself; other types get no extended attributes here.
            switch(elementType)
            {
                case ElementType.Table:
                    this.SetExtendedAttributes(pdsElement, (ITableTagExtendedAttributes)tag.GetExtendedAttributes());
                    break;
                case ElementType.Figure:
                    this.SetExtendedAttributes(pdsElement, (IBoundedTagExtendedAttributes)tag.GetExtendedAttributes());
                    break;
                case ElementType.Note:
                    this.SetExtendedAttributes(pdsElement, (IBoundedTagExtendedAttributes)tag.GetExtendedAttributes());
                    break;
                case ElementType.Quote:
                    this.SetExtendedAttributes(pdsElement, (IBoundedTagExtendedAttributes)tag.GetExtendedAttributes());
                    break;
                case ElementType.Reference:
                    this.SetExtendedAttributes(pdsElement, (IBoundedTagExtendedAttributes)tag.GetExtendedAttributes());
                    break;
                case ElementType.Link:
                    this.SetExtendedAttributes(pdsElement, (IBoundedTagExtendedAttributes)tag.GetExtendedAttributes());
                    break;
                case ElementType.Annot:
                    this.SetExtendedAttributes(pdsElement, (IBoundedTagExtendedAttributes)tag.GetExtendedAttributes());
                    break;
                case ElementType.Formula:
                    this.SetExtendedAttributes(pdsElement, (IBoundedTagExtendedAttributes)tag.GetExtendedAttributes());
                    break;
                case ElementType.TD:
                case ElementType.TH:
                    this.SetExtendedAttributes(pdsElement, (ITableCellTagExtendedAttributes)tag.GetExtendedAttributes());
                    break;
                case ElementType.Form:
                    this.SetExtendedAttributes(pdsElement, (IFormTagExtendedAttributes)tag.GetExtendedAttributes());
                    break;
                case ElementType.L:
                    this.SetExtendedAttributes(pdsElement, (IListTagExtendedAttributes)tag.GetExtendedAttributes());
                    break;
                default:
                    break;
            }

            var modelElementInfo = (ModelElementInfo)elementCollections.modelElementsInfo[tag.GetID()];
            modelElementInfo.SetAcrobatParentID(acrobatParentID);
            modelElementInfo.SetIndexWithinAcrobatParent(indexWithinAcrobatParent);
            modelElementInfo.SetModelParentID(modelParentID);
            modelElementInfo.flatIndex = tagFlatIndex++;

            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateTag", "Finish");
            return tag;
        }

        private void SetExtendedAttributes(OPAQUE_64_BITS pdsElement, IBoundedTagExtendedAttributes extendedAttributes)
        {
            // Reads the Layout attributes BBox, Width, Height and Placement, first from attribute
            // objects attached to the element, then from the class map for values still empty;
            // only non-empty values are set on the attributes.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Begin");
            string width = string.Empty;
            string height = string.Empty;
            string bBox = string.Empty;
            string placement = string.Empty;

            OPAQUE_64_BITS obj = CosLayer.CosNewNull();
            ushort layout = ASLayer.ASAtomFromString("Layout");
            ushort widthKey = ASLayer.ASAtomFromString("Width");
            ushort heightKey = ASLayer.ASAtomFromString("Height");
            ushort bBoxKey = ASLayer.ASAtomFromString("BBox");
            ushort placementKey = ASLayer.ASAtomFromString("Placement");

            //check at the struct element level first
            if(InternalModelUtil.GetDirectlyAttachedAttributeObjectDictionary(pdsElement, layout, ref obj))
            {
                //handle BBox first
                OPAQUE_64_BITS bBoxObj = CosLayer.CosDictGet(obj, bBoxKey);
                // BBox is accepted only as a four-item array, stored as the string form of an
                // ASFixedRect built from left, bottom, right, top; directly attached items may be
                // fixed or integer, while the class-map pass accepts only fixed items.
                if(CosLayer.CosObjGetType(bBoxObj) == CosArrayType)
                {
                    int bBoxSize = CosLayer.CosArrayLength(bBoxObj);
                    if(bBoxSize == 4)
                    {
                        var leftObj = CosLayer.CosArrayGet(bBoxObj, 0);
                        var bottomObj = CosLayer.CosArrayGet(bBoxObj, 1);
                        var rightObj = CosLayer.CosArrayGet(bBoxObj, 2);
                        var topObj = CosLayer.CosArrayGet(bBoxObj, 3);
                        if((CosLayer.CosObjGetType(leftObj) == CosFixedType || CosLayer.CosObjGetType(leftObj) == CosIntegerType)
                            && (CosLayer.CosObjGetType(bottomObj) == CosFixedType || CosLayer.CosObjGetType(bottomObj) == CosIntegerType)
                            && (CosLayer.CosObjGetType(rightObj) == CosFixedType || CosLayer.CosObjGetType(rightObj) == CosIntegerType)
                            && (CosLayer.CosObjGetType(topObj) == CosFixedType || CosLayer.CosObjGetType(topObj) == CosIntegerType))
                        {
                            var box = new ASFixedRect();
                            box.left = CosLayer.CosFixedValue(leftObj);
                            box.bottom = CosLayer.CosFixedValue(bottomObj);
                            box.right = CosLayer.CosFixedValue(rightObj);
                            box.top = CosLayer.CosFixedValue(topObj);

                            bBox = box.ToString();
                        }
                    }
                }

                //handle width
                var widthObj = CosLayer.CosDictGet(obj, widthKey);
                // Width and Height are accepted as a name or a fixed number and stored as text;
                // Placement is accepted only as a name.
                if(CosLayer.CosObjGetType(widthObj) == CosNameType)
                {
                    width = InternalModelUtil.GetString(CosLayer.CosNameValue(widthObj));
                }
                else if(CosLayer.CosObjGetType(widthObj) == CosFixedType)
                {
                    width = CosLayer.CosFixedValue(widthObj).ToString();
                }

                //handle placement
                var placementObj = CosLayer.CosDictGet(obj, placementKey);
                if(CosLayer.CosObjGetType(placementObj) == CosNameType)
                {
                    placement = InternalModelUtil.GetString(CosLayer.CosNameValue(placementObj));
                }

                //handle height
                var heightObj = CosLayer.CosDictGet(obj, heightKey);
                if(CosLayer.CosObjGetType(heightObj) == CosNameType)
                {
                    height = InternalModelUtil.GetString(CosLayer.CosNameValue(heightObj));
                }
                else if(CosLayer.CosObjGetType(heightObj) == CosFixedType)
                {
                    height = CosLayer.CosFixedValue(heightObj).ToString();
                }
            }

            //if we still have some missing data in recognizing the struct elements, just check at the classMap as the last option to recognize data entries
            if(width == string.Empty || height == string.Empty || bBox == string.Empty || placement == string.Empty)
            {
                // The class-map pass fills only values still empty and reads BBox, Width and
                // Height; Placement comes only from directly attached attributes.
                if(pdsStructTreeRootHasClassMap && InternalModelUtil.GetClassMapAttachedAttributeObjectDictionary(pdsClassMap, pdsElement, layout, ref obj))
                {
                    if(bBox == string.Empty)
                    {
                        OPAQUE_64_BITS bBoxObj = CosLayer.CosDictGet(obj, bBoxKey);
                        if(CosLayer.CosObjGetType(bBoxObj) == CosArrayType)
                        {
                            int bBoxSize = CosLayer.CosArrayLength(bBoxObj);
                            if(bBoxSize == 4)
                            {
                                var leftObj = CosLayer.CosArrayGet(bBoxObj, 0);
                                var bottomObj = CosLayer.CosArrayGet(bBoxObj, 1);
                                var rightObj = CosLayer.CosArrayGet(bBoxObj, 2);
                                var topObj = CosLayer.CosArrayGet(bBoxObj, 3);

                                if(CosLayer.CosObjGetType(leftObj) == CosFixedType
                                    && CosLayer.CosObjGetType(bottomObj) == CosFixedType
                                    && CosLayer.CosObjGetType(rightObj) == CosFixedType
                                    && CosLayer.CosObjGetType(topObj) == CosFixedType)
                                {
                                    var box = new ASFixedRect();
                                    box.left = CosLayer.CosFixedValue(leftObj);
                                    box.bottom = CosLayer.CosFixedValue(bottomObj);
                                    box.right = CosLayer.CosFixedValue(rightObj);
                                    box.top = CosLayer.CosFixedValue(topObj);

                                    bBox = box.ToString();
                                }
                            }
                        }
                    }

                    //handle width 
                    if(width == string.Empty)
                    {
                        var widthObj = CosLayer.CosDictGet(obj, widthKey);
                        if(CosLayer.CosObjGetType(widthObj) == CosNameType)
                        {
                            width = InternalModelUtil.GetString(CosLayer.CosNameValue(widthObj));
                        }
                        else if(CosLayer.CosObjGetType(widthObj) == CosFixedType)
                        {
                            width = CosLayer.CosFixedValue(widthObj).ToString();
                        }
                    }

                    //handle height
                    if(height == string.Empty)
                    {
                        var heightObj = CosLayer.CosDictGet(obj, heightKey);
                        if(CosLayer.CosObjGetType(heightObj) == CosNameType)
                        {
                            height = InternalModelUtil.GetString(CosLayer.CosNameValue(heightObj));
                        }
                        else if(CosLayer.CosObjGetType(heightObj) == CosFixedType)
                        {
                            height = CosLayer.CosFixedValue(heightObj).ToString();
                        }
                    }
                }
            }

            if(bBox != string.Empty)
            {
                extendedAttributes.SetBoundingBox(bBox);
            }

            if(width != string.Empty)
            {
                extendedAttributes.SetWidth(width);
            }

            if(height != string.Empty)
            {
                extendedAttributes.SetHeight(height);
            }

            if(placement != string.Empty)
            {
                extendedAttributes.SetPlacement(placement);
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Finish");
        }

        private void SetExtendedAttributes(OPAQUE_64_BITS pdsElement, IFormTagExtendedAttributes extendedAttributes)
        {
            // Reads the PrintField attributes Role, checked and Desc, attached values first and
            // then the class map for what is still missing; all three are always set, as empty
            // strings when not found.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Begin");
            string role = string.Empty;
            string checkedString = string.Empty;
            string desc = string.Empty;
            OPAQUE_64_BITS obj = CosLayer.CosNewNull();
            ushort printField2 = ASLayer.ASAtomFromString("PrintField");
            ushort roleKey = ASLayer.ASAtomFromString("Role");
            ushort checkedKey = ASLayer.ASAtomFromString("checked");
            ushort descKey = ASLayer.ASAtomFromString("Desc");
            if(InternalModelUtil.GetDirectlyAttachedAttributeObjectDictionary(pdsElement, printField2, ref obj))
            {
                var roleObj = CosLayer.CosDictGet(obj, roleKey);
                if(CosLayer.CosObjGetType(roleObj) == CosNameType)
                {
                    role = InternalModelUtil.GetString(CosLayer.CosNameValue(roleObj));
                }

                var checkedObj = CosLayer.CosDictGet(obj, checkedKey);
                if(CosLayer.CosObjGetType(checkedObj) == CosNameType)
                {
                    checkedString = InternalModelUtil.GetString(CosLayer.CosNameValue(checkedObj));
                }

                var descObj = CosLayer.CosDictGet(obj, descKey);
                if(CosLayer.CosObjGetType(descObj) == CosStringType)
                {
                    extendedAttributes.SetHasDescription(true);
                    desc = InternalModelUtil.GetString(descObj);
                }
            }

            // Since && binds tighter than ||, the class map is consulted when role or checked is
            // empty, or when no description was found.
            if(role == string.Empty || checkedString == string.Empty || desc == string.Empty && !extendedAttributes.HasDescription())
            {
                if(pdsStructTreeRootHasClassMap && InternalModelUtil.GetClassMapAttachedAttributeObjectDictionary(pdsClassMap, pdsElement, printField2, ref obj))
                {
                    if(role == string.Empty)
                    {
                        var roleObj = CosLayer.CosDictGet(obj, roleKey);
                        if(CosLayer.CosObjGetType(roleObj) == CosNameType)
                        {
                            role = InternalModelUtil.GetString(CosLayer.CosNameValue(roleObj));
                        }
                    }

                    if(checkedString == string.Empty)
                    {
                        var checkedObj = CosLayer.CosDictGet(obj, checkedKey);
                        if(CosLayer.CosObjGetType(checkedObj) == CosNameType)
                        {
                            checkedString = InternalModelUtil.GetString(CosLayer.CosNameValue(checkedObj));
                        }
                    }

                    if(desc == string.Empty && !extendedAttributes.HasDescription())
                    {
                        var descObj = CosLayer.CosDictGet(obj, descKey);
                        if(CosLayer.CosObjGetType(descObj) == CosStringType)
                        {
                            extendedAttributes.SetHasDescription(true);
                            desc = InternalModelUtil.GetString(descObj);
                        }
                    }
                }
            }

            extendedAttributes.SetRole(role);
            extendedAttributes.SetChecked(checkedString);
            extendedAttributes.SetDescription(desc);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Finish");
        }

        private void SetExtendedAttributes(OPAQUE_64_BITS pdsElement, ITableTagExtendedAttributes extendedAttributes)
        {
            // Reads the Layout attributes first, then the table Summary: an attached Summary
            // string ends the method, otherwise the class map is tried.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Begin");
            SetExtendedAttributes(pdsElement, (IBoundedTagExtendedAttributes)extendedAttributes);

            OPAQUE_64_BITS obj = CosLayer.CosNewNull();
            ushort table = ASLayer.ASAtomFromString("Table");
            ushort summaryKey = ASLayer.ASAtomFromString("Summary");
            if(InternalModelUtil.GetDirectlyAttachedAttributeObjectDictionary(pdsElement, table, ref obj))
            {
                var summaryObject = CosLayer.CosDictGet(obj, summaryKey);
                if(CosLayer.CosObjGetType(summaryObject) == CosStringType)
                {
                    extendedAttributes.SetHasSummary(true);
                    extendedAttributes.SetSummary(InternalModelUtil.GetString(summaryObject));
                    ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Finish");
                    return;
                }
            }

            if(pdsStructTreeRootHasClassMap && InternalModelUtil.GetClassMapAttachedAttributeObjectDictionary(pdsClassMap, pdsElement, table, ref obj))
            {
                var summaryObject = CosLayer.CosDictGet(obj, summaryKey);
                if(CosLayer.CosObjGetType(summaryObject) == CosStringType)
                {
                    extendedAttributes.SetHasSummary(true);
                    extendedAttributes.SetSummary(InternalModelUtil.GetString(summaryObject));
                }
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Finish");
        }

        private void SetExtendedAttributes(OPAQUE_64_BITS pdsElement, ITableCellTagExtendedAttributes extendedAttributes)
        {
            // Reads table cell attributes RowSpan, ColSpan and header IDs, plus Scope for header
            // cells, from attached attributes and then the class map for anything missing; spans
            // default to 1, header lists are kept for later linking and header cells are indexed
            // by PDF ID.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Begin");
            int rowSpan = -1;
            int columnSpan = -1;
            IList headerList = new ArrayList();
            string scope = string.Empty;
            // Non-null only when the attributes belong to a header cell; it gates Scope reading
            // and PDF ID registration.
            ITableHeaderCellTagExtendedAttributes headerExtendedAttributes = extendedAttributes as ITableHeaderCellTagExtendedAttributes;

            OPAQUE_64_BITS obj = CosLayer.CosNewNull();
            ushort table = ASLayer.ASAtomFromString("Table");
            ushort rowSpanKey = ASLayer.ASAtomFromString("RowSpan");
            ushort colSpanKey = ASLayer.ASAtomFromString("ColSpan");
            ushort scopeKey = ASLayer.ASAtomFromString("Scope");
            if(InternalModelUtil.GetDirectlyAttachedAttributeObjectDictionary(pdsElement, table, ref obj))
            {
                var rowSpanObject = CosLayer.CosDictGet(obj, rowSpanKey);
                if(CosLayer.CosObjGetType(rowSpanObject) == CosIntegerType)
                {
                    rowSpan = CosLayer.CosIntegerValue(rowSpanObject);
                }

                var colSpanObject = CosLayer.CosDictGet(obj, colSpanKey);
                if(CosLayer.CosObjGetType(colSpanObject) == CosIntegerType)
                {
                    columnSpan = CosLayer.CosIntegerValue(colSpanObject);
                }

                // The helper collects header IDs into headerList; the class map is read for them
                // only when the attached attributes gave none.
                InternalModelUtil.GetDirectlyAssociatedLinkedHeaderIDs(obj, headerList);

                if(headerExtendedAttributes != null)
                {
                    var headerObject = CosLayer.CosDictGet(obj, scopeKey);
                    if(CosLayer.CosObjGetType(headerObject) == CosNameType)
                    {
                        headerExtendedAttributes.SetHasScope(true);
                        scope = InternalModelUtil.GetString(CosLayer.CosNameValue(headerObject));
                    }
                }
            }

            // && binds tighter than ||, so the class map is consulted when a header cell lacks a
            // scope, or either span is still -1, or no header IDs were found.
            if(headerExtendedAttributes != null && scope == string.Empty && !headerExtendedAttributes.HasScope() || rowSpan == -1 || columnSpan == -1 || headerList.Count == 0)
            {
                if(pdsStructTreeRootHasClassMap && InternalModelUtil.GetClassMapAttachedAttributeObjectDictionary(pdsClassMap, pdsElement, table, ref obj))
                {
                    if(rowSpan == -1)
                    {
                        var rowSpanObject = CosLayer.CosDictGet(obj, rowSpanKey);
                        if(CosLayer.CosObjGetType(rowSpanObject) == CosIntegerType)
                        {
                            rowSpan = CosLayer.CosIntegerValue(rowSpanObject);
                        }
                    }

                    if(columnSpan == -1)
                    {
                        var colSpanObject = CosLayer.CosDictGet(obj, colSpanKey);
                        if(CosLayer.CosObjGetType(colSpanObject) == CosIntegerType)
                        {
                            columnSpan = CosLayer.CosIntegerValue(colSpanObject);
                        }
                    }

                    if(headerList.Count == 0)
                    {
                        InternalModelUtil.GetDirectlyAssociatedLinkedHeaderIDs(obj, headerList);
                    }

                    if(headerExtendedAttributes != null && scope == string.Empty && !headerExtendedAttributes.HasScope())
                    {
                        var scopeObject = CosLayer.CosDictGet(obj, scopeKey);
                        if(CosLayer.CosObjGetType(scopeObject) == CosNameType)
                        {
                            headerExtendedAttributes.SetHasScope(true);
                            scope = InternalModelUtil.GetString(CosLayer.CosNameValue(scopeObject));
                        }
                    }
                }
            }

            // Missing or non-positive spans become 1: RowSpan 0 gives 1, no RowSpan gives -1 and
            // then 1, RowSpan 3 stays 3.
            extendedAttributes.SetColumnSpan(columnSpan <= 0 ? 1 : columnSpan);
            extendedAttributes.SetRowSpan(rowSpan <= 0 ? 1 : rowSpan);
            ITag tag = (ITag)extendedAttributes.GetModelElement();
            // Linking to header tags waits until all tags exist; SetTableCellTagsLinkedHeaders
            // reads this entry after BuildTags.
            if(headerList.Count > 0)
            {
                tableCellTagsToLinkedHeaderIDs.Add(tag, headerList);
            }

            // Scope is always set for header cells, empty when not found; a non-empty PDF ID adds
            // the cell to tableHeaderCellTagsPdfIDToTag, where a repeated ID makes Hashtable.Add
            // throw ArgumentException.
            if(headerExtendedAttributes != null)
            {
                headerExtendedAttributes.SetScope(scope);
                string pdfID = tag.GetPdfID();
                if(pdfID != string.Empty)
                {
                    tableHeaderCellTagsPdfIDToTag.Add(pdfID, tag);
                }
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Finish");
        }

        private void SetExtendedAttributes(OPAQUE_64_BITS pdsElement, IListTagExtendedAttributes extendedAttributes)
        {
            // Looks for a List ListNumbering name on the element, attached first and then in the
            // class map, and when none is found climbs to the parent element and tries again; the
            // first name found is set and ends the search.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Begin");
            ushort entryCnt = 0;
            OPAQUE_64_BITS obj = CosLayer.CosNewNull();
            do
            {
                ushort list = ASLayer.ASAtomFromString("List");
                ushort listNumbering = ASLayer.ASAtomFromString("ListNumbering");
                OPAQUE_64_BITS parent;
                if(InternalModelUtil.GetDirectlyAttachedAttributeObjectDictionary(pdsElement, list, ref obj))
                {
                    var listNumberingObject = CosLayer.CosDictGet(obj, listNumbering);
                    if(CosLayer.CosObjGetType(listNumberingObject) == CosNameType)
                    {
                        extendedAttributes.SetListNumbering(InternalModelUtil.GetString(CosLayer.CosNameValue(listNumberingObject)));
                        ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Finish");
                        return;
                    }
                }

                if(pdsStructTreeRootHasClassMap && InternalModelUtil.GetClassMapAttachedAttributeObjectDictionary(pdsClassMap, pdsElement, list, ref obj))
                {
                    var listNumberingObject = CosLayer.CosDictGet(obj, listNumbering);
                    if(CosLayer.CosObjGetType(listNumberingObject) == CosNameType)
                    {
                        extendedAttributes.SetListNumbering(InternalModelUtil.GetString(CosLayer.CosNameValue(listNumberingObject)));
                        ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Finish");
                        return;
                    }
                }

                // The climb stops when PDSElementGetParent gives back the same object or a Cos
                // null, and goes on only while the call leaves entryCnt at 0.
                parent = pdsElement;
                PDSLayer.PDSElementGetParent(pdsElement, ref parent, ref entryCnt);

                if(CosLayer.CosObjEqual(parent, pdsElement) == PD_TRUE || CosLayer.CosObjGetType(parent) == CosNullType)
                {
                    break;
                }

                pdsElement = parent;
            }
            while(entryCnt == 0);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "SetExtendedAttributes", "Finish");
        }

        private void BuildNamedDestinations()
        {
            // Named destinations are read from two places in turn: the /Dests name tree under the
            // catalog's /Names, then the catalog's own /Dests dictionary. Both feed the same
            // callback and counter, so all entries share one sequence of indices.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildNamedDestinations", "Begin");
            INamedDestinations namedDestinations = model.GetDoc().GetNamedDestinations();
            OPAQUE_64_BITS pdNames = CosLayer.CosDictGet(catalogDict, ASLayer.ASAtomFromString("Names"));
            if(CosLayer.CosObjGetType(pdNames) == CosDictType)
            {
                OPAQUE_64_BITS pdDests = CosLayer.CosDictGet(pdNames, ASLayer.ASAtomFromString("Dests"));
                if(CosLayer.CosObjGetType(pdDests) == CosDictType)
                {
                    OPAQUE_64_BITS nameTree = PDLayer.PDNameTreeFromCosObj(pdDests);
                    IntPtr clientData = InternalModelUtil.NULL;
                    CosObjEnumProc destDictEnumProc = new CosObjEnumProc(NameDestinationEnumProcCallback);
                    PDLayer.PDNameTreeEnumFunction(nameTree, destDictEnumProc, clientData);
                }
            }

            OPAQUE_64_BITS pdDestDict = CosLayer.CosDictGet(catalogDict, ASLayer.ASAtomFromString("Dests"));
            if(CosLayer.CosObjGetType(pdDestDict) == CosDictType)
            {
                IntPtr clientData = InternalModelUtil.NULL;
                CosObjEnumProc destDictEnumProc = new CosObjEnumProc(NameDestinationEnumProcCallback);
                CosLayer.CosObjEnumFunction(pdDestDict, destDictEnumProc, clientData);
            }
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "BuildNamedDestinations", "Finish");
        }

        private ushort NameDestinationEnumProcCallback(OPAQUE_64_BITS keyObj, OPAQUE_64_BITS value, IntPtr clientData)
        {
            // Called once per entry by the name tree or dictionary enumeration; the counter
            // advances even when CreateNamedDestination returns null, so skipped entries leave
            // gaps in the indices, and returning 1 continues the enumeration.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "NameDestinationEnumProcCallback", "Begin");
            var namedDest = model.GetDoc().GetNamedDestinations();
            int newParentID = namedDest.GetID();
            INamedDestination namedDestination = CreateNamedDestination(keyObj, value, newParentID, namedDestinationsChildrenCount++, newParentID);
            if(namedDestination != null)
                namedDest.InternalAppendChildElement(namedDestination);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "NameDestinationEnumProcCallback", "Finish");
            return 1;
        }

        private INamedDestination CreateNamedDestination(OPAQUE_64_BITS keyObj, OPAQUE_64_BITS value, int acrobatParentID, int indexWithinAcrobatParent, int modelParentID)
        {
            // Turns one key and destination pair into a named destination element, or returns null
            // when the key is neither a string nor a name or the destination cannot be read as an
            // explicit destination array.
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateNamedDestination", "Begin");
            INamedDestination namedDestination = (INamedDestination)model.Create(ElementType.NamedDestination, true);

            if(CosLayer.CosObjGetType(keyObj) == CosStringType)
            {
                namedDestination.SetName(InternalModelUtil.GetString(keyObj));
                namedDestination.SetNameType(NameType.StringObject);
            }
            else if(CosLayer.CosObjGetType(keyObj) == CosNameType)
            {
                namedDestination.SetName(InternalModelUtil.GetString(CosLayer.CosNameValue(keyObj)));
                namedDestination.SetNameType(NameType.NameObject);
            }
            else
            {
                ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateNamedDestination", "Finish");
                return null;
            }

            // A dictionary value is replaced by its /D entry, so both the bare array form and the
            // dictionary form are read.
            if(CosLayer.CosObjGetType(value) == CosDictType)
                value = CosLayer.CosDictGet(value, ASLayer.ASAtomFromString("D"));

            if(CosLayer.CosObjGetType(value) != CosArrayType)
            {
                ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateNamedDestination", "Finish");
                return null;
            }

            int arrayLength = CosLayer.CosArrayLength(value);
            // An array of fewer than two items still yields an element, with no page number or fit
            // type set.
            if(arrayLength >= 2)
            {
                // The first item is either a page dictionary, turned into a page number, or an
                // integer page number taken as is; any other type rejects the entry.
                OPAQUE_64_BITS pageNum = CosLayer.CosArrayGet(value, 0);
                if(CosLayer.CosObjGetType(pageNum) == CosDictType)
                {
                    namedDestination.SetPageNumber(PDLayer.PDPageNumFromCosObj(pageNum));
                    namedDestination.SetPageType(PageType.IndirectReference);
                }
                else if(CosLayer.CosObjGetType(pageNum) == CosIntegerType)
                {
                    namedDestination.SetPageNumber(CosLayer.CosIntegerValue(pageNum));
                    namedDestination.SetPageType(PageType.Integer);
                }
                else
                {
                    ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateNamedDestination", "Finish");
                    return null;
                }

                OPAQUE_64_BITS fitTypeObj = CosLayer.CosArrayGet(value, 1);
                if(CosLayer.CosObjGetType(fitTypeObj) != CosNameType)
                {
                    ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateNamedDestination", "Finish");
                    return null;
                }
                namedDestination.SetFitType(InternalModelUtil.GetString(CosLayer.CosNameValue(fitTypeObj)));

                // Each fit type needs an exact array length: XYZ 5 items as [page /XYZ left top
                // zoom], FitH and FitBH 3 with top, FitV and FitBV 3 with left, FitR 6 with left,
                // bottom, right, top; Fit and FitB read nothing more and have no length check, and
                // unknown fit types keep only page and fit type.
                if(namedDestination.GetFitType() == "XYZ")
                {
                    if(arrayLength != 5)
                    {
                        ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateNamedDestination", "Finish");
                        return null;
                    }

                    OPAQUE_64_BITS left = CosLayer.CosArrayGet(value, 2);
                    // Coordinates are read through GetNumberValueFromCos and cast to int?, the
                    // zoom to float?.
                    namedDestination.SetLeft((int?)InternalModelUtil.GetNumberValueFromCos(left));

                    OPAQUE_64_BITS top = CosLayer.CosArrayGet(value, 3);
                    namedDestination.SetTop((int?)InternalModelUtil.GetNumberValueFromCos(top));

                    OPAQUE_64_BITS zoom = CosLayer.CosArrayGet(value, 4);
                    float? zoomNum = (float?)InternalModelUtil.GetNumberValueFromCos(zoom);
                    namedDestination.SetZoom(zoomNum);
                }
                else if(namedDestination.GetFitType() == "Fit" || namedDestination.GetFitType() == "FitB")
                {
                }
                else if(namedDestination.GetFitType() == "FitH" || namedDestination.GetFitType() == "FitBH")
                {
                    if(arrayLength != 3)
                    {
                        ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateNamedDestination", "Finish");
                        return null;
                    }

                    OPAQUE_64_BITS top = CosLayer.CosArrayGet(value, 2);
                    namedDestination.SetTop((int?)InternalModelUtil.GetNumberValueFromCos(top));
                }
                else if(namedDestination.GetFitType() == "FitV" || namedDestination.GetFitType() == "FitBV")
                {
                    if(arrayLength != 3)
                    {
                        ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateNamedDestination", "Finish");
                        return null;
                    }

                    OPAQUE_64_BITS left = CosLayer.CosArrayGet(value, 2);
                    namedDestination.SetLeft((int?)InternalModelUtil.GetNumberValueFromCos(left));
                }
                else if(namedDestination.GetFitType() == "FitR")
                {
                    if(arrayLength != 6)
                    {
                        ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateNamedDestination", "Finish");
                        return null;
                    }

                    OPAQUE_64_BITS left = CosLayer.CosArrayGet(value, 2);
                    namedDestination.SetLeft((int?)InternalModelUtil.GetNumberValueFromCos(left));

                    OPAQUE_64_BITS bottom = CosLayer.CosArrayGet(value, 3);
                    namedDestination.SetBottom((int?)InternalModelUtil.GetNumberValueFromCos(bottom));

                    OPAQUE_64_BITS right = CosLayer.CosArrayGet(value, 4);
                    namedDestination.SetRight((int?)InternalModelUtil.GetNumberValueFromCos(right));

                    OPAQUE_64_BITS top = CosLayer.CosArrayGet(value, 5);
                    namedDestination.SetTop((int?)InternalModelUtil.GetNumberValueFromCos(top));
                }
            }

            var namedDestinationModelInfo = (ModelElementInfo)elementCollections.modelElementsInfo[namedDestination.GetID()];
            namedDestinationModelInfo.SetAcrobatParentID(acrobatParentID);
            namedDestinationModelInfo.SetIndexWithinAcrobatParent(indexWithinAcrobatParent);
            namedDestinationModelInfo.SetModelParentID(modelParentID);
            ActionLogger.GetInstance.Log(SolutionName, "ModelBuilder", "CreateNamedDestination", "Finish");
            return namedDestination;
        }

        /// <summary>
        /// Tag-pass record for a leaf: its clipped box in the coordinates of the nearest tagged
        /// form XObject and that form's ID, -1 when none; being a class, transforming clippedBBox
        /// through an instance taken from the table changes the stored record.
        /// </summary>
        private class LeafElementBBoxInfo
        {
            internal int nearestFormXObjID;
            internal ASFixedRect clippedBBox;

            internal LeafElementBBoxInfo(int nearestFormXObjID, ASFixedRect clippedBBox)
            {
                this.nearestFormXObjID = nearestFormXObjID;
                this.clippedBBox = clippedBBox;
            }
        }

        /// <summary>
        /// Tag-pass record for a form XObject with content: its own matrix and the ID of its
        /// nearest enclosing tagged form, -1 when none; UpdateTaggedContainerChildrenInfo combines
        /// the matrix with the parent's accumulated matrix in place.
        /// </summary>
        private class FormXObjectMatrixInfo
        {
            internal int nearestFormXObjID;
            internal ASFixedMatrix formMatrix;

            internal FormXObjectMatrixInfo(int nearestFormXObjID, ASFixedMatrix formMatrix)
            {
                this.nearestFormXObjID = nearestFormXObjID;
                this.formMatrix = formMatrix;
            }
        }
    }
}
