/*
 * Wraps a single page-level item of the CyviDor model, such as a text run, path, image or
 * annotation, as a leaf node of the structure tree. IsBasicElement decides from the item's model
 * type name whether an item belongs here at all. CreateBasicElement then picks the wrapper class
 * from the item's runtime interface, and for annotations from its subtype, and records the element
 * kind in _type. Page number, optional flag and geometry are read through the IPageElement view of
 * the item. Every child-manipulation method either returns false or throws, because these elements
 * hold no children.
 */
using CyviDor.Acrobat.Sdk.Structs;
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class BasicElement : PDFElement, IStructureElement
    {
        /// <summary>
        /// Written only by CreateBasicElement after construction. An element built through the
        /// constructor alone keeps the enum's default value.
        /// </summary>
        private BasicElementType _type;
        /// <summary>
        /// The wrapped item viewed as IPageElement. It is null when the item does not implement
        /// that interface, and page number, optional flag and bounding box then fall back to
        /// defaults.
        /// </summary>
        private CyviDor.Model.IPageElement _modelElement = null;
        /// <summary>
        /// Filled lazily by LocationInformation and then kept for the element's lifetime.
        /// </summary>
        private BoundingBox _locationInformation = null;
        /// <summary>
        /// Shared by all instances and built on first use by GetBasicElementTypeNames.
        /// </summary>
        private static IList<string> _basicElementTypeNames = null;

        public BasicElement(CyviDor.Model.IModelElement modelElement, PDFElement parent)            
            : base (modelElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "BasicElement", "Begin");
            _modelElement = modelElement as CyviDor.Model.IPageElement;           
            // The parent is stored through the base Parent property, which StructureParent later
            // exposes as an IStructureElement.
            Parent = parent;
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "BasicElement", "Finish");
        }

        [Browsable(false)]
        public virtual BasicElementType Type
        {
            get { return _type; }
        }

        [Browsable(false)]
        public int PageNumber
        {
            get
            {
                // A value of -1 signals that the item carries no page-element data.
                var pageNumber = -1;
                if (_modelElement != null)
                {
                    pageNumber = _modelElement.GetPageNumber();
                }
                return pageNumber;
            }
        }

        [Browsable(false)]
        public bool Optional
        {
            get
            {
                bool isOptional = false;
                if (_modelElement != null)
                {
                    isOptional = _modelElement.IsOptional();
                }
                return isOptional;
            }
            set
            {
                // The comparison reads the model first, so setting the current value again writes
                // nothing.
                if (Optional != value)
                {                    
                    _modelElement.SetOptional(value);
                    RaisePropertyChanged(() => Optional);
                }
            }
        }

        [Browsable(false)]
        public ASFixedRect BoundingBox
        {
            get
            {
                if (_modelElement != null)
                {                        
                    return _modelElement.GetBBox();
                }

                // Items without page-element data report the model's shared empty rectangle
                // instead of null.
                return CyviDor.Model.Impl.Common.InternalModelUtil.EMPTY_BBOX;
            }
        }

        [Browsable(false)]
        public BoundingBox LocationInformation
        {
            get
            {
                // Computed once from the model's location rectangle. Later changes to the item's
                // location do not reach the cached box.
                if (_locationInformation == null)
                {
                    _locationInformation = new BoundingBox(CyviDor.Model.Impl.Common.InternalModelUtil.GetLocationASFixedRect(_modelElement));
                }
                return _locationInformation;
            }
        }

        [Browsable(false)]
        public IStructureElement StructureParent
        {
            get
            {
                // Null when the parent is a PDFElement that does not implement IStructureElement.
                return (Parent as IStructureElement);
            }

            set
            {
                // Values that are not a PDFElement, null included, are ignored. The parent can
                // therefore be replaced through this property but not cleared.
                if ((_parent != value) && (value is PDFElement))
                {
                    _parent = value as PDFElement;
                    RaisePropertyChanged(() => StructureParent);
                }
            }
        }

        [Browsable(false)]
        public ObservableCollection<IStructureElement> Children
        {
            get
            {
                // Leaf elements report no child collection at all rather than an empty one, so
                // callers must test for null.
                return null;
            }

            set
            {
                throw new InvalidOperationException();
            }
        }

        internal static bool IsBasicElement(CyviDor.Model.IModelElement item)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "IsBasicElement", "Begin");
            bool basicElement = false;
            // Containers are rejected up front, and a null item yields false. Only leaf items
            // whose model type name is one of the seven listed names qualify.
            if ((item != null) && !(item is CyviDor.Model.IModelElementContainer))
            {
                var itemTypeName = item.GetModelElementTypeName();
                basicElement = GetBasicElementTypeNames().Contains(itemTypeName);
            }
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "IsBasicElement", "Finish");
            return basicElement;
        }

        public static IStructureElement CreateBasicElement(CyviDor.Model.IModelElement item, PDFElement parent)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "CreateBasicElement", "Begin");
            IStructureElement element = null;
            // TextRun is the fallback kind: an item matching none of the checked interfaces
            // becomes a plain BasicElement labelled Textrun.
            BasicElementType type = BasicElementType.Textrun;
            if (item is CyviDor.Model.ITextRun)
            {
                element = new TextRunElement(item, parent);
                type = BasicElementType.Textrun;
            }
            else if (item is CyviDor.Model.IAnnotation)
            {
                type = BasicElementType.Annotation;
                var subType = ((CyviDor.Model.IAnnotation)item).GetSubtype();
                if (!string.IsNullOrEmpty(subType))
                {
                    // Link and Widget annotations get dedicated wrappers. Any other non-empty
                    // subtype, and also a null or empty one, falls back to AnnotationElement.
                    switch (subType)
                    {
                        case "Link":
                            element = new LinkAnnotationElement(item, parent);
                            break;
                        case "Widget":
                            element = new WidgetAnnotationElement(item, parent);
                            break;
                        default:
                            element = new AnnotationElement(item, parent);
                            break;
                    }
                }
                else
                {
                    element = new AnnotationElement(item, parent);
                }

            }
            else
            {
                // The FormXObject check comes before the general XObject check, so an item
                // implementing both interfaces is labelled FormXObject.
                if (item is CyviDor.Model.IFormXObject)
                {
                    type = BasicElementType.FormXObject;
                }
                else if (item is CyviDor.Model.IPath)
                {
                    type = BasicElementType.Path;
                }
                else if (item is CyviDor.Model.IXObject)
                {
                    type = BasicElementType.XObject;
                }
                else if (item is CyviDor.Model.IShading)
                {
                    type = BasicElementType.Shading;
                }
                else if (item is CyviDor.Model.IImage)
                {
                    type = BasicElementType.Image;
                }
                // Form XObjects, paths, XObjects, shadings, images and unmatched items all share
                // this plain wrapper and differ only in the recorded type.
                element = new BasicElement(item, parent);
            }
            (element as BasicElement)._type = type;
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "CreateBasicElement", "Finish");
            return element;
        }

        protected static IList<string> GetBasicElementTypeNames()
        {
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "GetBasicElementTypeNames", "Begin");
            // The list is created once and then reused. It holds the names compared against
            // GetModelElementTypeName in IsBasicElement.
            if (_basicElementTypeNames == null)
            {
                _basicElementTypeNames = new List<string>();
                _basicElementTypeNames.Add("TextRun");
                _basicElementTypeNames.Add("Path");
                _basicElementTypeNames.Add("XObject");
                _basicElementTypeNames.Add("Annotation");
                _basicElementTypeNames.Add("Shading");
                _basicElementTypeNames.Add("FormXObject");
                _basicElementTypeNames.Add("Image");
            }
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "GetBasicElementTypeNames", "Finish");
            return _basicElementTypeNames;
        }

        #region IStructureElement implementation
        /// <summary>
        /// Always false, because a leaf accepts no children. The append and insert methods below
        /// throw InvalidOperationException instead of returning a status.
        /// </summary>
        public bool CanBeMyChild(IStructureElement element)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "CanBeMyChild", "Begin");
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "CanBeMyChild", "Finish");
            return false;
        }

        public bool RemoveChild(IStructureElement iStructureElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "RemoveChild", "Begin");
            ActionLogger.GetInstance.Log("Infrastructure", "BasicElement", "RemoveChild", "Finish");
            // Returns false because a leaf never holds a child to remove.
            return false;
        }

        public void AppendChildElement(IStructureElement iStructureElement)
        {
            throw new InvalidOperationException();
        }

        public void InsertChildElementAfter(IStructureElement newChild, IStructureElement refChild)
        {
            throw new InvalidOperationException();
        }

        public void InsertChildElementBefore(IStructureElement newChild, IStructureElement refChild)
        {
            throw new InvalidOperationException();
        }

        public virtual void InsertChildAt(int index, IStructureElement child)
        {
            throw new InvalidOperationException();
        }
        #endregion

        #region IBasicElement implementation
        [Browsable(false)]
        public object ViewModel
        {
            get
            {
                // Storage and lookup go through UiServices, passing the page-element view of the
                // item. This wrapper keeps no field for the view model.
                return UiServices.GetElementViewModel(_modelElement);
            }

            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }
        #endregion

    }
}
