namespace CyviDor.Model
{
  /// <summary>
  /// The container of the document's optional content configurations.
  /// </summary>
  public interface IOptionalContentConfigs : IEnumerableModelElement
  {
  }
}
