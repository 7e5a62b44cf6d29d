namespace CyviDor.Model
{
  /// <summary>
  /// The container of the document's bookmarks.
  /// </summary>
  public interface IBookmarks : IModelElementContainer
  {
  }
}
