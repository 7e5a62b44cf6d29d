namespace CyviDor.Model
{
  /// <summary>
  /// The container of the document's artifacts.
  /// </summary>
  public interface IArtifacts : IModelElementContainer
  {
  }
}
