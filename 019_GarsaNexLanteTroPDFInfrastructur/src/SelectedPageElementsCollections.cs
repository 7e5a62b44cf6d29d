/*
 * Extends the page elements collection for one page with a list of selected elements that starts
 * empty.
 */
using CyviDor.Model;
using CyviDor.Model.Impl.Common;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    class SelectedPageElementsCollections : PageElementsCollections
    {
        // NOTE: using an IList so can access elements by index
        public readonly System.Collections.IList selectedElements = new System.Collections.ArrayList();

        /// <summary>
        /// Passes the page number to the base class; the selection list needs no set-up here.
        /// </summary>
        public SelectedPageElementsCollections(int pageNum) : base(pageNum)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectedPageElementsCollections", "SelectedPageElementsCollections", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", "SelectedPageElementsCollections", "SelectedPageElementsCollections", "Finish");
        }
    }
}
