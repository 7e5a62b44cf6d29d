/*
 * Builds the root of the page tree: it is created with no parent and adds one PageViewModel per
 * page of the element, in list order. Each page then builds its own annotation and artifact
 * subtrees, so the whole tree is built in this constructor.
 */
using System;
using GarsaNex.LanteTro.PDF.Infrastructure;
using GarsaNex.LanteTro.PDF.Infrastructure.Interfaces;
using GarsaNex.LanteTro.PDF.SataLiteResources;

namespace GarsaNex.LanteTro.PDF.Untagged
{
    public class PagesViewModel : ContainerViewModel
    {
        #region Member Variables
        PagesElement _pages = null;
        #endregion

        #region Constructors
        public PagesViewModel(PagesElement element)
            : base(null)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "PagesViewModel", "PagesViewModel", "Begin");
            _imageName = "page-icon.png";

            _pages = element;
            PDFElement = _pages;

            Type = UI.PAGES;

            foreach (PageElement child in _pages.Pages)
            {
                Children.Add(new PageViewModel(child, this));
            }
            _pages.ViewModel = this;
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "PagesViewModel", "PagesViewModel", "Finish");
        }
        #endregion

        #region DragSource Methods
        /// <summary>
        /// Does not call base.Detach; this only clears selection and keeps the root expanded.
        /// </summary>
        public override void Detach()
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "PagesViewModel", "Detach", "Begin");
            IsSelected = false;
            IsExpanded = true;
            LoggerLibrary.ActionLogger.GetInstance.Log("Untagged", "PagesViewModel", "Detach", "Finish");
        }
        #endregion
    }
}
