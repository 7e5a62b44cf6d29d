/*
 * Abstract page element that adds nothing but a constructor forwarding the subclass's type name.
 * PS, Path and Shading derive from it.
 */
namespace CyviDor.Model.Impl.Obj
{
  public abstract class PageContentElement : PageElement, IPageContentElement
  {
    public PageContentElement(string localName, Common.IInternalModel model) : base(localName, model)
    {
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageContentElement", "PageContentElement", "Begin");
      LoggerLibrary.ActionLogger.GetInstance.Log("CyviDor", "PageContentElement", "PageContentElement", "Finish");
    }
  }
}
