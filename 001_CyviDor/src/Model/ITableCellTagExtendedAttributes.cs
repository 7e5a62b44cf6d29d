using System.Collections.Generic;

namespace CyviDor.Model
{
  /// <summary>
  /// Extended attributes of table cells (TD and TH tags).
  /// </summary>
  public interface ITableCellTagExtendedAttributes : IModelElementExtendedAttributes
  {
    int GetRowSpan();
    int GetColumnSpan();
    List<string> GetLinkedHeaders();
    void SetRowSpan(int rowSpan);
    void SetColumnSpan(int columnSpan);
    void SetLinkedHeaders(List<string> linkedHeaders);
  }
}
