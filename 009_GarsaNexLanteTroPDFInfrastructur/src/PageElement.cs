namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    using CyviDor.Acrobat.Sdk.Enums;
    using CyviDor.Model;
    using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
    using GarsaNex.LanteTro.PDF.SataLiteResources;
    using System.ComponentModel;

    /// <summary>
    /// Page element class
    /// </summary>
    /// <seealso cref="PDFElement" />
    public class PageElement : PDFElement
    {
        /// <summary>
        /// The model element
        /// </summary>
        private IPage _modelElement = null;

        /// <summary>
        /// The rotate
        /// </summary>
        private ePDRotate _rotate;

        /// <summary>
        /// The crop box
        /// </summary>
        private BoundingBox _cropBox;

        /// <summary>
        /// Initializes a new instance of the <see cref="PageElement"/> class.
        /// </summary>
        /// <param name="modelElement">The model element.</param>
        public PageElement(IModelElement modelElement)
            : base(modelElement)
        {
            // A non-page model gives null here, and the next line then throws a
            // NullReferenceException.
            _modelElement = modelElement as IPage;
            // The rotation is read once at construction. Later changes go through the internal
            // setter of PageRotation.
            _rotate = PageViewHandler.GetRotate(_modelElement.GetModel(), this.DocumentPageNumber);
        }

        /// <summary>
        /// Gets the page duration.
        /// </summary>
        /// <value>
        /// The duration.
        /// </value>
        /// <returns>The duration</returns>
        [ReadOnly(true)]
        public double Duration
        {
            get
            {
                // -1 signals that there is no page model.
                double duration = -1;
                if (_modelElement != null)
                {
                    duration = _modelElement.GetDuration();
                }

                return duration;
            }

            set
            {
                if (this.Duration != value)
                {
                    if (_modelElement != null)
                    {
                        // Only durations strictly between -1 and 1000 are stored. Out-of-range
                        // values set ErrorMessage and leave the page unchanged.
                        if (-1 < value && value < 1000)
                        {
                            _modelElement.SetDuration(value);
                            RaisePropertyChanged(() => Duration);
                        }
                        else
                        {
                            ErrorMessage = Messages.ExceedDuration;
                            RaisePropertyChanged(() => ErrorMessage);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance has transition.
        /// </summary>
        /// <value>
        /// <c>true</c> if this instance has transition; otherwise, <c>false</c>.
        /// </value>
        /// <returns>A value indicating whether the page has transition</returns>
        public bool HasTransition
        {
            get
            {
                bool hasTransition = false;
                if (_modelElement != null)
                {
                    hasTransition = _modelElement.HasTransition();
                }

                return hasTransition;
            }

            set
            {
            }
        }

        /// <summary>
        /// Gets or sets the document page number.
        /// </summary>
        /// <value>
        /// The document page number.
        /// </value>
        /// <returns>Document Page number</returns>
        [Browsable(false)]
        public int DocumentPageNumber
        {
            get
            {
                // DocumentPageNumber is zero-based, and -1 means there is no page model.
                int pageNumber = -1;
                if (_modelElement != null)
                {
                    pageNumber = _modelElement.GetNumber();
                }

                return pageNumber;
            }

            set
            {
                if (this.DocumentPageNumber != value)
                {
                    if (_modelElement != null)
                    {
                        _modelElement.SetNumber(value);
                        RaisePropertyChanged(() => DocumentPageNumber);
                    }
                }
            }
        }

        /// <summary>
        /// Gets the tab order of page.
        /// </summary>
        /// <value>
        /// The tabs.
        /// </value>
        [ReadOnly(true)]
        public string Tabs
        {
            get
            {
                string tabs = string.Empty;
                if (_modelElement != null)
                {
                    tabs = _modelElement.GetTabs();
                }

                // A missing or blank tab order is shown as "Unspecified" instead of an empty
                // value.
                if (string.IsNullOrWhiteSpace(tabs))
                {
                    return "Unspecified";
                }
                else
                {
                    return tabs;
                }
            }

            set { }
        }

        /// <summary>
        /// Gets the page number.
        /// </summary>
        /// <value>
        /// The page number.
        /// </value>
        /// <returns>Page Number</returns>
        [ReadOnly(true)]
        [Category("")]
        public int PageNumber
        {
            get
            {
                // One-based for display. For example, document page 0 shows as 1, and a missing
                // page shows as 0.
                return DocumentPageNumber + 1;
            }

            set
            {
                if (this.PageNumber != value)
                {
                    // Writes through the zero-based number, which raises its own change
                    // notification as well.
                    DocumentPageNumber = value - 1;
                    RaisePropertyChanged(() => PageNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets the annotations.
        /// </summary>
        /// <value>
        /// The annotations.
        /// </value>
        /// <returns>Annotations element</returns>
        [Browsable(false)]
        public AnnotationsElement Annotations
        {
            get
            {
                // A new wrapper is built on every get, so two reads never return the same
                // instance.
                AnnotationsElement annots = null;

                if (_modelElement != null)
                {
                    var annotations = _modelElement.GetAnnotations();
                    if (annotations != null)
                    {
                        annots = new AnnotationsElement(annotations);
                    }
                }

                return annots;
            }
        }

        /// <summary>
        /// Gets or sets the artifiacts.
        /// </summary>
        /// <value>
        /// The artifiacts.
        /// </value>
        /// <returns>Artifacts element</returns>
        [Browsable(false)]
        public ArtifactsElement Artifacts
        {
            get
            {
                ArtifactsElement artifacts = null;

                if (_modelElement != null)
                {
                    var _artifacts = _modelElement.GetArtifacts();
                    if (_artifacts != null)
                    {
                        artifacts = new ArtifactsElement(_artifacts);
                    }
                }

                return artifacts;
            }
        }

        /// <summary>
        /// Gets or sets the view model.
        /// </summary>
        /// <value>
        /// The view model.
        /// </value>
        [Browsable(false)]
        public IUntaggedViewModel ViewModel
        {
            get
            {
                return UiServices.GetElementUntaggedViewModel(_modelElement);
            }

            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }

        /// <summary>
        /// Gets or sets the page rotation.
        /// </summary>
        /// <value>
        /// The page rotation.
        /// </value>
        [Browsable(false)]
        public ePDRotate PageRotation
        {
            get
            {
                return _rotate;
            }
            internal set
            {
                _rotate = value;
            }
        }

        /// <summary>
        /// Gets the crop box.
        /// </summary>
        /// <value>
        /// The crop box.
        /// </value>
        [Browsable(false)]
        public BoundingBox CropBox
        {
            get
            {
                // The crop box is cached on first read. If the page model is null, this stays null
                // and is retried on each read.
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
