/*
 * Wraps the document's pages collection as an element. Its Pages property builds one PageElement
 * per model page the first time it is read and keeps that collection afterwards. RemoveChild and
 * InsertChildAt pass structural changes straight to the model. The view model is stored on, and
 * read from, the model element through UiServices.
 */
using LoggerLibrary;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    /// <summary>
    /// The class used to present Pages element
    /// </summary>
    public class PagesElement : PDFElement
    {
        /// <summary>
        /// Set through an 'as' cast, so it is null when the model element is not an IPages. In that
        /// case Pages is empty and the child methods do nothing.
        /// </summary>
        private CyviDor.Model.IPages _modelElement;
        private ObservableCollection<PageElement> _pages;

        public PagesElement(CyviDor.Model.IModelElement modelElement)
            : base(modelElement)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "PagesElement", "PagesElement", "Begin");

            _modelElement = modelElement as CyviDor.Model.IPages;

            ActionLogger.GetInstance.Log("Infrastructure", "PagesElement", "PagesElement", "Finish");
        }

        /// <summary>
        /// The Child page elements of the Pages element.
        /// </summary>
        [Browsable(false)]
        public ObservableCollection<PageElement> Pages
        {
            get
            {
                // Built lazily on first access, in model enumeration order. Later model changes
                // made through RemoveChild or InsertChildAt do not update this cached collection.
                if (null == _pages)
                {
                    _pages = new ObservableCollection<PageElement>();
                    if (null != _modelElement)
                    {
                        foreach (CyviDor.Model.IPage page in _modelElement)
                        {
                            _pages.Add(new PageElement(page));
                        }
                    }
                }
                return _pages;
            }
        }

        /// <summary>
        /// Remove child element from pages.
        /// </summary>
        /// <param name="child">Page</param>
        public void RemoveChild(PDFElement child)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "PagesElement", "RemoveChild", "Begin");

            if (null != _modelElement)
            {
                _modelElement.RemoveChildElement(child.ModelElement);
            }

            ActionLogger.GetInstance.Log("Infrastructure", "PagesElement", "RemoveChild", "Finish");
        }

        /// <summary>
        /// Insert child element to pages.
        /// </summary>
        /// <param name="index">Index of element to be inserted</param>
        /// <param name="child">Page</param>
        public void InsertChildAt(int index, PDFElement child)
        {
            ActionLogger.GetInstance.Log("Infrastructure", "PagesElement", "InsertChildAt", "Begin");

            if (null != _modelElement)
            {
                // The index is passed to the model as given; this method does no range checking of
                // its own.
                _modelElement.InsertChildElementAt(index, child.ModelElement);
            }

            ActionLogger.GetInstance.Log("Infrastructure", "PagesElement", "InsertChildAt", "Finish");
        }

        /// <summary>
        /// ViewModel of this element
        /// </summary>
        [Browsable(false)]
        public IUntaggedViewModel ViewModel
        {
            get
            {
                // Returns a view model only when the document's selection filter treats the pages
                // element as untagged. The setter stores any value without that check.
                return UiServices.GetElementUntaggedViewModel(_modelElement);
            }
            set
            {
                UiServices.SetElementViewModel(_modelElement, value);
            }
        }
    }
}
