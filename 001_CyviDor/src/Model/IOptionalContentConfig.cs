/*
 * Optional content configuration contract: a name plus separate has-name and auto-state flags.
 */
namespace CyviDor.Model
{
  public interface IOptionalContentConfig : IModelElement
  {
    bool HasAutoState();

    bool HasName();

    string GetName();

    void SetName(string name);

    void SetHasAutoState(bool hasAutoState);

    void SetHasName(bool hasName);
  }
}
