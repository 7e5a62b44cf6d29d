namespace CyviDor.Model
{
  /// <summary>
  /// Extended attributes of L tags.
  /// </summary>
  public interface IListTagExtendedAttributes : IModelElementExtendedAttributes
  {
    string GetListNumbering();
    void SetListNumbering(string listNumbering);
  }
}
