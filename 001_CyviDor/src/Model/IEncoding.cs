namespace CyviDor.Model
{
  /// <summary>
  /// The encoding entry of a font.
  /// </summary>
  public interface IEncoding : IModelElement
  {
  }
}
