namespace CyviDor.Model
{
  /// <summary>
  /// A script action.
  /// </summary>
  public interface IScript : IEnumerableModelElement
  {
    string GetScript();
    string GetScriptType();
    void SetScript(string script);
    void SetScritpType(string scriptType);
  }
}
