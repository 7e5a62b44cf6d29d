namespace CyviDor.Model
{
  /// <summary>
  /// An image drawn on a page.
  /// </summary>
  public interface IImage : IPageContentElement
  {
  }
}
