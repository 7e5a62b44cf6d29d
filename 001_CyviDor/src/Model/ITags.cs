namespace CyviDor.Model
{
  /// <summary>
  /// The container of the document's tags.
  /// </summary>
  public interface ITags : IModelElementContainer
  {
  }
}
