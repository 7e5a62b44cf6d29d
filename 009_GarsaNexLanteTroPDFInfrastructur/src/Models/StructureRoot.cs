/*
 * Wraps the document's tag tree root as a structure element that has no parent and whose children
 * are rebuilt from the model tags on every read. It accepts as children only role-mapped elements
 * that are not basic elements. Its view model is looked up and stored through UiServices, keyed by
 * the wrapped tags.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;

namespace GarsaNex.LanteTro.PDF.Infrastructure.Models
{
    public class StructureRoot : PDFElement, IStructureElement
    {
        private ITags _modelElement;

        public StructureRoot(IModelElement modelElement)
            : base(modelElement)
        {
            _modelElement = ModelElement as ITags;
        }

        [Browsable(false)]
        public IStructureElement StructureParent
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public object parent
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public ObservableCollection<IStructureElement> Children
        {
            get
            {
                // A new collection is built on each read, so changes made to a returned collection
                // are not kept, and the setter discards its value.
                ObservableCollection<IStructureElement> children = new ObservableCollection<IStructureElement>();
                if (_modelElement != null)
                {
                    foreach (IModelElement element in _modelElement)
                    {
                        children.Add(StructureElement.CreateStructureElement(element, this));
                    }
                }
                return children;
            }
            set
            {
            }
        }

        public bool CanBeMyChild(IStructureElement element)
        {
            // Null is rejected, and so is any BasicElement even though it is a RoleMappedElement.
            return ((element != null) && (element is RoleMappedElement) && !(element is BasicElement));
        }

        [Browsable(false)]
        public IStructureViewModel ViewModel
        {
            get
            {
                return UiServices.GetElementStructureViewModel(_modelElement);
            }
            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }
    }
}
