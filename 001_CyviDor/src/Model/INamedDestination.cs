namespace CyviDor.Model
{
  /// <summary>
  /// A destination reached by name.
  /// </summary>
  public interface INamedDestination : IDestination
  {
    string GetName();
    void SetName(string name);
    NameType GetNameType();
    void SetNameType(NameType nameType);
  }
}
