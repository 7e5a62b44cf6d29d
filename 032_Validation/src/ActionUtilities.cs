/*
 * Resolves model elements (annotations, bookmarks, pages and the document) to their Acrobat Cos
 * objects, reads PDF action and destination entries from them, and builds typed action and
 * destination objects from those entries. Setup is lazy: the first call that needs the document
 * runs Initialize, which caches the document handles, the trigger atom lists and a map from
 * bookmark ID to outline Cos object, then sets Initialized. ResetCache drops that state and
 * releases every page that was pushed on the acquired-pages stack. Action reading runs from
 * GetActionAForElement or GetActionAAForElement into BuildAction or BuildActions, and destination
 * reading runs from GetActionDestination into GetDestinationFromArray and
 * PopulateActionDestination. Navigation turns a pdfmark string or a model destination into a view
 * destination, wraps it in an action and performs it on the viewer document.
 */
using CyviDor.Acrobat.Sdk.Functions;
using CyviDor.Acrobat.Sdk.Structs;
using CyviDor.Model;
using CyviDor.Model.Impl.Common;
using LoggerLibrary;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Validation
{
    /// <summary>
    /// Helper for action validation: protected members let derived classes reach raw Cos objects,
    /// and public members read action entries and build typed actions. The element-resolving and
    /// navigation methods call Initialize themselves while Initialized is false, so callers need no
    /// setup step. The cached handles stay bound to the first model that initialized them until
    /// ResetCache runs.
    /// </summary>
    public class ActionUtilities
    {
        /// <summary>
        /// In Acrobat an ASAtom is a number that is a replacement for a string.
        /// 
        /// Error code from ASAtomFromString for null string parameter.
        /// </summary>
        private const ushort ASAtomNull = 0xFFFF;

        /// <summary>
        /// Split characters for pdfmark destination strings. Brackets, slashes and spaces are all
        /// dropped, so "[2 /XYZ 72 720 0]" splits into 2, XYZ, 72, 720 and 0 once empty entries are
        /// removed.
        /// </summary>
        private readonly char[] ViewDestinationDelimeters = new char[] { '[', '/', ' ', ']' };

        /// <summary>
        /// Set only by Initialize, and only when the model is an IInternalModel. It supplies the
        /// document handles and the element collections.
        /// </summary>
        private CyviDor.Model.Impl.Common.IInternalModel _iModel;
        /// <summary>
        /// Guards lazy setup. Initialize sets it only after every cache is built, and ResetCache
        /// clears it. It stays false after Initialize is called with a model that is not internal,
        /// so every later resolving call tries Initialize again.
        /// </summary>
        private bool Initialized = false;

        /// <summary>
        /// Outline root of the document, read in Initialize, where the depth-first bookmark walk
        /// starts. It is Cos null before Initialize and again after ResetCache.
        /// </summary>
        private OPAQUE_64_BITS _bookmarkRootCosObj = CosLayer.CosNewNull();

        /// <summary>
        /// Native PD document handle used for page acquisition, permission requests and Cos access.
        /// It is zero until Initialize reads it from the internal model, and zero again after
        /// ResetCache.
        /// </summary>
        private nint _PDDoc = IntPtr.Zero;
        /// <summary>
        /// Viewer document handle. Only the two navigation methods use it, to perform the action
        /// they build.
        /// </summary>
        private nint _AVDoc = IntPtr.Zero;

        /// <summary>
        /// Element info table keyed by element ID. Its flat indices order the bookmarks, and its
        /// per-element index locates an annotation on its Acrobat page.
        /// </summary>
        private ModelElementCollections modelElementCollections;
        /// <summary>
        /// Orders model elements by flat index. Initialize creates it over the same collections
        /// before it sorts the bookmark list.
        /// </summary>
        private IComparer _flatIndexComparer;

        // ordered triggers similar to Acrobat
        protected List<ushort> _AnnotationTriggers = new List<ushort>();
        /// <summary>
        /// Each trigger list holds name atoms in the order their keys are looked up in an
        /// additional-actions dictionary. A list is filled only while it is empty, so repeated
        /// Initialize calls add nothing twice. ResetCache leaves the lists filled.
        /// </summary>
        protected List<ushort> _PageTriggers = new List<ushort>();
        protected List<ushort> _DocumentTriggers = new List<ushort>();
        protected List<ushort> _FormFieldsTriggers = new List<ushort>();

        /// <summary>
        /// Holds the pages whose Cos objects or view destinations are handed out beyond the
        /// acquiring call; ResetCache pops each one and releases it. GetAcrobatAnnotation releases
        /// its page at once and does not push it here.
        /// </summary>
        protected Stack<nint> _acquiredPages = new Stack<nint>();

        /// <summary>
        /// Original bookmarks, as model elements, sorted by flat index. The bookmark at position i
        /// is paired with the i-th Cos object of the depth-first outline walk.
        /// </summary>
        private IList _sortedOriginalBookmarksList = new ArrayList();
        /// <summary>
        /// Maps a bookmark element ID to its outline Cos object. It is filled once per
        /// initialization, and an ID missing from it resolves to Cos null in GetAcrobatOutline.
        /// </summary>
        private IDictionary _bookmarkIDToBookmarkCosObj = new Hashtable();

        #region Comparer Classes

        /// <summary>
        /// Sorts model elements by the flat index in their ModelElementInfo entry, which it looks
        /// up by element ID in the shared collections.
        /// </summary>
        private class FlatIndexComparer : IComparer
        {
            protected readonly ModelElementCollections modelElementCollections;

            public FlatIndexComparer(ModelElementCollections modelElementCollections)
            {
                ActionLogger.GetInstance.Log("Validation", "FlatIndexComparer", "FlatIndexComparer", "Begin");

                this.modelElementCollections = modelElementCollections;

                ActionLogger.GetInstance.Log("Validation", "FlatIndexComparer", "FlatIndexComparer", "Finish");
            }

            /// <summary>
            /// Compares objects ModelElement objects using native PDOM flatten order.
            /// </summary>
            /// <param name="x">ModelElement argument one.</param>
            /// <param name="y">ModelElement argument two.</param>
            /// <returns>+1, -1, or 0 depending on the relationship between the arguments. Uses standard IComparer.Compare contract.</returns>
            public virtual int Compare(object x, object y)
            {
                ActionLogger.GetInstance.Log("Validation", "FlatIndexComparer", "Compare", "Begin");
                // The same reference compares as equal without any lookup, and this includes two
                // nulls.
                if (x == y)
                {
                    ActionLogger.GetInstance.Log("Validation", "FlatIndexComparer", "Compare", "Finish");
                    return 0;
                }

                IModelElement xModelElement = (IModelElement)x;
                IModelElement yModelElement = (IModelElement)y;

                // Both IDs must be keys of the info table. For a missing ID the Hashtable returns
                // null, and reading flatIndex then throws NullReferenceException.
                ModelElementInfo xInfo = (ModelElementInfo)modelElementCollections.modelElementsInfo[xModelElement.GetID()];
                ModelElementInfo yInfo = (ModelElementInfo)modelElementCollections.modelElementsInfo[yModelElement.GetID()];

                // The sign of the difference decides the order. A flatIndex of 3 against 7 returns
                // -4, so x sorts first, and equal indices return 0.
                int res = xInfo.flatIndex - yInfo.flatIndex;
                ActionLogger.GetInstance.Log("Validation", "FlatIndexComparer", "Compare", "Finish");
                return res;
            }
        }

        #endregion

        /// <summary>
        /// Does real work only for an internal model. Initialized is set last, after the trigger
        /// lists and the bookmark map exist, so an exception part way through leaves it false.
        /// </summary>
        protected void Initialize(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "Initialize", "Begin");

            //ActionUtilities will be initialized if, and only if, the parameter, model
            // is an internal model.
            if (!(model is IInternalModel))
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "Initialize", "Finish");
                return;
            }

            _iModel = model as CyviDor.Model.Impl.Common.IInternalModel;

            // Both handles come from this model, so every later native call works on the document
            // of the first element that triggered initialization.
            _AVDoc = _iModel.GetAVDoc();
            _PDDoc = _iModel.GetPDDoc();

            // This needs _PDDoc, so it must follow the handle reads.
            _bookmarkRootCosObj = PDLayer.PDDocGetBookmarkRoot(_PDDoc);

            modelElementCollections = _iModel.GetModelElementCollections();
            // The comparer must exist before BuildOriginalBookmarksCosObjMap runs, because that
            // method sorts with it.
            _flatIndexComparer = new FlatIndexComparer(modelElementCollections);

            populateAnnotationTriggers();
            populatePageTriggers();
            populateDocumentTriggers();
            populateFormFieldTriggers();

            // This depends on the bookmark root, the collections and the comparer set above, so it
            // runs after all of them.
            BuildOriginalBookmarksCosObjMap();
            Initialized = true;


            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "Initialize", "Finish");
        }

        /// <summary>
        /// Returns the object to its uninitialized state, so the next resolving call reads
        /// everything again from its model. The bookmark list and map are replaced with new
        /// instances rather than cleared, and the trigger lists are kept.
        /// </summary>
        public void ResetCache()
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "ResetCache", "Begin");
                        
            _iModel = null;
            _PDDoc = _AVDoc = IntPtr.Zero;
            modelElementCollections = null;
            _bookmarkRootCosObj = CosLayer.CosNewNull();
            _flatIndexComparer = null;

            _sortedOriginalBookmarksList = new ArrayList();
            _bookmarkIDToBookmarkCosObj = new Hashtable();
            Initialized = false;

            // Releases every page pushed by GetAcrobatPage, GetDestinationFromString and
            // GetViewDestinationFromDestination, with the last one acquired released first, and
            // leaves the stack empty.
            while (_acquiredPages.Count > 0)
            {
                PDLayer.PDPageRelease(_acquiredPages.Pop());
            }

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "ResetCache", "Finish");
        }

        /// <summary>
        /// Populates the PageTriggers data structure using Acrobat standard mapping.
        /// </summary>
        /// <remarks>
        /// For interactions with Acrobat all references to page triggers must be casted to a ushort.
        /// </remarks>
        private void populatePageTriggers()
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "populatePageTriggers", "Begin");
            // The lookup order in BuildPageAdditionalActions follows the order of these additions.
            if (_PageTriggers.Count == 0)
            {
                _PageTriggers.Add(ASLayer.ASAtomFromString("O"));
                _PageTriggers.Add(ASLayer.ASAtomFromString("C"));
            }
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "populatePageTriggers", "Finish");
        }

        /// <summary>
        /// Populates the DocumentTriggers data structure using Acrobat standard ordering.
        /// </summary>
        private void populateDocumentTriggers()
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "populateDocumentTriggers", "Begin");
            // BuildDocumentAdditionalActions looks these keys up in this order. Each key that is
            // present in the dictionary becomes one entry of its result table.
            if (_DocumentTriggers.Count == 0)
            {
                _DocumentTriggers.Add(ASLayer.ASAtomFromString("WC"));
                _DocumentTriggers.Add(ASLayer.ASAtomFromString("WS"));
                _DocumentTriggers.Add(ASLayer.ASAtomFromString("DS"));
                _DocumentTriggers.Add(ASLayer.ASAtomFromString("WP"));
                _DocumentTriggers.Add(ASLayer.ASAtomFromString("DP"));
            }
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "populateDocumentTriggers", "Finish");
        }

        /// <summary>
        /// Populates the AnnotationTriggers data structre using Acrobat standard ordering.
        /// </summary>
        private void populateAnnotationTriggers()
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "populateAnnotationTriggers", "Begin");
            // BuildAnnotationAdditionalActions looks these up first, against the annotation's own
            // additional-actions dictionary.
            if (_AnnotationTriggers.Count == 0)
            {
                _AnnotationTriggers.Add(ASLayer.ASAtomFromString("E"));
                _AnnotationTriggers.Add(ASLayer.ASAtomFromString("X"));
                _AnnotationTriggers.Add(ASLayer.ASAtomFromString("D"));
                _AnnotationTriggers.Add(ASLayer.ASAtomFromString("U"));
                _AnnotationTriggers.Add(ASLayer.ASAtomFromString("Fo"));
                _AnnotationTriggers.Add(ASLayer.ASAtomFromString("Bl"));
                _AnnotationTriggers.Add(ASLayer.ASAtomFromString("PO"));
                _AnnotationTriggers.Add(ASLayer.ASAtomFromString("PC"));
                _AnnotationTriggers.Add(ASLayer.ASAtomFromString("PV"));
                _AnnotationTriggers.Add(ASLayer.ASAtomFromString("PI"));
            }
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "populateAnnotationTriggers", "Finish");
        }

        /// <summary>
        /// Populates the FormFieldTriggers data structure using Acrobat standard ordering.
        /// </summary>
        private void populateFormFieldTriggers()
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "populateFormFieldTriggers", "Begin");
            // These are looked up after the annotation triggers. For a widget the lookup uses the
            // parent field's dictionary when the widget has one, and otherwise it uses the
            // annotation's own dictionary.
            if (_FormFieldsTriggers.Count == 0)
            {
                _FormFieldsTriggers.Add(ASLayer.ASAtomFromString("K"));
                _FormFieldsTriggers.Add(ASLayer.ASAtomFromString("F"));
                _FormFieldsTriggers.Add(ASLayer.ASAtomFromString("C"));
                _FormFieldsTriggers.Add(ASLayer.ASAtomFromString("V"));
            }

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "populateFormFieldTriggers", "Finish");
        }

        /// <summary>
        /// Acquires the Acrobat page for the model page and returns the page dictionary through
        /// pageCosObj. The model's page number is passed unchanged to PDDocAcquirePage. The page is
        /// not released here: it is pushed on _acquiredPages and stays held until ResetCache.
        /// </summary>
        protected void GetAcrobatPage(IPage page, ref OPAQUE_64_BITS pageCosObj)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetAcrobatPage", "Begin");
            if (!Initialized)
            {
                Initialize(page.GetModel());
            }

            int pageNumber = page.GetNumber();

            nint acrobatPage = PDLayer.PDDocAcquirePage(_PDDoc, pageNumber);

            pageCosObj = PDLayer.PDPageGetCosObj(acrobatPage);

            _acquiredPages.Push(acrobatPage);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetAcrobatPage", "Finish");
        }

        /// <summary>
        /// Returns the catalog, the root object of the Cos document behind _PDDoc, through
        /// documentCatCosObj. The IDoc is used only to reach the model when initialization is still
        /// needed.
        /// </summary>
        protected void GetAcrobatDocumentCatalog(IDoc doc, ref OPAQUE_64_BITS documentCatCosObj)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetAcrobatDocumentCatalog", "Begin");
            if (!Initialized)
            {
                Initialize(doc.GetModel());
            }

            nint cosDoc = PDLayer.PDDocGetCosDoc(_PDDoc);

            documentCatCosObj = CosLayer.CosDocGetRoot(cosDoc);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetAcrobatDocumentCatalog", "Finish");
        }

        /// <summary>
        /// Returns whether the Access flag is on or not for the document specified by the input PDDoc
        /// </summary>
        /// <param name="model">The model</param>
        /// <returns>True, if Access flag is on, otherwise false</returns>
        public bool IsAccessibilityFlagOn(IModel model)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "IsAccessibilityFlagOn", "Begin");
            if (!Initialized)
            {
                Initialize(model);
            }

            // The Access permission is requested for viewing. Any reply other than PDPermReqGranted,
            // such as denied or unknown, counts as the flag being off.
            if (PDLayer.PDDocPermRequest(_PDDoc, (uint)CyviDor.Acrobat.Sdk.Enums.ePDPermReqObj.PDPermReqObjDoc, (uint)CyviDor.Acrobat.Sdk.Enums.ePDPermReqOpr.PDPermReqOprAccessible, IntPtr.Zero) == (short)CyviDor.Acrobat.Sdk.Enums.ePDPermReqStatus.PDPermReqGranted)
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "IsAccessibilityFlagOn", "Finish");
                return true;
            }

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "IsAccessibilityFlagOn", "Finish");
            return false;
        }

        /// <summary>
        /// Reads the string entry named by key from the file specification dictionary in an
        /// annotation's FS entry. It returns false and leaves value untouched when the element is
        /// not an annotation, FS is not a dictionary, or the entry is not a Cos string. On success
        /// value receives the converted text.
        /// </summary>
        public bool GetFileAttachmentAnnotAttribute(IModelElement element, string key, ref string value)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetFileAttachmentAnnotAttribute", "Begin");
            if (!(element is IAnnotation))
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetFileAttachmentAnnotAttribute", "Finish");
                return false;
            }

            OPAQUE_64_BITS annotCosObj, pageCosObj;
            // Both start as Cos null, so each holds a defined value even if GetAcrobatAnnotation
            // leaves it unchanged. The page object is not used after the call.
            annotCosObj = pageCosObj = CosLayer.CosNewNull();

            this.GetAcrobatAnnotation(element as IAnnotation, ref pageCosObj, ref annotCosObj);

            OPAQUE_64_BITS fsCosObj = CosLayer.CosDictGet(annotCosObj, ASLayer.ASAtomFromString("FS"));

            if (CosLayer.CosObjGetType(fsCosObj) != (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosDict)
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetFileAttachmentAnnotAttribute", "Finish");
                return false;
            }

            OPAQUE_64_BITS entryCosObj = CosLayer.CosDictGet(fsCosObj, ASLayer.ASAtomFromString(key));

            if (CosLayer.CosObjGetType(entryCosObj) != (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosString)
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetFileAttachmentAnnotAttribute", "Finish");
                return false;
            }

            // The key is turned into an atom by name, so any FS entry that holds a string can be
            // read this way.
            value = GetString(entryCosObj);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetFileAttachmentAnnotAttribute", "Finish");
            return true;
        }

        /// <summary>
        /// Finds an annotation's Cos dictionary from its page number and its index among that
        /// page's Acrobat annotations, both taken from the model. An annotation whose ID is not in
        /// the info table gets Cos null, and pageCosObj is then left as it was passed in.
        /// </summary>
        protected void GetAcrobatAnnotation(IAnnotation annotation, ref OPAQUE_64_BITS pageCosObj, ref OPAQUE_64_BITS annotationCosObj)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetAcrobatAnnotation", "Begin");
            if (!Initialized)
            {
                Initialize(((IModelElement)annotation).GetModel());
            }

            // An element created only in the model has no info entry, and therefore no Acrobat
            // counterpart to resolve.
            if (!modelElementCollections.modelElementsInfo.Contains(((IModelElement)annotation).GetID()))
            {
                annotationCosObj = CosLayer.CosNewNull();
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetAcrobatAnnotation", "Finish");
                return;
            }

            ModelElementInfo info = (ModelElementInfo)modelElementCollections.modelElementsInfo[((IModelElement)annotation).GetID()];

            nint acrobatPage = PDLayer.PDDocAcquirePage(_PDDoc, ((IPageElement)annotation).GetPageNumber());

            pageCosObj = PDLayer.PDPageGetCosObj(acrobatPage);

            // The index kept in the element's info is used directly as the position in the page's
            // annotation list.
            OPAQUE_64_BITS acrobatAnnot = PDLayer.PDPageGetAnnot(acrobatPage, info.GetIndexWithinAcrobatParent());

            annotationCosObj = PDLayer.PDAnnotGetCosObj(acrobatAnnot);

            // The page is released before returning, unlike in GetAcrobatPage. Only the annotation
            // and page Cos objects are handed back.
            PDLayer.PDPageRelease(acrobatPage);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetAcrobatAnnotation", "Finish");
        }

        /// <summary>
        /// Collects every bookmark element whose Acrobat parent ID is not -1, then sorts the list
        /// by flat index with _flatIndexComparer. It appends to the current list without clearing
        /// it first.
        /// </summary>
        private void BuildSortedOriginalBookmarks()
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildSortedOriginalBookmarks", "Begin");
            IDictionaryEnumerator mei = modelElementCollections.modelElementsInfo.GetEnumerator();
            while (mei.MoveNext())
            {
                ModelElementInfo info = (ModelElementInfo)mei.Value;
                if (info.GetElementType() == ElementType.Bookmark && info.GetAcrobatParentID() != -1)
                {
                    _sortedOriginalBookmarksList.Add(info.modelElement);
                }
            }
            ((ArrayList)_sortedOriginalBookmarksList).Sort(_flatIndexComparer);
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildSortedOriginalBookmarks", "Finish");
        }

        /// <summary>
        /// Pairs model bookmarks with outline Cos objects by position. The i-th Cos object of the
        /// depth-first walk from the root is stored under the ID of the i-th bookmark in flat-index
        /// order. For example, an outline holding A with child A1, followed by B, walks as A, A1,
        /// B; with flat indices 0, 1 and 2 the model sorts the same way, so each ID receives its
        /// own Cos object.
        /// </summary>
        private void BuildOriginalBookmarksCosObjMap()
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildOriginalBookmarksCosObjMap", "Begin");
            BuildSortedOriginalBookmarks();

            IList sortedOriginalBookmarkCosObjs = new ArrayList();

            BuildSortedOriginalBookmarkCosObjs(_bookmarkRootCosObj, sortedOriginalBookmarkCosObjs);

            // The loop count comes from the Cos walk, so the sorted bookmark list must hold at
            // least that many entries.
            int count = sortedOriginalBookmarkCosObjs.Count;
            for (int i = 0; i < count; i++)
            {
                OPAQUE_64_BITS cosObj = (OPAQUE_64_BITS)sortedOriginalBookmarkCosObjs[i];
                IBookmark bookmark = (IBookmark)_sortedOriginalBookmarksList[i];
                _bookmarkIDToBookmarkCosObj[bookmark.GetID()] = cosObj;
            }
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildOriginalBookmarksCosObjMap", "Finish");
        }

        /// <summary>
        /// Collects the bookmark Cos objects below the given parent in depth first order.
        /// </summary>
        private void BuildSortedOriginalBookmarkCosObjs(OPAQUE_64_BITS parentBookmarkCosObj, IList sortedOriginalBookmarkCosObjList)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildSortedOriginalBookmarkCosObjs", "Begin");
            // Each child is added before its own children are walked, which gives pre-order: a
            // parent, then its whole subtree, then its next sibling. The walk of a level stops at
            // the first child that is Cos null or that PDBookmarkIsValid rejects, so later
            // siblings are not visited.
            for (OPAQUE_64_BITS childBookmarkCosObj = PDLayer.PDBookmarkGetFirstChild(parentBookmarkCosObj);
                CosLayer.CosObjGetType(childBookmarkCosObj) != (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosNull && PDLayer.PDBookmarkIsValid(childBookmarkCosObj) == 1;
                childBookmarkCosObj = PDLayer.PDBookmarkGetNext(childBookmarkCosObj))
            {
                sortedOriginalBookmarkCosObjList.Add(childBookmarkCosObj);
                BuildSortedOriginalBookmarkCosObjs(childBookmarkCosObj, sortedOriginalBookmarkCosObjList);
            }
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildSortedOriginalBookmarkCosObjs", "Finish");
        }

        /// <summary>
        /// Returns the outline Cos object cached under this bookmark's ID. A bookmark missing from
        /// the map, such as one left out because its Acrobat parent ID is -1, gets Cos null.
        /// </summary>
        protected void GetAcrobatOutline(IBookmark bookmark, ref OPAQUE_64_BITS outlineCos)
        {

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetAcrobatOutline", "Begin");
            if (!Initialized)
            {
                Initialize(bookmark.GetModel());
            }

            if (_bookmarkIDToBookmarkCosObj.Contains(bookmark.GetID()))
            {
                outlineCos = (OPAQUE_64_BITS)_bookmarkIDToBookmarkCosObj[bookmark.GetID()];
            }
            else
            {
                outlineCos = CosLayer.CosNewNull();
            }
            
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetAcrobatOutline", "Finish");
        }

        /// <summary>
        /// Dispatches on the element's interface. An annotation resolves to its annotation
        /// dictionary, a bookmark to its outline item, a page to its page dictionary and a document
        /// to its catalog. The checks run in that order, so an element that implements several of
        /// these interfaces takes the first match. Any other element yields Cos null.
        /// </summary>
        public OPAQUE_64_BITS GetCosObjectForElement(IModelElement element)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetCosObjectForElement", "Begin");
            OPAQUE_64_BITS cosDoc = CosLayer.CosNewNull();
            OPAQUE_64_BITS cosObj = cosDoc;
            if (element is IAnnotation)
            {
                // The annotation's page dictionary is fetched along with it but is discarded here.
                OPAQUE_64_BITS pageCosObj = cosDoc;
                this.GetAcrobatAnnotation(element as IAnnotation, ref pageCosObj, ref cosObj);
            }
            else if (element is IBookmark)
            {
                this.GetAcrobatOutline(element as IBookmark, ref cosObj);
            }
            else if (element is IPage)
            {
                // This branch acquires a page that stays held until ResetCache releases it.
                this.GetAcrobatPage(element as IPage, ref cosObj);
            }
            else if (element is IDoc)
            {
                this.GetAcrobatDocumentCatalog(element as IDoc, ref cosObj);
            }


            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetCosObjectForElement", "Finish");
            return cosObj;
        }

        /// <summary>
        /// Reads the catalog's OpenAction entry and returns it without checking its type, so
        /// callers must check the Cos type before treating it as an action.
        /// </summary>
        public OPAQUE_64_BITS GetCosObjDocumentOpenAction(IDoc doc)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetCosObjDocumentOpenAction", "Begin");
            OPAQUE_64_BITS documentCatCosObj = CosLayer.CosNewNull();
            this.GetAcrobatDocumentCatalog(doc, ref documentCatCosObj);

            OPAQUE_64_BITS cosOpenActionObj = CosLayer.CosDictGet(documentCatCosObj, ASLayer.ASAtomFromString("OpenAction"));

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetCosObjDocumentOpenAction", "Finish");
            return cosOpenActionObj;
        }

        /// <summary>
        /// Returns the ActionSubtype for the action in Acrobat.
        /// </summary>
        /// <param name="action">The acrobat action.</param>
        /// <returns>The ACrobat action subtype as a short.  We don't enum this because it is an open
        /// set; customers can create new ones.</returns>
        public ushort GetActionSubtype(OPAQUE_64_BITS action)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionSubtype", "Begin");
            ushort subtype = PDLayer.PDActionGetSubtype(PDLayer.PDActionFromCosObj(action));
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionSubtype", "Finish");
            return subtype;
        }

        /// <summary>
        /// Returns the A entry of the element's Cos object. It returns Cos null instead when the
        /// element itself resolves to Cos null, for example an annotation missing from the info
        /// table or an unsupported element type.
        /// </summary>
        public OPAQUE_64_BITS GetActionAForElement(IModelElement element)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionAForElement", "Begin");
            OPAQUE_64_BITS nullObj = CosLayer.CosNewNull();
            OPAQUE_64_BITS elementCosObj = nullObj;
            elementCosObj = this.GetCosObjectForElement(element);

            if (nullObj.Equals(elementCosObj))
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionAForElement", "Finish");
                return CosLayer.CosNewNull();
            }

            OPAQUE_64_BITS actionObj = CosLayer.CosDictGet(elementCosObj, ASLayer.ASAtomFromString("A"));
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionAForElement", "Finish");
            return actionObj;
        }

        /// <summary>
        /// Follows the same path as GetActionAForElement but reads the AA additional-actions entry.
        /// BuildActions expects this dictionary as its cosAction argument.
        /// </summary>
        public OPAQUE_64_BITS GetActionAAForElement(IModelElement element)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionAAForElement", "Begin");
            OPAQUE_64_BITS nullObj = CosLayer.CosNewNull();
            OPAQUE_64_BITS elementCosObj = nullObj;
            elementCosObj = this.GetCosObjectForElement(element);

            if (nullObj.Equals(elementCosObj))
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionAAForElement", "Finish");
                return CosLayer.CosNewNull();
            }
            
            OPAQUE_64_BITS additionalActionsObj = CosLayer.CosDictGet(elementCosObj, ASLayer.ASAtomFromString("AA"));
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionAAForElement", "Finish");
            return additionalActionsObj;
        }

        /// <summary>
        /// Returns the URI entry as text through the dictionary overload of GetString. A missing
        /// entry, or one that is not a Cos string, gives an empty string.
        /// </summary>
        public string GetActionURI(OPAQUE_64_BITS cosAction)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionURI", "Begin");

            string uri = this.GetString(cosAction, ASLayer.ASAtomFromString("URI"));            

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionURI", "Finish");

            return uri;
        }

        /// <summary>
        /// Reads IsMap as a boolean. A missing entry, which compares equal to Cos null, counts as
        /// false, and any other object is read with CosBooleanValue without a type check.
        /// </summary>
        public bool GetIsMap(OPAQUE_64_BITS cosAction)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetIsMap", "Begin");
            OPAQUE_64_BITS cosIsMapObj = CosLayer.CosDictGet(cosAction, ASLayer.ASAtomFromString("IsMap"));
            if (CosLayer.CosObjEqual(cosIsMapObj, CosLayer.CosNewNull()) == 1)
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetIsMap", "Finish");
                return false;
            }

            bool isSet = (CosLayer.CosBooleanValue(cosIsMapObj) != 0);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetIsMap", "Finish");
            return isSet;
        }

        /// <summary>
        /// Returns the JS entry only when it is a Cos string. Any other form of the entry gives an
        /// empty string.
        /// </summary>
        public string GetJavaScript(OPAQUE_64_BITS cosAction)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetJavaScript", "Begin");
            string js = this.GetString(cosAction, ASLayer.ASAtomFromString("JS"));
            
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetJavaScript", "Finish");
            return js;
        }

        /// <summary>
        /// Element-level overload: it reads the element's A action and returns that action's
        /// subtype atom. When there is no A action, it returns the atom made from an empty string
        /// instead.
        /// </summary>
        public ushort GetActionSubtype(IModelElement element)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionSubtype", "Begin");
            OPAQUE_64_BITS cosAction = this.GetActionAForElement(element);

            if (CosLayer.CosObjEqual(CosLayer.CosNewNull(), cosAction) == 1)
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionSubtype", "Finish");
                return ASLayer.ASAtomFromString("");
            }

            ushort atom = this.GetActionSubtype(cosAction);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionSubtype", "Finish");
            return atom;
        }

        /// <summary>
        /// Resolves an action's F file specification to a file name. A dictionary is searched in
        /// the order Mac, Unix, DOS, UF, F, and the first entry that is a Cos string wins; a plain
        /// string F is used directly. For example, a dictionary holding both DOS and UF strings
        /// yields the DOS value. When nothing matches, INVALID_FILE_SPECIFICATION is added to the
        /// action's errors and null is returned.
        /// </summary>
        public string GetFileSpecification(IAction element, OPAQUE_64_BITS cosAction)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetFileSpecification", "Begin");
            string filename = null;
            OPAQUE_64_BITS filenameCosObj = CosLayer.CosDictGet(cosAction, ASLayer.ASAtomFromString("F"));
            if (CosLayer.CosObjGetType(filenameCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosDict)
            {
                OPAQUE_64_BITS macCosObj = CosLayer.CosDictGet(filenameCosObj, ASLayer.ASAtomFromString("Mac"));
                if (CosLayer.CosObjGetType(macCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosString)
                {
                    filename = this.GetString(macCosObj);
                }
                else
                {
                    OPAQUE_64_BITS unixCosObj = CosLayer.CosDictGet(filenameCosObj, ASLayer.ASAtomFromString("Unix"));
                    if (CosLayer.CosObjGetType(unixCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosString)
                    {
                        filename = this.GetString(unixCosObj);
                    }
                    else
                    {
                        OPAQUE_64_BITS dosCosObj = CosLayer.CosDictGet(filenameCosObj, ASLayer.ASAtomFromString("DOS"));
                        if (CosLayer.CosObjGetType(dosCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosString)
                        {
                            filename = this.GetString(dosCosObj);
                        }
                        else
                        {
                            OPAQUE_64_BITS ufCosObj = CosLayer.CosDictGet(filenameCosObj, ASLayer.ASAtomFromString("UF"));
                            if (CosLayer.CosObjGetType(ufCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosString)
                            {
                                filename = this.GetString(ufCosObj);
                            }
                            else
                            {
                                OPAQUE_64_BITS fCosObj = CosLayer.CosDictGet(filenameCosObj, ASLayer.ASAtomFromString("F"));
                                if (CosLayer.CosObjGetType(fCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosString)
                                {
                                    filename = this.GetString(fCosObj);
                                }
                            }
                        }
                    }
                }
            }
            else if (CosLayer.CosObjGetType(filenameCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosString)
            {
                filename = this.GetString(filenameCosObj);
            }

            if (filename == null)
            {
                // The element passed in is used only here, to record the error.
                element.GetErrors().Add("INVALID_FILE_SPECIFICATION");
            }

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetFileSpecification", "Finish");
            return filename;
        }

        /// <summary>
        /// Maps an action dictionary to a typed action by comparing its subtype atom with each
        /// supported name. The element, the trigger and this helper are passed to the new object.
        /// An unknown subtype returns null, so callers can get null entries. For a Cos null action,
        /// a bookmark still gets a GoTo action built from the bookmark alone, while any other
        /// element gets null.
        /// </summary>
        public IAction BuildAction(IModelElement element, OPAQUE_64_BITS cosAction, ushort trigger)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Begin");
            if (CosLayer.CosObjGetType(cosAction) != (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosNull)
            {
                ushort actionSybtype = this.GetActionSubtype(cosAction);
                // Each branch compares against an atom made here from the subtype name. Atoms
                // match exactly when their names match.
                if (actionSybtype == ASLayer.ASAtomFromString("GoTo"))
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
                    return new GoToActionImpl(element, cosAction, trigger, this);
                }
                else if (actionSybtype == ASLayer.ASAtomFromString("GoToR"))
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
                    return new GoToRActionImpl(element, cosAction, trigger, this);
                }
                else if (actionSybtype == ASLayer.ASAtomFromString("GoToE"))
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
                    return new GoToEActionImpl(element, cosAction, trigger, this);
                }
                else if (actionSybtype == ASLayer.ASAtomFromString("URI"))
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
                    return new URIActionImpl(element, cosAction, trigger, this);
                }
                else if (actionSybtype == ASLayer.ASAtomFromString("JavaScript"))
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
                    return new JavaScriptActionImpl(element, cosAction, trigger, this);
                }
                else if (actionSybtype == ASLayer.ASAtomFromString("Sound"))
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
                    return new SoundActionImpl(element, cosAction, trigger, this);
                }
                else if (actionSybtype == ASLayer.ASAtomFromString("Movie"))
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
                    return new MovieActionImpl(element, cosAction, trigger, this);
                }
                else if (actionSybtype == ASLayer.ASAtomFromString("Named"))
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
                    return new NamedActionImpl(element, cosAction, trigger, this);
                }
                else if (actionSybtype == ASLayer.ASAtomFromString("Launch"))
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
                    return new LaunchActionImpl(element, cosAction, trigger, this);
                }
                else
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
                    return null;
                }
            }
            else if (element is IBookmark)
            {
                // This constructor takes no Cos action, only the bookmark, its trigger and this
                // helper.
                GoToActionImpl action = new GoToActionImpl(element as IBookmark, trigger, this);
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
                return action;
            }

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAction", "Finish");
            return null;
        }

        /// <summary>
        /// Returns the annotation's Subtype name atom. It returns 0 when the element does not
        /// resolve to a dictionary or when Subtype is not a Cos name.
        /// </summary>
        protected ushort GetAnnotationType(IAnnotation element)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetAnnotationType", "Begin");
            ushort asAnnotationType = 0;

            OPAQUE_64_BITS elementCosObj = this.GetCosObjectForElement(element);
            if (CosLayer.CosObjGetType(elementCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosDict)
            {
                OPAQUE_64_BITS subtype = CosLayer.CosDictGet(elementCosObj, ASLayer.ASAtomFromString("Subtype"));
                if (CosLayer.CosObjGetType(subtype) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosName)
                {
                    asAnnotationType = CosLayer.CosNameValue(subtype);
                }
            }
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetAnnotationType", "Finish");
            return asAnnotationType;
        }

        /// <summary>
        /// For an annotation whose Parent entry is a dictionary, returns that parent's AA entry as
        /// CosDictGet gives it. Without a Parent dictionary, or when the annotation does not
        /// resolve to a dictionary, it returns Cos null.
        /// </summary>
        protected OPAQUE_64_BITS GetFormFieldAAForAnnotation(IAnnotation element)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetFormFieldAAForAnnotation", "Begin");
            OPAQUE_64_BITS nullObj = CosLayer.CosNewNull();
            OPAQUE_64_BITS formFieldAAObj = nullObj;

            OPAQUE_64_BITS elementCosObj = this.GetCosObjectForElement(element);
            if (CosLayer.CosObjGetType(elementCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosDict)
            {
                OPAQUE_64_BITS parent = CosLayer.CosDictGet(elementCosObj, ASLayer.ASAtomFromString("Parent"));
                if (CosLayer.CosObjGetType(parent) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosDict)
                {
                    OPAQUE_64_BITS formFieldAA = CosLayer.CosDictGet(parent, ASLayer.ASAtomFromString("AA"));

                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetFormFieldAAForAnnotation", "Finish");
                    return formFieldAA;
                }
            }
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetFormFieldAAForAnnotation", "Finish");
            return formFieldAAObj;
        }

        /// <summary>
        /// Builds a table from trigger name to typed action. Annotation triggers are read from
        /// cosAA first. For a Widget, the form-field triggers are then read from the parent field's
        /// AA when that is not Cos null, and otherwise from cosAA again. For example, a widget
        /// whose own AA has E and whose parent AA has K and V yields keys E, K and V.
        /// </summary>
        protected Hashtable BuildAnnotationAdditionalActions(IAnnotation element, OPAQUE_64_BITS cosAA)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAnnotationAdditionalActions", "Begin");
            Hashtable additionalActions = new Hashtable();
            OPAQUE_64_BITS nullObj = CosLayer.CosNewNull();
            OPAQUE_64_BITS actionToProcess;

            foreach (ushort triggerKeyword in _AnnotationTriggers)
            {
                // Triggers missing from the dictionary are skipped rather than stored, so a key
                // exists only for an entry that is present.
                actionToProcess = CosLayer.CosDictGet(cosAA, triggerKeyword);
                if (CosLayer.CosObjEqual(nullObj, actionToProcess) != 1)
                {
                    // The key is the trigger's name text, so the Fo trigger is stored under "Fo".
                    // The value is null when BuildAction does not know the subtype.
                    additionalActions[this.GetString(triggerKeyword)] = this.BuildAction(element, actionToProcess, triggerKeyword);
                }
            }

            if (GetAnnotationType(element) == ASLayer.ASAtomFromString("Widget"))
            {
                // Keeps the annotation's own dictionary so it can be restored when the parent
                // field has no AA.
                OPAQUE_64_BITS backupCosAA = cosAA;
                cosAA = GetFormFieldAAForAnnotation(element);

                // Try to get AA of the parent form field. If it doesn't exist,
                // then ignore it.
                if (CosLayer.CosObjEqual(nullObj, cosAA) == 1)
                {
                    cosAA = backupCosAA;
                }
            }
            // For an annotation that is not a widget, cosAA is unchanged, so the form-field
            // triggers are also looked up in the annotation's own dictionary.
            if (CosLayer.CosObjEqual(nullObj, cosAA) != 1)
            {
                foreach (ushort triggerKeyword in _FormFieldsTriggers)
                {
                    actionToProcess = CosLayer.CosDictGet(cosAA, triggerKeyword);
                    if (CosLayer.CosObjEqual(nullObj, actionToProcess) != 1)
                    {
                        additionalActions[this.GetString(triggerKeyword)] = this.BuildAction(element, actionToProcess, triggerKeyword);
                    }
                }
            }
            
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildAnnotationAdditionalActions", "Finish");
            return additionalActions;
        }

        /// <summary>
        /// Applies the same pattern to pages using the page trigger list. Each present entry
        /// becomes one key, and there is no fallback dictionary.
        /// </summary>
        protected Hashtable BuildPageAdditionalActions(IPage element, OPAQUE_64_BITS cosAA)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildPageAdditionalActions", "Begin");
            Hashtable additionalActions = new Hashtable();
            OPAQUE_64_BITS nullObj = CosLayer.CosNewNull();
            OPAQUE_64_BITS actionToProcess;

            foreach (ushort triggerKeyword in _PageTriggers)
            {
                actionToProcess = CosLayer.CosDictGet(cosAA, triggerKeyword);
                if (CosLayer.CosObjEqual(nullObj, actionToProcess) != 1)
                {
                    additionalActions[this.GetString(triggerKeyword)] = this.BuildAction(element, actionToProcess, triggerKeyword);
                }
            }
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildPageAdditionalActions", "Finish");
            return additionalActions;
        }

        /// <summary>
        /// Applies the same pattern to the document using the document trigger list, read from the
        /// catalog's AA dictionary that the caller passes in.
        /// </summary>
        protected Hashtable BuildDocumentAdditionalActions(IDoc element, OPAQUE_64_BITS cosAA)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildDocumentAdditionalActions", "Begin");
            Hashtable additionalActions = new Hashtable();
            OPAQUE_64_BITS nullObj = CosLayer.CosNewNull();
            OPAQUE_64_BITS actionToProcess;

            foreach (ushort triggerKeyword in _DocumentTriggers)
            {
                actionToProcess = CosLayer.CosDictGet(cosAA, triggerKeyword);
                if (CosLayer.CosObjEqual(nullObj, actionToProcess) != 1)
                {
                    additionalActions[this.GetString(triggerKeyword)] = this.BuildAction(element, actionToProcess, triggerKeyword);
                }
            }
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildDocumentAdditionalActions", "Finish");

            return additionalActions;
        }

        /// <summary>
        /// Chooses the additional-actions builder by element type, and cosAction must be the AA
        /// dictionary rather than a single action. A bookmark or any other element type gets null,
        /// not an empty table.
        /// </summary>
        public Hashtable BuildActions(IModelElement element, OPAQUE_64_BITS cosAction)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildActions", "Begin");
            if (element is IAnnotation)
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildActions", "Finish");
                return this.BuildAnnotationAdditionalActions(element as IAnnotation, cosAction);
            }
            else if (element is IPage)
            {

                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildActions", "Finish");
                return this.BuildPageAdditionalActions(element as IPage, cosAction);
            }
            else if (element is IDoc)
            {
                Hashtable hash = this.BuildDocumentAdditionalActions(element as IDoc, cosAction);
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildActions", "Finish");
                return hash;
            }


            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "BuildActions", "Finish");
            return null;
        }

        /// <summary>
        /// Builds the actions listed in the Next entry of the given action, giving each of them the
        /// trigger of the element.
        /// </summary>
        public List<IAction> GetNextActions(IModelElement element, OPAQUE_64_BITS action, ushort trigger)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetNextActions", "Begin");
            List<IAction> nextList = new List<IAction>();

            OPAQUE_64_BITS nextObj = CosLayer.CosDictGet(action, ASLayer.ASAtomFromString("Next"));
            // Without a Next entry the result is an empty list, never null.
            if (CosLayer.CosNewNull().Equals(nextObj))
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetNextActions", "Finish");
                return nextList;
            }

            // Next may be an array of actions, which are built in array order, or a single action
            // dictionary; any other type leaves the list empty. For example, Next of [A1 A2] gives
            // two entries with A1 first, and an unknown subtype adds a null entry.
            if (CosLayer.CosObjGetType(nextObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosArray)
            {
                int numActions = CosLayer.CosArrayLength(nextObj);
                for (int j = 0; j < numActions; ++j)
                {
                    OPAQUE_64_BITS arrayElement = CosLayer.CosArrayGet(nextObj, j);
                    nextList.Add(this.BuildAction(element, arrayElement, trigger));
                }
            }
            else if (CosLayer.CosObjGetType(nextObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosDict)
            {
                nextList.Add(this.BuildAction(element, nextObj, trigger));
            }

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetNextActions", "Finish");
            return nextList;
        }

        /// <summary>
        /// Uses the U trigger atom for every chained action, for callers that have no trigger of
        /// their own.
        /// </summary>
        public List<IAction> GetNextActions(IModelElement element, OPAQUE_64_BITS cosAction)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetNextActions", "Begin");
            List<IAction> nextActions = this.GetNextActions(element, cosAction, ASLayer.ASAtomFromString("U"));
            
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetNextActions", "Finish");

            return nextActions;
        }

        /// <summary>
        /// Maps NewWindow onto three states: UNSPECIFIED when the entry is absent, FALSE when
        /// CosBooleanValue gives 0, and TRUE otherwise. This keeps an unset entry apart from an
        /// explicit false.
        /// </summary>
        public TriState GetNewWindow(OPAQUE_64_BITS action)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetNewWindow", "Begin");
            TriState newWindow = TriState.UNSPECIFIED;
            OPAQUE_64_BITS newWindowObj = CosLayer.CosDictGet(action, ASLayer.ASAtomFromString("NewWindow"));
            if (CosLayer.CosObjEqual(CosLayer.CosNewNull(), newWindowObj) != 1)
            {
                if (CosLayer.CosBooleanValue(newWindowObj) == 0)
                {
                    newWindow = TriState.FALSE;
                }
                else
                {
                    newWindow = TriState.TRUE;
                }
            }
            
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetNewWindow", "Finish");
            return newWindow;
        }

        /// <summary>
        /// Builds an explicit destination from a destination array whose element 0 is the target
        /// page. The page is resolved to a number unless it is Cos null, and
        /// PopulateActionDestination then fills in the fit type and coordinates whatever happened
        /// to the page. Page problems are recorded as INVALID_PAGE_OBJECT only when the owner is an
        /// ActionImpl, so with a null owner nothing is recorded.
        /// </summary>
        public IDestination GetDestinationFromArray(OPAQUE_64_BITS cosArray, IAction owner)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetDestinationFromArray", "Begin");
            ActionDestinationImpl actionDestination = new ActionDestinationImpl();
            actionDestination.SetOwnerAction(owner);
            actionDestination.SetDestinationType(DestinationType.EXPLICIT);

            int num = CosLayer.CosArrayLength(cosArray);
            OPAQUE_64_BITS page = CosLayer.CosArrayGet(cosArray, 0);

            if (CosLayer.CosObjEqual(CosLayer.CosNewNull(), page) != 1)
            {
                try
                {
                    //GoToR and GoToE are special cases.  For these actions the document being opened is being opened
                    //from a different document called the "document owner".  Thus the page number in these destinations
                    //index the pages of the owner document, not this model document. So we don't recover the page number
                    //here, but rather interpret them as integers directly.
                    if (owner is IGoToRAction || owner is IGoToEAction)
                    {
                        // Only an integer is accepted here. A page dictionary in a remote or
                        // embedded destination is reported as an invalid page object.
                        if (CosLayer.CosObjGetType(page) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosInteger)
                        {
                            actionDestination.SetPageNumber((int)CosLayer.CosIntegerValue(page));
                        }
                        else
                        {
                            if (owner is ActionImpl)
                            {
                                ((ActionImpl)owner).GetErrors().Add("INVALID_PAGE_OBJECT");
                            }
                        }
                    }
                    else
                    {
                        // For a local target, the page dictionary is mapped to this document's
                        // page number, and a negative result is recorded as an invalid page
                        // object.
                        int pageNumber = PDLayer.PDPageNumFromCosObj(page);
                        if (pageNumber >= 0)
                        {
                            actionDestination.SetPageNumber(pageNumber);
                        }
                        else
                        {
                            if (owner is ActionImpl)
                            {
                                ((ActionImpl)owner).GetErrors().Add("INVALID_PAGE_OBJECT");
                            }
                        }
                    }
                }
                catch (Exception)
                {
                    // An exception from the native page lookup becomes the same page error, so a
                    // bad page entry does not stop the fit type from being read below.
                    if (owner is ActionImpl)
                    {
                        ((ActionImpl)owner).GetErrors().Add("INVALID_PAGE_OBJECT");
                    }
                }
            }

            this.PopulateActionDestination(actionDestination, cosArray);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetDestinationFromArray", "Finish");
            return actionDestination;
        }

        /// <summary>
        /// Reads the fit type at index 1 and the coordinates that follow it. The fit type is stored
        /// before the length is checked, so an array of the wrong length keeps its fit type but
        /// gets no coordinates. Only Cos integers are copied; reals and null placeholders leave the
        /// matching field unset. For example, [page XYZ 72 720 0] has length 5 and sets left 72,
        /// top 720 and zoom 0.
        /// </summary>
        protected void PopulateActionDestination(ActionDestinationImpl actionDestination, OPAQUE_64_BITS array)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "PopulateActionDestination", "Begin");

            OPAQUE_64_BITS fitType = CosLayer.CosArrayGet(array, 1);

            // Just a plain /PrevPage or /NextPage element.
            if (CosLayer.CosObjEqual(CosLayer.CosNewNull(), fitType) == 1)
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "PopulateActionDestination", "Finish");
                return;
            }

            // A fit type that is not a name is logged on the owner when the owner is an
            // ActionImpl, and every coordinate is left unset.
            if (CosLayer.CosObjGetType(fitType) != (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosName)
            {
                //Log an error.  A fit type should always be a Cos Name.
                (actionDestination.GetOwnerAction() as ActionImpl)?.GetErrors().Add("INVALID_FIT_TYPE");

                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "PopulateActionDestination", "Finish");
                return;
            }

            // The name atom is converted to text, and that text is compared with the FitTypes
            // constants below.
            ushort asType = CosLayer.CosNameValue(fitType);
            string typeName = this.GetString(asType);
            actionDestination.SetFitType(typeName);
            if (typeName == FitTypes.XYZ)  // Points to a specific magnification destination.  Should have 5 objects.
            {
                // Expected layout is page, fit type, left, top, zoom. Any other length returns
                // with only the fit type set.
                if (CosLayer.CosArrayLength(array) != 5)
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "PopulateActionDestination", "Finish");
                    return;
                }

                //Left
                OPAQUE_64_BITS leftObj = CosLayer.CosArrayGet(array, 2);
                if (CosLayer.CosObjGetType(leftObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosInteger)
                {
                    actionDestination.SetLeft(CosLayer.CosIntegerValue(leftObj));
                }

                //Top
                OPAQUE_64_BITS topObj = CosLayer.CosArrayGet(array, 3);
                if (CosLayer.CosObjGetType(topObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosInteger)
                {
                    actionDestination.SetTop(CosLayer.CosIntegerValue(topObj));
                }

                //Zoom
                OPAQUE_64_BITS zoomObj = CosLayer.CosArrayGet(array, 4);
                if (CosLayer.CosObjGetType(zoomObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosInteger)
                {
                    actionDestination.SetZoom(CosLayer.CosIntegerValue(zoomObj));
                }
            }
            else if (typeName == FitTypes.FIT || typeName == FitTypes.FITB)
            {
                //Nothing else to do here.
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "PopulateActionDestination", "Finish");
                return;
            }
            else if (typeName == FitTypes.FITH || typeName == FitTypes.FITBH)
            {
                // Expected layout is page, fit type, top. A length other than 3 sets nothing
                // further.
                if (CosLayer.CosArrayLength(array) != 3)
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "PopulateActionDestination", "Finish");
                    return;
                }
                OPAQUE_64_BITS topObj = CosLayer.CosArrayGet(array, 2);
                if (CosLayer.CosObjGetType(topObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosInteger)
                {
                    actionDestination.SetTop(CosLayer.CosIntegerValue(topObj));
                }
            }
            else if (typeName == FitTypes.FITV || typeName == FitTypes.FITBV)
            {
                // Expected layout is page, fit type, left. A length other than 3 sets nothing
                // further.
                if (CosLayer.CosArrayLength(array) != 3)
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "PopulateActionDestination", "Finish");
                    return;
                }
                OPAQUE_64_BITS leftObj = CosLayer.CosArrayGet(array, 2);
                if (CosLayer.CosObjGetType(leftObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosInteger)
                {
                    actionDestination.SetLeft(CosLayer.CosIntegerValue(leftObj));
                }
            }
            else if (typeName == FitTypes.FITR)
            {
                // Expected layout is page, fit type, left, bottom, right, top. For example, [page
                // FITR 0 0 612 792] gives left 0, bottom 0, right 612 and top 792.
                if (CosLayer.CosArrayLength(array) != 6)
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "PopulateActionDestination", "Finish");
                    return;
                }
                OPAQUE_64_BITS leftObj = CosLayer.CosArrayGet(array, 2);
                if (CosLayer.CosObjGetType(leftObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosInteger)
                {
                    actionDestination.SetLeft(CosLayer.CosIntegerValue(leftObj));
                }
                OPAQUE_64_BITS bottomObj = CosLayer.CosArrayGet(array, 3);
                if (CosLayer.CosObjGetType(bottomObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosInteger)
                {
                    actionDestination.SetBottom(CosLayer.CosIntegerValue(bottomObj));
                }
                OPAQUE_64_BITS rightObj = CosLayer.CosArrayGet(array, 4);
                if (CosLayer.CosObjGetType(rightObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosInteger)
                {
                    actionDestination.SetRight(CosLayer.CosIntegerValue(rightObj));
                }
                OPAQUE_64_BITS topObj = CosLayer.CosArrayGet(array, 5);
                if (CosLayer.CosObjGetType(topObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosInteger)
                {
                    actionDestination.SetTop(CosLayer.CosIntegerValue(topObj));
                }
            }

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "PopulateActionDestination", "Finish");
        }

        /// <summary>
        /// Reads the element's Dest entry and passes it to GetActionDestination with a null owner,
        /// so page and fit-type problems have no action to be recorded on. Returns null when the
        /// element resolves to Cos null or has no Dest entry.
        /// </summary>
        public IDestination GetDestObject(IModelElement element)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetDestObject", "Begin");
            OPAQUE_64_BITS elementCosObj = GetCosObjectForElement(element);

            OPAQUE_64_BITS nullObj = CosLayer.CosNewNull();
            if (CosLayer.CosObjEqual(elementCosObj, nullObj) == 1)
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetDestObject", "Finish");
                return null;
            }
            OPAQUE_64_BITS destObj = CosLayer.CosDictGet(elementCosObj, ASLayer.ASAtomFromString("Dest"));
            if (CosLayer.CosObjEqual(destObj, nullObj) == 1)
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetDestObject", "Finish");
                return null;
            }

            IDestination destination = this.GetActionDestination(destObj, (IAction)null);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetDestObject", "Finish");
            return destination;
        }

        /// <summary>
        /// Reads the D entry of an action dictionary. An array becomes an explicit destination
        /// through GetDestinationFromArray, and a string or a name becomes a named destination
        /// holding that text. A D of any other type still yields a named destination, with an empty
        /// name, and a missing D returns null.
        /// </summary>
        public IDestination GetActionDestination(OPAQUE_64_BITS cosAction, IAction owner)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionDestination", "Begin");
            OPAQUE_64_BITS destCosObj = CosLayer.CosDictGet(cosAction, ASLayer.ASAtomFromString("D"));
            string destString = "";
            if (CosLayer.CosNewNull().Equals(destCosObj))
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionDestination", "Finish");
                return null;
            }
            else if (CosLayer.CosObjGetType(destCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosArray)
            {
                IDestination actionDestination = this.GetDestinationFromArray(destCosObj, owner);

                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionDestination", "Finish");
                return actionDestination;
            }
            else if (CosLayer.CosObjGetType(destCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosString)
            {
                destString = this.GetString(destCosObj);
            }
            else if (CosLayer.CosObjGetType(destCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosName)
            {
                ushort asStr = CosLayer.CosNameValue(destCosObj);
                destString = this.GetString(asStr);
            }

            ActionDestinationImpl actionDestination1 = new ActionDestinationImpl();
            actionDestination1.SetOwnerAction(owner);
            actionDestination1.SetDestinationType(DestinationType.NAMED);
            actionDestination1.SetNamedString(destString);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionDestination", "Finish");
            return actionDestination1;
        }

        /// <summary>
        /// Builds an explicit destination from a pdfmark string. For example, "[2 /FitH 500]" gives
        /// page 2, the FitH fit type and top 500 in the fixed-point form the parser produces. Blank
        /// or whitespace input returns null. Rectangle fields the parser does not set stay 0 from
        /// the default struct, and zoom is not set here.
        /// </summary>
        public IDestination GetActionDestination(string destination, IAction owner)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionDestination", "Begin");
            if (string.IsNullOrWhiteSpace(destination))
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionDestination", "Finish");
                return null;
            }

            ActionDestinationImpl actionDestination = new ActionDestinationImpl();
            actionDestination.SetOwnerAction(owner);
            actionDestination.SetDestinationType(DestinationType.EXPLICIT);

            int pageNumber = -1;
            ushort initialFitType = 0;
            ASFixedRect initialRect = default(ASFixedRect);

            ExtractViewDestinationParameters(destination, ref pageNumber, ref initialFitType, ref initialRect);

            // The parsed fit type atom is turned back into its name text before it is stored on
            // the destination.
            nint fitTypeNamePtr = ASLayer.ASAtomGetString(initialFitType);


            actionDestination.SetFitType(GetString(fitTypeNamePtr));
            actionDestination.SetTop(initialRect.top);
            actionDestination.SetBottom(initialRect.bottom);
            actionDestination.SetLeft(initialRect.left);
            actionDestination.SetRight(initialRect.right);


            actionDestination.SetPageNumber(pageNumber);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetActionDestination", "Finish");
            return actionDestination;
        }

        /// <summary>
        /// Converts an atom to its name text. The ASAtomNull error value maps to an empty string
        /// instead of being looked up.
        /// </summary>
        public string GetString(ushort asAtom)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetString", "Begin");
            if (asAtom != ASAtomNull)
            {
                nint asStr = ASLayer.ASAtomGetString(asAtom);
                string str = GetString(asStr);

                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetString", "Finish");
                return str;
            }
            
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetString", "Finish");
            return string.Empty;
        }

        /// <summary>
        /// This is to recover an extant Cos object that contains a Cos string.
        /// </summary>
        /// <param name="cosDict">The parent object.</param>
        /// <param name="key">The object to find and recover.</param>
        /// <returns>Returns a normal string extracted from the cos object.</returns>
        public string GetString(OPAQUE_64_BITS cosDict, ushort key)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetString", "Begin");
            OPAQUE_64_BITS uriCosObj = CosLayer.CosDictGet(cosDict, key);
            if (CosLayer.CosObjGetType(uriCosObj) == (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosString)
            {
                string str = GetString(uriCosObj);

                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetString", "Finish");
                return str;
            }
            
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetString", "Finish");
            return string.Empty;
        }


        /// <summary>
        /// Given a Cos string, return a normal string.  Note that for Tagged text this does the ascii to Unicode conversion
        /// as well.
        /// </summary>
        public string GetString(OPAQUE_64_BITS cosString)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetString", "Begin");
            int length = 0;
            // CosCopyStringValue returns a native copy of the string bytes and reports its length.
            // A zero-length string skips conversion and gives an empty result, but the copy is
            // still freed with ASfree.
            nint asStr = CosLayer.CosCopyStringValue(cosString, ref length);
            string s = (length == 0) ? String.Empty : GetString(asStr);
            ASLayer.ASfree(asStr);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetString", "Finish");
            return s;
        }

        /// <summary>
        /// Returns a managed .Net string from a native pointer to a PDText string. Uses ASText internally
        /// to do conversion if necessary.
        /// </summary>
        /// <param name="pdStr">Native pointer to the text.</param>
        /// <returns>managed .Net string</returns>
        public string GetString(nint pdStr)
        {
            
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetString", "Begin");
            // The PDText is turned into an ASText, and Marshal.PtrToStringUni copies its Unicode
            // buffer into a managed string. Only after that copy is the ASText destroyed, so the
            // returned string does not point at native memory.
            nint asStr = ASLayer.ASTextFromPDText(pdStr);
            string value = Marshal.PtrToStringUni(ASLayer.ASTextGetUnicode(asStr));
            ASLayer.ASTextDestroy(asStr);

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetString", "Finish");
            return value;
        }

        /// <summary>
        /// This method creates a view destination using a pdfmark formatted string.
        /// </summary>
        /// <param name="dest">The pdfmark formatted string</param>
        protected OPAQUE_64_BITS GetDestinationFromString(string dest)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetDestinationFromString", "Begin");
            int pageNumber = -1;
            ushort initialFitType = 0;
            ASFixedRect initialRect = default(ASFixedRect);

            ExtractViewDestinationParameters(dest, ref pageNumber, ref initialFitType, ref initialRect);

            int pageCount = PDLayer.PDDocGetNumPages(_PDDoc);
            // The page number is treated as zero-based: valid values run from 0 to the page count
            // minus 1.
            if (pageNumber >= 0 && pageNumber < pageCount)
            {
                nint page = PDLayer.PDDocAcquirePage(_PDDoc, pageNumber);
                OPAQUE_64_BITS viewDest = PDLayer.PDViewDestCreate(_PDDoc, page, initialFitType, ref initialRect, int.MinValue, pageNumber);
                // The page backing the view destination stays held until ResetCache releases it.
                _acquiredPages.Push(page);

                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetDestinationFromString", "Finish");
                return viewDest;
            }

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetDestinationFromString", "Finish");
            return CosLayer.CosNewNull();
        }

        /// <summary>
        /// Navigates the viewer to a bookmark's destination. The destination's text form is parsed
        /// as a pdfmark string, built into a view destination, wrapped in an action and performed
        /// on _AVDoc. A missing or blank destination, a page out of range, an invalid view
        /// destination or an invalid action each end the call without navigating.
        /// </summary>
        public void NavigateToBookmark(IBookmark bookmark)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToBookmark", "Begin");
            if (!Initialized)
            {
                Initialize(bookmark.GetModel());
            }

            // The destination's ToString output must be in the bracketed form that
            // ExtractViewDestinationParameters splits. A first token that is not an integer makes
            // int.Parse throw.
            string destination = bookmark.GetDestination() != null ? bookmark.GetDestination().ToString() : String.Empty;
            if (string.IsNullOrWhiteSpace(destination))
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToBookmark", "Finish");
                return;
            }

            OPAQUE_64_BITS viewDest = GetDestinationFromString(destination);
            if (CosLayer.CosObjGetType(viewDest) != (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosNull)
            {
                if (PDLayer.PDViewDestIsValid(viewDest) == 0)
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToBookmark", "Finish");
                    return;
                }

                // The action is created in this document and points into this document, so
                // performing it moves within the open file.
                OPAQUE_64_BITS action = PDLayer.PDActionNewFromDest(_PDDoc, viewDest, _PDDoc);
                if (PDLayer.PDActionIsValid(action) == 0)
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToBookmark", "Finish");
                    return;
                }

                AVLayer.AVDocPerformAction(_AVDoc, action);
            }

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToBookmark", "Finish");
        }

        /// <summary>
        /// Acts only on an IDestination. Any other object, including null, is ignored.
        /// </summary>
        public void NavigateToTarget(object target)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToTarget", "Begin");
            if (target is CyviDor.Model.IDestination)
            {
                this.NavigateToDestination(target as CyviDor.Model.IDestination);
            }
            else
            {
                ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToTarget", "Finish");
                return;
            }

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToTarget", "Finish");
        }

        /// <summary>
        /// Follows the same flow as NavigateToBookmark, starting from a model destination instead
        /// of a pdfmark string. When initialization is still needed, the destination is cast to
        /// IModelElement, which throws InvalidCastException if it does not implement that
        /// interface.
        /// </summary>
        public void NavigateToDestination(CyviDor.Model.IDestination destination)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToDestination", "Begin");
            if (!Initialized)
            {
                Initialize(((IModelElement)destination).GetModel());
            }

            OPAQUE_64_BITS viewDest = GetViewDestinationFromDestination(destination);
            if (CosLayer.CosObjGetType(viewDest) != (int)CyviDor.Acrobat.Sdk.Enums.eCosType.CosNull)
            {
                if (PDLayer.PDViewDestIsValid(viewDest) == 0)
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToDestination", "Finish");
                    return;
                }

                OPAQUE_64_BITS action = PDLayer.PDActionNewFromDest(_PDDoc, viewDest, _PDDoc);
                if (PDLayer.PDActionIsValid(action) == 0)
                {
                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToDestination", "Finish");
                    return;
                }

                AVLayer.AVDocPerformAction(_AVDoc, action);
            }

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "NavigateToDestination", "Finish");
        }

        /// <summary>
        /// Converts a model destination into an Acrobat view destination. A null destination, or a
        /// page outside 0 to page count minus 1, gives Cos null. Otherwise the fit type name
        /// becomes an atom, the acquired page is pushed for release by ResetCache, and the view
        /// destination is created on that page.
        /// </summary>
        protected OPAQUE_64_BITS GetViewDestinationFromDestination(CyviDor.Model.IDestination destination)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetViewDestinationFromDestination", "Begin");
            if (destination != null)
            {

                int pageNum = destination.GetPageNumber();

                ushort initFitType = ASLayer.ASAtomFromString(destination.GetFitType());
                ASFixedRect initialRect = default(ASFixedRect);
                // Missing left and bottom become 0 in fixed point. Missing top and right are
                // passed as int.MaxValue directly, without fixed-point conversion. For example,
                // page 0 with FitH and top 500 gives left 0, fixed top 500, bottom 0 and right
                // int.MaxValue.
                initialRect.left = ASLayer.ASInt32ToFixed(destination.GetLeft() != null ? (int)destination.GetLeft() : 0);
                initialRect.top = (destination.GetTop() != null ? ASLayer.ASInt32ToFixed((int)destination.GetTop()) : int.MaxValue);
                initialRect.bottom = ASLayer.ASInt32ToFixed(destination.GetBottom() != null ? (int)destination.GetBottom() : 0);
                initialRect.right = (destination.GetRight() != null ? ASLayer.ASInt32ToFixed((int)destination.GetRight()) : int.MaxValue);

                // The zoom is converted from float to fixed point, and a missing zoom is passed as
                // int.MinValue through the same conversion.
                int zoom = ASLayer.ASFloatToFixed(destination.GetZoom().HasValue ? (float)destination.GetZoom().Value : (float)int.MinValue);

                int count = PDLayer.PDDocGetNumPages(_PDDoc);
                if (pageNum >= 0 && pageNum < count)
                {
                    nint page = PDLayer.PDDocAcquirePage(_PDDoc, pageNum);
                    OPAQUE_64_BITS viewDest = PDLayer.PDViewDestCreate(_PDDoc, page, initFitType, ref initialRect, zoom, pageNum);
                    _acquiredPages.Push(page);

                    ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetViewDestinationFromDestination", "Finish");
                    return viewDest;
                }
            }

            OPAQUE_64_BITS result = CosLayer.CosNewNull();

            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "GetViewDestinationFromDestination", "Finish");
            return result;
        }

        /// <summary>
        /// Splits a pdfmark destination such as "[2 /XYZ 72 720 0]" into page 2, the XYZ fit type
        /// atom, and fixed-point left 72 and top 720; the trailing zoom token is not read. Only the
        /// coordinates a fit type uses are written, so the rest of initialRect keeps the caller's
        /// values. An unrecognized fit type also leaves initialFitType unchanged.
        /// </summary>
        public void ExtractViewDestinationParameters(string destination, ref int pageNum, ref ushort initialFitType, ref ASFixedRect initialRect)
        {
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "ExtractViewDestinationParameters", "Begin");
            string[] parameters = destination.Split(ViewDestinationDelimeters, StringSplitOptions.RemoveEmptyEntries);

            // The first token must be an integer, or int.Parse throws FormatException. A string
            // with fewer tokens than its fit type reads throws IndexOutOfRangeException.
            pageNum = int.Parse(parameters[0]);

            string pdfmarkFitType = parameters[1];

            if (pdfmarkFitType == "XYZ")
            {
                initialFitType = ASLayer.ASAtomFromString(FitTypes.XYZ);
                // ASCStringToFixed converts the token text into Acrobat's fixed-point value, so
                // these fields hold fixed-point numbers rather than plain integers.
                initialRect.left = ASLayer.ASCStringToFixed(parameters[2]);
                initialRect.top = ASLayer.ASCStringToFixed(parameters[3]);
            }
            else if (pdfmarkFitType == "Fit")
            {
                initialFitType = ASLayer.ASAtomFromString(FitTypes.FIT);
            }
            else if (pdfmarkFitType == "FitH")
            {
                initialFitType = ASLayer.ASAtomFromString(FitTypes.FITH);
                initialRect.top = ASLayer.ASCStringToFixed(parameters[2]);

            }
            else if (pdfmarkFitType == "FitV")
            {
                initialFitType = ASLayer.ASAtomFromString(FitTypes.FITV);
                initialRect.left = ASLayer.ASCStringToFixed(parameters[2]);
            }
            else if (pdfmarkFitType == "FitR")
            {
                // FitR reads four tokens in the order left, bottom, right, top, matching the
                // layout PopulateActionDestination reads from arrays.
                initialFitType = ASLayer.ASAtomFromString(FitTypes.FITR);
                initialRect.left = ASLayer.ASCStringToFixed(parameters[2]);
                initialRect.bottom = ASLayer.ASCStringToFixed(parameters[3]);
                initialRect.right = ASLayer.ASCStringToFixed(parameters[4]);
                initialRect.top = ASLayer.ASCStringToFixed(parameters[5]);
            }
            else if (pdfmarkFitType == "FitB")
            {
                initialFitType = ASLayer.ASAtomFromString(FitTypes.FITB);
            }
            else if (pdfmarkFitType == "FitBH")
            {
                initialFitType = ASLayer.ASAtomFromString(FitTypes.FITBH);
                initialRect.top = ASLayer.ASCStringToFixed(parameters[2]);
            }
            else if (pdfmarkFitType == "FitBV")
            {
                initialFitType = ASLayer.ASAtomFromString(FitTypes.FITBV);
                initialRect.left = ASLayer.ASCStringToFixed(parameters[2]);
            }
            ActionLogger.GetInstance.Log("Validation", "ActionUtilities", "ExtractViewDestinationParameters", "Finish");
        }
    }
}
