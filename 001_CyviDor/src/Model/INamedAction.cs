namespace CyviDor.Model
{
  /// <summary>
  /// A named action.
  /// </summary>
  public interface INamedAction : IEnumerableModelElement
  {
    string GetNamedAction();
    void SetNamedAction(string name);
  }
}
