/*
 * Builds the tree node for one document page. Its two children are an AnnotationsViewModel and an
 * ArtifactsViewModel, in that order, both built from the page element. The page's zero-based index
 * is stored as PageNumber, and it is shown one-based in the label.
 */
using System;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    public class PageViewModel : ContainerViewModel
    {
        #region Member Variables
        PageElement _page = null;
        #endregion

        #region Constructors
        public PageViewModel(PageElement element, IUntaggedViewModel parent)
            : base(parent)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "PageViewModel", "PageViewModel", "Begin");
            _imageName = "page-icon.png";

            _page = element;
            // Adds 1 to the zero-based index, so page index 0 is formatted with UI.PAGEFORMAT as
            // 1.
            Type = string.Format(UI.PAGEFORMAT, (_page.DocumentPageNumber + 1));
            PDFElement = _page;

            // Assigned before the children are created, so child constructors that read
            // Parent.PageNumber see this value.
            PageNumber = _page.DocumentPageNumber;

            IUntaggedViewModel Annotation = new AnnotationsViewModel(_page.Annotations, this);
            Children.Add(Annotation);

            IUntaggedViewModel Artifacts = new ArtifactsViewModel(_page.Artifacts, this);
            Children.Add(Artifacts);

            _page.ViewModel = this;
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "PageViewModel", "PageViewModel", "Finish");
        }
        #endregion
    }
}
