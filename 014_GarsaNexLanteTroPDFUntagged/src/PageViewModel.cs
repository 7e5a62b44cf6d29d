/*
 * Builds the node for one document page. Its label shows the zero-based page index plus one
 * through UI.PAGEFORMAT, while PageNumber keeps the zero-based value. It starts with two children,
 * annotations first and artifacts second.
 */
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    public class PageViewModel : ContainerViewModel
    {
        private PageElement _page;

        public PageViewModel(PageElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            _imageName = "page-icon.png";
            _page = element;
            //Set the pages Type
            Type = string.Format(UI.PAGEFORMAT, _page.DocumentPageNumber + 1);

            PDFElement = _page;
            // Set before the children are built, because their base constructor copies the
            // parent's page number.
            PageNumber = _page.DocumentPageNumber;

            IUntaggedViewModel annotationsVm = new AnnotationsViewModel(_page.Annotations, this);
            Children.Add(annotationsVm);

            IUntaggedViewModel artifactsVm = new ArtifactsViewModel(_page.Artifacts, this);
            Children.Add(artifactsVm);

            _page.ViewModel = this;
        }
    }
}
