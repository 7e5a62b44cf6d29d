namespace CyviDor.Model.Impl.Common
{
  /// <summary>
  /// Text content on a page, made of text runs.
  /// </summary>
  public interface IInternalText : IPageContentElement, IModelElementContainer
  {
    string GetText();
  }
}
