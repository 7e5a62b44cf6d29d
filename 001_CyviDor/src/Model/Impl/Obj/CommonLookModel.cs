/*
 * Holds the root of a document element model built over Acrobat document handles. It owns the
 * registry that maps integer IDs to element info records, gives IDs to elements made by the
 * injected factory, and keeps the root Doc element. Flag checks move the object through a fixed
 * order of states: LoadModelFromAcrobat runs a ModelBuilder once, ApplyModelChanges hands edits to
 * a ModelModifier only after loading and SetModifiable(true), Unload drops the tree, and Discard
 * unloads and clears the handles for good. When a build fails or the action logger holds text,
 * dialogs ask the user whether to save that log to a file. Standard tag names are resolved through
 * the document's role map by following chains of custom tags and stopping on cycles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

using RGiesecke.DllExport;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Model.Impl.Common;
using CyviDor.Model.Impl.Common.Builder;
using CyviDor.Model.Impl.Common.Modifier;



namespace CyviDor.Model.Impl.Obj {
    /// <summary>
    /// The model is also its own root element: it passes itself as model and keeps ID 0, while
    /// every other registered element gets a larger ID from AssignID.
    /// </summary>
    public class CommonLookModel : EnumerableModelElement, IInternalModel {
        public static readonly string ModelElementTypeName = ModelUtil.GetElementTypeName(ElementType.Model);
        
        /// <summary>
        /// ID reserved for the model itself; lastAssignedElementID starts here, so the first
        /// element registered by AssignID gets 1.
        /// </summary>
        private const int ModelID = 0;
        
        /// <summary>
        /// State flags read by the load, change, unload and write guards: loaded is set only after
        /// a build succeeds, discarded only by Discard and never cleared, modifiable starts false,
        /// and a positive xmlLoading counter means loading is in progress.
        /// </summary>
        private bool loaded;
        private bool discarded;
        private bool modifiable;
        private int xmlLoading;
    
        /// <summary>
        /// Registry whose modelElementsInfo is keyed by element ID and holds the info record for
        /// each registered element, including the model's own under ID 0. Discard sets it to null.
        /// </summary>
        private ModelElementCollections modelElementCollections;
        private IModelElementFactory factory;
        
        /// <summary>
        /// Native Acrobat handles; IntPtr.Zero means the handle was not supplied. Only avDoc
        /// decides SupportsRendering, and pdDoc can be derived from avDoc on demand.
        /// </summary>
        private IntPtr pluginExtension;
        private IntPtr avDoc;
        private IntPtr pdDoc;
        private IntPtr asPathName;
        
        private IDoc doc;
        private ModelBuildingConfig modelBuildingConfig;

        /// <summary>
        /// Used as a set of standard tag names, each key mapping to itself; it is filled lazily by
        /// the first GetStandardTagForTagName call that finds it empty.
        /// </summary>
        public Hashtable _tagsInDocument = new Hashtable();
        
        /// <summary>
        /// Builds a model with no Acrobat handles, so SupportsRendering returns false. The chained
        /// constructor runs fully before this body, so its log lines come first.
        /// </summary>
        public CommonLookModel(IModelElementFactory factory) : this (factory, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero, IntPtr.Zero) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "CommonLookModel", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "CommonLookModel", "Finish");
        }
        
        public CommonLookModel(IModelElementFactory factory, IntPtr pluginExtension, IntPtr avDoc, IntPtr asPathName, IntPtr pdDoc) : base(ModelElementTypeName, null) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "CommonLookModel", "Begin");
            // The model owns itself; this is set before SetStructuralElement below, which is
            // passed this.model.
            this.model = this;
            this.id = ModelID;
            
            this.factory = factory;
            this.pluginExtension = pluginExtension;
            this.avDoc = avDoc;
            this.asPathName = asPathName;

            // The registry is created before anything is registered: the model's own info record
            // is added next under its ID, and only then is the Doc element set up.
            this.modelElementCollections = new ModelElementCollections();
            
            ModelElementInfo info = new ModelElementInfo(this);
            this.modelElementCollections.modelElementsInfo.Add(GetID(), info);
            
            // Creates the root Doc element through the base class and keeps it; the cast expects
            // the Doc element to implement IDoc.
            this.doc = (IDoc) SetStructuralElement(ElementType.Doc, this.model);
            
            SetStructuralChildrenModelElementInfos();
            // A zero pdDoc is accepted here; GetPDDoc fills it from avDoc on first use.
            this.pdDoc = pdDoc;
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "CommonLookModel", "Finish");
        }

        public bool SupportsRendering() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "SupportsRendering", "Begin");
            // True only when an AVDoc handle was supplied; the one-argument constructor passes
            // IntPtr.Zero.
            bool tmp = this.avDoc != IntPtr.Zero;
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "SupportsRendering", "Finish");
            return tmp;
        }

        /// <summary>
        /// The model does all its setup in the constructor, so this base hook does nothing here.
        /// </summary>
        protected override void Init(IInternalModel model) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Init", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Init", "Finish");
        }

        public override ElementType GetElementType() {
		    LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetElementType", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetElementType", "Finish");
	        return ElementType.Model;
        }

        /// <summary>
        /// Ignores the new ID, so the model keeps ModelID (0) and cannot collide with IDs from
        /// AssignID, which start at 1.
        /// </summary>
        public override void SetID(int newID) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "SetID", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "SetID", "Finish");
        }
        
        public IntPtr GetPluginExtension() {
			LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetPluginExtension", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetPluginExtension", "Finish");
		    return this.pluginExtension;
	    }
		
		public IntPtr GetAVDoc() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetAVDoc", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetAVDoc", "Finish");
		    return this.avDoc;
	    }

        public IntPtr GetPDDoc() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetPDDoc", "Begin");
            // Lazy lookup: when no PDDoc handle was given, it is taken from the AVDoc through
            // AVDocGetPDDoc and cached, so later calls skip the Acrobat call.
            if (this.pdDoc == IntPtr.Zero) {
                this.pdDoc = AVLayer.AVDocGetPDDoc(this.avDoc);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetPDDoc", "Finish");
            return this.pdDoc;
        }

        public IModelElement GetModelElementById(int modelElementID) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetModelElementById", "Begin");
            // Yields null both when the ID has no registry entry (never assigned, or removed by
            // Discard(int)) and when Unload has cleared the element reference in its info record.
            ModelElementInfo info = GetModelElementInfo(modelElementID);
            
            if (info != null) {
                LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetModelElementById", "Finish");
                return info.modelElement;
            } else {
                LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetModelElementById", "Finish");
                return null;
            }
        }
        
        public IDoc GetDoc() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetDoc", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetDoc", "Finish");
            return doc;
        }
        
        public IModelElement Create(ElementType elementType, bool assignID) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Create", "Begin");
            // Uses the element type's name from ModelUtil; the overload below takes the name from
            // the caller.
            IModelElement tmp = Create(elementType, ModelUtil.GetElementTypeName(elementType), assignID);
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Create", "Finish");
            return tmp;
        }
        
        public IModelElement Create(ElementType elementType, String elementTypeName, bool assignID) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Create", "Begin");
            // The factory receives this model as owner; a null result means it cannot build that
            // type and is turned into a ModelException naming the type.
            IInternalModelElement modelElement = factory.Create(elementType, elementTypeName, this);

            if (modelElement == null) {
                throw new ModelException("Can't create this model element: " + ModelUtil.GetElementTypeName(elementType));
            }
            
            // Without assignID the element is not registered, so GetModelElementById cannot find
            // it until AssignID is called for it.
            if (assignID) {
                AssignID(modelElement);
            }
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Create", "Finish");
            return modelElement;
        }

        public bool IsLoading() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "IsLoading", "Begin");
            // Loading means the counter is above zero; Unload resets it to 0.
            bool tmp = xmlLoading > 0;
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "IsLoading", "Finish");
            return tmp;
        }

        public void LoadModelFromXmlString(String xmlString) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "LoadModelFromXmlString", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "LoadModelFromXmlString", "Finish");
        }

        public void LoadModelFromXmlFile(String xmlFileName) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "LoadModelFromXmlFile", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "LoadModelFromXmlFile", "Finish");
        }

        /**
         * Assigns ID to the model element. This should be called from the creator of the element.<br><br>
         * 
         * @param modelElement Model element to assign ID
         */
        public void AssignID(IInternalModelElement modelElement) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "AssignID", "Begin");
            // Pre-increment: with lastAssignedElementID at 0 the first element gets 1, the next 2,
            // and so on. The counter never goes down, so an ID freed by Discard(int) is not handed
            // out again. The ID is set on the element before its info record is created.
            int assignedElementID = ++lastAssignedElementID;
            modelElement.SetID(assignedElementID);
            this.modelElementCollections.modelElementsInfo.Add(assignedElementID, modelElement.CreateModelElementInfo());
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "AssignID", "Finish");
        }

        public IPage GetPage(int pageNum) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetPage", "Begin");
            // pageNum is used as-is to index the pages collection, and the entry is cast to IPage.
            IPage tmp = (IPage) this.modelElementCollections.pages[pageNum];
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetPage", "Finish");
            return tmp;
        }
        
        /// <summary>
        /// Last ID handed out by AssignID; starting at ModelID keeps 0 for the model.
        /// </summary>
        private int lastAssignedElementID = ModelID;
        public void LoadModelFromAcrobat(ModelBuildingConfig modelBuildingConfig = null) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "LoadModelFromAcrobat", "Begin");
            // A model can be loaded only while it is not loaded, not loading and not discarded. A
            // failed build leaves loaded false.
            if (IsDiscarded() || IsLoaded() || IsLoading()) {
                throw new ModelException("Can't load model at this stage, model is either discarded or loaded/loading");
            }
            ModelBuilder modelBuilder = null;
            try {
                // A null argument falls back to ModelBuildingConfig.Instance(null). The config is
                // stored before the builder is created, so GetModelBuildingConfig already returns
                // it while BuildModel runs.
                this.modelBuildingConfig = modelBuildingConfig ?? ModelBuildingConfig.Instance(null);
                modelBuilder = new ModelBuilder(this);

                modelBuilder.BuildModel();
                // loaded is set only after BuildModel returns; then any text the action logger
                // returns leads to the save-log prompt.
                loaded = true;                
                string log = LoggerLibrary.ActionLogger.GetInstance.GetLog();
                if (log.Length > 0) SaveLog(log);
            }
            catch (Exception e) {
                string log = "";
                if (modelBuilder != null) {
                    LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "LoadModelFromAcrobat", "Exception: ");
                    LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "LoadModelFromAcrobat", e.Message);
                    LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "LoadModelFromAcrobat", "StackTrace: ");
                    LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "LoadModelFromAcrobat", e.StackTrace);
                    modelBuilder.AbnormalExitCleanup();
                    log = LoggerLibrary.ActionLogger.GetInstance.GetLog();
                    SaveLog(log);
                }
                throw new Exception("CommonLook is unable to open this document. Document structure is corrupt!\n" + e.Message);
            } catch {
                string log = "";
                if (modelBuilder != null) {
                    LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "LoadModelFromAcrobat", "Unknown exception.");
                    log = LoggerLibrary.ActionLogger.GetInstance.GetLog();
                    SaveLog(log);
                    modelBuilder.AbnormalExitCleanup();
                }
                throw new Exception("CommonLook is unable to open this document. Document structure is corrupt!");
            }
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "LoadModelFromAcrobat", "Finish");
        }
        
        protected void SaveLog(string log) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "SaveLog", "Begin");
            if (log.Length > 0) {
                // Nothing is shown for an empty log, and answering No here skips saving entirely.
                DialogResult dialogResult = MessageBox.Show("An Exception has been thrown while loading the document. Would you like to save the log?", "CommonLook PDF", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (dialogResult == DialogResult.Yes) {
                    // Worked flow: the user answers Yes, cancels the file dialog so the path stays
                    // empty, then answers No to the confirmation, and the loop opens the file
                    // dialog again; picking a file and writing it breaks out.
                    while (dialogResult == DialogResult.Yes) {
                        var saveExceptionDialog = new SaveFileDialog();
                        saveExceptionDialog.FileName = "ExceptionLog.log";
                        saveExceptionDialog.Filter = "Log files|*.log";
                        DialogResult tmp = saveExceptionDialog.ShowDialog();
                        string pathToLogFile = string.Empty;
						
                        if (tmp == DialogResult.OK)
                            pathToLogFile = saveExceptionDialog.FileName;

						if (!string.IsNullOrWhiteSpace(pathToLogFile)) {
							try {
								// StreamWriter with a path creates the file or overwrites an
								// existing one.
								using (StreamWriter sw = new StreamWriter(pathToLogFile)) {
									sw.Write(log);
								}
							} catch (Exception ex) {
								dialogResult = MessageBox.Show("Failed to write to file : " + ex.Message + "\nWould you like to save to a different location or try again?", "CommonLook PDF", MessageBoxButtons.YesNo, MessageBoxIcon.Error);
								// continue re-tests the loop condition with the new answer: Yes
								// reopens the file dialog, No ends the loop.
								continue;
							} 
							break;
						} else {
							// Reached when the dialog was cancelled or returned a blank name; No
							// here reopens the file dialog.
							DialogResult confirmResult = MessageBox.Show("Are you sure you do not want to save the log?", "CommonLook PDF", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
							if (confirmResult == DialogResult.Yes) {
								break;
							}
						}	
                    }
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "SaveLog", "Finish");
        }
        
        public IList ApplyModelChanges(IDictionary changedElements) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "ApplyModelChanges", "Begin");
            // Edits need the model loaded, not discarded, not loading, and modifiable, which
            // starts false, so SetModifiable(true) must be called first.
            if (!IsModifiable() || IsDiscarded() || !IsLoaded() || IsLoading()) {
                throw new ModelException("Can't change model at this stage, model is either unmodifable, discarded, not loaded or is loading");
            }
            // The modifier gets the caller's dictionary of changed elements; the list it returns
            // is passed straight back.
            ModelModifier modelModifier = new ModelModifier(this, changedElements);
            IList returnVal = modelModifier.ModifyModel();
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "ApplyModelChanges", "Finish");
            return returnVal;
        }

        public void Discard(int elementID) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Discard", "Begin");
            // Only the registry entry is removed; the element object itself is not touched, and
            // its ID is never reused.
            this.modelElementCollections.modelElementsInfo.Remove(elementID);
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Discard", "Finish");
        }

        public void Unload() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Unload", "Begin");
            // Unloading needs a loaded model that is not discarded or loading. The Doc is dropped
            // and element references are cleared, but the registry keeps its entries, so IDs still
            // map to info records.
            if (IsDiscarded() || !IsLoaded() || IsLoading()) {
                throw new ModelException("Can't unload model at this stage, model is either discarded, not loaded or is loading");
            }
        
            RemoveChildren();
            
            // Only the constructor sets doc, so from here on GetDoc returns null and the getters
            // that forward to the Doc have nothing to call.
            this.doc = null;
            
            NullifyModelElements();
        
            loaded = false;
            // Reset as well, so IsLoading is false after an unload.
            xmlLoading = 0;
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Unload", "Finish");
        }

        private void NullifyModelElements() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "NullifyModelElements", "Begin");
            // Walks every info record and clears its element reference, except for MarkedContainer
            // and InternalText records, which keep theirs; no entry is removed from the table.
            IDictionaryEnumerator infoEnum = this.modelElementCollections.modelElementsInfo.GetEnumerator();
            while (infoEnum.MoveNext()) {
                ModelElementInfo info = (ModelElementInfo) infoEnum.Value;
                if (info.GetElementType() != ElementType.MarkedContainer && info.GetElementType() != ElementType.InternalText) {
                    info.modelElement = null;
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "NullifyModelElements", "Finish");
        }

        public void Discard() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Discard", "Begin");
            // Unload runs first and throws unless the model is loaded, so only a loaded model can
            // be discarded and nothing below runs otherwise.
            Unload();
        
            this.pluginExtension = IntPtr.Zero;
            this.avDoc = IntPtr.Zero;
            this.asPathName = IntPtr.Zero;
            // The registry is dropped entirely, and discarded is never reset, so every later load,
            // change, unload or write is refused by its guard.
            this.modelElementCollections = null;

            this.discarded = true;
            this.modifiable = false;

            this.factory = null;
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "Discard", "Finish");

        }

        public bool IsDiscarded() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "IsDiscarded", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "IsDiscarded", "Finish");
            return this.discarded;
        }

        public bool IsLoaded() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "IsLoaded", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "IsLoaded", "Finish");
            return this.loaded;
        }

        public void WriteModel(String xmlFileName) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "WriteModel", "Begin");
            // Writing needs a loaded model that is neither discarded nor loading; otherwise a
            // ModelException is thrown.
            if (IsDiscarded() || !IsLoaded() || IsLoading()) {
                throw new ModelException("Can't write model at this stage, model is either discarded, not loaded or is loading");
            }
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "WriteModel", "Finish");
        }

        public void WriteModel(StringWriter stringWriter) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "WriteModel", "Begin");
            // Same state check as the file-name overload.
            if (IsDiscarded() || !IsLoaded() || IsLoading()) {
                throw new ModelException("Can't write model at this stage, model is either discarded, not loaded or is loading");
            }
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "WriteModel", "Finish");
        }

        public string GetSessionID() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetSessionID", "Begin");
            // Forwards to the Doc, which must implement IInternalDoc; the page count, file path,
            // PDF version and original view getters below use the same cast.
            string returnVal = ((IInternalDoc) GetDoc()).GetSessionID();
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetSessionID", "Finish");
            return returnVal;
        }

        public ModelElementFactoryType GetModelElementFactoryType() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetModelElementFactoryType", "Begin");
            // Reads the type from the factory, which Discard sets to null.
            ModelElementFactoryType returnVal = factory.GetFactoryType();
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetModelElementFactoryType", "Finish");
            return returnVal;
        }
        
        public ModelBuildingConfig GetModelBuildingConfig() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetModelBuildingConfig", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetModelBuildingConfig", "Finish");
			return modelBuildingConfig;
        }

        public ModelElementCollections GetModelElementCollections() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetModelElementCollections", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetModelElementCollections", "Finish");
            return modelElementCollections;
        }

        public IntPtr GetASPathName() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetASPathName", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetASPathName", "Finish");
            return asPathName;
        }

        public int GetNumberOfPages() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetNumberOfPages", "Begin");
            int returnVal = ((IInternalDoc) GetDoc()).GetNumberOfPages();
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetNumberOfPages", "Finish");
            return returnVal;
        }

        public string GetAcrobatFilePath() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetAcrobatFilePath", "Begin");
            string returnVal = ((IInternalDoc) GetDoc()).GetAcrobatFilePath();
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetAcrobatFilePath", "Finish");
            return returnVal;
        }
        public void SetModifiable(bool modifiable) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "SetModifiable", "Begin");
            // Only ApplyModelChanges reads this flag; Discard sets it back to false.
            this.modifiable = modifiable;
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "SetModifiable", "Finish");
        }

        public bool IsModifiable() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "IsModifiable", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "IsModifiable", "Finish");
            return this.modifiable;
        }

        public ModelElementInfo GetModelElementInfo(int modelElementID) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetModelElementInfo", "Begin");
            // Looks the ID up in the registry and casts the entry; GetModelElementById treats a
            // null result as a missing element.
            ModelElementInfo returnVal = (ModelElementInfo) modelElementCollections.modelElementsInfo[modelElementID];
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetModelElementInfo", "Finish");
            return returnVal;
        }

        public string GetPdfVersion() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetPdfVersion", "Begin");
            string returnVal = ((IInternalDoc) GetDoc()).GetPdfVersion();
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetPdfVersion", "Finish");
            return returnVal;
        }

        public int GetOriginalLayoutMode() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetOriginalLayoutMode", "Begin");
            
            int returnVal = ((IInternalDoc) GetDoc()).GetOriginalLayoutMode();
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetOriginalLayoutMode", "Finish");
            return returnVal;
        }

        public int GetOriginalZoom() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetOriginalZoom", "Begin");
                        
            int returnVal = ((IInternalDoc) GetDoc()).GetOriginalZoom();
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetOriginalZoom", "Finish");
            return returnVal;
        }

        public int GetOriginalZoomType() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetOriginalZoomType", "Begin");
            
            int returnVal = ((IInternalDoc) GetDoc()).GetOriginalZoomType();
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetOriginalZoomType", "Finish");
            return returnVal;
        }

        public int GetOriginalRotate() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetOriginalRotate", "Begin");
                        
            int returnVal = ((IInternalDoc) GetDoc()).GetOriginalRotate();
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetOriginalRotate", "Finish");
            return returnVal;
        }

        // Populate Hashtable.
        protected void addStandardTagTypes() {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "addStandardTagTypes", "Begin");
            // Walks every ElementType name, parses it back to its value and keeps only those
            // ModelUtil counts as standard tag types, with the name as both key and value. Enum
            // names are distinct, so Add meets no duplicate key when the table starts empty.
            Type elementTypesEnum = typeof(ElementType);
            String[] namesOfElementTypes = Enum.GetNames(elementTypesEnum);
            foreach (String name in namesOfElementTypes) {
                ElementType elementType = (ElementType)Enum.Parse(elementTypesEnum, name);

                if (ModelUtil.IsStandardTagType(elementType)) {
                    _tagsInDocument.Add(name, name);
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "addStandardTagTypes", "Finish");
        }
        

        /// <summary>
        /// Resolution order: a standard tag name is returned as-is, then, unless bIgnoreHeadings, a
        /// heading-style name such as H3, then the role map is followed from tagName. Example: with
        /// MyTitle mapped to MyHead and MyHead mapped to H1, asking for MyTitle walks two steps and
        /// returns H1; a tag with no role-map entry returns string.Empty.
        /// </summary>
        public String GetStandardTagForTagName(String tagName, bool bIgnoreHeadings = false) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetStandardTagForTagName", "Begin");

            if (_tagsInDocument.Keys.Count == 0) {
                addStandardTagTypes();
            }
            if (_tagsInDocument.ContainsKey(tagName)) {
                LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetStandardTagForTagName", "Finish");
                return tagName;
            }
            if (bIgnoreHeadings == false) {
                if (IsHeadingTag(tagName, false) == true) {
                    LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetStandardTagForTagName", "Finish");
                    return tagName;
                }
            }
            // Each call starts its own visited table, so cycle detection covers only this lookup.
            bool isCircular = false;
            Hashtable nodesVisited = new Hashtable();
            IRoleMap roleMap = GetDoc().GetRoleMap();
            
            String returnString = RecurseThroughRoleMap(tagName, roleMap, ref nodesVisited, ref isCircular );
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "GetStandardTagForTagName", "Finish");

            return returnString;
        }

        /// <summary>
        /// A heading name is an uppercase H followed only by digit characters: H1 and H12 pass, H1a
        /// and Head fail, and a bare H passes because the digit loop never runs. Char.IsNumber also
        /// accepts non-ASCII numeric characters.
        /// </summary>
        public bool IsHeadingTag(String tagName, bool checkRoleMap) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "IsHeadingTag", "Begin");
            bool isHeadingTag = false;
            // A null or empty name gives false without consulting the role map.
            if (!string.IsNullOrEmpty(tagName)) {
                isHeadingTag = ((tagName[0] == 'H'));

                int tagNameLength = tagName.Length;
                if (isHeadingTag ==true) {
                    for (int i = 1; i < tagNameLength; i++) {
                        isHeadingTag = Char.IsNumber(tagName[i]);
                        if (isHeadingTag == false) {
                            break;
                        }
                    }
                }
                // With checkRoleMap, a non-heading name is resolved through
                // GetStandardTagForTagName and the result tested without the role map, so the
                // calls do not loop; an unresolved tag comes back as string.Empty, which tests
                // false.
                if ((isHeadingTag == false) & (checkRoleMap == true)) {
                    String roleMappedTag = GetStandardTagForTagName(tagName, false);
                    return (IsHeadingTag(roleMappedTag, false));
                }
            }
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "IsHeadingTag", "Finish");
            return isHeadingTag;
        }

        /// <summary>
        /// Follows custom-tag mappings one step per call, stopping at the first heading-style or
        /// standard name; only the first role-map entry whose custom tag equals tagName is used.
        /// </summary>
        public String RecurseThroughRoleMap(String tagName, IRoleMap roleMap, ref Hashtable nodesVisited, ref bool isCircular) {
            LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "RecurseThroughRoleMap", "Begin");

            // Scans all role-map entries at every step; the comparison is exact and
            // case-sensitive.
            List<IEntry> roleMapList = roleMap.Cast<IEntry>().Where(tmpEntry => tmpEntry.GetCustomTag() == tagName).ToList();
            if (roleMapList == null || roleMapList.Count == 0) {
                LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "RecurseThroughRoleMap", "Finish");
                return string.Empty;
            }
            else {
                IEntry entry = roleMapList.First();
                // A null first entry also ends the walk with string.Empty.
                if (entry != null) {
                    String mappedTag = entry.GetMappedTo();
                    if (IsHeadingTag(mappedTag, false) == true) {
                        LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "RecurseThroughRoleMap", "Finish");
                        return mappedTag;
                    }
                    if (_tagsInDocument.ContainsKey(mappedTag) == true) {
                        LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "RecurseThroughRoleMap", "Finish");
                        return mappedTag;
                    }

                    // Each name is recorded in nodesVisited before recursing, so meeting one again
                    // ends the walk with string.Empty and isCircular true. Example: A maps to B
                    // and B maps to A; A is recorded, B maps back to A, which was visited, so B is
                    // recorded and the result is empty.
                    if (nodesVisited.ContainsKey(mappedTag)) {
                        isCircular = true;
                        if (!nodesVisited.ContainsKey(tagName)) nodesVisited.Add(tagName, true);
                        LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "RecurseThroughRoleMap", "Finish");
                        return string.Empty;
                    }
                    // When called from GetStandardTagForTagName this Add does not meet a
                    // duplicate: the table starts empty, and each later tagName was just checked
                    // absent as mappedTag.
                    nodesVisited.Add(tagName, true);
                    String returnString = RecurseThroughRoleMap(mappedTag, roleMap, ref nodesVisited, ref isCircular);
                    LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "RecurseThroughRoleMap", "Finish");
                    return returnString;
                }
                else {
                    LoggerLibrary.ActionLogger.GetInstance.Log( "CyviDor", "CommonLookModel", "RecurseThroughRoleMap", "Finish");
                    return string.Empty;
                }
            }
        }
    }
}
