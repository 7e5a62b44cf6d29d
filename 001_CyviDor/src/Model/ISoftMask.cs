namespace CyviDor.Model
{
  /// <summary>
  /// A soft mask on a page.
  /// </summary>
  public interface ISoftMask : IPageContentElement
  {
  }
}
