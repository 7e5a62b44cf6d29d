/*
 * Wraps an artifact model element for a property grid, reading and writing its type, subtype,
 * attached-to list and page number through the IArtifact accessors. Each setter first compares the
 * new value with the current getter result, so a write reaches the model only when the value
 * differs and a model element is present. After a write, the setter raises change notifications
 * for the property and for any properties derived from it. Enum-backed choices are offered as
 * localized resource strings, and the multi-select Attached value is stored as one comma-joined
 * string. The owning page is either passed in or looked up lazily in the open document by its
 * zero-based page number.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools.DataAnnotations;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class ArtifactElement : PDFElement
    {
        /// <summary>
        /// Typed view of the base ModelElement; it is null when the wrapped element is not an
        /// IArtifact, and every accessor then falls back to a default value.
        /// </summary>
        IArtifact _modelElement = null;
        /// <summary>
        /// Cached owning page, either set by the page constructor or filled on first access of
        /// Page.
        /// </summary>
        private PageElement _page = null;
        [Browsable(false)]
        private Dictionary<string, object> _selectedAttached;

        /// <summary>
        /// Creates a new artifact in the open document's model and stamps it with the page's
        /// zero-based number. A document must be open, because the element returned by Create is
        /// used here without a null check.
        /// </summary>
        public ArtifactElement(PageElement page) : base(Create())
        {
            _modelElement = ModelElement as IArtifact;
            _page = page;
            _modelElement.SetPageNumber(page.DocumentPageNumber);
        }
        public ArtifactElement(IModelElement modelElement) : base(modelElement)
        {
            _modelElement = modelElement as IArtifact;
        }

        #region Properties

        [Browsable(false)]
        public IList<string> Types
        {
            get { return SataLiteResources.Utilities.GetEnumResourceList(typeof(ArtifactType)); }
        }

        [Browsable(false)]
        public IList<string> Subtypes
        {
            get { return SataLiteResources.Utilities.GetEnumResourceList(typeof(ArtifactSubtype)); }
        }

        [Browsable(false)]
        public IDictionary<string, object> AttachedList
        {
            get
            {
                return GetAttachedList();
            }
        }

        private Dictionary<string, object> GetAttachedList()
        {
            // Rebuilt on every access of AttachedList, so callers always get a fresh dictionary.
            List<ArtifactAttached> allAttached = Enum.GetValues(typeof(ArtifactAttached)).Cast<ArtifactAttached>().ToList();
            Dictionary<string, object> retDictionary = new Dictionary<string, object>();
            foreach (ArtifactAttached attached in allAttached)
            {
                // Keys are the localized display strings and values the enum members; if two
                // members shared one resource string, Add would throw on the duplicate key.
                retDictionary.Add(SataLiteResources.Utilities.GetEnumResourceString(typeof(ArtifactAttached), attached), attached);
            }
            return retDictionary;
        }

        [SortIndex(1)]
        [ReadOnly(true)]
        public string Type
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetArtifactType();
                }

                return value;
            }
            set
            {
                // Reading this.Type goes through the model, so assigning the same value twice
                // makes no model call and raises no notification.
                if (this.Type != value && _modelElement != null)
                {
                    _modelElement.SetArtifactType(value);
                    // IsSubTypeEnabled and IsAttachedEnabled are computed from Type, so bound
                    // controls must be told to re-read them after the type changes.
                    RaisePropertyChanged(() => IsSubTypeEnabled);
                    RaisePropertyChanged(() => IsAttachedEnabled);
                    RaisePropertyChanged(() => this.Type);
                }
            }
        }

        [Browsable(false)]
        public bool IsSubTypeEnabled
        {
            get
            {
                // Compares against the enum member's name, not its localized string, so the model
                // must hold the type under that name for the subtype editor to enable.
                return (this.Type == ArtifactType.Pagination.ToString());
            }
        }

        [SortIndex(2)]
        [ReadOnly(true)]
        public string Subtype
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetSubtype();
                }
                return value;
            }
            set
            {
                if (this.Subtype != value && _modelElement != null)
                {
                    _modelElement.SetSubtype(value);
                    RaisePropertyChanged(() => this.Subtype);
                }
            }
        }

        [Browsable(false)]
        public bool IsAttachedEnabled
        {
            get
            {
                // Attachment applies to the same Pagination type as subtypes, plus Background.
                return (this.Type == ArtifactType.Pagination.ToString() || this.Type == ArtifactType.Background.ToString());
            }
        }

        [SortIndex(3)]
        [ReadOnly(true)]
        public string Attached
        {
            get
            {
                string value = string.Empty;
                if (_modelElement != null)
                {
                    value = _modelElement.GetAttached();
                }
                return value;
            }
            set
            {
                if (this.Attached != value && _modelElement != null)
                {
                    _modelElement.SetAttached(value);
                    RaisePropertyChanged(() => this.Attached);
                }
            }
        }

        [Browsable(false)]
        public Dictionary<string, object> SelectedAttached
        {
            get
            {
                return _selectedAttached;
            }
            set
            {
                _selectedAttached = value;
                // Keys of the selection become the stored value; for example, keys "A" and "B"
                // store "A,B".
                if (_selectedAttached != null && _selectedAttached.Count > 0)
                {
                    // An "All" key replaces the selection with every ArtifactAttached resource
                    // string joined by commas, so the other selected keys are ignored.
                    if (_selectedAttached.Keys.Contains("All"))
                    {
                        List<string> tempList = SataLiteResources.Utilities.GetEnumResourceList(typeof(ArtifactAttached));
                        this.Attached = String.Join(",", tempList);
                    }
                    else
                    {
                        this.Attached = String.Join(",", value.Select(item => item.Key));
                    }
                    RaisePropertyChanged(() => SelectedAttached);
                }
                else
                {
                    // An empty or null selection clears Attached. On this path no SelectedAttached
                    // notification is raised.
                    this.Attached = string.Empty;
                }
            }
        }

        /// <summary>
        /// Returns the basic elements of the artifact
        /// </summary>
        [Browsable(false)]
        public System.Collections.ObjectModel.ObservableCollection<BasicElement> BasicElements
        {
            get
            {
                System.Collections.ObjectModel.ObservableCollection<BasicElement> list = null;

                if (ModelElement != null)
                {
                    // A new collection of fresh BasicElement wrappers is built on each read, so
                    // edits to the returned collection are not kept.
                    list = new System.Collections.ObjectModel.ObservableCollection<BasicElement>();
                    foreach (IModelElement me in _modelElement)
                    {
                        BasicElement element = (BasicElement)BasicElement.CreateBasicElement(me, null);
                        list.Add(element);
                    }
                }

                return list;
            }

            set { }
        }

        #endregion

        [Browsable(false)]
        public int DocumentPageNumber
        {
            get
            {
                // -1 signals that there is no model element. PageNumber turns this into 0.
                int value = -1;
                if (_modelElement != null)
                    value = _modelElement.GetPageNumber();
                return value;
            }
            private set
            {
                if (this.DocumentPageNumber != value && _modelElement != null)
                {
                    _modelElement.SetPageNumber(value);
                    RaisePropertyChanged(() => this.DocumentPageNumber);
                }
            }
        }

        [Category(""), ReadOnly(true), SortIndex(4)]
        public int PageNumber
        {
            get
            {
                // Converts the zero-based model page to a one-based display number: model page 0
                // shows as 1.
                return DocumentPageNumber + 1;
            }
            set
            {
                if (this.PageNumber != value)
                {
                    // Stores back zero-based: entering 5 writes page 4 to the model through the
                    // private setter, which raises its own notification.
                    this.DocumentPageNumber = (value - 1);
                    RaisePropertyChanged(() => this.PageNumber);
                }
            }
        }

        [Browsable(false)]
        public BoundingBox BoundingBox
        {
            get
            {
                BoundingBox retBox = null;
                if (_modelElement != null)
                {
                    // A new BoundingBox wrapper is built from the model's box on each read.
                    retBox = new BoundingBox(_modelElement.GetBBox());
                }
                return retBox;
            }
        }

        [Browsable(false)]
        public PageElement Page
        {
            get
            {
                // Looks up the page only while none is cached. If no document is open or no page
                // has a matching number, the result stays null and the lookup is repeated on the
                // next read.
                if (_page == null)
                {
                    var d = DocumentFactory.GetDocument();
                    if (d != null)
                    {
                        _page = d.UntaggedRoot.Pages.FirstOrDefault(b => b.DocumentPageNumber == DocumentPageNumber);
                    }
                }

                return _page;
            }
        }

        private static IArtifact Create()
        {
            // With no open document there is no model to create in, so null is handed to the base
            // constructor.
            if ((DocumentFactory.GetDocument() == null))
                return null;
            return DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.ARTIFACT, true) as IArtifact;
        }

        [Browsable(false)]
        public Interfaces.IUntaggedViewModel ViewModel
        {
            get
            {
                // View models are kept by UiServices per model element, so wrappers built over the
                // same element share one.
                return UiServices.GetElementUntaggedViewModel(_modelElement);
            }
            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }
    }
}
