namespace CyviDor.Model
{
  /// <summary>
  /// A font encoding given as a dictionary with a base encoding and differences.
  /// </summary>
  public interface IDictionaryEncoding : IEncoding
  {
    string GetBaseEncoding();
    void SetBaseEncoding(string baseEncoding);
    string GetDifferences();
    void SetDifferences(string differences);
  }
}
