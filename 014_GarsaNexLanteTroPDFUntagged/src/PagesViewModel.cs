/*
 * Builds the root of the untagged tree. Having no parent, it creates the selection service that
 * every descendant shares. It then adds one PageViewModel per page element, in the order the
 * element lists them.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    public class PagesViewModel : ContainerViewModel
    {
        private PagesElement _pages;

        public PagesViewModel(PagesElement element)
            : base(null)
        {
            _imageName = "page-icon.png";

            _pages = element;
            PDFElement = _pages;

            //Set the pages Type
            Type = UI.PAGES;

            foreach (PageElement e in _pages.Pages)
            {
                Children.Add(new PageViewModel(e, this));
            }

            _pages.ViewModel = this;
        }
    }
}
