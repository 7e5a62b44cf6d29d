namespace CyviDor.Model
{
  /// <summary>
  /// The container of the document's annotations.
  /// </summary>
  public interface IAnnotations : IModelElementContainer
  {
  }
}
