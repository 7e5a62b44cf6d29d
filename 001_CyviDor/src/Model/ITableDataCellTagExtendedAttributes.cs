namespace CyviDor.Model
{
  /// <summary>
  /// Extended attributes of TD tags.
  /// </summary>
  public interface ITableDataCellTagExtendedAttributes : ITableCellTagExtendedAttributes
  {
  }
}
