/*
 * Connects the program's model objects to the Acrobat SDK layers. Each public method logs a
 * Begin/Finish pair, casts the incoming IModel to IInternalModel, and then either forwards the
 * work to it or calls the AV, PD and AS layers itself. A model is backed by an AVDoc when it is
 * shown and by a bare PDDoc otherwise, so closing, dirty checks and saving all prefer the AVDoc's
 * PDDoc. DisplayDocument opens a file in a caller-supplied window, stores the new AVDoc in
 * CurrentActiveDocumentTracker, builds a model through the injected factory and loads it.
 * CloseAcrobatActiveDocumentAndReturnPath later reads and clears that same tracker entry.
 */
using System; using System.Collections; using System.IO; using System.Diagnostics; using System.Threading; using LoggerLibrary;
using System.Windows.Threading;
using CyviDor.Acrobat.IntegrityValidator;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;




namespace CyviDor.Model.Impl.Common
{
	/// <summary>
	/// Every method that casts to IInternalModel throws InvalidCastException if the caller passes
	/// an IModel that does not also implement IInternalModel.
	/// </summary>
	public sealed class InternalModelHandler : IInternalModelHandler
	{
		/// <summary>
		/// Server type put into the open parameters in DisplayDocument, where it goes together with
		/// creation data that names the host window.
		/// </summary>
		private const string EXTERNAL = "EXTERNAL";
		/// <summary>
		/// Injected once at construction; it is used to create the model in DisplayDocument and to
		/// answer GetModelElementFactoryType.
		/// </summary>
		private readonly IModelElementFactory factory;
		
		
		public InternalModelHandler (IModelElementFactory factory)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "InternalModelHandler", "Begin");
			
			this.factory = factory;
			
			ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "InternalModelHandler", "Finish");
	    }
		


		public  IModelElementFactory GetModelElementFactory()
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "GetModelElementFactory", "Begin");
			
			ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "GetModelElementFactory", "Finish");
			
			return factory;
		}
		
		 
		public  void UnLoadModel(IModel model)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "UnLoadModel", "Begin");
			
			((IInternalModel) model).Unload(); 
			
			ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "UnLoadModel", "Finish");
		}
		
		 
		/// <summary>
		/// A shown model has an AVDoc, which is closed through the AV layer; a model without one is
		/// closed through its PDDoc instead. The path name is read after the close and before
		/// Discard, and it is returned to the caller.
		/// </summary>
		public  IntPtr DiscardModel(IModel model)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DiscardModel", "Begin");
			
			IInternalModel internalModel = (IInternalModel) model;
			IntPtr modelAvdoc = internalModel.GetAVDoc();
			if (modelAvdoc != System.IntPtr.Zero) {
			    AVLayer.AVDocClose(modelAvdoc, 1);
			} else {
			    PDLayer.PDDocClose(internalModel.GetPDDoc());
			}
			
		    IntPtr modelAsPathName = internalModel.GetASPathName();
		    internalModel.Discard();

		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DiscardModel", "Finish");
		    return modelAsPathName;
		}
		
		 
		/// <summary>
		/// Reads the PDDoc flags and reports whether the lowest bit is set, taking the PDDoc from
		/// the AVDoc when the model is shown. For example, flags 0x5 give true and flags 0x4 give
		/// false.
		/// </summary>
		public  bool IsModelDirty(IModel model)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "IsModelDirty", "Begin");
			
			IInternalModel internalModel = (IInternalModel) model;
			IntPtr modelAvdoc = internalModel.GetAVDoc();
			IntPtr modelPddoc = modelAvdoc != System.IntPtr.Zero ? AVLayer.AVDocGetPDDoc(modelAvdoc) : internalModel.GetPDDoc();
			bool result = ( PDLayer.PDDocGetFlags(modelPddoc) & 1 ) == 1;

			ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "IsModelDirty", "Finish");
			
			return result;
		}
		
		 
		public  void ReLoadModelFromXmlString(IModel model, string xmlString)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "ReLoadModelFromXmlString", "Begin");
			
			((IInternalModel) model).LoadModelFromXmlString(xmlString);
			
			ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "ReLoadModelFromXmlString", "Finish");
		}
		
		 
		public  void ReLoadModelFromXmlFile(IModel model, string xmlFileName)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "ReLoadModelFromXmlFile", "Begin");
			
			((IInternalModel) model).LoadModelFromXmlFile(xmlFileName);
			
			ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "ReLoadModelFromXmlFile", "Finish");
		}
		
		 
		/// <summary>
		/// Both WriteModel overloads only forward to the model: this one writes to a named file,
		/// the other writes into a StringWriter that the caller supplies and keeps.
		/// </summary>
		public  void WriteModel(IModel model, string xmlFileName)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "WriteModel", "Begin");
			
			((IInternalModel) model).WriteModel(xmlFileName);
			
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "WriteModel", "Finish");
		}
		
		 
		public  void WriteModel(IModel model, StringWriter stringWriter)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "WriteModel", "Begin");
			
			((IInternalModel) model).WriteModel(stringWriter);
			
			ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "WriteModel", "Finish");
		}
		
		 
		/// <summary>
		/// modelBuildingConfig defaults to null and is passed through unchanged; DisplayDocument
		/// calls this directly after creating a model.
		/// </summary>
		public  void LoadModelFromAcrobat(IModel model, ModelBuildingConfig modelBuildingConfig = null)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "LoadModelFromAcrobat", "Begin");
			
			((IInternalModel) model).LoadModelFromAcrobat(modelBuildingConfig);
			
			ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "LoadModelFromAcrobat", "Finish");
		}
		
		 
		/// <summary>
		/// Returns the list the model produces from the changed-element map; this layer does not
		/// inspect it.
		/// </summary>
		public  IList ApplyModelChanges(IModel model, IDictionary changedElements)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "ApplyModelChanges", "Begin");
			
			IList result = ((IInternalModel) model).ApplyModelChanges(changedElements);
			
			ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "ApplyModelChanges", "Finish");
			
			return result;
		}
		
		 
		public  ModelElementFactoryType GetModelElementFactoryType()
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "GetModelElementFactoryType", "Begin");
			
			ModelElementFactoryType modelElementFactoryType = factory.GetFactoryType();
			
			ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "GetModelElementFactoryType", "Finish");
			
			return modelElementFactoryType;
		}

		
		/// <summary>
		/// Saves to the model's own path name; that path is not released here, unlike the path in
		/// the overload that takes a string.
		/// </summary>
		public bool SaveModel(IModel model, bool forceSave, bool fullSave, IDictionary structurallyChangedElements)
		{
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "SaveModel", "Begin");

            IInternalModel internalModel = (IInternalModel)model;
            bool returnBool = SaveModel(internalModel, internalModel.GetASPathName(), forceSave, fullSave, structurallyChangedElements);

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "SaveModel", "Finish");

            return returnBool;
		}

		/// <summary>
		/// Turns a Windows path string into an ASPathName through the default Unicode file system,
		/// saves to it with the shared step, and then releases the path this method created.
		/// </summary>
		public bool SaveModel(IModel model, string path, bool forceSave, bool fullSave, IDictionary structurallyChangedElements)
		{
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "SaveModel", "Begin");

            IInternalModel internalModel = (IInternalModel)model;
            
            IntPtr asPathName = ASLayer.ASFileSysCreatePathName(ASLayer.ASGetDefaultUnicodeFileSys(), ASLayer.ASAtomFromString("WinUnicodePath"), path, System.IntPtr.Zero);

            bool returnBool = SaveModel(internalModel,  asPathName, forceSave, fullSave, structurallyChangedElements);

            ASLayer.ASFileSysReleasePath(System.IntPtr.Zero, asPathName);

            ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "SaveModel", "Finish");

            return returnBool;
		}
		
		/// <summary>
		/// Shared save step. It throws ModelException for a model that is not modifiable, is
		/// discarded, is not loaded or is still loading. A false result means either that no save
		/// was attempted or that PDDocSaveEx did not return 1.
		/// </summary>
		private  bool SaveModel(IInternalModel internalModel, IntPtr asPathName, bool forceSave, bool fullSave, IDictionary structurallyChangedElements)
		{
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "SaveModel", "Begin");
			
            if (!internalModel.IsModifiable() || internalModel.IsDiscarded() || !internalModel.IsLoaded() || internalModel.IsLoading()) {
                throw new ModelException("Can't save model at this stage, model is either unmodifable, discarded, not loaded or is loading");
            }
			
            IntPtr avDoc = internalModel.GetAVDoc();
			// Same PDDoc choice as IsModelDirty: the AVDoc's PDDoc when there is one, otherwise
			// the model's own PDDoc.
			IntPtr pddoc = avDoc != System.IntPtr.Zero ? AVLayer.AVDocGetPDDoc(avDoc) : internalModel.GetPDDoc();

            // Example: with forceSave false, a clean document returns false and its file is left
            // untouched; with forceSave true, even an unchanged document is written.
            if (forceSave || IsModelDirty(internalModel))
            {
                // fullSave chooses between two fixed PDDocSaveEx flag values; only a return value
                // of exactly 1 counts as success.
                if (fullSave)
                {
                    bool returnBool =  (PDLayer.PDDocSaveEx(pddoc, 37, asPathName, System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero) == 1);
                    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "SaveModel", "Finish");
                    return returnBool;
                }
                else
                {
                	bool returnBool = (PDLayer.PDDocSaveEx(pddoc, 64, asPathName, System.IntPtr.Zero, System.IntPtr.Zero, System.IntPtr.Zero) == 1);
                	ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "SaveModel", "Finish");
                    return returnBool;
                }
            }
            else
            {
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "SaveModel", "Finish");
                return false;
            }
            
		}
		
		/// <summary>
		/// Closes the document stored in CurrentActiveDocumentTracker and returns its acquired path
		/// name. The tracker entry is cleared only when the close succeeds. It returns IntPtr.Zero
		/// when nothing is tracked or the close does not return 1, so a nonzero result means the
		/// document was closed. The one-argument OpenDocumentInAcrobat releases a path after
		/// opening it.
		/// </summary>
		public  IntPtr CloseAcrobatActiveDocumentAndReturnPath()
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "CloseAcrobatActiveDocumentAndReturnPath", "Getting AVAppGetActiveDoc");

		    IntPtr avDoc = CurrentActiveDocumentTracker.GetInstance().CurrentAVDoc;
		    if (avDoc != System.IntPtr.Zero)
			{
			    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "CloseAcrobatActiveDocumentAndReturnPath", "Not null, getting PDDoc");
				IntPtr pdDoc = AVLayer.AVDocGetPDDoc(avDoc);
			    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "CloseAcrobatActiveDocumentAndReturnPath", "Getting file");
			    IntPtr asFilePath = PDLayer.PDDocGetFile(pdDoc);
				ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "CloseAcrobatActiveDocumentAndReturnPath", "Acquiring path");
				// The path is acquired before the close, while avDoc and pdDoc are still open.
				IntPtr retval = ASLayer.ASFileAcquirePathName(asFilePath);
				ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "CloseAcrobatActiveDocumentAndReturnPath", "Closing document");
				if (AVLayer.AVDocClose(avDoc, 0) == 1)
				{
				    CurrentActiveDocumentTracker.GetInstance().CurrentAVDoc = IntPtr.Zero;
					return retval;
				}	
			} 
		    return System.IntPtr.Zero;
		}
		
		/// <summary>
		/// Opens the file at pathName as a read-only, visible, fit-width view inside the window
		/// viewDocHandle, then builds and loads a model for it and returns that model's IDoc. The
		/// two native records are copied into ASmalloc buffers because the open parameters hold
		/// them by pointer. Both buffers are freed only after the open call and the page-view
		/// moves. The new AVDoc becomes the tracked current document before the model is created.
		/// </summary>
		public  IDoc DisplayDocument(IntPtr pluginExtension, IntPtr viewDocHandle, IntPtr pathName, ModelBuildingConfig modelBuildingConfig = null)
		{
		    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Begin");
		    
			try{
			    IDoc doc = null;
	  
			    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Before creating AVDocOpenParamsRec");
				
				AVDocOpenParamsRec openParams = new AVDocOpenParamsRec();
				ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Created. Before creating ExternalDocServerCreationDataRec");
				
				ExternalDocServerCreationDataRec creationData = new ExternalDocServerCreationDataRec();
				// Marshal.SizeOf gives the unmanaged size computed from the struct layout; the
				// same value is logged here and written into the record's size field below.
				ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Created, creationData size is " + (uint)System.Runtime.InteropServices.Marshal.SizeOf(creationData) + " expected size is 48");
				
				creationData.size = (uint) System.Runtime.InteropServices.Marshal.SizeOf(creationData);
				creationData.platformWindow = viewDocHandle;
				// No callbacks or callback data are supplied; the host window is the only field
				// that carries a value.
				creationData.acrobatProc = null;
				creationData.acrobatProcData = System.IntPtr.Zero;
				creationData.crossDocLinkProc = null;
				creationData.crossDocLinkProcData = System.IntPtr.Zero; 
				creationData.crossDocLinkWithDestProc = null; 
				creationData.crossDocLinkWithDestData = System.IntPtr.Zero;
				
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Marshalling creation data to pointer");
				IntPtr creationData_ptr = ASLayer.ASmalloc((uint)System.Runtime.InteropServices.Marshal.SizeOf(creationData));
				if (creationData_ptr == System.IntPtr.Zero) ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "memory for creationData_ptr failed to allocate");
                // fDeleteOld is false because the buffer was just allocated and holds no earlier
                // structure to free.
                System.Runtime.InteropServices.Marshal.StructureToPtr(creationData, creationData_ptr, false);
				
				ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Setting openParams parameters");
				
				// Each use* flag turns its paired option on or off: frame and source document stay
				// off, while visibility, server type, view type, read-only and view definition use
				// the values set here.
				openParams.size = (uint) System.Runtime.InteropServices.Marshal.SizeOf(openParams);
				openParams.useFrame = 0;
				openParams.useVisible = 1;
				openParams.visible = 1;
				openParams.useServerType = 1;
				openParams.serverType = EXTERNAL;
				openParams.serverCreationData = creationData_ptr;
				openParams.useViewType = 1;
				openParams.viewType = "AVDocView";
				openParams.useReadOnly = 1;
				openParams.readOnly = 1;
				openParams.useSourceDoc = 0;
				openParams.useViewDef = 1;

                ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Creating avDocViewDefRec");

				// View definition: brought to front, page 0 at fit-width zoom with offsets of 0,
				// overview info enabled with mode 1 at position 0, and window info left off.
				AVDocViewDefRec viewDef = new AVDocViewDefRec();
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Created, avDocViewDefRec size is " + (uint)System.Runtime.InteropServices.Marshal.SizeOf(viewDef) + " expected size is 92");

				viewDef.size = (uint) System.Runtime.InteropServices.Marshal.SizeOf(viewDef);
                viewDef.bringToFront = 1;
                viewDef.usePageViewInfo = 1;
                viewDef.pageViewLayoutMode = 0;
                viewDef.pageViewPageNum = 0;
                viewDef.pageViewZoomType = eAVZoomType.AVZoomFitWidth;
                viewDef.pageViewZoom = 0;
                viewDef.pageViewX = 0;
                viewDef.pageViewY = 0;
                viewDef.pageViewStartThread = 0;
                viewDef.useOverViewInfo = 1;
                viewDef.overViewMode = 1;
                viewDef.overViewPos = 0;
                viewDef.overViewX = 0;
                viewDef.overViewY = 0;
                viewDef.useWindowInfo = 0;
				
                IntPtr viewDef_ptr = ASLayer.ASmalloc((uint)System.Runtime.InteropServices.Marshal.SizeOf(viewDef));
                if (viewDef_ptr == System.IntPtr.Zero) ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "memory for viewDef_ptr of size " + (uint)System.Runtime.InteropServices.Marshal.SizeOf(viewDef) + " failed to allocate");
                System.Runtime.InteropServices.Marshal.StructureToPtr(viewDef, viewDef_ptr, false);
				openParams.viewDef = viewDef_ptr;

			    // An empty Invoke at Background priority on the current dispatcher returns only
			    // after queued work of higher priority has run, so pending UI updates are
			    // processed before the document opens.
			    Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(() => { }));

                ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Reopening document with params");

                IntPtr defaultFileSys = ASLayer.ASGetDefaultFileSys();
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Calling AVDocOpenFromFileWithParams size of openParams is " + (uint)System.Runtime.InteropServices.Marshal.SizeOf(openParams) + " expected size is 84");
				// openParams is passed by reference, so the native call reads the record built
				// above; its serverCreationData and viewDef point at the two ASmalloc buffers.
				IntPtr retAvDoc = AVLayer.AVDocOpenFromFileWithParams(pathName, defaultFileSys, System.IntPtr.Zero, ref openParams);
                // CloseAcrobatActiveDocumentAndReturnPath reads this tracker entry later.
                CurrentActiveDocumentTracker.GetInstance().CurrentAVDoc = retAvDoc;
                    
				ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Called AVDocOpenFromFileWithParams, refreshing display");
				
				ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Creating model");
			    // The model receives the plug-in extension, the new AVDoc and the path, and it is
			    // loaded at once with the caller's config.
			    IInternalModel model = factory.CreateModel(pluginExtension, retAvDoc, pathName, System.IntPtr.Zero);
				ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Loading model from acrobat");
			    LoadModelFromAcrobat(model, modelBuildingConfig);
				
				ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Getting IDoc");
				doc = model.GetDoc();

				ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Calling Garbage collector");

                // GC.Collect, followed by GetTotalMemory(true), forces a collection and then
                // another full collection before returning, and both finish before the view is
                // positioned.
                GC.Collect();
                GC.GetTotalMemory(true);

                ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Calling AVDocGetPageView");
                IntPtr avpageView = AVLayer.AVDocGetPageView(retAvDoc);
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Page View is " + (avpageView == System.IntPtr.Zero ? "null" : "not null") + " Calling AVPageViewGoTo");
                // Moves the view to page index 0 and then scrolls to the origin 0,0.
                AVLayer.AVPageViewGoTo(avpageView, 0);
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Calling AVPageViewScrollTo");
                AVLayer.AVPageViewScrollTo(avpageView, 0, 0);

				// Release open parameter and creationData
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Calling ASfree on creationData_ptr");
				// The buffers are freed only here, after AVDocOpenFromFileWithParams has read them
				// through openParams.
				ASLayer.ASfree(creationData_ptr);
                ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Calling ASfree on viewDef_ptr");
				ASLayer.ASfree(viewDef_ptr);

			    ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "DisplayDocument", "Finish");
				return doc;
			}catch(Exception e){ throw e; }
		}

        /// <summary>
        /// Opens the path and then releases it, so the caller must not use or release asPathName
        /// afterwards.
        /// </summary>
        public void OpenDocumentInAcrobat(IntPtr asPathName)
        {
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "OpenDocumentInAcrobat", "Begin");
            OpenDocumentInAcrobat(asPathName, true);
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "OpenDocumentInAcrobat", "Finish");
        }


		/// <summary>
		/// A Zero path does nothing, not even a release. With releasePath false, the caller keeps
		/// ownership and must release the path itself.
		/// </summary>
		public  void OpenDocumentInAcrobat(IntPtr asPathName, bool releasePath)
		{
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "OpenDocumentInAcrobat", "Begin");
			if (asPathName != System.IntPtr.Zero ) {
                AVLayer.AVDocOpenFromFile(asPathName,  System.IntPtr.Zero, System.IntPtr.Zero); // open passed document
                if (releasePath) {
                    ASLayer.ASFileSysReleasePath(System.IntPtr.Zero, asPathName);
                }
			}
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "OpenDocumentInAcrobat", "Finish");
		}
		
		public  void UpdateSplitTextRunPartsBBoxes(IModel model, IDictionary splitTextRunChanges)
		{
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "UpdateSplitTextRunPartsBBoxes", "Begin");
			
			InternalModelUtil.UpdateSplitTextRunPartsBBoxes((IInternalModel) model, splitTextRunChanges);
			
            ActionLogger.GetInstance.Log("CyviDor", "InternalModelHandler", "UpdateSplitTextRunPartsBBoxes", "Finish");
		}
		
		
	}
}
