/*
 * Extends the page element collection for one page with a public, initially empty list named
 * selectedElements. After the base constructor runs, the constructor logs a begin entry and a
 * finish entry.
 */
using CyviDor.Model.Impl.Common;
using System.Collections;

namespace GarsaNex.LanteTro.PDF.Infrastructure
{
    class SelectedPageElementsCollections : PageElementsCollections
    {
        public readonly IList selectedElements = new ArrayList();
        public SelectedPageElementsCollections(int pageNum) : base(pageNum)
        {
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", nameof(SelectedPageElementsCollections), 
                "SelectedPageElementsCollections", "Begin");
            LoggerLibrary.ActionLogger.GetInstance.Log("Infrastructure", nameof(SelectedPageElementsCollections), 
                "SelectedPageElementsCollections", "Finish");
        }
    }
}
