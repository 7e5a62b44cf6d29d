/*
 * Keeps the single open PDF document and the native handles it needs in static state, and
 * coordinates loading and unloading it. The plugin extension and view handle come in through
 * write-only setters, and the path handle is captured by CloseAcrobatActiveDocument. DisplayDoc
 * runs only once all three handles are non-zero. It asks the internal model handler for the
 * document, wraps it in a PDFDocument, publishes it through TheEventAggregator, registers
 * selection and builds tagsList. UnloadDocument discards the model and calls Clear, which
 * unsubscribes the listed events, resets the handlers and nulls all state, including
 * TheEventAggregator, so that must be assigned again before the next load.
 */
using CyviDor.Model;
using CyviDor.Model.Impl;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
using Microsoft.Practices.Prism.Events;
using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using System;
using System.Collections.Generic;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using Validation;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public static class DocumentFactory
    {
        #region Properties
        /// <summary>
        /// Used to publish the new document and to unsubscribe events in Clear; both throw on null,
        /// so it must be set before DisplayDoc or UnloadDocument runs, and again after each Clear.
        /// </summary>
        public static IEventAggregator TheEventAggregator;
        private static PDFDocument _doc;
        /// <summary>
        /// Native handles shared by DisplayDoc and ReOpenDoc; IntPtr.Zero means not yet supplied,
        /// and Clear resets all three to zero.
        /// </summary>
        private static IntPtr pluginExtension = IntPtr.Zero;
        private static IntPtr pathFile = IntPtr.Zero;
        private static IntPtr viewDocHandle = IntPtr.Zero;
        /// <summary>
        /// Lazily built name caches; the Document setter and Clear drop them so they are rebuilt
        /// for the next document.
        /// </summary>
        private static IList<string> _roleMappedElementTypes;
        private static IList<string> _groupingElementTypes;
        public static bool ShowTableTools { get; set; }
        /// <summary>
        /// Counter and Message are set to 0 and a splash message at each stage of DisplayDoc.
        /// </summary>
        public static int Counter { get; set; }
        public static string Message { get; set; }
        /// <summary>
        /// The setter acts only when the reference changes. It drops both name caches and then
        /// publishes the newly stored document to subscribers of
        /// CompositePresentationEvent&lt;PDFDocument&gt;.
        /// </summary>
        private static PDFDocument Document
        {
            get { return _doc; }
            set
            {
                if (_doc != value)
                {

                    _roleMappedElementTypes = null;
                    _groupingElementTypes = null;
                    _doc = value;

                    TheEventAggregator.GetEvent<CompositePresentationEvent<PDFDocument>>().Publish(DocumentFactory.Document);
                }
            }
        }

        /// <summary>
        /// Read-only access to the current document without publishing anything; returns null
        /// before DisplayDoc succeeds and after Clear.
        /// </summary>
        public static PDFDocument GetDocument()
        {
            return _doc;
        }

        /// <summary>
        /// Write-only; the value is kept for DisplayDoc, which refuses to run while it is
        /// IntPtr.Zero.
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
        #endregion

        #region Methods
        /// <summary>
        /// Runs only while pathFile is zero, so a second call does nothing until Clear resets it.
        /// If the handler instance is not an InternalModelHandler, pathFile stays zero and
        /// DisplayDoc will return false.
        /// </summary>
        public static void CloseAcrobatActiveDocument()
        {
            if (pathFile == IntPtr.Zero)
            {
                InternalModelHandler internalModelHandler = ModelHandler.GetInstance(ModelElementFactoryType.Internal) as InternalModelHandler;
                if (internalModelHandler != null)
                {
                    pathFile = internalModelHandler.CloseAcrobatActiveDocumentAndReturnPath();
                }

            }


        }


        /// <summary>
        /// Does nothing but log when no document is loaded. Otherwise the model is discarded before
        /// Clear nulls _doc, and the handle returned by DiscardModel is passed to ReOpenDoc. Clear
        /// has already reset the model handler by then, so ReOpenDoc works with a fresh instance.
        /// </summary>
        public static void UnloadDocument(bool reOpenInAcrobat)
        {

            ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "UnloadDocument", "Begin");
            if (_doc != null)
            {

                IntPtr hwnd = ModelHandler.GetInstance(ModelElementFactoryType.Internal).DiscardModel(_doc.ModelDocument.GetModel());

                Clear();

                if (reOpenInAcrobat)
                {
                    ReOpenDoc(hwnd);
                }
                hwnd = IntPtr.Zero;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "UnloadDocument", "Finish");
        }


        /// <summary>
        /// Returns true only when all three handles are set and the internal handler returns a
        /// document; in every other case it returns false without changing state. Any exception is
        /// logged and rethrown unchanged.
        /// </summary>
        public static bool DisplayDoc(ref string errorMessage)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "DisplayDoc", "Begin");
            bool displayed = false;
            try
            {


                if (pluginExtension != IntPtr.Zero &&
                    viewDocHandle != IntPtr.Zero
                    && pathFile != IntPtr.Zero
                    )
                {
                    // This local IDoc hides the static _doc field; the field is set only through
                    // the Document property below.
                    IDoc _doc = null;
                    Counter = 0;
                    Message = Messages.SplashModel;
                    IInternalModelHandler internalModelHandler = ModelHandler.GetInstance(ModelElementFactoryType.Internal) as IInternalModelHandler;
                    if (internalModelHandler != null)
                    {
                        _doc = internalModelHandler.DisplayDocument(pluginExtension, viewDocHandle, pathFile, null);
                    }

                    if (_doc != null)
                    {
                        Counter = 0;
                        Message = Messages.Splash;
                        // Assigning Document publishes it at once, so subscribers receive the new
                        // document before selection handling and tagsList are prepared.
                        Document = new PDFDocument(_doc);
                        ValidationUtilities.ResetCachedElements();
                        IModel model = _doc.GetModel();
                        ModelElementSelectionHandler.SetInternalModel(model);
                        ModelElementSelectionHandler.RegisterSelectionTool(model);
                        // tagsList first gets non-standard tag types found in the structure tree,
                        // then role-map keys not yet present. Example: a tree holding P and nested
                        // MyTag, with role map keys MyTag and Other, gives MyTag, Other, provided
                        // P is among the standard names.
                        List<string> allStandardNames = RoleMappedElement.GetStandardTypeNames().ToList();
                        tagsList = new List<string>();
                        GetExtraTagsList(Document.Structure.Children.ToList<IStructureElement>(), allStandardNames);
                        GetRoleMapsList();
                        displayed = true;
                    }

                }
            }
            catch (Exception ex)
            {
                LogManager.WriteMessage(ex, false);
                throw;
            }
            ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "DisplayDoc", "Finish");
            return displayed;
        }

        /// <summary>
        /// Walks the structure tree depth-first, recursing into the children of every element. Only
        /// RoleMappedElement types are collected, skipping names in lst and names already in
        /// tagsList. tagsList must be non-null before the first call.
        /// </summary>
        private static void GetExtraTagsList(List<IStructureElement> elements, List<string> lst)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "GetExtraTagsList", "Begin");
            foreach (IStructureElement element in elements)
            {
                if (element is RoleMappedElement &&
                    !lst.Contains((element as RoleMappedElement).Type) &&
                        !tagsList.Contains((element as RoleMappedElement).Type))
                {
                    tagsList.Add((element as RoleMappedElement).Type);
                }

                if (element.Children != null && element.Children.Count > 0)
                {
                    GetExtraTagsList(element.Children.ToList<IStructureElement>(), lst);
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "GetExtraTagsList", "Finish");
        }

        /// <summary>
        /// Needs Document and tagsList set; appends each role-map key not already present, keeping
        /// first-seen order.
        /// </summary>
        private static void GetRoleMapsList()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "GetRoleMapsList", "Begin");
            List<string> rolesMaps = Document.RoleMapedTypes.Keys.ToList<string>();
            foreach (string rolemap in rolesMaps)
            {
                if (!tagsList.Contains(rolemap))
                {
                    tagsList.Add(rolemap);
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "GetRoleMapsList", "Finish");
        }

        /// <summary>
        /// Null until DisplayDoc creates it; Clear empties it and sets it back to null.
        /// </summary>
        public static List<string> tagsList { get; set; }

        public static bool SplashFlag { get; set; }
        public static String ActiveWindow { get; set; }
        public static Thread STAThread { get; set; }


        /// <summary>
        /// The handle from DiscardModel arrives here. The model handler instance is reset whether
        /// or not the cast succeeded, so later GetInstance calls start fresh.
        /// </summary>
        public static void ReOpenDoc(IntPtr asPathName)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "ReOpenDoc", "Begin");
            IInternalModelHandler internalModelHandler = ModelHandler.GetInstance(ModelElementFactoryType.Internal) as IInternalModelHandler;

            if (internalModelHandler != null)
            {
                internalModelHandler.OpenDocumentInAcrobat(asPathName);
                internalModelHandler = null;
            }
            ModelHandler.ResetModelHandlerInstance();
            ActionLogger.GetInstance.Log("Infrastructure", "DocumentFactory", "ReOpenDoc", "Finish");
        }




        /// <summary>
        /// This methos returns all the standard type names of tags
        /// </summary>
        /// <returns>StandardTypeNames</returns>
        internal static IList<string> ListOfStandardTypeNames()
        {


            // Built once and cached: the 8 grouping names come first, then 41 more, for 49 entries
            // in all. The cached list itself is returned, so changes made by a caller are seen by
            // every later caller until the cache is dropped.
            if (_roleMappedElementTypes == null)
            {
                _roleMappedElementTypes = new List<string>();
                ((List<string>)_roleMappedElementTypes).AddRange(ListOFStandardGroupTypeNames());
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
                _roleMappedElementTypes.Add("Private"); ;
                _roleMappedElementTypes.Add("Table");
                _roleMappedElementTypes.Add("TR");
                _roleMappedElementTypes.Add("TD");
                _roleMappedElementTypes.Add("TH");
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
        /// This method returns all the existing type names that are both GroupingElement and StandardGroupTagNames
        /// </summary>
        /// <returns>StandardGroupTagsTyepNames</returns>
        internal static IList<string> ListOFStandardGroupTypeNames()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "GroupingElement", "GetStandardTypeNames", "Begin");
            // Lazily built and cached like ListOfStandardTypeNames, and returned by reference; it
            // is dropped when the document changes or Clear runs.
            if (_groupingElementTypes == null)
            {
                _groupingElementTypes = new List<string>();
                _groupingElementTypes.Add("Sect");
                _groupingElementTypes.Add("Div");
                _groupingElementTypes.Add("Part");
                _groupingElementTypes.Add("Art");
                _groupingElementTypes.Add("Document");
                _groupingElementTypes.Add("TBody");
                _groupingElementTypes.Add("THead");
                _groupingElementTypes.Add("TFoot");
            }
            ActionLogger.GetInstance.Log("Infrastructure", "GroupingElement", "GetStandardTypeNames", "Finish");
            return _groupingElementTypes;
        }




        /// <summary>
        /// Removes every handler from each listed event type so that views bound to the old
        /// document stop receiving notifications, then resets the selection and model handlers and
        /// all static state. Afterwards DisplayDoc cannot run until new handles are supplied and
        /// TheEventAggregator is reassigned.
        /// </summary>
        private static void Clear()
        {


            TheEventAggregator.GetEvent<AcrobatViewChangeCompositePresentationEvent>().UnsubscribeALL();
            TheEventAggregator.GetEvent<FocusOnControlInFindAndSearch>().UnsubscribeALL();
            TheEventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>().UnsubscribeALL();

            TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().UnsubscribeALL();

            TheEventAggregator.GetEvent<SearchCompositePresentationEvent>().UnsubscribeALL();

            TheEventAggregator.GetEvent<CompositePresentationEvent<Dictionary<IModelElement, List<IModelElement>>>>().UnsubscribeALL();

            TheEventAggregator.GetEvent<CompositePresentationEvent<List<IStructureViewModel>>>().UnsubscribeALL();

            TheEventAggregator.GetEvent<CompositePresentationEvent<PDFDocument>>().UnsubscribeALL();

            TheEventAggregator.GetEvent<BatchProcessOccurredCompositePresentationEvent>().UnsubscribeALL();

            TheEventAggregator.GetEvent<CompositePresentationEvent<List<IUntaggedViewModel>>>().UnsubscribeALL();
            TheEventAggregator.GetEvent<CompositePresentationEvent<string>>().UnsubscribeALL();

            TheEventAggregator.GetEvent<CompositePresentationEvent<object>>().UnsubscribeALL();
            TheEventAggregator.GetEvent<CompositePresentationEvent<SelectionType>>().UnsubscribeALL();
            TheEventAggregator.GetEvent<SelectionCompositePresentationEvent>().UnsubscribeALL();

            TheEventAggregator.GetEvent<CompositePresentationEvent<List<IBookmarkViewModel>>>().UnsubscribeALL();
            TheEventAggregator.GetEvent<LastSelectedTagCompositePresentationEvent>().UnsubscribeALL();
            TheEventAggregator.GetEvent<PaginationSectionCompositePresentationEvent>().UnsubscribeALL();
            TheEventAggregator.GetEvent<CompositePresentationEvent<Uri>>().UnsubscribeALL();
            TheEventAggregator.GetEvent<ReloadTableCompositePresentationEvent>().UnsubscribeALL();
            TheEventAggregator.GetEvent<CompositePresentationEvent<Tuple<List<IStandardViewModel>, bool>>>().UnsubscribeALL();
            TheEventAggregator.GetEvent<EmptyStandardResultsPresentationEvent>().UnsubscribeALL();

            TheEventAggregator.GetEvent<ClearSearchCompositePresentationEvent>().UnsubscribeALL();
            TheEventAggregator.GetEvent<TagCompositePresentationEvent>().UnsubscribeALL();
            TheEventAggregator.GetEvent<TagChangeTypeCompositePresentationEvent>().UnsubscribeALL();
            TheEventAggregator.GetEvent<TagAnnotationsCompositePresentationEvent>().UnsubscribeALL();
            TheEventAggregator.GetEvent<CompositePresentationEvent<IList<IStructureViewModel>>>().UnsubscribeALL();
            TheEventAggregator.GetEvent<UntaggedCompositePresentationEvent>().UnsubscribeALL();
            TheEventAggregator.GetEvent<PaginationCompositePresentationEvent>().UnsubscribeALL();
            TheEventAggregator.GetEvent<CompositePresentationEvent<List<PDFElement>>>().UnsubscribeALL();
            ((CompositePresentationEvent<string>)TheEventAggregator.GetEvent<global::ProgressBar.Events.ChangeProgressMessageEvent>()).UnsubscribeALL();
            ((CompositePresentationEvent<int>)TheEventAggregator.GetEvent<global::ProgressBar.Events.IncrementProgressEvent>()).UnsubscribeALL();
            ((CompositePresentationEvent<string>)TheEventAggregator.GetEvent<global::ProgressBar.Events.AdditionalInfoChangedEvent>()).UnsubscribeALL();

            ModelElementSelectionHandler.GCActiveInstance();
            ModelHandler.ResetModelHandlerInstance();
            // The lists are emptied before being dropped, so a caller still holding a list
            // returned earlier sees it empty.
            if (_groupingElementTypes != null)
            {
                _groupingElementTypes.Clear();
            }
            if (_roleMappedElementTypes != null)
            {
                _roleMappedElementTypes.Clear();
            }
            if (tagsList != null)
            {
                tagsList.Clear();
            }
            // _doc is cleared directly rather than through Document, so no publish happens while
            // the aggregator is being released.
            _doc = null;
            TheEventAggregator = null;

            _groupingElementTypes = null;
            _roleMappedElementTypes = null;
            tagsList = null;
            STAThread = null;
            pluginExtension = IntPtr.Zero;
            pathFile = IntPtr.Zero;
            viewDocHandle = IntPtr.Zero;
        }

        #endregion
    }
}
