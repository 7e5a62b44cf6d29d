/*
 * Presents a page of the document model as an editable, undoable object. Duration, transition,
 * page number and tab order pass straight through to the IPage. Each accepted change is first
 * reported to MonitoredUndo and then raised as a property change. Annotations and artifacts are
 * exposed as wrappers built on each read, and child elements are routed to one of those two
 * collections by their model type. The rotation is captured once when the page is wrapped, and the
 * crop box is built on first read and then cached.
 */
using System;
using System.ComponentModel;
using MonitoredUndo;
using CyviDor.Acrobat.Sdk.Enums;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class PageElement : PDFElement
    {
        #region Fields
        /// <summary>
        /// The same model element the base class holds, typed as IPage. It is null if the
        /// constructor argument is not an IPage.
        /// </summary>
        private IPage _modelElement;

        /// <summary>
        /// Captured from the page's original rotation at construction. It changes only through the
        /// internal PageRotation setter and is never written back to the model.
        /// </summary>
        private ePDRotate _rotate;

        /// <summary>
        /// Created lazily by the CropBox getter.
        /// </summary>
        private BoundingBox _cropBox;
        #endregion

        #region Constructors
        public PageElement(IModelElement modelElement)
            : base(modelElement)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageElement", "PageElement", "Begin");

            // The argument must implement IPage. Otherwise the cast gives null, and the
            // GetOriginalRotate call on the next line fails.
            this._modelElement = modelElement as IPage;

            this._rotate = (ePDRotate) this._modelElement.GetOriginalRotate();

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageElement", "PageElement", "Finish");
        }
        #endregion

        #region Properties
        public double Duration
        {
            get
            {
                // -1 signals that there is no page to read from.
                var retVal = -1d;
                if (_modelElement != null)
                {
                    retVal = _modelElement.GetDuration();
                }

                return retVal;
            }
            set
            {
                if ((Duration != value) && (null != _modelElement))
                {
                    // Only values strictly between -1 and 1000 are accepted. For example, 0 and
                    // 999.5 pass, while 1000 and -1 are rejected.
                    if (-1 < value && value < 1000)
                    {
                         //MonitoredUndo
                        DefaultChangeFactory.Current.OnChanging(this, "Duration", Duration, value);

                        // OnChanging runs before the model is updated, so the old value it reads
                        // from the getter is still the previous duration. The notification that
                        // follows also clears the verification status through the base handler.
                        _modelElement.SetDuration(value);

                        RaisePropertyChanged(() => Duration);
                    }
                    else
                    {
                        // A rejected value leaves the duration unchanged and only reports the
                        // message. ErrorMessage keeps that message until something overwrites it.
                        ErrorMessage = Messages.ExceedDuration;
                        RaisePropertyChanged(()=>ErrorMessage);
                    }
                }
            }
        }

        public bool HasTransition
        {
            get
            {
                var retVal = false;
                if (_modelElement != null)
                {
                    retVal = _modelElement.HasTransition();
                }

                return retVal;
            }
            set
            {
                // Comparing with the current value means an unchanged assignment records no undo
                // step and raises nothing.
                if ((HasTransition != value) && (null != _modelElement))
                {
                     //MonitoredUndo
                    DefaultChangeFactory.Current.OnChanging(this, "HasTransition", HasTransition, value);

                    _modelElement.SetHasTransition(value);

                    RaisePropertyChanged(() => HasTransition);
                }
            }
        }

        [Browsable(false)]
        public int DocumentPageNumber
        {
            get
            {
                // -1 when there is no page. PageNumber shows this value plus one.
                var retVal = -1;

                if (null != _modelElement)
                {
                    retVal = _modelElement.GetNumber();
                }

                return retVal;
            }
            set
            {
                if ((DocumentPageNumber != value) && (null != _modelElement))
                {
                     //MonitoredUndo
                    DefaultChangeFactory.Current.OnChanging(this, "DocumentPageNumber", DocumentPageNumber, value);

                    _modelElement.SetNumber(value);
                    RaisePropertyChanged(() => DocumentPageNumber);
                }
            }
        }


        public PageTabOrder? Tabs
        {
            get
            {
                // Null only when there is no page. An empty, whitespace or unparseable stored
                // string reads as Unspecified.
                PageTabOrder? retVal = null;
                if (_modelElement != null)
                {
                    var tabs = _modelElement.GetTabs();
                    if (!string.IsNullOrWhiteSpace(tabs))
                    {
                        try
                        {
                            retVal = (PageTabOrder)Enum.Parse(typeof(PageTabOrder), tabs);
                        }
                        catch (Exception)
                        {
                            // Enum.Parse throws for strings that are not PageTabOrder members.
                            // Those strings fall back to Unspecified instead of propagating the
                            // exception.
                            retVal = PageTabOrder.Unspecified;
                        }
                    }
                    else
                    {
                        retVal = PageTabOrder.Unspecified;
                    }
                }

                return retVal;
            }
            set
            {
                // Besides a changed value and a page, this also requires DocumentFactory to return
                // a document.
                if (Tabs != value && null != _modelElement && null != DocumentFactory.GetDocument())
                {
                     //MonitoredUndo
                    DefaultChangeFactory.Current.OnChanging(this, "Tabs", Tabs, value);

                    // A null value is stored as an empty string, because Nullable.ToString gives
                    // "" when there is no value. The getter then reads that as Unspecified, so
                    // setting null reads back as Unspecified rather than null.
                    _modelElement.SetTabs(value.ToString());

                    RaisePropertyChanged(() => Tabs);
                }
            }
        }

        [ReadOnly(true)]
        [Category("")]
        public int PageNumber
        {
            get
            {
                // Shifts the stored number up by one. A DocumentPageNumber of 2 reads as page 3,
                // and with no page the -1 reads as 0.
                return DocumentPageNumber + 1;
            }

            set
            {
                if (PageNumber != value)
                {
                    // Writing page 3 stores 2 through DocumentPageNumber. That setter records the
                    // undo step and raises its own notification before PageNumber's notification
                    // is raised.
                    DocumentPageNumber = value - 1;
                    RaisePropertyChanged(()=>PageNumber);
                }
            }
        }

        [Browsable(false)]
        public AnnotationsElement Annotations
        {
            get
            {
                AnnotationsElement retVal = null;

                if (null != _modelElement)
                {
                    var modelElement = _modelElement.GetAnnotations();

                    if (null != modelElement)
                    {
                        // A new wrapper is built on every read, so state set on one wrapper, such
                        // as Parent, is not kept for the next read. Equals still matches the
                        // wrappers by ID.
                        retVal = new AnnotationsElement(modelElement);
                    }
                }

                return retVal;
            }
        }

        [Browsable(false)]
        public ArtifactsElement Artifacts
        {
            get
            {
                ArtifactsElement retVal = null;

                if (null != _modelElement)
                {
                    var modelElement = _modelElement.GetArtifacts();

                    if (null != modelElement)
                    {
                        // Built afresh on every read, like Annotations. Null when the page has no
                        // artifacts collection.
                        retVal = new ArtifactsElement(modelElement);
                    }
                }

                return retVal;
            }
        }
        #endregion

        public void RemoveChild(PDFElement child)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageElement", "RemoveChild", "Begin");

            // Children are routed by model type: annotations go to the annotations collection and
            // artifacts to the artifacts collection. Anything else is ignored. The page must
            // already have the matching collection.
            if (child.ModelElement is IAnnotation)
            {
                _modelElement.GetAnnotations().RemoveChildElement(child.ModelElement);
            }
            else if (child.ModelElement is IArtifact)
            {
                _modelElement.GetArtifacts().RemoveChildElement(child.ModelElement);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageElement", "RemoveChild", "Finish");
        }

        public void AppendChild(PDFElement child)

        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageElement", "AppendChild", "Begin");
            // Uses the same routing as RemoveChild and appends at the end of the matching
            // collection.
            if (child.ModelElement is IAnnotation)
            {
                _modelElement.GetAnnotations().AppendChildElement(child.ModelElement);
            }
            else if (child.ModelElement is IArtifact)
            {
                _modelElement.GetArtifacts().AppendChildElement(child.ModelElement);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageElement", "AppendChild", "Finish");
        }

        public void InsertChildAt(int index, PDFElement child)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageElement", "InsertChildAt", "Begin");

            if (child.ModelElement is IAnnotation)
            {
                // Negative indexes become 0. Indexes above the page's child count, not the target
                // collection's count, become that count minus one. With a count of 5, index 7
                // becomes 4, while index 5 passes unchanged.
                index = (index < 0) ? 0 : index;
                index = (index > _modelElement.GetChildrenCount()) ? _modelElement.GetChildrenCount() - 1 : index;
                _modelElement.GetAnnotations().InsertChildElementAt(index, child.ModelElement);
            }
            else if (child.ModelElement is IArtifact)
            {
                index = (index < 0) ? 0 : index;
                index = (index > _modelElement.GetChildrenCount()) ? _modelElement.GetChildrenCount() - 1 : index;
                _modelElement.GetArtifacts().InsertChildElementAt(index, child.ModelElement);
            }

            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "PageElement", "InsertChildAt", "Finish");
        }
        [Browsable(false)]
        public IUntaggedViewModel ViewModel
        {
            get
            {
                // The view model is held by UiServices, keyed on the page model, rather than
                // stored in this wrapper.
                return UiServices.GetElementUntaggedViewModel(_modelElement);
            }
            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }

        [Browsable(false)]
        public ePDRotate PageRotation
        {
            get { return _rotate; }
            internal set { _rotate = value; }
        }

        [Browsable(false)]
        public BoundingBox CropBox
        {
            get
            {
                // Built once from the page's crop box and cached, so later crop box changes in the
                // model are not reflected. With no page it stays null, and the next read tries
                // again.
                if (_cropBox == null)
                {
                    if (_modelElement != null)
                    {
                        _cropBox = new BoundingBox(_modelElement.GetCropBox());
                    }
                }
                return _cropBox;
            }
        }
    }
}
