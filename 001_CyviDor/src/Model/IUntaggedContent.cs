namespace CyviDor.Model
{
  /// <summary>
  /// The untagged part of the document; holds the pages.
  /// </summary>
  public interface IUntaggedContent : IEnumerableModelElement
  {
    IPages GetPages();
  }
}
