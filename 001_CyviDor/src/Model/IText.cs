namespace CyviDor.Model
{
  /// <summary>
  /// A text element made of text runs.
  /// </summary>
  public interface IText : IModelElementContainer
  {
    string GetText();
  }
}
