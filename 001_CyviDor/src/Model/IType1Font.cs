namespace CyviDor.Model
{
  /// <summary>
  /// A Type 1 font.
  /// </summary>
  public interface IType1Font : ISimpleFont
  {
  }
}
