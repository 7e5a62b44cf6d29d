namespace CyviDor.Model
{
  /// <summary>
  /// A role map entry: a custom tag and the tag it is mapped to.
  /// </summary>
  public interface IEntry : IEnumerableModelElement
  {
    string GetCustomTag();
    void SetCustomTag(string newCustomTag);
    string GetMappedTo();
    void SetMappedTo(string newTag);
  }
}
