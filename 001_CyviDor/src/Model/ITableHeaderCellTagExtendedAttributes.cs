namespace CyviDor.Model
{
  /// <summary>
  /// Extended attributes of TH tags.
  /// </summary>
  public interface ITableHeaderCellTagExtendedAttributes : ITableCellTagExtendedAttributes
  {
    string GetScope();
    void SetScope(string scope);
    bool HasScope();
    void SetHasScope(bool hasScope);
  }
}
