namespace CyviDor.Model
{
  /// <summary>
  /// A font encoding given as an embedded CMap stream.
  /// </summary>
  public interface IStreamEncoding : IEncoding
  {
    int GetDictionaryWMode();
    void SetDictionaryWMode(int wMode);
    string GetStreamString();
    void SetStreamString(string stream);
    string GetUseCMap();
    void SetUseCMap(string useCMap);
  }
}
