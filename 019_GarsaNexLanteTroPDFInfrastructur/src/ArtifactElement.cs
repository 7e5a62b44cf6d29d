/*
 * Wraps a PDF artifact model object so a property grid can edit it. Every property reads from and
 * writes to the underlying IArtifact. Each setter records the old and new value with the undo
 * change factory, updates the model, then raises change notifications. Type decides whether the
 * Subtype and Attached editors are enabled. Attached values are kept on the model as one
 * comma-separated string of resource display names, and SelectedAttached converts between that
 * string and a dictionary of names to ArtifactAttached values. Child elements and the owning page
 * are resolved on demand from the model and the current document.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;
using PropertyTools.DataAnnotations;

using CyviDor.Model;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    ///<summary>
    /// PDF Artifact Element
    ///</summary>
    public class ArtifactElement : PDFElement
    {
        /// <summary>
        /// Typed view of the base ModelElement. It is null when the model is not an IArtifact, so
        /// almost every accessor below checks it before use.
        /// </summary>
        private IArtifact _modelElement;
        /// <summary>
        /// Owning page. Only the page-based constructor sets it; otherwise the Page getter looks it
        /// up lazily.
        /// </summary>
        private PageElement _page;

        /// <summary>
        /// Holds the result of the most recent SelectedAttached read or write. The getter clears
        /// and rebuilds it on every read.
        /// </summary>
        [Browsable(false)]
        private Dictionary<string, object> _selectedAttached;

        ///<summary>
        /// Create a new ArtifactElement
        ///</summary>
        public ArtifactElement(PageElement page)
            : base(Create())
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "ArtifactElement", "Begin");
            // Create() has already built a new artifact in the current document and passed it to
            // the base, so ModelElement here is that new object. Stamping the page number ties the
            // artifact to the page it was created for.
            _modelElement = ModelElement as IArtifact;
            _page = page;

            _modelElement.SetPageNumber(page.DocumentPageNumber);
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "ArtifactElement", "Finish");
        }

        ///<summary>
        /// Creates Artifact Element from existing CommonLook.PDF.Library Model
        ///</summary>
        public ArtifactElement(IModelElement modelElement)
            : base(modelElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "ArtifactElement", "Begin");
            // This constructor wraps an existing model and leaves _page null, so Page resolves it
            // from the document page number the first time it is read.
            _modelElement = modelElement as IArtifact;
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "ArtifactElement", "Finish");
        }

        /// <summary>
        /// Gets the artifact type list
        /// </summary>
        [Browsable(false)]
        public IList<string> Types
        {
            // This is the items source for the Type editor: one resource string per ArtifactType
            // member, built fresh on each read.
            get { return Utilities.GetEnumResourceList(typeof(ArtifactType)); }
        }

        /// <summary>
        /// Gets the artifact subtype list
        /// </summary>
        [Browsable(false)]
        public IList<string> Subtypes
        {
            get { return Utilities.GetEnumResourceList(typeof(ArtifactSubtype)); }
        }

        /// <summary>
        /// Gets the artifact attached list
        /// </summary>
        [Browsable(false)]
        public IDictionary<string, object> AttachedList
        {
            get { return GetAttachedList(); }
        }

        /// <summary>
        /// Builds the items source for SelectedAttached by mapping each ArtifactAttached member's
        /// resource display string to the enum value. The display strings must be distinct, because
        /// Dictionary.Add rejects a duplicate key.
        /// </summary>
        private Dictionary<string, object> GetAttachedList()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "GetAttachedList", "Begin");
            var attachedList = Enum.GetValues(typeof (ArtifactAttached)).Cast<ArtifactAttached>().ToList();

            var dictionary = new Dictionary<string, object>();

            foreach (var item in attachedList)
            {
                dictionary.Add(Utilities.GetEnumResourceString(typeof(ArtifactAttached), item), item);
            }

            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "GetAttachedList", "Finish");
            return dictionary;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the type of the artifact
        /// </summary>
        [SortIndex(1)]
        [ItemsSourceProperty("Types")]
        public string Type
        {
            get
            {
                var type = string.Empty;

                if (_modelElement != null)
                {
                    type = _modelElement.GetArtifactType();
                }

                return type;
            }
            set
            {
                // The comparison skips no-op assignments, so the undo history gets no empty
                // entries and listeners get no change events for them.
                if (Type != value && _modelElement != null)
                {
                    // The undo entry is recorded before the model changes, while Type still
                    // returns the old value.
                    MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Type", Type, value);
                    _modelElement.SetArtifactType(value);

                    // Both enable flags are derived from Type and drive the EnableBy attributes,
                    // so the grid must be told to re-evaluate them whenever Type changes.
                    RaisePropertyChanged(() => IsSubTypeEnabled);
                    RaisePropertyChanged(() => IsAttachedEnabled);
                    RaisePropertyChanged(() => Type);
                }
            }
        }

        /// <summary>
        /// Is Subtype Enabled
        /// </summary>
        [Browsable(false)]
        public bool IsSubTypeEnabled
        {
            get
            {
                // The check compares against the enum member's name. Subtype is editable only
                // while the artifact type string equals the Pagination name exactly.
                return Type == ArtifactType.Pagination.ToString();
            }
        }

        /// <summary>
        /// Sug Type
        /// </summary>
        [SortIndex(2)]
        [EnableBy("IsSubTypeEnabled")]
        [ItemsSourceProperty("Subtypes")]
        public string Subtype
        {
            get
            {
                var subtype = string.Empty;
                if (_modelElement != null)
                {
                    subtype = _modelElement.GetSubtype();
                }
                return subtype;
            }
            set
            {
                // This follows the same pattern as Type: skip no-op changes, record the undo
                // entry, update the model, notify.
                if (Subtype != value && _modelElement != null)
                {
                    MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Subtype", Subtype, value);
                    _modelElement.SetSubtype(value);
                    RaisePropertyChanged(() => Subtype);
                }
            }
        }

        /// <summary>
        /// Is Attached Enabled
        /// </summary>
        [Browsable(false)]
        public bool IsAttachedEnabled
        {
            get
            {
                // Attached is editable for Pagination and Background artifacts; every other type
                // disables it.
                return Type == ArtifactType.Pagination.ToString() || Type == ArtifactType.Background.ToString();
            }
        }

        /// <summary>
        /// Artifact Attached
        /// </summary>
        [Browsable(false)]
        public string Attached
        {
            get
            {
                var attached = string.Empty;
                if (_modelElement != null)
                {
                    attached = _modelElement.GetAttached();
                }
                return attached;
            }
            set
            {
                if (Attached != value && _modelElement != null)
                {
                    MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "Attached", Attached, value);
                    _modelElement.SetAttached(value);
                    RaisePropertyChanged(() => Attached);
                }
            }
        }

        /// <summary>
        /// Selected Attached
        /// </summary>
        [SortIndex(3)]
        [EnableBy("IsAttachedEnabled")]
        [ItemsSourceProperty("AttachedList")]
        [DisplayName("Attached")]
        public Dictionary<string, object> SelectedAttached
        {
            get
            {
                // This rebuilds the selection from the model string on every read. For example, a
                // stored value of "X,Y" is split into "X" and "Y", and each part is matched
                // against the display string of every ArtifactAttached member. Parts that match no
                // member are ignored. Parts are not trimmed, so "X, Y" would fail to match " Y".
                if (_modelElement != null)
                {
                    var attachedList = Enum.GetValues(typeof (ArtifactAttached)).Cast<ArtifactAttached>().ToList();
                    // Resetting to null means the getter returns null, not an empty dictionary,
                    // when nothing is attached or no model exists.
                    _selectedAttached = null;

                    if (!string.IsNullOrWhiteSpace(_modelElement.GetAttached()))
                    {
                        var parts = _modelElement.GetAttached().Split(',').ToList();

                        foreach (var part in parts)
                        {
                           foreach(var item in attachedList)
                           {
                               if (Utilities.GetEnumResourceString(typeof(ArtifactAttached), item) == part)
                               {
                                   if(_selectedAttached == null)
                                   {
                                       _selectedAttached = new Dictionary<string, object>();
                                   }

                                   // The dictionary is rebuilt on each read, and a value already
                                   // present is skipped rather than added again, which would
                                   // otherwise throw on the duplicate key.
                                   if (_selectedAttached.ContainsKey(Utilities.GetEnumResourceString(typeof(ArtifactAttached), item)))
                                   {
                                       break;
                                   }

                                   _selectedAttached.Add(Utilities.GetEnumResourceString(typeof(ArtifactAttached), item), item);
                                   break;
                               }
                           }
                        }
                        
                        // When exactly four entries were matched, an extra "All" key is added. The
                        // setter recognises this key as meaning every value.
                        if(_selectedAttached != null && _selectedAttached.Count == 4)
                        {
                            _selectedAttached.Add("All", "All");
                        }
                    }
                }

                return _selectedAttached;
            }
            set
            {
                // Only the Attached string is written to the model; the dictionary itself is never
                // stored there.
                _selectedAttached = (value);

                if (_selectedAttached != null && _selectedAttached.Count > 0)
                {
                    // All selects every other attached value
                    if (_selectedAttached.Keys.Contains("All"))
                    {
                        // When "All" is selected, every ArtifactAttached display name is joined
                        // into the model string, whatever else the dictionary holds. The "All" key
                        // itself is not written.
                        var l = Utilities.GetEnumResourceList(typeof(ArtifactAttached));
                        Attached = string.Join(",", l);
                    }
                    else
                    {
                        // The keys are display strings, so the model receives text such as "X,Y",
                        // which the getter later splits and matches back to enum values.
                        Attached = string.Join(",", value.Select(item => item.Key));
                    }

                    RaisePropertyChanged(() => SelectedAttached);
                }
                else
                {
                    // A null or empty selection clears the model value through the Attached
                    // setter. That setter records its own undo entry and notifies only Attached.
                    Attached = string.Empty;
                }
            }
        }

        /// <summary>
        /// Basic Elements that are contained within the artifact element
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<BasicElement> BasicElements
        {
            get
            {
                ObservableCollection<BasicElement> elements = null;
                // Each read builds a new collection by enumerating the artifact's children and
                // wrapping each one with CreateBasicElement. Edits to the returned collection
                // therefore do not reach the model. The setter is empty, so assignments are
                // ignored.
                if (ModelElement != null)
                {
                    elements = new ObservableCollection<BasicElement>();
                    
                    foreach (var basicElement in (IEnumerable)_modelElement)
                    {
                        var addElement = (BasicElement)BasicElement.CreateBasicElement((IModelElement)basicElement, null);
                        elements.Add(addElement);
                    }
                }
                return elements;
            }
            set { }
        }

        /// <summary>
        /// Document Page Number
        /// </summary>
        [Browsable(false)]
        public int DocumentPageNumber
        {
            get
            {
                // -1 means no model is present. In that case PageNumber reports 0.
                var pageNumber = -1;
                if (_modelElement != null)
                {
                    pageNumber = _modelElement.GetPageNumber();
                }
                return pageNumber;
            }
            // The private setter is reached only through PageNumber. It records undo and writes
            // the zero-based index to the model.
            private set
            {
                if (DocumentPageNumber != value && _modelElement != null)
                {
                    MonitoredUndo.DefaultChangeFactory.Current.OnChanging(this, "DocumentPageNumber", DocumentPageNumber, value);
                    _modelElement.SetPageNumber(value);
                    RaisePropertyChanged(() => DocumentPageNumber);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the page number.
        /// </summary>
        [SortIndex(4)]
        [Category("")]
        [ReadOnly(true)]
        public int PageNumber
        {
            get
            {
                // PageNumber is the one-based display form of the zero-based model index. For
                // example, DocumentPageNumber 0 shows as 1, and setting PageNumber to 5 stores 4.
                return (DocumentPageNumber + 1);
            }
            set
            {
                // The grid marks this read-only, but code can still assign it. The value flows
                // through DocumentPageNumber, so the undo entry is recorded there.
                if (PageNumber != value)
                {
                    DocumentPageNumber = (value - 1);

                    RaisePropertyChanged(() => PageNumber);
                }
            }
        }

        /// <summary>
        /// Gets artifact bounding box
        /// </summary>
        [Browsable(false)]
        public BoundingBox BoundingBox
        {
            get
            {
                BoundingBox boundingBox = null;
                if (_modelElement != null)
                {
                    // A new BoundingBox wrapper is built from the model's box on every read; null
                    // is returned when there is no model.
                    boundingBox = new BoundingBox(_modelElement.GetBBox());
                }
                return boundingBox;
            }
        }

        /// <summary>
        /// Page that the artifact belongs to
        /// </summary>
        [Browsable(false)]
        public PageElement Page
        {
            get {
                // The lookup takes the first page in the document's untagged root whose zero-based
                // page number matches this artifact. A found page is cached. If no page matches,
                // _page stays null and the search runs again on the next read.
                if (_page == null)
                {
                    var document = DocumentFactory.GetDocument();
                    if (document != null)
                    {
                        _page = document.UntaggedRoot.Pages.FirstOrDefault(b => b.DocumentPageNumber == DocumentPageNumber);
                    }
                }
                return _page;
            }
        }
        
        /// <summary>
        /// Removes a child from model element
        /// </summary>
        /// <param name="child">Elemebnt to be removed</param>
        public void RemoveChild(PDFElement child)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "RemoveChild", "Begin");
            // The call is forwarded to the model with the child's own model element. The wrapper
            // keeps no child list of its own, which is also why BasicElements re-enumerates the
            // model.
            _modelElement.RemoveChildElement(child.ModelElement);
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "RemoveChild", "Finish");
        }

        /// <summary>
        /// Append child element to the model element
        /// </summary>
        /// <param name="child">Element to be appended</param>
        public void AppendChild(PDFElement child)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "AppendChild", "Begin");
            // Appends the child's model element at the end of the artifact's children, as reported
            // by the model.
            _modelElement.AppendChildElement(child.ModelElement);
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "AppendChild", "Finish");
        }

        /// <summary>
        /// Insert Child element at specific index to the model element
        /// </summary>
        /// <param name="index">Index at which element has to be inserted</param>
        /// <param name="child">Element to be inserted</param>
        public void InsertChildAt(int index, PDFElement child)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "InsertChildAt", "Begin");
            // Out-of-range indexes are clamped rather than rejected. With 3 children, an index of
            // -2 becomes 0, 7 becomes 2 and 3 stays 3. With no children, any index becomes 0.
            index = (index < 0) ? 0 : index;
            index = (index > _modelElement.GetChildrenCount()) ? Math.Max(_modelElement.GetChildrenCount() - 1, 0) : index;
            _modelElement.InsertChildElementAt(index, child.ModelElement);
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "InsertChildAt", "Finish");
        }

        /// <summary>
        /// Used only by the page constructor's base call. It asks the current document's model to
        /// create a new artifact element and returns it cast to IArtifact.
        /// </summary>
        private static IArtifact Create()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "Create", "Begin");
            var document = DocumentFactory.GetDocument();

            // With no current document there is nothing to create the artifact in, so null reaches
            // the base constructor.
            if (document == null)
            {
                ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "Create", "Finish");
                return null;
            }

            var key = document.ModelDocument.GetModel().Create(ElementType.Artifact, true);
            var element = (IArtifact)key;
            ActionLogger.GetInstance.Log("Infrastructure", "ArtifactElement", "Create", "Finish");
            return element;
        }

        #region IViewModel Implement
        /// <summary>
        /// Gets connected viewmodel for this pdf element
        /// </summary>
        [Browsable(false)]
        public IUntaggedViewModel ViewModel
        {
            get
            {
                // The view model is looked up and stored against the underlying model element, not
                // this wrapper object.
                return UiServices.GetElementUntaggedViewModel(_modelElement);
            }
            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }
        #endregion
    }
}
