/*
 * Turns a selection on the PDF page view into highlighted rectangles and selected tree items,
 * through one static handler bound to the internal model by SetInternalModel. There are two entry
 * paths. HandleSelectionChanged receives a rectangle drawn on a page, hit-tests the element boxes
 * of the visible pages against it and sorts the hits by position. FilterSelectedElementsLists then
 * maps those hits to tagged and untagged model elements, selects their view models and re-enters
 * HighlightSelection with the page-keyed elements. A call to HighlightSelection from elsewhere
 * takes the DOM path: it builds fresh per-page collections and boxes. Both paths end in the
 * private HighlightSelection overload, which marshals one native record per page for
 * CommonLookPlugin. The fields pageNumToPageElementsCollections and isSelectionFromPhysical carry
 * state across these calls, and HighlightSelection resets both when it finishes.
 */
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using GarsaNex.LanteTro.PDF.Infrastructure.Behaviors;
    using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
    using GarsaNex.LanteTro.PDF.Infrastructure.Models;
    using Microsoft.Practices.Prism.Events;
    using CyviDor.Acrobat.Sdk.Enums;
    using CyviDor.Acrobat.Sdk.Functions;
    using CyviDor.Acrobat.Sdk.Structs;
    using CyviDor.Model;
    using CyviDor.Model.Impl.Common;
    using CyviDor.Model.Impl.Common.Plugin;
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using LoggerLibrary;

    /// <summary>
    /// Instances are created only through SetInternalModel, and callers reach them through
    /// GetActiveInstance.
    /// </summary>
    public class ModelElementSelectionHandler
    {
        /// <summary>
        /// Page number to list of page elements from the last non-empty HighlightSelection call,
        /// held as passed in (unsorted). ReHighlightCurrentSelection replays it. ClearSelection,
        /// HandleSelectionCleared and HandleSelectionChanged set it to null.
        /// </summary>
        private IDictionary _currentlySelectedElements;
        /// <summary>
        /// The one handler returned by GetActiveInstance. SetInternalModel replaces it and
        /// GCActiveInstance drops it. The finalizer reads it to decide whether the model's
        /// collections are still in use.
        /// </summary>
        private static ModelElementSelectionHandler activeInstance;

        /// <summary>
        /// Fetched once from the internal model. Its modelElementsInfo resolves element IDs, as
        /// stored in the per-page box maps, back to ModelElementInfo and its model element.
        /// </summary>
        private ModelElementCollections modelElementCollections;

        /// <summary>
        /// Page number to SelectedPageElementsCollections. HandleSelectionChanged fills it for the
        /// physical path, and HighlightSelection creates it for the DOM path. HighlightSelection
        /// sets it back to null at its end, so a non-null value on entry to HighlightSelection
        /// marks the call as coming from HandleSelectionChanged.
        /// </summary>
        private IDictionary pageNumToPageElementsCollections;

        /// <summary>
        /// True from HandleSelectionChanged until HighlightSelection finishes. It decides whether
        /// the document's physical list is cleared, whether SelectionASFixedRect is recomputed, and
        /// the mode passed to CommonLookPlugin (0 physical, 1 otherwise).
        /// </summary>
        private bool isSelectionFromPhysical = false;

        private IInternalModel internalModel;

        /// <summary>
        /// Set by BuildSelectedElementsLists when exactly one page has hits. The private
        /// HighlightSelection overwrites it when the highlighted range spans one page.
        /// ClearSelection resets it.
        /// </summary>
        public bool IsSelectionOnSinglePage { get; private set; } = false;

        /// <summary>
        /// On the physical path this holds the rectangle given to HandleSelectionChanged. On the
        /// DOM path the private HighlightSelection replaces it with the padded union of the
        /// selected boxes.
        /// </summary>
        public ASFixedRect SelectionASFixedRect { get; set; }

        /// <summary>
        /// Zeroed at the start of each HighlightSelection and set to the document's page view only
        /// when the selection is non-empty.
        /// </summary>
        public IntPtr CurrentAvPageView { get; private set; } = IntPtr.Zero;

        /// <summary>
        /// Unmanaged size of one page record, used to size the native array and to step the write
        /// pointer through it.
        /// </summary>
        private static readonly int sizeOfPageSelectionRec = Marshal.SizeOf(typeof(PageSelectionRec));

        /// <summary>
        /// Unmanaged size of the top-level record that is handed to the plugin.
        /// </summary>
        private static readonly int sizeOfSelectionRec = Marshal.SizeOf(typeof(SelectionRec));

        /// <summary>
        /// Private, so SetInternalModel is the only way in. The collections fetched here are shared
        /// with the internal model, which the finalizer relies on.
        /// </summary>
        private ModelElementSelectionHandler(IInternalModel internalModel)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "ModelElementSelectionHandler", "Begin");

            this.internalModel = internalModel;
            modelElementCollections = internalModel.GetModelElementCollections();

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "ModelElementSelectionHandler", "Finish");
        }

        /// <summary>
        /// The explicit cast throws InvalidCastException when the model does not implement
        /// IInternalModel. The previous instance is left for the garbage collector, and its
        /// finalizer then compares collections with this new instance.
        /// </summary>
        public static void SetInternalModel(IModel model)
        {
            activeInstance = new ModelElementSelectionHandler((IInternalModel)model);
        }

        /// <summary>
        /// Returns null until SetInternalModel has run, and again after GCActiveInstance.
        /// </summary>
        public static ModelElementSelectionHandler GetActiveInstance()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "GetActiveInstance", "Begin");

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "GetActiveInstance", "Finish");
            return activeInstance;
        }

        /// <summary>
        /// Once the reference is dropped, the old instance's finalizer can run while activeInstance
        /// is null, so that finalizer clears the shared model collections.
        /// </summary>
        public static void GCActiveInstance()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "GCActiveInstance", "Begin");

            activeInstance = null;
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "GCActiveInstance", "Finish");
        }

        /// <summary>
        /// Static and independent of the active instance: it registers the selection tool against
        /// the AVDoc of the model passed in.
        /// </summary>
        public static void RegisterSelectionTool(IModel model)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "RegisterSelectionTool", "Begin");

            CommonLookPlugin.RegisterSelectionTool(((IInternalModel)model).GetAVDoc());

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "RegisterSelectionTool", "Finish");
        }

        /// <summary>
        /// Unlike HandleSelectionCleared, this also clears the plugin's document selection and
        /// publishes the pagination event. When the physical flag is set, which is the case when
        /// HighlightSelection gets an empty dictionary on the physical path, SelectionASFixedRect
        /// keeps the rectangle the user drew.
        /// </summary>
        public void ClearSelection()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "ClearSelection", "Begin");

            _currentlySelectedElements = null;
            IsSelectionOnSinglePage = false;


            if (!isSelectionFromPhysical)
            {
                this.SelectionASFixedRect = new ASFixedRect();
            }

            // Removes the highlight drawn earlier through CommonLookPlugin.HighlightSelection.
            CommonLookPlugin.ClearDocumentSelection();

            // Publishes the same pagination event as a successful highlight, so subscribers hear
            // about both outcomes.
            DocumentFactory.TheEventAggregator.GetEvent<PaginationSectionCompositePresentationEvent>().Publish(true);

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "ClearSelection", "Finish");
        }
        /// <summary>
        /// After AVPageViewRedrawRect is called when canvas size is changed, the selected elements collections are kept, only redrawing the selection. 
        /// </summary>
        public void ReHighlightCurrentSelection()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "ReHighlightCurrentSelection", "Begin");

            // A null or empty stored selection does nothing here; in particular it does not fall
            // through to ClearSelection as an empty HighlightSelection call would.
            IDictionary pageNumToPageElements = this.CurrentlySelectedElements();
            if (pageNumToPageElements != null && pageNumToPageElements.Count > 0)
            {
                HighlightSelection(pageNumToPageElements);
            }
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "ReHighlightCurrentSelection", "Finish");
        }

        /// <summary>
        /// Dispatcher.Invoke runs the body synchronously on the UI thread, so the method returns
        /// only after the highlight is sent or cleared. Values are expected to be
        /// List&lt;IPageElement&gt;, which GetPageElementsSorted requires. An empty dictionary
        /// clears the selection instead.
        /// </summary>
        public void HighlightSelection(IDictionary pageNumToPageElements)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "HighlightSelection", "Begin");


            Application.Current.Dispatcher.Invoke(() =>
            {
                /* If this is called by HandleSelectionChanged, then set isSelectionFromPhysical as true
                  * this will tell the system that this is an triggered internallly action,
                  * and no further unnessary work labelled by this falg should be done.
                  * */
                this.isSelectionFromPhysical = this.pageNumToPageElementsCollections != null;


                // Stays zero when the dictionary is empty, so callers can tell that nothing was
                // highlighted.
                this.CurrentAvPageView = IntPtr.Zero;

                PDFDocument pdfDoc = DocumentFactory.GetDocument();
                if (pdfDoc != null)
                {
                    // On the DOM path the physical list is emptied. On the physical path it keeps
                    // the entries FilterSelectedElementsLists has just added.
                    if (!isSelectionFromPhysical && pdfDoc.ListWhileSelectedFromPhysical != null)
                    {
                        pdfDoc.ListWhileSelectedFromPhysical.Clear();
                    }
                }

                // Read before the dictionary is replaced by its sorted copy. The copy has the same
                // keys, so the count also indexes the last key: keys {5, 2, 7} sort to [2, 5, 7],
                // which gives first 2 and last 7.
                int pageNumToPageElementsCount = pageNumToPageElements.Count;
                if (pageNumToPageElementsCount > 0)
                {
                    // The unsorted input is stored, and ReHighlightCurrentSelection replays it
                    // later.
                    _currentlySelectedElements = pageNumToPageElements;
                    IDictionary pageElementsSorted = GetPageElementsSorted(pageNumToPageElements);

                    pageNumToPageElements = pageElementsSorted;

                    // Ascending order makes index 0 the lowest page and the last index the
                    // highest, which bound the range written to the plugin.
                    ArrayList pageNumsSorted = new ArrayList(pageNumToPageElements.Keys);
                    pageNumsSorted.Sort();

                    int firstPageNum = (int)pageNumsSorted[0];
                    int lastPageNum = (int)pageNumsSorted[pageNumToPageElementsCount - 1];

                    // The physical path reuses the collections from HandleSelectionChanged, whose
                    // boxes and locations are already built. The DOM path starts empty.
                    if (!isSelectionFromPhysical)
                    {
                        this.pageNumToPageElementsCollections = new SortedDictionary<int, SelectedPageElementsCollections>();
                    }
                    // Fills gaps so the private HighlightSelection finds an entry for every page
                    // in the range. For keys 2 and 5, pages 3 and 4 get empty collections and
                    // later native records with zero rectangles.
                    for (int pageNum = firstPageNum; pageNum <= lastPageNum; ++pageNum)
                    {
                        if (!this.pageNumToPageElementsCollections.Contains(pageNum))
                        {
                            this.pageNumToPageElementsCollections[pageNum] = new SelectedPageElementsCollections(pageNum);
                        }
                    }

                    // The sorted copy is walked, so pages are processed in ascending order.
                    IDictionaryEnumerator enumerator = pageNumToPageElements.GetEnumerator();
                    while (enumerator.MoveNext())
                    {
                        int currentPageNum = (int)enumerator.Key;
                        IList list = (IList)enumerator.Value;

                        // The cast depends on every key of pageNumToPageElements having an entry
                        // here. Any page in firstPageNum..lastPageNum without an entry gets one
                        // just above. In the page case the other entries come from
                        // CollectOriginalPageElements over the visible range widened to the
                        // selection page.
                        SelectedPageElementsCollections pageElementsCollections = (SelectedPageElementsCollections)pageNumToPageElementsCollections[currentPageNum];

                        //if selection is from physical
                        if (isSelectionFromPhysical)
                        {
                            // The hit-test results from BuildSelectedElementsLists are replaced by
                            // the elements produced through the filter mapping, so only those are
                            // highlighted.
                            pageElementsCollections.selectedElements.Clear();
                            foreach (IPageElement pageElement in list)
                            {
                                pageElementsCollections.selectedElements.Add(pageElement);
                            }
                        }
                        else
                        {
                            //if selection is from DOM
                            //Step 1. Create the leaf page elements list
                            IDictionaryEnumerator splitTextRunIDsToPartsEnumerator = pageElementsCollections.splitTextRunIDsToParts.GetEnumerator();
                            // Each key is an element ID that must be present in modelElementsInfo;
                            // the cast to ModelElementInfo throws otherwise. The resolved element
                            // is added as a leaf.
                            while (splitTextRunIDsToPartsEnumerator.MoveNext())
                            {
                                int id = (int)splitTextRunIDsToPartsEnumerator.Key;
                                ModelElementInfo mei = (ModelElementInfo)this.modelElementCollections.modelElementsInfo[id];

                                pageElementsCollections.leafElements.Add(mei.modelElement);
                            }

                            //if selection is from DOM
                            //Step 2. Create the annotations and "leaf" page elements list with SelectionOrder.ContentOrder
                            foreach (IPageElement pageElement in list)
                            {

                                // Every element is selected. Annotations also go to the
                                // annotations list, and other elements go to leafElements unless
                                // their ID is a key of partIDsToOriginalSplitTextRun.
                                pageElementsCollections.selectedElements.Add(pageElement);

                                if (pageElement.GetElementType() == ElementType.Annotation)
                                {
                                    pageElementsCollections.annotations.Add(pageElement);
                                }
                                else
                                {
                                    if (!pageElementsCollections.partIDsToOriginalSplitTextRun.Contains(pageElement.GetID()))
                                    {
                                        pageElementsCollections.leafElements.Add(pageElement);
                                    }
                                }
                            }
                        }
                    }

                    // Stored so callers can see which page view received the highlight.
                    IntPtr avPageView = AVLayer.AVDocGetPageView(this.internalModel.GetAVDoc());
                    this.CurrentAvPageView = avPageView;

                    // The DOM path needs boxes for its fresh collections. The physical path built
                    // them in HandleSelectionChanged, along with the sorted locations that depend
                    // on them.
                    if (!isSelectionFromPhysical)
                    {
                        InternalModelUtil.BuildElementIDToASFixedRectBBox(pageNumToPageElementsCollections);
                    }

                    // Writes the native records for the full first-to-last range, including the
                    // empty gap pages added above.
                    HighlightSelection(firstPageNum, lastPageNum);

                    DocumentFactory.TheEventAggregator.GetEvent<PaginationSectionCompositePresentationEvent>().Publish(true);
                }
                else
                {
                    // An empty dictionary takes the same path as an explicit clear.
                    ClearSelection();
                }

                // Resetting here makes the next HighlightSelection call a DOM call unless
                // HandleSelectionChanged sets the collections again.
                pageNumToPageElementsCollections = null;
                isSelectionFromPhysical = false;

            });

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "HighlightSelection", "Finish");
        }

        /// <summary>
        /// Keys must be ints, or Cast&lt;int&gt; throws InvalidCastException. Each value goes
        /// through an 'as' cast, so a value that is not a List&lt;IPageElement&gt; is stored as
        /// null.
        /// </summary>
        IDictionary GetPageElementsSorted(IDictionary pageNumToPageElements)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "GetPageElementsSorted", "Begin");


            SortedDictionary<int, List<IPageElement>> toSort = new SortedDictionary<int, List<IPageElement>>();

            List<int> keys = pageNumToPageElements.Keys.Cast<int>().ToList();
            keys.Sort();

            foreach (int key in keys)
            {
                toSort[key] = pageNumToPageElements[key] as List<IPageElement>;
            }

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "GetPageElementsSorted", "Finish");
            return toSort;

        }

        /// <summary>
        /// Does nothing, not even a highlight, unless there is a document and at least one page
        /// collection. Each selected element is checked as untagged first, so an element that
        /// matches both tests is handled as untagged. The HashSets remove duplicates across pages,
        /// but the document's physical list receives each element every time it is produced.
        /// </summary>
        protected void FilterSelectedElementsLists()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "FilterSelectedElementsLists", "Begin");


            var doc = DocumentFactory.GetDocument();
            if (doc != null && pageNumToPageElementsCollections != null && pageNumToPageElementsCollections.Count > 0)
            {

                IDictionaryEnumerator items = pageNumToPageElementsCollections.GetEnumerator();

                HashSet<IModelElement> lstUntagged = new HashSet<IModelElement>();
                HashSet<IModelElement> lstTagged = new HashSet<IModelElement>();
                FilterHelper filter = doc.SelectionFilterHelper;

                // Only in physical order does the document's list record the mapped elements, in
                // the order pages and elements are visited.
                bool physical = (doc.SelectionOrder == SelectionOrderType.PhysicalOrder);
                // Cleared first so it reflects only this selection.
                if (doc.ListWhileSelectedFromPhysical != null)
                    doc.ListWhileSelectedFromPhysical.Clear();


                while (items.MoveNext())
                {
                    int i = (int)items.Key;
                    SelectedPageElementsCollections selectedCollection = (SelectedPageElementsCollections)items.Value;

                    foreach (IPageElement item in selectedCollection.selectedElements)
                    {
                        if (filter.IsModelElementUnTagged(item))
                            filter.SelectAccordingtoCurrentSelectionType(item, false, true).ForEach(elem =>
                            {
                                lstUntagged.Add(elem);
                                if (physical)
                                    doc.ListWhileSelectedFromPhysical.Add(elem);
                            });
                        else if (filter.IsModelElementTagged(item))
                            filter.SelectAccordingtoCurrentSelectionType(item, true, false).ForEach(elem =>
                            {
                                lstTagged.Add(elem);
                                if (physical)
                                    doc.ListWhileSelectedFromPhysical.Add(elem);
                            });
                    }
                }

                // pageNumToPageElementsCollections is still set at this point, so the
                // HighlightSelection reached from here takes the physical branch and reuses the
                // sorted collections.
                SelectedAndHighlightElements(lstUntagged, lstTagged, filter);

                // Published after the highlight has been sent, so subscribers see the final
                // selection.
                DocumentFactory.TheEventAggregator.GetEvent<SelectionCompositePresentationEvent>().Publish(true);
            }

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "FilterSelectedElementsLists", "Finish");
        }

        /// <summary>
        /// HandleSelectionCleared runs first, so the stored selection is reset before the new one
        /// is highlighted. Untagged elements are selected before tagged ones, then both sets are
        /// merged and converted to a page dictionary. Called from outside HandleSelectionChanged,
        /// the collections field is null and HighlightSelection takes the DOM branch.
        /// </summary>
        public void SelectedAndHighlightElements(HashSet<IModelElement> lstUntagged, HashSet<IModelElement> lstTagged, FilterHelper filter)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "SelectedAndHighlightElements", "Begin");

            HandleSelectionCleared();
            HashSet<IModelElement> unique = new HashSet<IModelElement>();

            SelectElement(lstUntagged, true);
            foreach (var item in lstUntagged)
            {
                unique.Add(item);
            }

            SelectElement(lstTagged);
            foreach (var item in lstTagged)
            {
                unique.Add(item);
            }

            HighlightSelection(CreateSelectionModelElements(unique, filter));

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "SelectedAndHighlightElements", "Finish");
        }

        /// <summary>
        /// Marks each element's view model as selected, both from physical and selected, when it
        /// has the expected type. The region event and RaiseSelectionChanged fire only for the last
        /// element in enumeration order, so listeners are notified once per set. If that last
        /// element has no view model or the wrong type, neither fires. An empty set does nothing.
        /// </summary>
        private void SelectElement(HashSet<IModelElement> items, bool isUnTagged = false)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "SelectElement", "Begin");

            var isLast = false;
            var last = items.LastOrDefault();

            foreach (var node in items)
            {
                // Interface-typed operands compare by reference here, and LastOrDefault walks the
                // same enumeration order as this loop.
                isLast = node == last;
                var py = UiServices.GetElementViewModel(node);
                if (py != null)
                {
                    if (isUnTagged)
                    {
                        if (py != null && py is IUntaggedViewModel)
                        {
                            // The later cast to ITreeModel throws InvalidCastException if the view
                            // model does not implement that interface as well.
                            IUntaggedViewModel it = (IUntaggedViewModel)py;
                            it.SelectedFromPhysical = true;
                            it.IsSelected = true;
                            if (isLast)
                            {
                                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<object>>().Publish("UntaggedRegion");
                                ((ITreeModel)it).RaiseSelectionChanged(true, false, true);
                            }
                        }
                    }
                    else
                    {
                        if (py != null && py is IStructureViewModel)
                        {
                            // Same as the untagged branch, except that tagged elements need an
                            // IStructureViewModel and publish "TagRegion".
                            IStructureViewModel it = (IStructureViewModel)py;
                            it.SelectedFromPhysical = true;
                            it.IsSelected = true;
                            if (isLast)
                            {
                                DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<object>>().Publish("TagRegion");
                                ((ITreeModel)it).RaiseSelectionChanged(true, false, true);
                            }
                        }
                    }
                }
            }
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "SelectElement", "Finish");
        }

        /// <summary>
        /// Removes duplicates from the list through a HashSet before delegating to the set
        /// overload.
        /// </summary>
        public Dictionary<int, List<IPageElement>> CreateSelectionModelElements(List<IModelElement> lst, FilterHelper filter)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "CreateSelectionModelElements", "Begin");

            HashSet<IModelElement> temp = new HashSet<IModelElement>(lst);

            var result = CreateSelectionModelElements(temp, filter);

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "CreateSelectionModelElements", "Finish");
            return result;
        }

        /// <summary>
        /// Collects the page elements of each model element whose view model has the matching kind
        /// and has EnableHighLightContent set, then groups them by page, skipping repeats within a
        /// page. Elements without a view model, matching neither filter test, or with highlighting
        /// disabled contribute nothing. For example, A with p1 and p2 on page 3 and B with p2 on
        /// page 3 and p3 on page 4 give {3: [p1, p2], 4: [p3]}. An empty result makes
        /// HighlightSelection clear the selection.
        /// </summary>
        public Dictionary<int, List<IPageElement>> CreateSelectionModelElements(HashSet<IModelElement> lst, FilterHelper filter)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "CreateSelectionModelElements", "Begin");

            Dictionary<int, List<IPageElement>> result = new Dictionary<int, List<IPageElement>>();

            //Get ExactSelectionBBox
            List<IPageElement> temp = new List<IPageElement>();
            foreach (var item in lst)
            {
                var node = UiServices.GetElementViewModel(item);
                if (node != null)
                {
                    if (filter.IsModelElementUnTagged(item))
                    {
                        if (node != null && node is IUntaggedViewModel)
                        {
                            IUntaggedViewModel py = (IUntaggedViewModel)node;
                            if (py.MultipleSelectionService.EnableHighLightContent)
                                temp.AddRange(py.GetPageElements().Cast<IPageElement>());
                        }
                    }
                    else if (filter.IsModelElementTagged(item))
                    {
                        if (node != null && node is IStructureViewModel)
                        {
                            IStructureViewModel py = (IStructureViewModel)node;
                            if (py.MultipleSelectionService.EnableHighLightContent)
                                temp.AddRange(py.GetPageElements().Cast<IPageElement>());
                        }
                    }
                }
            }

            foreach (var pageElement in temp)
            {
                int pageNum = pageElement.GetPageNumber();
                if (result.ContainsKey(pageNum))
                {
                    List<IPageElement> l = result[pageNum];
                    // List.Contains is a linear scan, so de-duplication per page costs grow with
                    // the page's element count.
                    if (!l.Contains(pageElement))
                        l.Add(pageElement);
                }
                else
                {
                    List<IPageElement> newl = new List<IPageElement>();
                    newl.Add(pageElement);
                    result[pageNum] = newl;
                }
            }

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "CreateSelectionModelElements", "Finish");

            return result;
        }

        /// <summary>
        /// Hit-tests every element box in the collections against the drawn rectangle, in device
        /// coordinates relative to each page's aperture. It records a page-space location per
        /// element and sorts each page's hits by those locations. The collections and their
        /// elementIDToASFixedRectBBox must already exist, as HandleSelectionChanged ensures.
        /// </summary>
        private void BuildSelectedElementsLists(IntPtr avPageView, int selectionPageNum, ASFixedRect selectionASFixedRect)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "BuildSelectedElementsLists", "Begin");
            int selectionPageCount = 0;
            AVRect rectBBox = new AVRect();
            AVRect selectionRect = new AVRect();
            AVRect avApertureRect = new AVRect();

            // Paired with AVPageViewEndOperation in the finally block, where the page view is also
            // returned to firstPageNum after the per-page switching below.
            AVLayer.AVPageViewBeginOperation(avPageView);

            int firstPageNum = AVLayer.AVPageViewGetPageNum(avPageView);
            ePDRotate firstPageRotateValue = (ePDRotate)PDLayer.PDPageGetRotate(AVLayer.AVPageViewGetPage(avPageView));


            // The selection rectangle belongs to selectionPageNum, so the view must show that page
            // before the conversion.
            if (firstPageNum != selectionPageNum)
            {
                AVLayer.AVPageViewSetPageNum(avPageView, selectionPageNum);
            }
            // Converted to device space, then shifted by the aperture origin so it is comparable
            // with element boxes shifted by their own page's origin. With aperture left 100 and
            // top 50, a device left of 300 becomes 200.
            AVLayer.AVPageViewRectToDevice(avPageView, ref selectionASFixedRect, ref selectionRect);
            AVLayer.AVPageViewGetAperture(avPageView, ref avApertureRect);
            int originX = avApertureRect.left;
            int originY = avApertureRect.top;
            selectionRect.left -= originX;
            selectionRect.right -= originX;
            selectionRect.top -= originY;
            selectionRect.bottom -= originY;

            IDictionaryEnumerator pageElementsCollectionsEnumerator = this.pageNumToPageElementsCollections.GetEnumerator();
            try
            {
                while (pageElementsCollectionsEnumerator.MoveNext())
                {
                    // Switching the view to each page makes the device conversions and the
                    // aperture origin refer to that page.
                    IPage currentPage = ((IModel)this.internalModel).GetPage((int)pageElementsCollectionsEnumerator.Key);
                    AVLayer.AVPageViewSetPageNum(avPageView, (int)pageElementsCollectionsEnumerator.Key);
                    AVLayer.AVPageViewGetAperture(avPageView, ref avApertureRect);
                    originX = avApertureRect.left;
                    originY = avApertureRect.top;

                    ePDRotate originalRotatedValue = (ePDRotate)currentPage.GetOriginalRotate();
                    IDictionary pageElementIDToASFixedRectBBoxAfterRotate = new Hashtable();

                    SelectedPageElementsCollections pageElementsCollections = ((SelectedPageElementsCollections)pageElementsCollectionsEnumerator.Value);
                    IDictionaryEnumerator elementIDToStructASFixedRectBBoxEnumerator = pageElementsCollections.elementIDToASFixedRectBBox.GetEnumerator();
                    while (elementIDToStructASFixedRectBBoxEnumerator.MoveNext())
                    {
                        int currentID = (int)elementIDToStructASFixedRectBBoxEnumerator.Key;
                        ASFixedRect asFixedRect = (ASFixedRect)elementIDToStructASFixedRectBBoxEnumerator.Value;
                        AVLayer.AVPageViewRectToDevice(avPageView, ref asFixedRect, ref rectBBox);
                        // On an unrotated page the page-space box serves directly as the sort
                        // location. Rotated pages keep the device box and convert it back below.
                        if ((originalRotatedValue == ePDRotate.pdRotate0))
                        {
                            pageElementsCollections.elementIDToLocationASFixedRectBBox[currentID] = asFixedRect;
                        }
                        else
                        {
                            pageElementIDToASFixedRectBBoxAfterRotate[currentID] = rectBBox;
                        }
                        //Please ensure this is a modificaiton on a local variable, no any modification is applied on the original elementIDToStructASFixedRectBBox
                        rectBBox.left -= originX;
                        rectBBox.right -= originX;
                        rectBBox.top -= originY;
                        rectBBox.bottom -= originY;

                        // Both rectangles are relative to their page's aperture origin. A hit is
                        // resolved by ID through modelElementsInfo and appended in the box map's
                        // enumeration order; the sort below puts them in position order.
                        if (InternalModelUtil.IsOverlapping(rectBBox, selectionRect))
                        {
                            //Get the page element corresponding to the id
                            ModelElementInfo mei = (ModelElementInfo)modelElementCollections.modelElementsInfo[currentID];
                            pageElementsCollections.selectedElements.Add(mei.modelElement);
                        }
                    }

                    //In this case, rectBBox has been changed, please re-collect and sort types and page elements only according to the original ASFixedRectBBox
                    if (originalRotatedValue != ePDRotate.pdRotate0)
                    {
                        // The page's rotation is set to 0 while the recorded device boxes are
                        // mapped back to page space, then set to originalRotatedValue again, so
                        // the locations come out unrotated.
                        IntPtr firstPage = AVLayer.AVPageViewGetPage(avPageView);
                        PDLayer.PDPageSetRotate(firstPage, (Int16)ePDRotate.pdRotate0);
                        ASFixedRect asFixedRect = new ASFixedRect();


                        IDictionaryEnumerator pageElementIDToASFixedRectBBoxAfterRotateEnumerator = pageElementIDToASFixedRectBBoxAfterRotate.GetEnumerator();
                        while (pageElementIDToASFixedRectBBoxAfterRotateEnumerator.MoveNext())
                        {
                            int currentID = (int)pageElementIDToASFixedRectBBoxAfterRotateEnumerator.Key;
                            rectBBox = (AVRect)pageElementIDToASFixedRectBBoxAfterRotateEnumerator.Value;
                            AVLayer.AVPageViewDeviceRectToPage(avPageView, ref rectBBox, ref asFixedRect);
                            pageElementsCollections.elementIDToLocationASFixedRectBBox[currentID] = asFixedRect;
                        }
                        PDLayer.PDPageSetRotate(firstPage, (Int16)originalRotatedValue);
                    }

                    // Counts pages with at least one hit. Hits on two pages give a count of 2, so
                    // IsSelectionOnSinglePage becomes false.
                    if (pageElementsCollections.selectedElements.Count > 0)
                    {
                        selectionPageCount++;
                    }
                }
            }
            finally
            {
                // Runs even when an SDK call throws, so the view is always returned to its
                // starting page and the operation is ended.
                AVLayer.AVPageViewSetPageNum(avPageView, firstPageNum);
                AVLayer.AVPageViewEndOperation(avPageView);
            }
            this.IsSelectionOnSinglePage = (selectionPageCount == 1);

            // The same enumerator is rewound so the sort covers every page after all locations are
            // recorded.
            pageElementsCollectionsEnumerator.Reset();
            // Very important. The selectedElements can only be sorted after each element has one own location
            while (pageElementsCollectionsEnumerator.MoveNext())
            {
                // selectedElements must be an ArrayList for this cast. The comparer is chosen from
                // the document's isLefttoRight flag and reads the location map filled above.
                SelectedPageElementsCollections pageElementsCollections = ((SelectedPageElementsCollections)pageElementsCollectionsEnumerator.Value);
                ((ArrayList)pageElementsCollections.selectedElements).Sort(DocumentFactory.GetDocument().isLefttoRight ? (IComparer)new PhysicalPositionComparer(pageElementsCollections.elementIDToLocationASFixedRectBBox) : new RightToLeftPhysicalPositionComparer(pageElementsCollections.elementIDToLocationASFixedRectBBox));
            }

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "BuildSelectedElementsLists", "Finish");
        }

        /// <summary>
        /// Creates one empty collection per page in the inclusive range and then lets
        /// InternalModelUtil fill them. Visible pages 4 to 6 with a selection on page 8 give five
        /// collections, for pages 4 to 8.
        /// </summary>
        private IDictionary CollectOriginalPageElements(int firstPageNum, int lastPageNum)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "CollectOriginalPageElements", "Begin");

            IDictionary internalPageNumToPageElementsCollections = new SortedDictionary<int, SelectedPageElementsCollections>();

            for (int pageNum = firstPageNum; pageNum <= lastPageNum; ++pageNum)
            {
                internalPageNumToPageElementsCollections[pageNum] = new SelectedPageElementsCollections(pageNum);
            }

            InternalModelUtil.CollectOriginalPageElements(this.internalModel, internalPageNumToPageElementsCollections);

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "CollectOriginalPageElements", "Finish");
            return internalPageNumToPageElementsCollections;
        }

        /// <summary>
        /// Lighter than ClearSelection: it leaves the plugin highlight, SelectionASFixedRect and
        /// IsSelectionOnSinglePage alone. During the physical path it keeps the document's physical
        /// list, which FilterSelectedElementsLists has just filled.
        /// </summary>
        protected void HandleSelectionCleared()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "HandleSelectionCleared", "Begin");

            _currentlySelectedElements = null;

            if (!isSelectionFromPhysical)
            {
                PDFDocument pdfDoc = DocumentFactory.GetDocument();
                if (pdfDoc != null)
                {
                    if (pdfDoc.ListWhileSelectedFromPhysical != null)
                    {
                        pdfDoc.ListWhileSelectedFromPhysical.Clear();
                    }
                }
            }

            // Publishes the bool event with true on every call, whether or not a list was cleared.
            DocumentFactory.TheEventAggregator.GetEvent<CompositePresentationEvent<bool>>().Publish(true);

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "HandleSelectionCleared", "Finish");
        }

        /// <summary>
        /// The rectangle is stored before any checks, so it is kept even when the call ends as a
        /// clear. A page of -1, a null page view or no open document ends in
        /// HandleSelectionCleared.
        /// </summary>
        public void HandleSelectionChanged(IntPtr avPageView, int selectionPageNum, ASFixedRect selectionASFixedRect)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "HandleSelectionChanged", "Begin");

            _currentlySelectedElements = null;
            SelectionASFixedRect = selectionASFixedRect;

            if (selectionPageNum == -1 || avPageView == InternalModelUtil.NULL || DocumentFactory.GetDocument() == null)
            {
                HandleSelectionCleared();
                ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "HandleSelectionChanged", "Finish");
                return;
            }
            int firstVisiblePageNum = AVLayer.AVPageViewGetFirstVisiblePageNum(avPageView);
            int lastVisiblePageNum = AVLayer.AVPageViewGetLastVisiblePageNum(avPageView);
            // Widens the visible range to include the selection page. Only one side can move:
            // visible 3 to 5 with a selection on 7 gives 3 to 7.
            if (selectionPageNum > lastVisiblePageNum)
            {
                lastVisiblePageNum = selectionPageNum;
            }
            else if (selectionPageNum < firstVisiblePageNum)
            {
                firstVisiblePageNum = selectionPageNum;
            }
            // Collections and boxes must exist before BuildSelectedElementsLists hit-tests and
            // sorts them.
            this.pageNumToPageElementsCollections = CollectOriginalPageElements(firstVisiblePageNum, lastVisiblePageNum);
            InternalModelUtil.BuildElementIDToASFixedRectBBox(this.pageNumToPageElementsCollections);
            BuildSelectedElementsLists(avPageView, selectionPageNum, selectionASFixedRect);
            // Set after hit testing and before filtering. This way HandleSelectionCleared, called
            // inside SelectedAndHighlightElements, keeps the physical list. It also keeps
            // SelectionASFixedRect, which a later clear would otherwise reset.
            this.isSelectionFromPhysical = true;
            this.FilterSelectedElementsLists();

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "HandleSelectionChanged", "Finish");
        }

        /// <summary>
        /// Returns the same dictionary object held by the field, not a copy, and null after any
        /// clear.
        /// </summary>
        public IDictionary CurrentlySelectedElements()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "CurrentlySelectedElements", "Begin");


            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "CurrentlySelectedElements", "Finish");
            return _currentlySelectedElements;
        }

        /// <summary>
        /// Allocates with ASmalloc a native array of one PageSelectionRec per page in the range,
        /// each pointing to its own array of rectangles. It then writes a SelectionRec and hands
        /// its pointer to the plugin. Every page from firstPageNum to lastPageNum must have a
        /// collection, because the cast would fail on a missing entry. Rectangles follow
        /// selectedElements order, which is position order on the physical path.
        /// </summary>
        private void HighlightSelection(int firstPageNum, int lastPageNum)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "HighlightSelection", "Begin");

            SelectionRec selectionRec = new SelectionRec();
            selectionRec.pageSelectionRecsCount = lastPageNum - firstPageNum + 1;
            // The buffer holds one PageSelectionRec per page from firstPageNum to lastPageNum.
            // The loop below writes one record per page in that range, so each page in the
            // range must have an entry in the dictionary.
            selectionRec.pageSelectionRecs = ASLayer.ASmalloc((uint)(sizeOfPageSelectionRec * selectionRec.pageSelectionRecsCount));
            IntPtr pageSelectionRecPtr = selectionRec.pageSelectionRecs;
            // Overrides the value BuildSelectedElementsLists set, and uses the page range rather
            // than the number of pages with hits.
            this.IsSelectionOnSinglePage = firstPageNum == lastPageNum;
            for (int pageNum = firstPageNum; pageNum <= lastPageNum; ++pageNum)
            {
                SelectedPageElementsCollections pageElementsCollections = (SelectedPageElementsCollections)pageNumToPageElementsCollections[pageNum];
                PageSelectionRec pageSelectionRec = new PageSelectionRec();
                pageSelectionRec.pageNum = pageNum;
                // Gap pages have no selected elements, so their record has a count of zero and a
                // zero-sized allocation.
                pageSelectionRec.asFixedRectsCount = pageElementsCollections.selectedElements.Count;
                pageSelectionRec.asFixedRects = ASLayer.ASmalloc((uint)(pageSelectionRec.asFixedRectsCount * InternalModelUtil.ASFixedRectSize));
                IntPtr asFixedRectsPtr = pageSelectionRec.asFixedRects;

                ASFixedRect union = new ASFixedRect();
                foreach (IPageElement pageElement in pageElementsCollections.selectedElements)
                {
                    // Sometimes the below trick is used to work around of a PDAnnot.GetRect bug, that is normal annotations
                    // can not be modeled into the PageModel
                    if (!pageElementsCollections.elementIDToASFixedRectBBox.Contains(pageElement.GetID()))
                    {
                        // The fallback box is also cached in the map, so later lookups and
                        // re-highlights reuse it.
                        pageElementsCollections.elementIDToASFixedRectBBox[pageElement.GetID()] = pageElement.GetBBox();
                    }
                    ASFixedRect asFixedRect = (ASFixedRect)pageElementsCollections.elementIDToASFixedRectBBox[pageElement.GetID()];
                    // Each rectangle is copied into the native array, and the pointer advances by
                    // one rectangle size.
                    Marshal.StructureToPtr(asFixedRect, asFixedRectsPtr, false);
                    asFixedRectsPtr += InternalModelUtil.ASFixedRectSize;
                    // Only a single-page DOM selection builds the union; top takes the maximum and
                    // bottom the minimum. Boxes given as left, top, right, bottom of (10, 100, 50,
                    // 80) and (5, 90, 60, 70) give (5, 100, 60, 70).
                    if (IsSelectionOnSinglePage && !isSelectionFromPhysical)
                    {
                        if (union.top == 0 && union.bottom == 0)
                        {
                            union = asFixedRect;
                        }
                        else
                        {
                            if (asFixedRect.left < union.left)
                            {
                                union.left = asFixedRect.left;
                            }
                            if (asFixedRect.top > union.top)
                            {
                                union.top = asFixedRect.top;
                            }
                            if (asFixedRect.right > union.right)
                            {
                                union.right = asFixedRect.right;
                            }
                            if (asFixedRect.bottom < union.bottom)
                            {
                                union.bottom = asFixedRect.bottom;
                            }
                        }
                    }
                }
                // Runs for every page on the DOM path, so the last page's union is what remains.
                // For a multi-page range the union stays default, and the stored rectangle is the
                // padding around zero.
                if (!isSelectionFromPhysical)
                {
                    int extend = 65536;
                    union.left -= extend;
                    union.top += extend;
                    union.right += extend;
                    union.bottom -= extend;
                    SelectionASFixedRect = union;
                }

                // Written after its rectangle array is filled, since the record carries the count
                // and the pointer to that array.
                Marshal.StructureToPtr(pageSelectionRec, pageSelectionRecPtr, false);
                pageSelectionRecPtr += sizeOfPageSelectionRec;
            }

            IntPtr selectionRecPtr = ASLayer.ASmalloc((uint)sizeOfSelectionRec);
            Marshal.StructureToPtr(selectionRec, selectionRecPtr, false);

            // Mode 0 is passed for a selection from the drawn rectangle and 1 for a DOM selection.
            CommonLookPlugin.HighlightSelection(selectionRecPtr, (ushort)(this.isSelectionFromPhysical ? 0 : 1));

            ActionLogger.GetInstance.Log("Infrastructure", "ModelElementSelectionHandler", "HighlightSelection", "Finish");
        }

        /// <summary>
        /// Empties the stored selection dictionary, which is the same object
        /// CurrentlySelectedElements returned to callers. It then clears the model's shared
        /// collections unless the current active instance holds the same collections object. It
        /// runs on the finalizer thread and reads activeInstance at that moment.
        /// </summary>
        ~ModelElementSelectionHandler()
        {
            if (_currentlySelectedElements != null)
            {
                _currentlySelectedElements.Clear();
            }
            _currentlySelectedElements = null;

            this.CurrentAvPageView = IntPtr.Zero;
            // The finalizer clears the collections obtained from the internal model, unless the
            // active instance still uses the same collections.
            ModelElementSelectionHandler current = activeInstance;
            if (this.modelElementCollections != null && (current == null || !ReferenceEquals(current.modelElementCollections, this.modelElementCollections)))
            {
                this.modelElementCollections.modelElementsInfo.Clear();
                this.modelElementCollections.pages.Clear();
                this.modelElementCollections.rootBookmarkDirectChildren.Clear();
                this.modelElementCollections.rootTagDirectChildren.Clear();
                this.modelElementCollections.tagIDsToDirectChildren.Clear();
            }

            this.modelElementCollections = null;
            this.internalModel = null;
        }
    }
}
