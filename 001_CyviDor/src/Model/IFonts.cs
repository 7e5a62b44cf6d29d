namespace CyviDor.Model
{
  /// <summary>
  /// The container of the document's fonts.
  /// </summary>
  public interface IFonts : IEnumerableModelElement
  {
  }
}
