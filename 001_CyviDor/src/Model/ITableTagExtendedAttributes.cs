namespace CyviDor.Model
{
  /// <summary>
  /// Extended attributes of Table tags.
  /// </summary>
  public interface ITableTagExtendedAttributes : IBoundedTagExtendedAttributes
  {
    string GetSummary();
    void SetSummary(string summary);
    bool HasSummary();
    void SetHasSummary(bool hasSummary);
  }
}
