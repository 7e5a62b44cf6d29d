namespace CyviDor.Model
{
  /// <summary>
  /// A simple (single-byte) font with its character range and widths.
  /// </summary>
  public interface ISimpleFont : IFont
  {
    int? GetFirstChar();
    int? GetLastChar();
    int?[] GetWidths();
    void SetFirstChar(int? firstChar);
    void SetLastChar(int? lastChar);
    void SetWidths(int?[] widths);
  }
}
