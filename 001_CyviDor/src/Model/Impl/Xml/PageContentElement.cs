/*
 * Abstract layer between PageElement and concrete page content such as PS. It only forwards the
 * local name and model to PageElement.
 */
using CyviDor.Model.Impl.Common;
using LoggerLibrary;

namespace CyviDor.Model.Impl.Xml
{
    public abstract class PageContentElement : PageElement, IPageContentElement
    {
        public PageContentElement(string localName, IInternalModel model) : base(localName, model)
        {
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElement", "PageContentElement", "Begin");
            ActionLogger.GetInstance.Log("CyviDor", "PageContentElement", "PageContentElement", "Finish");
        }
    }
}
