/*
 * Wraps a named destination model element and exposes its name for a property grid. New
 * destinations can be created in the open document, and a destination can be removed from its
 * parent container.
 */
using System.Linq.Expressions;
using System.ComponentModel;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using PropertyTools.DataAnnotations;
using GarsaNex.LanteTro.PDF;
namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class NamedDestinationElement : DestinationElement
    {
        protected INamedDestination _modelElement;
        /// <summary>
        /// Create runs before the base constructor. With no open document it returns null, which
        /// leaves ModelElement and _modelElement null, so Name reads as empty.
        /// </summary>
        public NamedDestinationElement() : base(Create())
        {
            _modelElement = ModelElement as INamedDestination;
        }

        public NamedDestinationElement(IModelElement modelElement) : base(modelElement)
        {
            _modelElement = modelElement as INamedDestination;
        }

        [HeaderPlacementAttribute(PropertyTools.DataAnnotations.HeaderPlacement.Above),
        Height(50), SortIndex(1), Category(""),
        ReadOnlyAttribute(true)]
        public string Name
        {
            get
            {
                string retVal = string.Empty;
                if (_modelElement != null)
                {
                    retVal = _modelElement.GetName();
                }

                return retVal;
            }
            set
            {
                // Writes only when the name changes, a model element exists and a document is
                // open.
                if (Name != value && _modelElement!= null && DocumentFactory.GetDocument() != null)
                {
                    _modelElement.SetName(value);
                    RaisePropertyChanged(() => Name);
                }
            }
        }


        public static INamedDestination Create()
        {
            if(DocumentFactory.GetDocument() == null)
                return null;
           
            // Asks the current document's model to create an element of type NamedDestination. The
            // result is cast, so a different returned type throws.
            return (INamedDestination)DocumentFactory.GetDocument().ModelDocument.GetModel().Create(ElementType.NamedDestination, true);
        }

        public void Delete()
        {
            // Does nothing unless the parent is a container; the removal itself is delegated to
            // that container.
            if (ModelParent != null)
            {
                if (ModelParent is IModelElementContainer c)
                    c.RemoveChildElement(ModelElement);
            }
        }

        override public string ToString()
        {
            return Name;
        }
    }
}
