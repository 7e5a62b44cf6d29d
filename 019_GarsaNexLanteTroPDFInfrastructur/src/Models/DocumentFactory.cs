/*
 * Holds the single active PDF document and its related state in static members, and drives the
 * document's life cycle. The host sets PluginExtension and ViewDocHandle, and
 * CloseAcrobatActiveDocument records a path handle. DisplayDoc needs all three to be non-zero
 * before it asks the internal model handler to display the document, wraps the result in a
 * PDFDocument, publishes it through TheEventAggregator and builds tagsList. SaveChanges writes the
 * model back only when it is dirty. UnloadDocument discards the model, runs Clear to drop event
 * subscriptions and reset static state, and can then reopen the file through ReOpenDoc.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Threading;

using Microsoft.Practices.Prism.Events;

using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;

using LogLibrary = LoggerLibrary;
using SataLiteRes = GarsaNex.LanteTro.PDF.SataLiteResources;
using CommonLookLicense = GarsaNex.LanteTro.PDF.LicenseManager;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Models
{
	public static class DocumentFactory
	{
		#region Public properties

		/// <summary>
		/// Used without a null check by the Document setter and by Clear. Clear sets it back to
		/// null, so it has to be assigned again after every unload before another document is
		/// displayed.
		/// </summary>
		public static IEventAggregator TheEventAggregator;

		#endregion Public properties

		#region Private Fiels

		/// <summary>
		/// Backing field of Document. GetDocument returns it directly, and Clear sets it to null
		/// without publishing anything.
		/// </summary>
		private static PDFDocument _doc;
		private static IntPtr pluginExtension;
		/// <summary>
		/// Filled by the first CloseAcrobatActiveDocument call and kept until Clear resets it to
		/// IntPtr.Zero. DisplayDoc does nothing while it is zero.
		/// </summary>
		private static IntPtr pathFile;
		private static IntPtr viewDocHandle;
		/// <summary>
		/// Lazily built caches of standard type names. Assigning a different Document nulls both,
		/// so the next ListOfStandardTypeNames call rebuilds them.
		/// </summary>
		private static IList<string> _roleMappedElementTypes;
		private static IList<string> _groupingElementTypes;

		#endregion Private Fiels

		#region Patch

		public static bool IsAdvanced
		{
			get
			{
				bool isAdvanced = false;
				if (PDFLicenseManager != null)
				{
					// True for both the full and the evaluation advanced license. Any other type,
					// or a missing manager, gives false.
					isAdvanced = ((PDFLicenseManager.LicenseType == CommonLookLicense.Enum.LicenseType.AdvancedLicense) || (PDFLicenseManager.LicenseType == CommonLookLicense.Enum.LicenseType.AdvancedEvaluationLicense));
				}
				return isAdvanced;
			}
		}

		public static string LicenseType
		{
			get
			{
				string licenseType = string.Empty;
				if (PDFLicenseManager != null)
				{
					// A license type without a case here leaves the empty string, which is the
					// same result as a null manager.
					switch (PDFLicenseManager.LicenseType)
					{
						case CommonLookLicense.Enum.LicenseType.AdvancedLicense:
							licenseType = SataLiteRes.UI.AdvancedEdition;
							break;
						case CommonLookLicense.Enum.LicenseType.StandardLicense:
							licenseType = SataLiteRes.UI.StandardEdition;
							break;
						case CommonLookLicense.Enum.LicenseType.AdvancedEvaluationLicense:
							licenseType = SataLiteRes.UI.AdvancedEvaluationEdition;
							break;
						case CommonLookLicense.Enum.LicenseType.StandardEvaluationLicense:
							licenseType = SataLiteRes.UI.StandardEvaluationEdition;
							break;
					}
				}

				return licenseType;
			}
		}

		public static bool IsUpgradeLicense
		{
			get
			{
				bool isUpgradeLicense = false;
				if (PDFLicenseManager != null)
				{
					// True unless the license is both single and advanced. For example, single
					// advanced gives false, while single standard or non-single advanced gives
					// true.
					isUpgradeLicense = ((!PDFLicenseManager.IsSingleLinces) || (PDFLicenseManager.LicenseType != CommonLookLicense.Enum.LicenseType.AdvancedLicense));
				}
				return isUpgradeLicense;
			}
		}

		public static CommonLookLicense.LicenseManager PDFLicenseManager { get; set; }

		public static bool ShowTableTools { get; set; }

		#endregion

		#region Public Properties

		public static int Counter { get;  set; }

		public static string Message { get;  set; }

		private static PDFDocument Document
		{
			get
			{
				return _doc;
			}
			set
			{
				// Assigning the same instance again is ignored, so subscribers are not notified
				// twice and the caches are kept.
				if (!ReferenceEquals(_doc, value))
				{
					_roleMappedElementTypes = null;
					_groupingElementTypes = null;

					_doc = value;

					// Publishes the new value, which may be null, to subscribers of
					// CompositePresentationEvent<PDFDocument>.
					TheEventAggregator.GetEvent<CompositePresentationEvent<PDFDocument>>().Publish(Document);
				}
			}
		}

		#endregion Public Properties

		#region Public Methods

		/// <summary>
		/// Returns the field with no other effect. It is null before DisplayDoc succeeds and after
		/// UnloadDocument.
		/// </summary>
		public static PDFDocument GetDocument()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "GetDocument", "Begin");
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "GetDocument", "Finish");
			return _doc;
		}

		/// <summary>
		/// Write-only, and read only by DisplayDoc, which passes the stored value to
		/// DisplayDocument.
		/// </summary>
		public static IntPtr PluginExtension
		{
			set
			{
				if (pluginExtension != value)
				{
					pluginExtension = value;
				}
			}
		}

		public static IntPtr ViewDocHandle
		{
			set
			{
				if (viewDocHandle != value)
				{
					viewDocHandle = value;
				}
			}
		}

		public static void CloseAcrobatActiveDocument()
		{
			// Only a call made while pathFile is zero closes the active document. Later calls keep
			// the earlier path until Clear resets it.
			if (pathFile == IntPtr.Zero)
			{
				// The direct cast throws InvalidCastException if the instance is another handler
				// type. The null check covers only a null instance.
				InternalModelHandler internalModelHandler = (InternalModelHandler)ModelHandler.GetInstance(ModelElementFactoryType.DefaultCABFactory);

				if (internalModelHandler != null)
				{
					pathFile = internalModelHandler.CloseAcrobatActiveDocumentAndReturnPath();
				}
			}
		}

		public static void UnloadDocument(bool reOpenInAcrobat)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "UnloadDocument", "Begin");
			if (_doc != null)
			{
				// DiscardModel must run before Clear, which resets the model handler instance. The
				// handle it returns is what ReOpenDoc later receives as asPathName.
				IntPtr AcrobatViewHandle = ModelHandler.GetInstance(ModelElementFactoryType.DefaultCABFactory).DiscardModel(_doc.ModelDocument.GetModel());

				Clear();

				if (reOpenInAcrobat)
				{
					ReOpenDoc(AcrobatViewHandle);
				}

				AcrobatViewHandle = IntPtr.Zero;
			}
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "UnloadDocument", "Finish");
		}

		/// <summary>
		/// Returns null when there is no document, no model, or no dirty model; otherwise it
		/// returns the result of SaveModel. Pending ChangesManager changes alone pass the outer
		/// test but not the inner one, so they still give null.
		/// </summary>
		public static bool? SaveChanges(bool fullSave)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "SaveChanges", "Begin");
			PDFDocument theActivePDFDoc = GetDocument();

			bool? retVal = null;
			if (theActivePDFDoc != null)
			{
				IDoc theAcrobatDoc = theActivePDFDoc.ModelDocument;
				if (theAcrobatDoc != null)
				{
					IModel theInternalModel = theAcrobatDoc.GetModel();
					if (theInternalModel != null)
					{
						if (ModelHandler.GetInstance(ModelElementFactoryType.DefaultCABFactory).IsModelDirty(theInternalModel) || theActivePDFDoc.ChangesManager.HasChanges)
						{
							if (ModelHandler.GetInstance(ModelElementFactoryType.DefaultCABFactory).IsModelDirty(theInternalModel))
							{
								IDictionary logParam = new Hashtable();
								retVal = ModelHandler.GetInstance(ModelElementFactoryType.DefaultCABFactory).SaveModel(theInternalModel, false, fullSave, logParam);

								// After saving, forces a full collection and waits for it through
								// GetTotalMemory(true). The empty Background-priority Invoke then
								// blocks until the dispatcher has run its queued higher-priority
								// work.
								GC.Collect();
								GC.GetTotalMemory(true);
								System.Windows.Threading.Dispatcher.CurrentDispatcher.Invoke(DispatcherPriority.Background, new Action(() =>
								{ }));
							}
						}
					}
				}
			}

			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "SaveChanges", "Finish");
			return retVal;
		}

		/// <summary>
		/// Returns false without changing state if any of the three handles is zero or no document
		/// comes back. errorMessage is not written here. Exceptions are logged and rethrown, so the
		/// Finish log entry is skipped.
		/// </summary>
		public static bool DisplayDoc(ref string errorMessage)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "DisplayDoc", "Begin");
			bool retVal = false;

			try
			{
				if (pluginExtension != IntPtr.Zero && viewDocHandle != IntPtr.Zero && pathFile != IntPtr.Zero)
				{
					IDoc doc = null;
					// Counter and Message are reset at the start of each of the two phases, model
					// loading and then wrapping, so the values they expose match the current step.
					Counter = 0;
					Message = SataLiteRes.Messages.SplashModel;
					IInternalModelHandler internalModelHandler = (IInternalModelHandler)ModelHandler.GetInstance(ModelElementFactoryType.DefaultCABFactory);

					if (internalModelHandler != null)
					{
						doc = internalModelHandler.DisplayDocument(pluginExtension, viewDocHandle, pathFile, null);
					}

					if (doc != null)
					{
						Counter = 0;
						Message = SataLiteRes.Messages.Splash;
						// Assigning through Document rather than _doc clears the type caches and
						// publishes the new document to subscribers.
						Document = new PDFDocument(doc);

						// Cached validation elements belong to the previous document, so they are
						// reset before the new model is registered for selection.
						Validation.ValidationUtilities.ResetCachedElements();
						IModel model = doc.GetModel();
						ModelElementSelectionHandler.SetInternalModel(model);
						ModelElementSelectionHandler.RegisterSelectionTool(model);
						
						// tagsList is rebuilt in two passes: first the types in the structure tree
						// that are not standard names, then role map keys not yet listed. For
						// example, a custom "MyHead" under a "P", with role map keys "MyHead" and
						// "Box", gives ["MyHead", "Box"].
						var lst = RoleMappedElement.GetStandardTypeNames().ToList();
						tagsList = new List<string>();
						GetExtraTagsList(Document.Structure.Children.ToList(), lst);
						GetRoleMapsList();

						retVal = true;
					}
					
				}
			}
			catch (Exception ex)
			{
				LogManager.WriteMessage(ex, false);
				throw;
			}

			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "DisplayDoc", "Finish");
			return retVal;
		}

		/// <summary>
		/// Walks the tree depth-first and descends into children whether or not the parent matched.
		/// Items that are not RoleMappedElement only contribute their children, and the tagsList
		/// check keeps each type once.
		/// </summary>
		private static void GetExtraTagsList(List<Interfaces.IStructureElement> elements,List<string> lst)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "GetExtraTagsList", "Begin");
			foreach (Interfaces.IStructureElement item in elements)
			{
				if (item is RoleMappedElement &&
					!lst.Contains((item as RoleMappedElement).Type) &&
					!tagsList.Contains((item as RoleMappedElement).Type))
				{
					tagsList.Add((item as RoleMappedElement).Type);
				}

				if (item.Children != null && item.Children.Count > 0)
				{
					GetExtraTagsList(item.Children.ToList(), lst);
				}
			}
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "GetExtraTagsList", "Finish");
		}

		private static void GetRoleMapsList()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "GetRoleMapsList", "Begin");
			// Iterates a ToList snapshot of the role map keys. A key already added from the
			// structure tree is not repeated.
			foreach (string item in Document.RoleMapedTypes.Keys.ToList())
			{
				if (!tagsList.Contains(item))
				{
					tagsList.Add(item);
				}
			}

			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "GetRoleMapsList", "Finish");
		}

		/// <summary>
		/// Null until DisplayDoc creates it and again after Clear. GetExtraTagsList and
		/// GetRoleMapsList add to it without checking for null.
		/// </summary>
		public static List<string> tagsList { get; set; }

		public static bool SplashFlag { get; set; }

		public static string ActiveWindow { get; set; }

		public static System.Threading.Thread STAThread { get; set; }

		public static void ReOpenDoc(IntPtr asPathName)
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "ReOpenDoc", "Begin");
			IInternalModelHandler internalModelHandler = (IInternalModelHandler)ModelHandler.GetInstance(ModelElementFactoryType.DefaultCABFactory);

			if (internalModelHandler != null)
			{
				internalModelHandler.OpenDocumentInAcrobat(asPathName);
				internalModelHandler = null;
			}

			// Resetting after the reopen makes the next ModelHandler.GetInstance call produce a
			// new handler.
			ModelHandler.ResetModelHandlerInstance();
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "ReOpenDoc", "Finish");
		}

		#endregion Public Methods

		#region Internal Methods

		/// <summary>
		/// Built once per cache lifetime, with the eight grouping names first and then 41 more
		/// standard structure types, for 49 in all. The cached list itself is returned, so a caller
		/// that changes it changes the cache.
		/// </summary>
		internal static IList<string> ListOfStandardTypeNames()
		{
			if (_roleMappedElementTypes == null)
			{
				// The cast in the next statement works because the field was just assigned a
				// List<string>.
				_roleMappedElementTypes = new List<string>();
				(_roleMappedElementTypes as List<string>).AddRange(ListOFStandardGroupTypeNames());
				
				_roleMappedElementTypes.Add("P");

				_roleMappedElementTypes.Add("H");
				_roleMappedElementTypes.Add("H1");
				_roleMappedElementTypes.Add("H2");
				_roleMappedElementTypes.Add("H3");
				_roleMappedElementTypes.Add("H4");
				_roleMappedElementTypes.Add("H5");
				_roleMappedElementTypes.Add("H6");

				_roleMappedElementTypes.Add("L");
				_roleMappedElementTypes.Add("LI");
				_roleMappedElementTypes.Add("Lbl");
				_roleMappedElementTypes.Add("LBody");

				_roleMappedElementTypes.Add("BlockQuote");
				_roleMappedElementTypes.Add("Caption");

				_roleMappedElementTypes.Add("Index");
				_roleMappedElementTypes.Add("TOC");
				_roleMappedElementTypes.Add("TOCI");
				_roleMappedElementTypes.Add("NonStruct");
				_roleMappedElementTypes.Add("Private");


				// Tables
				_roleMappedElementTypes.Add("Table");
				_roleMappedElementTypes.Add("TR");
				_roleMappedElementTypes.Add("TD");
				_roleMappedElementTypes.Add("TH");
				
				// Inline level structure elements
				_roleMappedElementTypes.Add("BibEntry");
				_roleMappedElementTypes.Add("Quote");
				_roleMappedElementTypes.Add("Span");
				_roleMappedElementTypes.Add("Code");

				_roleMappedElementTypes.Add("Figure");
				_roleMappedElementTypes.Add("Form");
				_roleMappedElementTypes.Add("Formula");
				_roleMappedElementTypes.Add("Link");
				_roleMappedElementTypes.Add("Note");
				_roleMappedElementTypes.Add("Reference");
				_roleMappedElementTypes.Add("Annot");
				_roleMappedElementTypes.Add("Ruby");
				_roleMappedElementTypes.Add("RB");
				_roleMappedElementTypes.Add("RT");
				_roleMappedElementTypes.Add("RP");
				_roleMappedElementTypes.Add("Warichu");
				_roleMappedElementTypes.Add("WT");
				_roleMappedElementTypes.Add("WP");
			}

			return _roleMappedElementTypes;
		}


		/// <summary>
		/// Builds the eight grouping-level names once and returns the same list until the Document
		/// changes or Clear runs.
		/// </summary>
		internal static IList<string> ListOFStandardGroupTypeNames()
		{
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "GroupingElement", "GetStandardTypeNames", "Begin");
			if (_groupingElementTypes == null)
			{
				_groupingElementTypes = new List<string>();
				// Grouping level structure elements
				_groupingElementTypes.Add("Sect");
				_groupingElementTypes.Add("Div");
				_groupingElementTypes.Add("Part");
				_groupingElementTypes.Add("Art");
				_groupingElementTypes.Add("Document");

				_groupingElementTypes.Add("TBody");
				_groupingElementTypes.Add("THead");
				_groupingElementTypes.Add("TFoot");
				
			}
			LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "GroupingElement", "GetStandardTypeNames", "Finish");
			return _groupingElementTypes;
		}

		#endregion

		#region Private Methods

		/// <summary>
		/// Subscriptions are removed while TheEventAggregator is still set, since the aggregator is
		/// nulled at the end.
		/// </summary>
		private static void Clear()
		{
			// Empties the subscriber list of each event listed, so handlers bound to the old
			// document no longer receive events.
			TheEventAggregator.GetEvent<Behaviors.AcrobatViewChangeCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<Behaviors.FocusOnControlInFindAndSearch>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<Infrastructure.SearchCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<Dictionary<IModelElement, List<IModelElement>>>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<PDFDocument>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<Behaviors.BatchProcessOccurredCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<List<IUntaggedViewModel>>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<Behaviors.PropertiesWindowNameChanged>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<FindAndReplaceCriteria>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<string>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<HideRegionCompositPresentation>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<object>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<SelectionType>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<Behaviors.SelectionCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<List<IBookmarkViewModel>>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<LastSelectedTagCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<RoleMappedCompositPresentation>().UnsubscribeALL();
			TheEventAggregator.GetEvent<Behaviors.PaginationSectionCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<Uri>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<ReloadTableCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<Tuple<List<IStandardViewModel>, bool>>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<EmptyStandardResultsPresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<ClearSearchCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<ChangeVisibleTableEditorCompositPresentation>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<Operation>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<RefreshTagsCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<TagCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<TagChangeTypeCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<Behaviors.TagAnnotationsCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<PropertiesPanelFocusCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<IList<IStructureViewModel>>>().UnsubscribeALL();
			TheEventAggregator.GetEvent<UntaggedCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<Behaviors.PaginationCompositePresentationEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().UnsubscribeALL();

			// The progress bar events are also emptied, so progress handlers tied to the old
			// document stop receiving updates.
			TheEventAggregator.GetEvent<global::ProgressBar.Events.ChangeProgressMessageEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<global::ProgressBar.Events.IncrementProgressEvent>().UnsubscribeALL();
			TheEventAggregator.GetEvent<global::ProgressBar.Events.AdditionalInfoChangedEvent>().UnsubscribeALL();

			// Drops the selection handler and model handler instances, so the next document gets
			// new ones.
			ModelElementSelectionHandler.GCActiveInstance();
			ModelHandler.ResetModelHandlerInstance();

			_groupingElementTypes.Clear();
			_roleMappedElementTypes.Clear();
			tagsList.Clear();

			_doc = null;
			TheEventAggregator = null;
			_groupingElementTypes = null;
			_roleMappedElementTypes = null;
			tagsList = null;
			STAThread = null;
			// With the handles back at IntPtr.Zero, DisplayDoc returns false until the host sets
			// PluginExtension and ViewDocHandle again and CloseAcrobatActiveDocument records a new
			// path.
			pluginExtension = IntPtr.Zero;
			pathFile = IntPtr.Zero;
			viewDocHandle = IntPtr.Zero;
		}

		#endregion Private Methods
	}
}
