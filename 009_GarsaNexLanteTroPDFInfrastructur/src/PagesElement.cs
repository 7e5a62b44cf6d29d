/*
 * Exposes the pages of a wrapped model element as PageElement wrappers for binding. The untagged
 * view model is routed through UiServices, keyed by the model element.
 */
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using System.ComponentModel;
using CyviDor.Model;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces.ElementsTreeView;
using GarsaNex.LanteTro.PDF.Infrastructure.Models;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    public class PagesElement : PDFElement 
    {
        private IPages _modelElement;
        private ObservableCollection<PageElement> _pages;

        public PagesElement(IModelElement modelElement) : base(modelElement)
        {
            _modelElement = modelElement as IPages;
        }

       
        [Browsable(false)]
        public ObservableCollection<PageElement> Pages
        {
            get
            {
                // The collection is built once on first read and cached. Later reads return the
                // same instance, and pages added to or removed from the model afterwards are not
                // reflected. With no IPages model it stays an empty collection.
                if (_pages == null)
                {
                    _pages = new ObservableCollection<PageElement>();
                    if (_modelElement != null)
                    {
                        foreach (IPage page in _modelElement)
                        {
                            _pages.Add(new PageElement(page));
                        }
                    }
                }

                return _pages;
            }
        }
        [Browsable(false)]
        public IUntaggedViewModel ViewModel
        {
            get
            {
                // Passes the model element as it stands, so a null one reaches UiServices when the
                // argument was not an IPages.
                return UiServices.GetElementUntaggedViewModel(_modelElement);
            }
            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }
    }
}
