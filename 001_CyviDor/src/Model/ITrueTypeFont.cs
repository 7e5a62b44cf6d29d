namespace CyviDor.Model
{
  /// <summary>
  /// A TrueType font.
  /// </summary>
  public interface ITrueTypeFont : ISimpleFont
  {
  }
}
